using UnityEngine;

/// <summary>
/// Empty component; adding it to a GameObject changes no behaviour.
/// </summary>
public class FSM : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
