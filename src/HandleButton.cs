/*
 * Connects the skill and weapon-swap buttons on the handle panel from UIManager and drives the
 * skill cooldown mask. Start finds both buttons and the mask by path under that panel and attaches
 * the click handlers. The SkillCD coroutine fills the mask from 0 toward 1 over the local player's
 * Role_CD seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HandleButton : MonoBehaviour
{
    private Button role_weapon_exchange_button;
    private Button role_skill_button;
    private Image skill_mask;
    private bool isSend = false;
    void Start()
    {
        //武器
        role_weapon_exchange_button = UIManager.instance.getUIPanel(UIManager.UIEvent.getHandleButton).Find("ExchangeButton").GetComponent<Button>();
        role_weapon_exchange_button.onClick.AddListener(EasyButton_ExchangeWeaponButtonDown);

        //技能
        role_skill_button = UIManager.instance.getUIPanel(UIManager.UIEvent.getHandleButton).Find("SkillButton").GetComponent<Button>();
        role_skill_button.onClick.AddListener(Skill);
        skill_mask = UIManager.instance.getUIPanel(UIManager.UIEvent.getHandleButton).Find("SkillButton/Image/Mask").GetComponent<Image>();
        
    }
    private void EasyButton_ExchangeWeaponButtonDown()
    {

    }
    private void Skill()
    {
        // The role is read on every click from the PlayerBase on the local player.
        switch (GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().role_type)
        {
            case RoleID.Shazi:
                break;
            case RoleID.Tuzi:
                break;
            case RoleID.Dabing:
                break;
        }
        if (isSend)
        {
            // A button that is not interactable ignores clicks until interactable is set back to
            // true.
            role_skill_button.interactable = false;
        }
        
    }
    IEnumerator SkillCD()
    {
        float cd = GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_CD;
        Debug.Log(cd);
        float time_01 =Time.time ;
        skill_mask.fillAmount = 0;
        // Example: with cd = 2 the loop runs about 200 steps and the fill climbs from 0 to about
        // 0.995. With cd of 0 or less the loop never runs and the fill stays 0. WaitForSeconds
        // resumes on a later frame, so each step usually lasts a whole frame, and the logged
        // elapsed time can exceed cd.
        for (int i = 0; i < cd/0.01f; i++)
        {
            skill_mask.fillAmount = ((float)i*0.01f) / cd;
            yield return new WaitForSeconds(0.01f);
        }
        Debug.Log(Time.time-time_01);

    }
}
