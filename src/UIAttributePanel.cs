/*
 * Pops up a stat card over a weapon or potion sprite and keeps it pinned there. Each init method
 * first places the panel at the target's screen position and hides every top-level child, then
 * turns on one group and fills its texts. Appear and DisAppear tween the scale and toggle isOn,
 * which makes FixedUpdate re-project the target's sprite centre on each physics step.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIAttributePanel : X.UI.UIBase {
    
    string parentName;
    Transform tf;
    /// <summary>
    /// True between Appear and DisAppear. While it is set, FixedUpdate reads tf, so an init method
    /// must have set tf before the panel appears.
    /// </summary>
    bool isOn;
    public override void Init(object[] parameters)
    {
        base.Init(parameters);
       
    }

    public override void Appear()
    {
        base.Appear();

        transform.DOScale(0.6f, 0.2f);
        isOn = true;
    }

    public override void DisAppear()
    {
        base.DisAppear();

        transform.DOScale(0f, 0.2f);
        isOn = false;
    }

    public override void OnAppear()
    {
        base.OnAppear();
    }
    public override void OnDisAppear()
    {
        base.OnDisAppear();
    }

    private void initTfmPosition(Transform trf) {
        tf = trf;
        // The sprite's bounds centre is in world space; WorldToScreenPoint turns it into screen
        // pixels for the panel's own position.
        transform.position = Camera.main.WorldToScreenPoint(tf.GetComponent<SpriteRenderer>().bounds.center);
    }

    public void initAttributeWeapon(Transform weaponPosition, string weaponName, int Weapon_Damage, int Weapon_EnegyCon, float Weapon_CritRate, float Weapon_DeviationRate)
    {
        initAttributeWeapon(weaponPosition, weaponName,  Weapon_Damage,  Weapon_EnegyCon,  Weapon_CritRate,  Weapon_DeviationRate,0);
    }

    public void initAttributeWeapon(Transform weaponPosition, string weaponName, int Weapon_Damage, int Weapon_EnegyCon, float Weapon_CritRate, float Weapon_DeviationRate,int cost) {

        initTfmPosition(weaponPosition);

       //武器超市
        if (cost == 0)
        {
            parentName = "weapon";
        }
        else {
            parentName = "weapon_cost";
            transform.Find(parentName + "/6").GetComponent<Text>().text = cost + string.Empty;
        }

        // Only top-level children are hidden, so the cost text set above survives; the chosen
        // group is switched back on right after.
        initAttrbute();

        transform.Find(parentName).gameObject.SetActive(true);

        //weaponName
        transform.Find(parentName+"/1").GetComponent<Text>().text = weaponName;
        //武器伤害
        transform.Find(parentName + "/2").GetComponent<Text>().text = Weapon_Damage + string.Empty;
        //耗能
        transform.Find(parentName + "/3").GetComponent<Text>().text = Weapon_EnegyCon + string.Empty;
        //暴击率
        transform.Find(parentName + "/4").GetComponent<Text>().text = Weapon_CritRate + string.Empty;
        //旋转偏移量
        transform.Find(parentName + "/5").GetComponent<Text>().text = Weapon_DeviationRate + string.Empty;

    }

    public void initAttributePotion(Transform potionPosition, string potionName)
    {

        initAttributePotion(potionPosition, potionName,0);

    }

    public void initAttributePotion(Transform potionPosition, string potionName,int cost) {

      
       initTfmPosition(potionPosition);

       initAttrbute();

       transform.Find("potion").gameObject.SetActive(true);

       transform.Find("potion/Image/Text").GetComponent<Text>().text = potionName;

        setCost(cost);
    }

    void setCost(int cost) {

        // With a zero cost the cost group stays hidden, because initAttrbute has already turned it
        // off.
        if (cost == 0) {
            return;
        }      
        transform.Find("cost").gameObject.SetActive(true);

        transform.Find("cost/coin").GetComponent<Text>().text = cost + string.Empty;
    }
    private void initAttrbute() {

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    private void FixedUpdate()
    {
        if (isOn) {
            transform.position = Camera.main.WorldToScreenPoint(tf.GetComponent<SpriteRenderer>().bounds.center);
        }
       
    }
}
