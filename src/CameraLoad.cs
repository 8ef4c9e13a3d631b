using Cinemachine;
using UnityEngine;

public class CameraLoad : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Makes the virtual camera "CM vcam1" follow this object as soon as it starts.
        GameObject.Find("CM vcam1").SetActive(true);
        GameObject.Find("CM vcam1").GetComponent<CinemachineVirtualCamera>().Follow = transform;
    }
}
