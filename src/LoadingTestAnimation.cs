/*
 * Runs a timed loading screen that cycles dots on a text and moves a slider on elapsed time alone,
 * then loads the first level once the slider is full. Children are found by index, 3 for the text
 * and 1 for the slider, so their order under this object must stay the same.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingTestAnimation : MonoBehaviour {
    private Text loading_text;
    private Slider loading_slider;
    private float animation_text_timer = 0f;
    private float animation_slider_timer = 0f;
    
    private void Start()
    {
        loading_text = this.transform.GetChild(3).GetComponent<Text>();
        loading_slider = this.transform.GetChild(1).GetComponent<Slider>();
    }

    private void Update()
    {

        LoadTextAnimation();
        LoadSliderAnimation();

    }

    void LoadTextAnimation()
    {

        // The timer grows by 2 per second, so each stage lasts 0.5 s: none, one, two, then three
        // dots. On reaching 4 it resets to 0, and the dots stay at three for that frame.
        animation_text_timer += Time.deltaTime * 2f;
        switch ((int)animation_text_timer)
        {
            case 0: loading_text.text = string.Empty; break;
            case 1: loading_text.text = "。"; break;
            case 2: loading_text.text = "。。"; break;
            case 3: loading_text.text = "。。。"; break;
            case 4: animation_text_timer = 0; break;
            default:break;
        }
    }

    void LoadSliderAnimation()
    {
        animation_slider_timer += Time.deltaTime;
        // Grows by 0.3 per second, so a slider with the default 0–1 range fills in about 3.3 s; a
        // full bar goes on to the first level.
        loading_slider.value = animation_slider_timer * 0.3f;
        // Slider.value is clamped to maxValue, so this holds once the raw product passes the
        // maximum.
        if (loading_slider.value >= loading_slider.maxValue)
        {
            SceneManager.LoadScene(GlobalControll.Instance.level1);
        }

    }

}
