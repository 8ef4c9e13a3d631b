// Stand-in for UnityEngine.EventSystems (Unity UI): UIBehaviour, the base of the UI components.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}
