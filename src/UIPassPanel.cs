/*
 * Level-clear panel. On Appear it hides the handle panel if one is found and starts the hero
 * animation named after the player's current sprite. Pressing the pass button asks GlobalControll
 * for settle data and closes the panel.
 */
using UnityEngine;
using X.UI;
using UnityEngine.UI;

public class UIPassPanel : UIBase {

    public override void Init(object[] parameters)
    {
        base.Init(parameters);
    }
    public override void Appear()
    {
        base.Appear();
        // GameObject.Find only returns active objects, so a handle panel that is already hidden is
        // skipped.
        if (GameObject.Find("UICanvas/UIHandlePanel") != null)
        {
            GameObject.Find("UICanvas/UIHandlePanel").gameObject.SetActive(false);
        }

        PassPanelAnimation.setHeroAni(GameManager.LocalPlayerTransform.GetComponent<SpriteRenderer>().sprite.name);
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

    public void onClickPassBtn()
    {
        GlobalControll.Instance.getSettleData();
        DisAppear();

    }
}
