/*
 * Logs the direction of an arrow key pressed this frame. The else-if chain checks left, right, up
 * and down in that order and logs only the first match.
 */
using UnityEngine;

public class lizardControll : MonoBehaviour
{
    public GameObject obj;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //移动判断
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            Debug.Log("left");
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            Debug.Log("right");
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            Debug.Log("up");
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            Debug.Log("down");
        }
    }

}
