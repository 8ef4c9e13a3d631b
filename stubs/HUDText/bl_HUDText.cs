// Stand-in for bl_HUDText and bl_Guidance (UI HUD Text asset): NewText shows a floating text as a
// child object holding a UI Text at the target's position, removed after lifeTime seconds.
using UnityEngine;
using UnityEngine.UI;

public enum bl_Guidance { Up, RightDown }

public class bl_HUDText : MonoBehaviour
{
    public float lifeTime = 1.5f;

    public void NewText(string text, Transform trans, Color color, int size, float speed, float yAcceleration,
        float yAccelerationScaleFactor, bl_Guidance movement)
    {
        GameObject go = new GameObject("NewText");
        go.transform.SetParent(transform, false);
        if (trans != null) go.transform.position = trans.position;
        Text t = go.AddComponent<Text>();
        t.text = text;
        t.color = color;
        Destroy(go, lifeTime);
    }
}
