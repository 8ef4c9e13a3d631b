// Stand-in for UnityEngine.Input and KeyCode (Unity engine), fed by the device commands of this file:
// tap, drag, click, key and screen (see shared/DESIGN.md). The engine runs one frame after
// each command (not after `screen`), the frame during which a pressed key or mouse button is down.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Only these six keys exist here, with the same numbers as in Unity's KeyCode, so any other
    /// key name fails to parse in the key command.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

    public static class Input
    {
        /// <summary>
        /// Only one pressed key is remembered, so a second key command in the same frame replaces
        /// the first, while Unity reports every key pressed that frame.
        /// </summary>
        static int mouseDownFrame = -1, keyDownFrame = -1;
        static KeyCode keyDown;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Buttons 1 and 2, Unity's right and middle mouse buttons, always give false here.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Time.frameCount == mouseDownFrame;
        public static bool GetKeyDown(KeyCode key) => key == keyDown && Time.frameCount == keyDownFrame;

        static string N(float v) => ((float)Math.Round(v, 2) + 0f).ToString("0.##", CultureInfo.InvariantCulture);
        static string Join(string[] a, int from, int to) => string.Join(" ", a.Skip(from).Take(to - from));
        static GameObject Target(string path)
        {
            var go = Engine.FindPath(path);
            if (go == null) Engine.Out("no active object " + path);
            return go;
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            Engine.Commands["tap"] = a => Tap(Join(a, 0, a.Length));
            Engine.Commands["drag"] = a =>
            {
                string path = Join(a, 0, a.Length - 1);
                var go = Target(path);
                if (go == null) return;
                float v = float.Parse(a[a.Length - 1], CultureInfo.InvariantCulture);
                if (go.GetComponent<Slider>() is Slider s) s.value = v;
                else Engine.Out("drag " + path + ": no slider");
            };
            Engine.Commands["click"] = a =>
            {
                // The click coordinates are stored and hit-tested as world coordinates, while
                // Unity's mousePosition is in screen pixels and only changes when the pointer
                // moves.
                mousePosition = new Vector3(float.Parse(a[0], CultureInfo.InvariantCulture), float.Parse(a[1], CultureInfo.InvariantCulture), 0);
                mouseDownFrame = Time.frameCount;
                var hit = Physics2D.OverlapPoint(mousePosition);
                if (hit) Engine.Send(hit.gameObject, "OnMouseDown", null);
            };
            Engine.Commands["key"] = a =>
            {
                if (!Enum.TryParse(a[0], true, out KeyCode k)) { Engine.Out("unknown key " + a[0]); return; }
                keyDown = k; keyDownFrame = Time.frameCount;
            };
            Engine.Commands["screen"] = a => ShowScreen();
        }

        static void Tap(string path)
        {
            var go = Target(path);
            if (go == null) return;
            if (go.GetComponent<Button>() is Button b)
            {
                if (b.enabled && b.interactable) b.onClick.Invoke();
                else Engine.Out("tap " + path + ": not interactable");
                return;
            }
            Engine.Send(go, "OnDeviceTap", null);
        }

        /// <summary>One line per active UI element (`ui PATH: kind value`) and sprite (`world PATH: sprite NAME at (x, y)`).</summary>
        static void ShowScreen()
        {
            foreach (var go in Engine.AllActive().ToList())
            {
                string p = Engine.PathOf(go);
                foreach (var c in go.GetComponents<Component>())
                {
                    if (c is Behaviour be && !be.enabled) continue;
                    string line = c switch
                    {
                        Text t => "text \"" + t.text?.Replace("\n", "\\n") + "\"",
                        Image i => "image " + (i.sprite ? i.sprite.name : "none") + (i.fillAmount < 1 ? " fill " + N(i.fillAmount) : ""),
                        Button b => "button" + (b.interactable ? "" : " (not interactable)"),
                        Slider s => "slider " + N(s.value),
                        _ => null,
                    };
                    if (line != null) Engine.Out("ui " + p + ": " + line);
                    if (c is SpriteRenderer sr && sr.enabled)
                    {
                        Vector3 pos = go.transform.position;
                        Engine.Out("world " + p + ": sprite " + (sr.sprite ? sr.sprite.name : "none") + " at (" + N(pos.x) + ", " + N(pos.y) + ")");
                    }
                }
            }
        }
    }
}
