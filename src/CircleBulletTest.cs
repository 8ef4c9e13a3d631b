using UnityEngine;

public class CircleBulletTest : MonoBehaviour
{
    public float Speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Spins clockwise 2 degrees per physics step; at 50 steps a second that is 100 degrees per
        // second.
        transform.Rotate(0,0,-2.0f);
    }
}
