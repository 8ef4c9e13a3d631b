using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown label on the verification button. Shows whole seconds counted down from 60.
/// </summary>
public class VerificationText : MonoBehaviour
{
    private Text text;

    private float timer = 60f;
    // Use this for initialization
    void Start()
    {
        text = this.gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        // The cast truncates, so 59.9 shows as 59.
        text.text = ((int)timer) + "  S";
    }
    /// <summary>
    /// Resets the timer for the next show and hides the parent as well.
    /// </summary>
    void OnDisable()
    {
        timer = 60f;
        transform.parent.gameObject.SetActive(false);
    }
}
