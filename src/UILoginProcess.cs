/*
 * Runs the login screen: Awake finds its buttons and input fields by child index and wires each to
 * a handler, and Start plays the login music and refills the phone login fields from CryptoPrefs.
 * Buttons open the phone login, registration and forgot-password panels by activating their
 * backgrounds. The registration and reset code handlers set the shared statuCode, and the
 * registration one also shows a 60 second cue on its button. Logging in stores the typed account
 * and password before making an MD5 hex string of the password.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using System.Security.Cryptography;
using System.Text;

public class UILoginProcess : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it: 0 after a registration code request, 1 after a
    /// forgot-password code request.
    /// </summary>
    public static int statuCode;
    public GameObject background_panel_login_phone;
    public GameObject panel_login_phone;

    public GameObject background_panel_regist_phone;
    public GameObject panel_regist_phone;

    public GameObject background_panel_forgotword_phone;
    public GameObject panel_forgotword_phone;



    //登录UI
    public Button button_login_phone_push;
    public Button button_login_wechat;
    public Button button_login_qq;

    //手机登录UI
    public InputField input_login_account_phone;

    public InputField input_login_password_phone;

    public Button button_login_phone;
    public Button button_regest_phone_push;

    public Button button_forgotpassword_phone_push;

    //手机注册UI
    public InputField input_regist_account_phone;
    public InputField input_regist_verification_phone;
    public InputField input_regist_password_phone;
    public Button button_regist_verification_phone;
    public Button button_regis_phone;

    //手机忘记密码UI
    public InputField input_forgotpassword_account_phone;
    public InputField input_forgotpassword_verification_phone;
    public InputField input_forgotpassword_password_phone;
    public Button button_forgotpassword_verification_phone;
    public Button button_forgotpassword_phone;


    void Awake()
    {
        // This field first holds the root phone button, which gets PushPhoneLoginPanel, and is
        // later reassigned to the panel's login button; the first listener stays on the first
        // button even though the field no longer refers to it.
        button_login_phone = transform.GetChild(0).GetChild(0).GetComponent<Button>();
        button_login_wechat = transform.GetChild(0).GetChild(1).GetComponent<Button>();
        button_login_qq = transform.GetChild(0).GetChild(2).GetComponent<Button>();
        button_login_phone.onClick.AddListener(PushPhoneLoginPanel);
        button_login_wechat.onClick.AddListener(PushWechatLoginPanel);
        button_login_qq.onClick.AddListener(PushQQLoginPanel);

        // Child order under this object is fixed: 0 holds the entry buttons, 1 phone login, 2
        // registration, 3 forgot password.
        background_panel_login_phone = transform.GetChild(1).gameObject;
        panel_login_phone = background_panel_login_phone.transform.GetChild(0).gameObject;
        input_login_account_phone = panel_login_phone.transform.GetChild(0).GetComponent<InputField>();
        input_login_password_phone = panel_login_phone.transform.GetChild(1).GetComponent<InputField>();
        button_login_phone = panel_login_phone.transform.GetChild(2).GetComponent<Button>();
        button_regest_phone_push = panel_login_phone.transform.GetChild(3).GetComponent<Button>();
        // Child 4 of the login panel is skipped; the forgot-password button is child 5.
        button_forgotpassword_phone_push = panel_login_phone.transform.GetChild(5).GetComponent<Button>();
        button_login_phone.onClick.AddListener(LoginRequest);
        button_regest_phone_push.onClick.AddListener(PushPhoneRegistPanel);
        button_forgotpassword_phone_push.onClick.AddListener(PushPhoneFogotPassWordPanel);

        background_panel_regist_phone = transform.GetChild(2).gameObject;
        panel_regist_phone = background_panel_regist_phone.transform.GetChild(0).gameObject;
        input_regist_account_phone = panel_regist_phone.transform.GetChild(0).GetComponent<InputField>();
        input_regist_verification_phone = panel_regist_phone.transform.GetChild(1).GetComponent<InputField>();
        input_regist_password_phone = panel_regist_phone.transform.GetChild(2).GetComponent<InputField>();
        button_regist_verification_phone = panel_regist_phone.transform.GetChild(3).GetComponent<Button>();
        button_regis_phone = panel_regist_phone.transform.GetChild(4).GetComponent<Button>();
        button_regist_verification_phone.onClick.AddListener(RegistVerificationRequest);
        button_regis_phone.onClick.AddListener(RegistRequest);

        background_panel_forgotword_phone = transform.GetChild(3).gameObject;
        panel_forgotword_phone = background_panel_forgotword_phone.transform.GetChild(0).gameObject;
        input_forgotpassword_account_phone = panel_forgotword_phone.transform.GetChild(0).GetComponent<InputField>();
        input_forgotpassword_verification_phone = panel_forgotword_phone.transform.GetChild(1).GetComponent<InputField>();
        input_forgotpassword_password_phone = panel_forgotword_phone.transform.GetChild(2).GetComponent<InputField>();
        button_forgotpassword_verification_phone = panel_forgotword_phone.transform.GetChild(3).GetComponent<Button>();
        button_forgotpassword_phone = panel_forgotword_phone.transform.GetChild(4).GetComponent<Button>();
        button_forgotpassword_verification_phone.onClick.AddListener(ForgotPassWordVericicationRequest);
        button_forgotpassword_phone.onClick.AddListener(ForgotPassWordRequest);
    }

    void Start()
    {
        AudioSingleton<MusicMgr>.Instance.PlayBg(MusicType.BGM.login, false);
        // Runs after Awake, so the input fields are already found when the saved values are copied
        // in.
        getAccountPassword();
    }

    void getAccountPassword()
    {
        // Both keys must exist; with only one saved, neither field is filled.
        if (CryptoPrefs.HasKey("account")&&CryptoPrefs.HasKey("password"))
        {
            input_login_account_phone.text = CryptoPrefs.GetString("account", string.Empty);
            input_login_password_phone.text = CryptoPrefs.GetString("password",string.Empty);
        }
    }

    void setAccountPassword()
    {
        // Saves the text as typed, including empty strings, and overwrites earlier values.
        CryptoPrefs.SetString("account", input_login_account_phone.text);
        CryptoPrefs.SetString("password", input_login_password_phone.text);
    }

    /// <summary>
    /// Shows the verification button's first child for 60 seconds of scaled time, then hides it.
    /// Each press starts its own coroutine, so after a second press 30 seconds in, the cue is still
    /// hidden at the first press's 60 second mark.
    /// </summary>
    IEnumerator MaskTextAction()
    {
        button_regist_verification_phone.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(60f);
        button_regist_verification_phone.transform.GetChild(0).gameObject.SetActive(false);

    }

    //忘记密码验证码
    public void ForgotPassWordVericicationRequest()
    {
        Debug.Log("忘记密码手机验证码");
        statuCode = 1;
        UIManager.instance.playMusicButtonClick();
    }

    //忘记密码请求
    public void ForgotPassWordRequest()
    {
        Debug.Log("忘记密码请求");
        UIManager.instance.playMusicButtonClick();
    }

    //注册验证码请求
    public void RegistVerificationRequest()
    {

        // An empty account stops here, before the cue starts or statuCode changes.
        if (string.IsNullOrEmpty(input_regist_account_phone.text))
        {
            UIManager.PushErrorPanel("账号不能为空");
            return;
        }
        StartCoroutine(MaskTextAction());
        // Set only after the cue starts, so statuCode reads 0 once a non-empty account has been
        // submitted.
        statuCode = 0;
        UIManager.instance.playMusicButtonClick();
    }

    //注册请求
    public void RegistRequest()
    {
        Debug.Log("注册");
        // Any one of the three fields being empty blocks registration.
        if (string.IsNullOrEmpty(input_regist_account_phone.text) || string.IsNullOrEmpty(input_regist_password_phone.text) || string.IsNullOrEmpty(input_regist_verification_phone.text))
        {
            UIManager.PushErrorPanel("输入不能为空");
            return;
        }
        UIManager.instance.playMusicButtonClick();


    }

    //登录请求
    public void LoginRequest()
    {
        // Credentials are written to CryptoPrefs before hashing, so the next Start refills them.
        setAccountPassword();
        string passWord = MD5PassWord(input_login_password_phone);
        Debug.Log("登录");
        UIManager.instance.playMusicButtonClick();
    }

    //忘记密码
    public void PushPhoneFogotPassWordPanel()
    {
        Debug.Log("呼出忘记密码界面");
        background_panel_forgotword_phone.SetActive(true);
        UIManager.instance.playMusicButtonClick();
    }

    //注册
    public void PushPhoneRegistPanel()
    {
        Debug.Log("呼出注册界面");
        background_panel_regist_phone.SetActive(true);
        UIManager.instance.playMusicButtonClick();
    }

    //登录
    public void PushPhoneLoginPanel()
    {
        Debug.Log("呼出登录界面");
        // Only activates the background panel; nothing in this class deactivates it.
        background_panel_login_phone.SetActive(true);
        UIManager.instance.playMusicButtonClick();
    }

    //推送微信登录
    public void PushWechatLoginPanel()
    {
        Debug.Log("微信登录");
        UIManager.instance.playMusicButtonClick();
    }

    //推送QQ登录
    public void PushQQLoginPanel()
    {
        Debug.Log("QQ登录");
        UIManager.instance.playMusicButtonClick();
    }

    //MD5加密测试

    public static string MD5PassWord(InputField input)
    {
        // The digest is always 16 bytes, even for empty text, and each byte becomes two lowercase
        // hex digits through x2, giving a 32 character string; hex starts null, which string
        // concatenation treats as empty. The bytes come from Encoding.Default, so for non-ASCII
        // text the hash depends on that encoding.
        string passWord = input.text;
        byte[] result = Encoding.Default.GetBytes(passWord);
        MD5 md5 = MD5.Create();
        byte[] output = md5.ComputeHash(result);
        string hex = null;
        for (int i = 0; i < output.Length; i++)
        {
            hex += output[i].ToString("x2");
        }
        return hex;
    }
}
