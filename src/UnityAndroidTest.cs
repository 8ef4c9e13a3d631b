/*
 * Gets the running Android activity in Start; each button press then calls that activity's Java
 * add method with 56 and 100 and writes the integer result into the text label.
 */
using UnityEngine.UI;
using UnityEngine;

public class UnityAndroidTest : MonoBehaviour
{
    AndroidJavaObject jo;

    public Transform canvasTras;
    public Text text;
    public Button btn;
    // Start is called before the first frame update
    void Start()
    {
        //初始化一个Java类
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //获取到当前安卓运行的 Activity实例对象。
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        btn.onClick.AddListener(click);
    }

    public void click()
    {
        
        int n = jo.Call<int>("add", 56, 100);
        text.text ="56+100=" +n;


    }


}
