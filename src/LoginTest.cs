/*
 * Hooks the background panel's login button to a handler that reads the account and password text
 * from the panel's input fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginTest : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

        // These paths are relative to the panel returned by getUIPanel, so renaming any object
        // along them makes Find fail.
        UIManager.instance.getUIPanel(UIManager.UIEvent.getBackGround).Find("BackGround/PhoneLoginBackground/LoginButton").GetComponent<Button>().onClick.AddListener(LoginButtonTest);

    }


    //仅用于登陆页面的测试
    void LoginButtonTest()
    {

        string userAccount = UIManager.instance.getUIPanel(UIManager.UIEvent.getBackGround).Find("BackGround/PhoneLoginBackground/AccountInputField").GetComponent<InputField>().text;

        string userPswd = UIManager.instance.getUIPanel(UIManager.UIEvent.getBackGround).Find("BackGround/PhoneLoginBackground/PassWordInputField").GetComponent<InputField>().text;
    }

}
