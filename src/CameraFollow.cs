/*
 * Eases the camera toward target plus Distance each LateUpdate while the static following flag,
 * shared by every instance, is set; StopFollow clears it and snaps to a point.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public static bool following = false;
    public Transform target;
    public Vector3 Distance;
    public float smoothTime = 0.1f;
    private Vector3 cameraVelocity = Vector3.zero;

    private void LateUpdate()
    {
        if (following)
        {
            if (target == null)
            {
                // With no target set, the local player is used.
                target = GameManager.LocalPlayerTransform;
            }
            if (target)
            {
                    transform.position = Vector3.Slerp(transform.position, this.target.position + Distance, this.smoothTime);
            }
        }
    }

    public void StartFollow()
    {
        following = true;
    }

    public void StopFollow(Vector3 pos)
    {
        following = false;
        transform.position = pos;
    }


}
