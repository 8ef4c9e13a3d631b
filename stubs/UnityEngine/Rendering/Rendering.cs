// Stand-in for UnityEngine's rendering side (Unity engine): Sprite, Texture, Material, Renderer,
// SpriteRenderer, Bounds, Camera (screen and world map 1:1), ParticleSystem, Screen, GL, GUILayout,
// AnimationCurve. They keep the values set on them; nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object { }
    public class Material : Object { public Color color = Color.white; }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        Material mat;
        public Material material { get => mat ??= new Material(); set => mat = value; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
        public Vector2 size = Vector2.one;
        public override Bounds bounds
        {
            get { Vector3 s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0)); }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main
        {
            get
            {
                var all = Engine.AllActive().SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToList();
                // With no enabled camera tagged MainCamera, this falls back to the first enabled
                // one; Unity's Camera.main gives null then.
                return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
            }
        }
        /// <summary>
        /// Screen x and y equal world x and y here, whatever orthographicSize or the screen size;
        /// Unity scales by both.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x, p.y, p.z - transform.position.z);
        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, p.y, transform.position.z), Vector3.forward);
    }

    /// <summary>No view holds one, so nothing plays: it is always stopped.</summary>
    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            internal ParticleSystem ps;
            public Color startColor { get => ps.startColor; set => ps.startColor = value; }
        }
        public Color startColor = Color.white;
        public MainModule main => new MainModule { ps = this };
        public bool isStopped => true;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed height; Unity reports the real screen or window height.
        /// </summary>
        public static int height => 1080;
    }

    public static class GL { public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { } }

    public class GUIStyle { }
    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect, string text, string style) { }
        public static void EndArea() { }
        public static void Space(float pixels) { }
        public static void Label(string text, GUIStyle style) { }
    }

    [Serializable] public struct Keyframe { public float time, value; public Keyframe(float time, float value) { this.time = time; this.value = value; } }
    /// <summary>Linear between its keys (Unity's are smooth); no keys gives 0.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time) return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }
}
