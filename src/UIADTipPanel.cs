/*
 * Shows a reward prompt whose icon matches the reward type passed to Init, and on click asks the
 * ad singleton to play a rewarded video for that same type.
 */
using UnityEngine;

public class UIADTipPanel : X.UI.UIBase {

    public admobdemo.rewardType type;
    public override void Init(object[] parameters)
    {
        base.Init(parameters);    
        // The first parameter must hold an admobdemo.rewardType; any other type makes the cast
        // throw.
        type =(admobdemo.rewardType)parameters[0];
    }

    public override void Appear()
    {
        base.Appear();
        showPanel();
    }

    public override void DisAppear()
    {
        // Both icons are hidden before closing, so the next Appear shows only the one that
        // showPanel turns on.
        transform.Find("Coin").gameObject.SetActive(false);
        transform.Find("Energy").gameObject.SetActive(false);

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
    void showPanel()
    {
        // Coin is shown for coin, and Energy for both energy and rebirthEnergy; any other type
        // leaves both hidden.
        if (type == admobdemo.rewardType.coin)
        {
            transform.Find("Coin").gameObject.SetActive(true);

        }
        else if (type == admobdemo.rewardType.energy||type==admobdemo.rewardType.rebirthEnergy) 
        {
            transform.Find("Energy").gameObject.SetActive(true);
        }
    }
    public void onClickAD() {
        admobdemo.Instance.showRewardVideo(type);
    }
}
