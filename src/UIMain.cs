/*
 * Pauses the game at Start and tweens an Image: the move to the world origin ignores timeScale
 * because of SetUpdate(true), while the material fade runs on scaled time and so waits until
 * timeScale rises.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;


public class UIMain : UIBehaviour
{
	// Use this for initialization
	void Start () {
        Time.timeScale = 0;
        Image image = transform.Find("Image").GetComponent<Image>();
        image.rectTransform.DOMove(Vector3.zero,1).SetUpdate(true).SetEase(Ease.Linear).OnComplete(()=> {
            Debug.Log("移动完毕事件");
        });
        image.material.DOFade(0, 1).OnComplete(()=> {
            Debug.Log("褪色完毕事件");
        });
    }

    private void OnDrag(GameObject go)
    {
        Debug.Log(go.name);
    }
}
