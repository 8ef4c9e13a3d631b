/*
 * Pops up a message panel that hides itself three seconds after Appear; setText writes into the
 * Text component on its first child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI; 
using X.UI;

public class UIEnergyLackPanel :UIBase
{
    public UIEnergyLackPanel() { }

    public override void Init(params object[] parameters)

    {
        base.Init(parameters);
       
    }

    public override void Appear()

    {
        // Only an inactive panel is shown and timed, so calling Appear while it is visible does
        // not restart the 3-second timer.
        if (!gameObject.activeSelf)
        {
            base.Appear();
            StartCoroutine(disAppear());
        }            
    }

    public override void DisAppear()

    {
        base.DisAppear();
        // This cancels a pending timer when the panel is hidden early, so the next Appear gets a
        // full 3 seconds.
        StopAllCoroutines();
    }

    public override void OnAppear()

    {
        base.OnAppear();
    }

    public override void OnDisAppear()

    {
        base.OnDisAppear();
    }
    IEnumerator disAppear()

    {
        yield return new WaitForSeconds(3);
        DisAppear();
    }

    public void setText(string s)

    {
        transform.GetChild(0).GetComponent<Text>().text = s;
    }

}
