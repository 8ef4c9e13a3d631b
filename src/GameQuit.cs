/*
 * Quits the application when Escape is pressed twice within one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameQuit : MonoBehaviour
{
    int quitPress;
    //间隔时间
    float intervalTime = 1f;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            quitPress++;
            // Each press starts its own timer that zeroes the count 1 s later. Presses at 0 s and
            // 0.6 s quit, while presses at 0 s and 1.2 s each count as 1.
            StartCoroutine(pressCount());

            if (quitPress == 2)
            {
                Application.Quit();
            }
        }
    }

    /// <summary>
    /// 按下事件计数器
    /// </summary>
    /// <returns></returns>
    IEnumerator pressCount()
    {
        yield return new WaitForSeconds(intervalTime);
        quitPress = 0;
    }
}
