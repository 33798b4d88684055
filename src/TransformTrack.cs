/*
 * Makes one transform follow another's position and rotation every frame, with each axis
 * multiplied by a flag vector, so (1,0,1) copies x and z and pins y to zero. Position and rotation
 * are handled separately and each pair can use different transforms, local or world space, or be
 * skipped when either transform is unassigned. The intermediate values stay in public fields, so
 * the inspector shows the last copy.
 */
using UnityEngine;


public class TransformTrack : MonoBehaviour
{
    /// <summary>
    /// 临时存储数据
    /// </summary>
    public Vector3 tempValue;


    /// <summary>
    /// 目标跟踪位置 Transform
    /// </summary>
    public Transform targetTrackPositionTransform;

    /// <summary>
    /// 当前位置 Transform
    /// </summary>
    public Transform currentPositionTransform;

    /// <summary>
    /// 目标位置值
    /// </summary>
    public Vector3 targetPositionValue;

    /// <summary>
    /// 目标位置使用局部空间
    /// </summary>
    public bool trackPositionUseLocalSpace;

    /// <summary>
    /// 跟踪位置标志
    /// </summary>
    public Vector3 trackPositionFlag = Vector3.one;


    /// <summary>
    /// 目标跟踪旋转 Transform
    /// </summary>
    public Transform targetTrackRotationTransform;

    /// <summary>
    /// 当前旋转 Transform
    /// </summary>
    public Transform currentRotationTransform;

    /// <summary>
    /// 跟踪旋转标志
    /// </summary>
    public Vector3 trackRotationFlag = Vector3.one;

    /// <summary>
    /// 目标跟踪旋转值
    /// </summary>
    public Vector3 targetRotaitionValue;

    /// <summary>
    /// 目标跟踪旋转 使用局部空间
    /// </summary>
    public bool trackRotationUseLocalSpace;


    /// <summary>
    /// Defaults both followers to this object's own transform when the component is added or reset
    /// in the editor.
    /// </summary>
    public void Reset()
    {
        currentPositionTransform = transform;
        currentRotationTransform = transform;
    }

    /// <summary>
    /// Runs the copy every frame, so the follower is overwritten whatever else moves it.
    /// </summary>
    public void Update()
    {
        TrackInfo();
    }

    /// <summary>
    ///  设置 完成跟踪
    /// </summary>
    [ContextMenu("TrackInfo")]
    public void TrackInfo()
    {
        // 跟踪 位置 
        if (currentPositionTransform != null && targetTrackPositionTransform != null)
        {
            // The local option copies localPosition into localPosition, which gives the same world
            // result only when both transforms sit under similar parents.
            if (trackPositionUseLocalSpace)
            {
                tempValue = targetTrackPositionTransform.localPosition;

                // A flag of 0.5 halves the axis, so source x 10 puts the follower at x 5.
                targetPositionValue.x = tempValue.x * trackPositionFlag.x;

                targetPositionValue.y = tempValue.y * trackPositionFlag.y;

                targetPositionValue.z = tempValue.z * trackPositionFlag.z;


                // The local result is written into the follower's local space.
                currentPositionTransform.localPosition = targetPositionValue;
            }
            else
            {

                tempValue = targetTrackPositionTransform.position;

                targetPositionValue.x = tempValue.x * trackPositionFlag.x;

                targetPositionValue.y = tempValue.y * trackPositionFlag.y;

                targetPositionValue.z = tempValue.z * trackPositionFlag.z;


                // In world space the scaled source position is used as an absolute world
                // coordinate.
                currentPositionTransform.position = targetPositionValue;
            }
        }

        // 跟踪 旋转 
        if (currentRotationTransform != null && targetTrackRotationTransform != null)
        {
            if (trackRotationUseLocalSpace)
            {
                // Source angles are read as Euler values in the 0 to 360 range, so scaling them is
                // not symmetric around zero: a -90 turn reads as 270, and a flag of 0.5 gives 135
                // rather than -45.
                tempValue = targetTrackRotationTransform.localRotation.eulerAngles;

                targetRotaitionValue.x = tempValue.x * trackRotationFlag.x;

                targetRotaitionValue.y = tempValue.y * trackRotationFlag.y;

                targetRotaitionValue.z = tempValue.z * trackRotationFlag.z;


                // The scaled angles are turned back into a quaternion for the follower's local
                // rotation.
                currentRotationTransform.localRotation = Quaternion.Euler(targetRotaitionValue);
            }
            else
            {

                tempValue = targetTrackRotationTransform.rotation.eulerAngles;

                targetRotaitionValue.x = tempValue.x * trackRotationFlag.x;

                targetRotaitionValue.y = tempValue.y * trackRotationFlag.y;

                targetRotaitionValue.z = tempValue.z * trackRotationFlag.z;


                // The world rotation branch sets the follower's absolute rotation from the scaled
                // angles.
                currentRotationTransform.rotation = Quaternion.Euler(targetRotaitionValue);
            }
        }
    }



}
