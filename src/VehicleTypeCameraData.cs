/*
 * Camera setup for one vehicle entry: a ring of camera names with a stored current index, a
 * culling config and an optional chooser UI. Lookups by step or index wrap the index into range
 * and keep it. The three-argument lookup also records whether this entry is the active vehicle and
 * shows or hides its chooser to match.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

[System.Serializable]
public class VehicleTypeCameraData
{
    /// <summary>
    /// 本地是否为当前车辆
    /// </summary>
    public bool isCurrentVehicle;
    /// <summary>
    /// 相机列表
    /// </summary>
    public List<string> cameraName = new List<string>();
    /// <summary>
    /// 目标车辆类型
    /// </summary>
    public VehicleType vehicleTypeId;
    /// <summary>
    /// 目标像机配置
    /// </summary>
    public CameraCullByDistanceWithLayer targetCameraCullDistance;
    /// <summary>
    /// 载具选择器UI
    /// </summary>
    public GameObject ctrlChooseRoot;
    /// <summary>
    /// 当前用户摄像机索引
    /// </summary>
    public int currentViewIndex;

    /// <summary>
    /// 获得相机名字
    /// </summary>
    /// <param name="step"></param>
    /// <returns></returns>
    public string GetCameraName(int step)
    {
        return GetCameraNameWithIndex(currentViewIndex + step);
    }
    public string GetCameraNameWithIndex(int index)
    {
        if (cameraName.Count == 0)
        {
            Debug.Log("Error Camera Name List");
            return string.Empty;
        }
        // Wraps in both directions. With 3 names, index 4 gives 1 and index -1 gives 2 (-1 % 3 is
        // -1, plus 3). The wrapped value is stored as currentViewIndex.
        currentViewIndex = index;
        currentViewIndex %= cameraName.Count;
        if (currentViewIndex < 0)
            currentViewIndex += cameraName.Count;
        return cameraName[currentViewIndex];
    }
    /// <summary>
    /// 获得相机名字
    /// </summary>
    /// <param name="step"></param>
    /// <param name="targetType"></param>
    /// <param name="isCraneControl"></param>
    /// <returns></returns>
    public string GetCameraName(int step, VehicleType targetType, bool isCraneControl)
    {
        string name = string.Empty;
        // Entries that don't match return an empty name and keep their currentViewIndex.
        if (CheckIsCurrentVehicle(targetType, isCraneControl))
        {
            name = GetCameraName(step);
            isCurrentVehicle = true;
        }
        else
        {
            isCurrentVehicle = false;
        }
        ToggleControl(isCurrentVehicle);
        return name;
    }
    public void ToggleControl(bool flag)
    {
        if (ctrlChooseRoot != null)
        {
            ctrlChooseRoot.gameObject.SetActive(flag);
        }
    }
    public bool CheckIsCurrentVehicle(VehicleType targetType, bool isCraneControl)
    {
        // A match needs the same id and a fitting mode: vehicles with a crane match only in crane
        // mode, those without one only outside it.
        return
            targetType.vehicleTypeId == vehicleTypeId.vehicleTypeId &&
            ((vehicleTypeId.targetCrane == null && isCraneControl == false) ||
            (vehicleTypeId.targetCrane != null && isCraneControl == true));
    }
}
