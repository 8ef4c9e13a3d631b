// Stand-in for Cinemachine's CinemachineVirtualCamera and LensSettings (Unity Cinemachine package):
// keeps the followed target and the lens field of view the game sets; nothing is rendered.
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float FieldOfView;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow;
        public LensSettings m_Lens = new LensSettings { FieldOfView = 60 };
    }
}
