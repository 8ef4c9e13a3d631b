/*
 * Fades an afterimage by lowering alpha by 0.1 every 0.02 s, going from 1 to 0 in about 0.18 s,
 * and destroys it after destroyTime.
 */
using UnityEngine;

public class GhostFadeAndDestory : MonoBehaviour
{
    
    public float destroyTime = 2f;
    void Start()
    {
        Destroy(gameObject,destroyTime);
        fade();
    }

    private void fade(){
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        sr.color -=  new Color(0f, 0f, 0f, 0.1f);
        Invoke("fade",0.02f);
    }
}
