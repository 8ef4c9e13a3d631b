/*
 * A pickup item that the local player can eat or buy. Entering its trigger rebinds the attack
 * button to eat it or buy it and shows the attribute panel; leaving hands the button back to
 * JoyStick's attack listeners. Start sets a base price from the type ID before GetPrice scales it.
 * Eating adds hp and enegy through PlayerBase's clamping setters and destroys the object.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; using X.UI; using X.Tools;
/// <summary>
/// 手柄抓取倒霉水等
/// </summary>
public class Consumable : WeaponBase
{
    JoyStick joy;
    public int enegy;//消耗道具会补充能量
    public int hp;//cure
    // Use this for initialization
    void Start()
    {
        joy = JoyStick.GetInstance();
        //***************
        switch (Weapon_TypeID)
        {
           case 50331649://能量环
                Weapon_Price = 28;
                break;
           case 50331650://中能量环
                Weapon_Price = 18;
                break;
           case 50331651://大能量环
                Weapon_Price = 25;
                break;
           case 50331652://火锅
                Weapon_Price = 15;
                break;
            case 50331653://66开hp
                Weapon_Price = 50;
                break;
          default:
                break;
        }
        // GetPrice scales the base just set: 28 on map index 2 becomes (28+10)*r/100 with r from
        // 110 to 120, so 41 to 45.
        GetPrice();
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "Player")
        {
            // Only the local player rebinds the joystick and sees the panel.
            if (c.GetComponent<PlayerBase>().Role_ID != GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_ID)
            {
                return;
            }
            if (state == WeaponState.Normal)
            {
                // RemoveBinding clears the attack's onPressed and onUp listeners, so this press
                // does not also fire the weapon.
                joy.RemoveBinding();
                JoyStick.GetInstance().easyButton.onDown.AddListener(UseConsumable);

                UIAttributePanel rebirth = XUIManager.Instance.GetUI<UIAttributePanel>();
                rebirth.initAttributePotion(transform, name);
                rebirth.Appear();
            }
            else
            {
                // Any non-Normal state lands here, and the press goes to BuyGoods, which calls
                // UseConsumable for objects tagged Item.
                UIAttributePanel rebirth = XUIManager.Instance.GetUI<UIAttributePanel>();
                rebirth.initAttributePotion(transform, name, Weapon_Price);
                rebirth.Appear();

                joy.RemoveBinding();
                joy.easyButton.onDown.AddListener(BuyGoods);
            }
        }
    }
    
    private void OnTriggerExit2D(Collider2D c)
    {
        if (c.tag == "Player")
        {
            if (c.GetComponent<PlayerBase>().Role_ID != GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_ID)
            {
                return;
            }
            JoyStick.GetInstance().easyButton.onDown.RemoveAllListeners();
            joy.Binding();
            UIAttributePanel rebirth = XUIManager.Instance.GetUI<UIAttributePanel>();
            rebirth.DisAppear();
        }        
    }

    public void UseConsumable()//“吃”，回复生命和能量
    {
        
        GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().HP += hp;
        GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_Enegy += enegy;
        // Restarting the weapon timer makes WeaponBase.Fire wait a full Weapon_FireRate before the
        // next shot.
        GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().role_current_weapon.timer = Time.time;
        Destroy(gameObject);
    }
}
