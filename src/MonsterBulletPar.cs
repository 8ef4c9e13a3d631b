/*
 * Replays every DOTweenAnimation on the object each time it is enabled, and on disable puts its
 * scale and sprite color back, so a pooled object handed back by OnCompete starts fresh on its
 * next use.
 */
using UnityEngine;
using DG.Tweening;
using DG;

public class MonsterBulletPar : MonoBehaviour {
    public DOTweenAnimation[] dni=null;
    private void OnEnable()
    {
        dni = transform.GetComponents<DOTweenAnimation>();
        foreach (DOTweenAnimation dt in dni)
        {
            dt.DORestart(false);
        } 
    }
    private void OnDisable()
    {
        DOTweenInit();
    }
    private void DOTweenInit()
    {
        transform.GetComponent<Transform>().localScale = Vector3.one;
        transform.GetComponent<SpriteRenderer>().color = new Color32(221, 65, 65, 143);
    }
    public void OnCompete()
    {
        ObjectPool.GetInstance().RecycleObj(gameObject);
    }
}
