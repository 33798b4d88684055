/*
 * Joins a car controller, a boat controller and a crane on one object. A static cache of the
 * scene's VehicleType objects backs lookups by vehicleTypeId. ToggleVehicleType hands control
 * between driving and crane mode and enables the matching minimap point. Update pins a car or boat
 * that can't be controlled, keeping only its vertical motion, and holds a controlled boat level.
 */
using UnityEngine;
using System.Collections.Generic;

public class VehicleType : MonoBehaviour
{
    /// <summary>
    /// 可操作载具
    /// </summary>
    public RCCCarControllerV2 targetVehicle;
    /// <summary>
    /// 可操作起重机
    /// </summary>
    public CraneControl targetCrane;
    /// <summary>
    /// 车辆ID
    /// </summary>
    public VehicleType vehicleTypeId;

    /// <summary>
    /// Shared by all instances. GetVehicle fills it from a scene search and prunes destroyed
    /// entries on each lookup.
    /// </summary>
    public static List<VehicleType> vehicleTypeList = new List<VehicleType>();

    public DW_BoatController targetShip;

    public MiniMapPoint mapPoint;

    public MiniMapPoint craneMapPoint;

    /// <summary>
    /// 获得载具类型
    /// </summary>
    /// <param name="targetType"></param>
    /// <returns></returns>
    public static VehicleType GetVehicle(VehicleType targetType,bool initList = false)
    {
        // Walks backwards so RemoveAt doesn't shift entries still to be checked; Unity's == null
        // also catches destroyed objects.
        for (int i = vehicleTypeList.Count - 1; i >= 0; i--)
        {
            if (vehicleTypeList[i] == null)
            {
                vehicleTypeList.RemoveAt(i);
            }
        }
        if (initList)
        {
            vehicleTypeList.Clear();
        }
        // The scene search runs only when the cache is empty, so later vehicles join it only after
        // a call with initList true.
        if (vehicleTypeList.Count == 0)
            vehicleTypeList.AddRange(GameObject.FindObjectsOfType<VehicleType>());
        for (int i = 0; i < vehicleTypeList.Count; i++)
        {
            // Matching compares the vehicleTypeId reference; the first cached vehicle whose id
            // points to the same object wins, and null is returned when none match.
            if (targetType == vehicleTypeList[i].vehicleTypeId)
            {
                return vehicleTypeList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Acts only on cached entries, so nothing is closed until GetVehicle has filled the list.
    /// </summary>
    public static void ClosedAllVehicle()
    {
        for (int i = 0; i < vehicleTypeList.Count; i++)
        {
            if (vehicleTypeList[i] != null)
            {
                vehicleTypeList[i].ToggleVehicleType(false, false);
            }
        }
    }

    public Rigidbody Rigid
    {
        get
        {
            // The boat is checked last, so its rigidbody wins when both a car and a boat are set;
            // null when neither exists.
            Rigidbody rigid = null;
            if (targetVehicle != null)
            {
                rigid = targetVehicle.Rigid;
            }
            if (targetShip != null)
            {
                rigid = targetShip.Rigid;
            }
            return rigid;
        }
    }
    public bool canControl
    {
        get
        {
            bool flag = false;
            if (targetCrane != null)
            {
                flag |= targetCrane.canControl;
            }
            if (targetVehicle != null)
            {
                flag |= targetVehicle.canControl;
            }
            if (targetShip != null)
            {
                flag |= targetShip.canControl;
            }
            return flag;
        }
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor. An object with neither
    /// a car nor a boat becomes its own id.
    /// </summary>
    public void Reset()
    {
        targetVehicle = gameObject.GetComponent<RCCCarControllerV2>();
        targetShip = gameObject.GetComponent<DW_BoatController>();
        if ((targetVehicle == null && targetShip == null))
        {
            vehicleTypeId = this;
        }
        targetCrane = gameObject.GetComponent<CraneControl>();
    }

    // Update is called once per frame
    public void Update()
    {
        if (targetVehicle != null)
        {
            if (targetVehicle.canControl==false)
            {
                // Only vertical velocity survives, so a parked car can still settle. For example,
                // (3, -2, 5) becomes (0, -2, 0).
                targetVehicle.Rigid.velocity = Vector3.up * targetVehicle.Rigid.velocity.y;
                targetVehicle.Rigid.angularVelocity = Vector3.zero;
            }

        }
        if (targetShip != null)
        {
            if (targetShip.canControl == false)
            {
                targetShip.Rigid.velocity = Vector3.up * targetShip.Rigid.velocity.y;
                targetShip.Rigid.angularVelocity = Vector3.zero;
            }
            else
            {
                // Keeps only the yaw, zeroing pitch and roll every frame while the boat is driven.
                targetShip.Rigid.transform.rotation = Quaternion.Euler(
                        targetShip.Rigid.transform.rotation.eulerAngles.y * Vector3.up);
            }
        }
    }
    public void ToggleVehicleType(bool controlFlag, bool isCraneControl)
    {
        // Car and boat control is set here when there is no crane, when entering crane mode, or
        // when turning control off. With a crane, the ChangeControl callback also sets it, and
        // that callback alone does so when a crane vehicle returns to driving.
        if (targetCrane == null || isCraneControl == true || controlFlag == false)
            ToggleVehicleControl(controlFlag);
        if (targetCrane != null)
        {
            targetCrane.ChangeControl(isCraneControl, () =>
            {
                ToggleVehicleControl(controlFlag);
            });
        }
        if(mapPoint!=null)
            mapPoint.enabled = controlFlag;
        if (craneMapPoint != null)
            craneMapPoint.enabled = isCraneControl;
    }
    /// <summary>
    /// 获得摄像机跟踪点
    /// </summary>
    /// <returns></returns>
    public Transform CameraTarget(bool isCraneControl)
    {
        Transform target = null;

        // Priority goes to the crane camera point (crane mode only), then the car's transform,
        // then the boat's. Returns null if none apply.
        if (target == null)
            if (targetCrane != null && isCraneControl == true)
            {
                target = targetCrane.craneCameraTarget;
            }
        if (target == null)
            if (targetVehicle != null)
            {
                target = targetVehicle.transform;
            }
        if (target == null)
            if (targetShip != null)
            {
                target = targetShip.transform;
            }
        return target;
    }
    public void ToggleVehicleControl(bool controlFlag)
    {
        if (targetVehicle != null)
        {
            targetVehicle.canControl = controlFlag;
        }
        if (targetShip != null)
        {
            targetShip.canControl = controlFlag;
        }

    }
}
