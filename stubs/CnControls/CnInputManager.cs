// Replacement for CnControls' CnInputManager: named axes that the virtual joystick (the host) sets; an unset axis reads 0.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        static CnInputManager() { FrameDriver.WorldReset += () => axes.Clear(); }

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

        // Stand-in only: the host's virtual joystick sets an axis (-1..1); it holds until set again or the world is reset.
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
    }
}
