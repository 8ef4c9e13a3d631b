using UnityEngine;

/// <summary>
/// Has no behaviour.
/// </summary>
public class Apathfinding : MonoBehaviour
{
  
    // Use this for initialization
    void Start()
    {
       
    }
}
