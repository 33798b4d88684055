// Stand-in for Standard Assets' CrossPlatformInput: virtual axes and buttons that the host or the touch
// buttons set and the game reads. An AxisTouchButton, while pressed, makes its axis read axisValue.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> buttons = new HashSet<string>();

        public static float GetAxis(string name)
        {
            float v;
            return axes.TryGetValue(name, out v) ? v : 0;
        }

        public static bool GetButton(string name) { return buttons.Contains(name); }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void SetButtonDown(string name) { buttons.Add(name); }
        public static void SetButtonUp(string name) { buttons.Remove(name); }

        internal static void ResetAll()
        {
            axes.Clear();
            buttons.Clear();
        }
    }

    public class AxisTouchButton : MonoBehaviour
    {
        public string axisName = "Horizontal";
        public float axisValue = 1;
        public bool pressed;
        string pressedAxis;

        void Update()
        {
            if (pressedAxis != null && (!pressed || pressedAxis != axisName))
            {
                CrossPlatformInputManager.SetAxis(pressedAxis, 0);
                pressedAxis = null;
            }
            if (pressed)
            {
                CrossPlatformInputManager.SetAxis(axisName, axisValue);
                pressedAxis = axisName;
            }
        }
    }
}

namespace UnityStandardAssets.Utility
{
    // The namespace BusParkMission names; nothing of it is used.
    internal static class UtilityNamespace
    {
    }
}
