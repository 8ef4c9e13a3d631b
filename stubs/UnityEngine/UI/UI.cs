// Stand-in for Unity UI (UnityEngine.UI: Graphic, Text, Image, RawImage, Selectable, Button, Slider,
// Scrollbar, InputField) and UnityEngine's RectTransform, Canvas, CanvasGroup: they hold their values
// and raise their events; nothing is drawn (the `screen` device command lists the texts, images,
// buttons and sliders).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectTransform : Transform { }
    public class Canvas : Behaviour { }
    public class CanvasGroup : Behaviour { public float alpha = 1; }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        Material mat;
        public Material material { get => mat ??= new Material(); set => mat = value; }
        public RectTransform rectTransform => transform as RectTransform;
    }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }
    public class RawImage : Graphic { public Texture texture; }

    public class Selectable : UIBehaviour { public bool interactable = true; }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// The minimum stays 0: there is no minValue setter here, unlike Unity's Slider.
        /// </summary>
        float min = 0, max = 1, val;
        public float maxValue { get => max; set { max = value; Set(val); } }
        public float value { get => val; set => Set(value); }
        void Set(float v)
        {
            v = Mathf.Clamp(v, min, max);
            if (v == val) return;
            val = v;
            // Listeners run only for objects in a scene here; Unity's Slider invokes
            // onValueChanged on any change of the value.
            if (gameObject != null && gameObject.InScene) onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable { public float value; }

    public class InputField : Selectable { public string text = ""; }
}

namespace UnityEngine.UI.Extensions { internal static class Namespace { } }
namespace UnityEngine.SocialPlatforms { internal static class Namespace { } }
