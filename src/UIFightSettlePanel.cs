/*
 * Displays the end-of-fight summary: Init unpacks a five-slot parameter array by position and
 * casts each slot. showData writes the values into named Text children of the panel's first child,
 * and changetime turns the clear time in seconds into hh:mm:ss. The back button removes the banner
 * and hands control to GlobalControll.
 */
using UnityEngine;
using UnityEngine.UI;
using X.UI;

public class UIFightSettlePanel : UIBase {

    public override void Init(object[] parameters)
    {
        // parameters[0]=mapname
        // parameters[1]=cleartime
        // parameters[2]=killCount
        // parameters[3]=sourceEarn
        // parameters[4]=coinEarn

        base.Init(parameters);
        // The casts are unchecked, so each slot must hold exactly the listed type; a boxed int in
        // slot 1 throws InvalidCastException because it is unboxed as double.
        showData((string)parameters[0],(double)parameters[1],(int)parameters[2],(int)parameters[3],(int)parameters[4]);
    }
    public override void Appear()
    {
        base.Appear();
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

    public void showData(string map,double time,int kill,int source,int coin)
    {
        transform.GetChild(0).Find("Section").GetComponent<Text>().text=map;
        transform.GetChild(0).Find("Time").GetComponent<Text>().text = changetime(time);
        transform.GetChild(0).Find("Kill").GetComponent<Text>().text = kill+string.Empty;
        transform.GetChild(0).Find("Source").GetComponent<Text>().text = source + string.Empty;
        transform.GetChild(0).Find("Coin").GetComponent<Text>().text = coin + string.Empty;

    }
    string changetime(double clearancetime)
    {
        // Each part is zero-padded when it is below 10, and hours are not capped. For example,
        // 3725 seconds gives 01:02:05 and 36000 gives 10:00:00.
        return (clearancetime/3600<10? "0"+(int)clearancetime/3600 : (int)clearancetime / 3600+ string.Empty)
            + ":"+ ((int)clearancetime/60%60<10? "0"+(int)clearancetime / 60%60: (int)clearancetime / 60%60+string.Empty)
            +":" + ((int)clearancetime%60<10? "0"+(int)clearancetime % 60 : (int)clearancetime % 60+string.Empty);
    }

 
    public void onClickBack()
    {
        admobdemo.Instance.removeBanner();
        GlobalControll.Instance.onClickBackhome();
    }
}
