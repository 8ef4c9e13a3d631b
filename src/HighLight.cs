/*
 * Flashes an object for 0.05 s through a static instance. The _2dxFX_Additive component is added
 * on first use or re-enabled, then disabled after the wait, so later flashes reuse the same
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HighLight : MonoBehaviour
{
    public static HighLight instance;
    private void Awake() {
        instance = this;
    }

  

    private GameObject go;
    public void showHighLight(GameObject gameObject)
    {
        go = gameObject;
        StartCoroutine(highLight(go));
    }

    private IEnumerator highLight(GameObject go)
    {
        if (go.GetComponent<_2dxFX_Additive>() == null)
        {
            go.AddComponent<_2dxFX_Additive>();
        }
        else
        {
            go.GetComponent<_2dxFX_Additive>().enabled = true;
        }
        
        // WaitForSeconds uses scaled time, so a flash started while paused stays on until time
        // resumes.
        yield return new WaitForSeconds(.05f);
        go.GetComponent<_2dxFX_Additive>().enabled = false;
    }
}
