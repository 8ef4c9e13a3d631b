using Cinemachine;
using UnityEngine;

public class CameraLoad : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Wakes the child virtual camera "CM vcam1", found even while inactive, and makes it
        // follow this object as soon as it starts.
        transform.Find("CM vcam1").gameObject.SetActive(true);
        transform.Find("CM vcam1").GetComponent<CinemachineVirtualCamera>().Follow = transform;
    }
}
