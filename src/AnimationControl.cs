/*
 * Pauses this object's Animator while the component is disabled and restores normal speed when it
 * is enabled.
 */
using UnityEngine;

public class AnimationControl : MonoBehaviour
{
    private void OnEnable()
    {
        transform.GetComponent<Animator>().speed = 1;
    }
    private void OnDisable()
    {
        transform.GetComponent<Animator>().speed = 0;
    }
}
