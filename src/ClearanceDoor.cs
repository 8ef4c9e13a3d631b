/*
 * When the local player enters this trigger, the joystick's easy button is rebound to Clearance,
 * and leaving restores the usual bindings. Clearance moves GameManager to the next map, refreshes
 * the minimap, shows the cut panel and restarts the held weapon's timer.
 */
using DG.Tweening;
using X.Tools;
using X.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;


public class ClearanceDoor : NPCBase

{
    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.transform == GameManager.LocalPlayerTransform)
        {
            JoyStick.GetInstance().RemoveBinding();
            JoyStick.GetInstance().easyButton.onDown.AddListener(Clearance);
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        if (c.transform == GameManager.LocalPlayerTransform)
        {
            // RemoveAllListeners clears every onDown listener, not only Clearance, before Binding
            // is called again.
            JoyStick.GetInstance().easyButton.onDown.RemoveAllListeners();
            JoyStick.GetInstance().Binding();
        }
    }

    private void Clearance()
    {
        GameManager.GetInstance().NextMap();
        MiniMapManager miniMap = X.Tools.XSingleton<X.UI.XUIManager>.Instance.GetUI<MiniMapManager>();
        //更换地图
        miniMap.Appear();
        miniMap.Reload();
        miniMap.DisAppear();
        UICutPanel ui_cut = X.Tools.XSingleton<X.UI.XUIManager>.Instance.GetUI<UICutPanel>();
        ui_cut.Appear();
        // Once NextMap has raised mapIndex past 5, for example to 6, the background object's
        // sprite is replaced.
        if (GameManager.GetInstance().mapIndex > 5)
            GameObject.Find("shamobeijing").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("res/mudibeijing");
        //角色买卖，换枪情况修正
        GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().role_current_weapon.timer = Time.time;
    }
}
