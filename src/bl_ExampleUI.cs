/*
 * Draws a fixed on-screen help box holding two instruction labels, both using the
 * Inspector-assigned Style.
 */
using UnityEngine;

public class bl_ExampleUI : MonoBehaviour
{
    public GUIStyle Style;
    void OnGUI()
    {
        // The box is 300 by 100 pixels, placed at x 10, y 0.
        GUILayout.BeginArea(new Rect(10, 0, 300, 100), string.Empty, "box");
        
        GUILayout.Space(5);
        GUILayout.Label("  - click spheres to see the <color=orange>example</color>", Style);
        GUILayout.Space(20);
        GUILayout.Label("  - hold down the left click \n    to rotate with the mouse.", Style);
        GUILayout.EndArea();
    }
}
