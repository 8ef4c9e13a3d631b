/*
 * Each frame, rotates the arm about Z so it points from the muzzle's screen position toward the
 * mouse, offset by off_set degrees.
 */
using UnityEngine;
using UnityEngine.UI;

public class mock_aim_controller : MonoBehaviour
{
    public Transform muzzle;
    public Transform arm;
    public float off_set;

    void Update()
    {
        Vector3 difference = Input.mousePosition - Camera.main.WorldToScreenPoint(muzzle.position);
        // Atan2 measures from +X, so a difference of (0, 10) gives 90.
        float rotateZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        arm.rotation = Quaternion.Euler(0f, 0f, rotateZ + off_set);
    }
}
