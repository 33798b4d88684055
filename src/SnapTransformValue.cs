/*
 * Rounds a transform's local position, rotation angles and scale to the nearest multiple of
 * per-axis step sizes, from the component's context menu. SnapValue runs the three snaps in turn,
 * and each one sends its vector through snapVector3, which applies snapFloat to each axis on its
 * own.
 */
using UnityEngine;

public class SnapTransformValue : MonoBehaviour
{
    public Vector3 localPositionSnapUnit;
    public Vector3 localRotationSnapUnit;
    public Vector3 localScaleSnapUnit;


	[ContextMenu("SnapValue")]
    public void SnapValue()
    {
        SnapLocalPosition();
        SnapLocalRotation();
        SnapLocalScale();
    }


    [ContextMenu("SnapLocalPosition")]
    public void SnapLocalPosition()
    {
        transform.localPosition = snapVector3(transform.localPosition, localPositionSnapUnit);
    }
    [ContextMenu("SnapLocalRotaiton")]
    public void SnapLocalRotation()
    {
        // Snaps the Euler angles read back from the quaternion, which come out in the 0 to 360
        // range, and rebuilds the rotation from them.
        transform.localRotation = Quaternion.Euler(snapVector3(transform.localRotation.eulerAngles, localRotationSnapUnit));
    }
    [ContextMenu("SnapLocalScale")]
    public void SnapLocalScale()
    {
        transform.localScale = snapVector3(transform.localScale, localScaleSnapUnit);
    }

    /// <summary>
    /// An axis whose unit is zero or negative is returned unchanged, so one axis can be left free
    /// while the others snap.
    /// </summary>
    public static Vector3 snapVector3(Vector3 targetValue, Vector3 snapVector3Unit)
    {
        targetValue.x = snapFloat(targetValue.x, snapVector3Unit.x);
        targetValue.y = snapFloat(targetValue.y, snapVector3Unit.y);
        targetValue.z = snapFloat(targetValue.z, snapVector3Unit.z);
        return targetValue;
    }
    public static float snapFloat(float targetValue, float snapFloatUnit)
    {
        if (snapFloatUnit > 0)
        {
            float baseValue = targetValue;
            // The int cast truncates toward zero, so 8 with unit 5 gives 5 and -8 gives -5; the
            // two checks below then fix the rounding.
            targetValue = ((int)(targetValue / snapFloatUnit)) * snapFloatUnit;

            // When more than half a unit was cut off, step up: 8 gives 5, the gap 3 exceeds 2.5,
            // so the result is 10; an exact half such as 7.5 stays at 5.
            if (baseValue - targetValue > snapFloatUnit * 0.5f)
            {
                targetValue += snapFloatUnit;
            }
            // Mirror case for negatives: -8 gives -5, the gap -3 is below -2.5, so the result is
            // -10.
            if (baseValue - targetValue < -snapFloatUnit * 0.5f)
            {
                targetValue -= snapFloatUnit;
            }
        }
        return targetValue;
    }
}
