using UnityEngine;

public class Logo : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Moving to the last sibling every frame keeps this UI element drawn above its siblings.
        transform.SetSiblingIndex(transform.parent.childCount - 1);
    }
}
