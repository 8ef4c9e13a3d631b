/*
 * Revive prompt. Appear caches the countdown label and starts a 10-second countdown that cancels
 * the revive when it runs out. Confirming spends 500 source to revive. A shortfall shows a notice
 * and an interstitial, then cancels. The ad button stops the countdown and requests a reward
 * video. Cancelling, by button or by timeout, fetches settle data and closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using X.UI;

public class UIRebirthPanel : UIBase {
    Text countDownText;
    GameObject imageMask;
    int countDownNum=10;
    Coroutine countDownRoutine;
    public override void Init(object[] parameters)
    {
        base.Init(parameters);
        
    }
    public override void Appear()
    {
        base.Appear();
        countDownText = transform.GetChild(1).GetChild(3).GetComponent<Text>();
        imageMask = transform.GetChild(1).GetChild(1).gameObject;
        // The handle is kept so onClickAD can stop this countdown alone.
        countDownRoutine = StartCoroutine(CountDown());
    }
    public override void DisAppear()
    {
        base.DisAppear();
    }
    public override void OnAppear()
    {
        base.OnAppear();
    }

    public override void OnDisAppear()
    {
        base.OnDisAppear();
    }

    IEnumerator CountDown()
    {
        // The count resets on every run, so each appearance shows 10, 9 … 1, one number per
        // second. It cancels one second after showing 1.
        countDownNum = 10;
        while (countDownNum>0)
        {
            countDownText.text = " (" + countDownNum +"S)";
            countDownNum--;
            yield return new WaitForSeconds(1);
        }
        onClickCancel();
    }






    //弹窗按钮

    //resurgence sure(500 source)
    public void onClickSure()
    {
        if (GlobalControll.Instance.getSource()>= 500f)
        {
            StopAllCoroutines();
            GlobalControll.Instance.saveSource(GlobalControll.Instance.getSource()-500);
            Rebirth(true);
        }else
            StartCoroutine(InvokeShow());

    }
    public void Rebirth(bool isCostSource)
    {
        GameManager.LocalPlayerTransform.GetComponent<PlayerControll>().Resurgence(isCostSource);
        DisAppear();
    }



    


    public void reTime()
    {
        
    }

    IEnumerator InvokeShow()
    {
        UIEnergyLackPanel lackPanel = X.Tools.XSingleton<XUIManager>.Instance.GetUI<UIEnergyLackPanel>();
       lackPanel.setText("Insufficient source");
        lackPanel.Appear();
        // Waiting a single frame means the notice is hidden on the next frame.
        yield return null;
        lackPanel.DisAppear();
        admobdemo.Instance.ShowInterstitial();
        onClickCancel();
    }
    //resurgence cancel

    public void onClickCancel()
    {
        GlobalControll.Instance.getSettleData();
        DisAppear();
    }
   // AD 
    public void onClickAD()
    {
        if (countDownRoutine != null)
            StopCoroutine(countDownRoutine);
        Debug.Log("Send request for rewardVideo");
        admobdemo.Instance.showRewardVideo(admobdemo.rewardType.rebirth);
    }

    
   
}
