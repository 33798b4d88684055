// Stand-in for Easy Touch Controls' input: touch axes ("TX", "TY") that the host sets and the game reads.
using System.Collections.Generic;

public static class ETCInput
{
    static Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string axisName)
    {
        float v;
        return axes.TryGetValue(axisName, out v) ? v : 0;
    }

    public static void SetAxis(string axisName, float value)
    {
        axes[axisName] = value;
    }

    internal static void ResetAll()
    {
        axes.Clear();
    }
}
