/*
 * Shows a loading panel for showTime seconds. Appear starts a coroutine that hides the panel after
 * 4 seconds, then calls show. show turns on the child that matches the local player's sprite and
 * resets the slider to 0. addSlider then raises the slider by 0.01 through repeated Invoke calls,
 * so it fills about a second before the panel hides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using X.UI;


public class UICutPanel : UIBase
{
    public Slider sd;  //进度条组件
     float showTime = 4;   //加载页显示时间

    public UICutPanel() { }

    public override void Init(params object[] parameters)
    {
        base.Init(parameters);
    }

    public override void Appear()
    {
        base.Appear();
        StartCoroutine(setDisAppear());
        show();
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
    /// <summary>
    /// 设置加载页面消失(协程)
    /// </summary>
    /// <returns></returns>
    IEnumerator setDisAppear()
    {
        yield return new WaitForSeconds(showTime);
        DisAppear();
    }
    /// <summary>
    /// 进度条逐渐增加
    /// </summary>
    private void show()
    {
        selectRole();
        
        sd.value = 0;
        addSlider();
        
    }
    void selectRole() {
        string lcpName = GameManager.LocalPlayerTransform.GetComponent<SpriteRenderer>().sprite.name;
        string roleName;
        // The sprite-name prefix match ignores case, and any sprite that matches none of the three
        // prefixes falls back to loli.
        if (lcpName.StartsWith("shazi", System.StringComparison.OrdinalIgnoreCase))
            roleName = "idiot";
        else if (lcpName.StartsWith("tuzi", System.StringComparison.OrdinalIgnoreCase))
            roleName = "rabbit";
        else if (lcpName.StartsWith("dabing", System.StringComparison.OrdinalIgnoreCase))
            roleName = "soldier";
        else roleName = "loli";
        // The role child is looked up by name under this panel, so each of the four role names
        // needs a matching child.
        transform.Find(roleName).gameObject.SetActive(true);
       

    }
    //使进度条3秒内从0到1
    void addSlider()
    {
        if (sd.value < 1)
        {
            sd.value += 0.01f;
            // Each step waits (4-1)/100 = 0.03 s, so 100 steps take about 3 s. Rescheduling stops
            // once the value reaches 1.
            Invoke("addSlider", (showTime-1) / 100);
        }
        else
            return;
    }
}
