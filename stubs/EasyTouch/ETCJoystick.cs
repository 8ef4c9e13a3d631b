// Stand-in for ETCJoystick and ETCAxis (EasyTouch Controls, HedgehogTeam): the joystick's axis values
// and its move events, driven by the device command `stick X Y` (holds the active joystick at
// axes X, Y until `stick 0 0`): onMoveStart, then onMoveSpeed each frame, then onMoveEnd.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class ETCAxis
{
    public float axisValue;
}

public class ETCJoystick : MonoBehaviour
{
    public class OnMoveStartHandler : UnityEvent { }
    public class OnMoveSpeedHandler : UnityEvent<Vector2> { }
    public class OnMoveEndHandler : UnityEvent { }

    public OnMoveStartHandler onMoveStart = new OnMoveStartHandler();
    public OnMoveSpeedHandler onMoveSpeed = new OnMoveSpeedHandler();
    public OnMoveEndHandler onMoveEnd = new OnMoveEndHandler();
    public ETCAxis axisX = new ETCAxis();
    public ETCAxis axisY = new ETCAxis();

    [NonSerialized] bool held, moving;
    static ETCJoystick current;

    internal override void EngineUpdate()
    {
        try
        {
            if (held)
            {
                if (!moving) { moving = true; onMoveStart.Invoke(); }
                onMoveSpeed.Invoke(new Vector2(axisX.axisValue, axisY.axisValue));
            }
            else if (moving)
            {
                moving = false;
                onMoveEnd.Invoke();
            }
        }
        catch (Exception e) { Engine.LogException(e); }
    }

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Register()
    {
        // Only the stick command moves this stub, never touches: it takes the first enabled
        // joystick on an active object and clamps both axes, so stick 2 0.5 gives axes 1 and 0.5.
        Engine.Commands["stick"] = args =>
        {
            float x = float.Parse(args[0], CultureInfo.InvariantCulture);
            float y = float.Parse(args[1], CultureInfo.InvariantCulture);
            bool hold = x != 0 || y != 0;
            if (hold && (current == null || !current.isActiveAndEnabled))
                current = Engine.AllActive().Select(g => g.GetComponent<ETCJoystick>()).FirstOrDefault(j => j != null && j.enabled);
            if (current == null)
            {
                if (hold) Engine.Out("stick: no active ETCJoystick");
                return;
            }
            current.held = hold;
            current.axisX.axisValue = Mathf.Clamp(x, -1, 1);
            current.axisY.axisValue = Mathf.Clamp(y, -1, 1);
        };
    }
}
