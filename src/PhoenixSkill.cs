/*
 * Turns the object by -2 degrees about the z axis each physics step.
 */
using UnityEngine;

public class PhoenixSkill : MonoBehaviour
{
    private void FixedUpdate()
    {
        transform.Rotate(0, 0, -2);
    }
}
