// Stand-in for EasyTouch and Gesture (HedgehogTeam.EasyTouch): a touch start is the mouse button 0
// going down (the device command `click X Y`); EasyTouch.current holds it during that frame and
// On_TouchStart is raised once per touch from the engine's Updated hook.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public EasyTouch.EvtType type;
    }

    public static class EasyTouch
    {
        public enum EvtType { None, On_TouchStart }

        public delegate void TouchStartHandler(Gesture gesture);

        public static event TouchStartHandler On_TouchStart;

        public static Gesture current =>
            Input.GetMouseButtonDown(0) ? new Gesture { type = EvtType.On_TouchStart } : null;

        static EasyTouch()
        {
            Engine.Updated += () =>
            {
                if (On_TouchStart != null && Input.GetMouseButtonDown(0)) On_TouchStart(current);
            };
        }
    }
}
