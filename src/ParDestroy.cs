using UnityEngine;

public class ParDestroy : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Destroyed one second after it starts.
        Destroy(gameObject, 1);
    }
}
