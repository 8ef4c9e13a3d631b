/*
 * Shows the shared static timer as whole seconds and counts it down each physics step while it is
 * positive.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownTest : MonoBehaviour
{
    Text text;
    public static float timer;
    void Start()
    {
        text = gameObject.GetComponent<Text>();
    }

    private void FixedUpdate()
    {
        if (timer > 0)
        {
            timer -= Time.fixedDeltaTime;
        }
        this.text.text = ((int)timer).ToString();
    }

}
