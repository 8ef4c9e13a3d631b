/*
 * Routes on-screen buttons to the local player's PlayerControll and draws the skill cooldown.
 * reginstBtn caches the skill button and its mask only once, whether it is called from Init or
 * from Start. Skill fires the skill and starts SkillCD. SkillCD disables the button and fills the
 * mask from 0 to 1 over the player's Role_CD seconds, then enables the button again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using X.UI;

public class UIHandlePanel : UIBase {
    Button role_skill_button;
    Image skill_mask;
    bool isReginst;
    bool isSend;
    //技能持续时间CD
    float cd;

    public override void Init(object[] parameters)
    {
        base.Init(parameters);
        reginstBtn();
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

    public void reginstBtn()
    {
        if (!isReginst)
        {
            role_skill_button = transform.Find("SkillButton").GetComponent<Button>();
            skill_mask = transform.Find("SkillButton/Image/Mask").GetComponent<Image>();
            isReginst = true;
        }
    }

    // Use this for initialization
    void Start () {
        reginstBtn();
    }

    //切换按钮
    public void EasyButton_ExchangeWeaponButtonDown()
    {
        GameManager.LocalPlayerTransform.GetComponent<PlayerControll>().ExchangeWeapon();
    }

    public void Skill()
    {
        GameManager.LocalPlayerTransform.GetComponent<PlayerControll>().Skill();
        StartCoroutine(SkillCD());
    }
    IEnumerator SkillCD()
    {
        role_skill_button.interactable = false;
        // The cooldown length is read on every use, so a changed Role_CD takes effect on the next
        // press.
        cd = GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_CD;

        skill_mask.color = new Color32(191, 172, 143, 255);
        skill_mask.fillAmount = 0;
        float dur=0;
        // The fill grows by fixedDeltaTime at each physics step. With a cd of 2 s and a 0.02 s
        // step, it rises 0.01 per step over about 100 steps. A cd of 0 or less skips the loop and
        // enables the button at once.
        while (dur<cd)
        {
            dur+=Time.fixedDeltaTime;
            skill_mask.fillAmount = dur / cd;
            yield return new WaitForFixedUpdate();
        }
        role_skill_button.interactable = true;
        skill_mask.color = new Color32(245, 200, 5, 255);

    }


}
