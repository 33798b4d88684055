/*
 * Holds the camera data for every vehicle and routes camera requests to entries flagged as the
 * current vehicle. The three-argument GetCameraName re-flags all entries for a new vehicle and
 * mode, then refreshes the chooser UIs half a second later. Name lookups by step show or hide a
 * named child of the user car depending on whether the result is "Camera4".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class VehicleTypeCameraList : MonoBehaviour
{
    public List<VehicleTypeCameraData> dataList = new List<VehicleTypeCameraData>();
    /// <summary>
    /// 返回目标相机名称
    /// </summary>
    /// <returns></returns>
    public string GetCameraName(int step)
    {
        string name = string.Empty;
        // There is no break, so if several entries are flagged, the last one decides the name.
        // With none flagged, the result is empty.
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].isCurrentVehicle == true)
            {
                name = dataList[i].GetCameraName(step);
            }
        }
        CheckDriver(name);
        return name;
    }

    private static void CheckDriver(string name)
    {
        // Hides "Chassis/StrongerMan3" on the user car for "Camera4" and shows it for any other
        // name, including empty. It needs userCar and that child to exist.
        if (name == "Camera4")
        {
            CarParkGameRule.Instance.userCar.transform.Find("Chassis/StrongerMan3").gameObject.SetActive(false);
        }
        else{
            CarParkGameRule.Instance.userCar.transform.Find("Chassis/StrongerMan3").gameObject.SetActive(true);
        }
    }
    public string GetCameraNameWithIndex(int index)
    {
        string name = string.Empty;
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].isCurrentVehicle == true)
            {
                name = dataList[i].GetCameraNameWithIndex(index);
            }
        }
        return name;
    }

    public void ToggleTargetControl()
    {
        // All choosers are hidden first, then only flagged entries are shown again.
        for (int i = 0; i < dataList.Count; i++)
        {
            {
                dataList[i].ToggleControl(false);
            }
        }
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].isCurrentVehicle == true)
            {
                dataList[i].ToggleControl(dataList[i].isCurrentVehicle);
            }
        }
        
    }

    public string GetCameraName(int step, VehicleType targetType, bool isCraneControl)
    {
        string name = string.Empty;
        for (int i = 0; i < dataList.Count; i++)
        {
            // Every entry is asked, not just the match, so each one updates its flag and chooser
            // before the name is picked.
            string newName = dataList[i].GetCameraName(step, targetType, isCraneControl);
            if (dataList[i].isCurrentVehicle == true)
            {
                name = newName;
            }
        }
        CheckDriver(name);
        // The delayed refresh ignores timeScale, so it still runs while the game is paused.
        DOVirtual.DelayedCall(0.5f,()=>{ToggleTargetControl();}, true);
        return name;
    }

    public CameraCullByDistanceWithLayer CheckCameraCullConf(CameraCullByDistanceWithLayer oldCameraCull)
    {
        CameraCullByDistanceWithLayer target = null;
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].isCurrentVehicle == true)
            {
                target = dataList[i].targetCameraCullDistance;
            }
        }
        // Copies the current entry's layer name and cull distance onto the given camera cull and
        // applies them; the entry's config, or null, is returned.
        if (target != null && oldCameraCull!=null)
        {
            oldCameraCull.layerName = target.layerName;
            oldCameraCull.cullDistance = target.cullDistance;
            oldCameraCull.SetCullDistance();
        }
        return target;

    }

    /// <summary>
    /// Matches by vehicle and mode instead of by the current flag, taking the first match, and
    /// returns -1 when none matches.
    /// </summary>
    public int GetCameraIndex(VehicleType targetType, bool isCraneControl)
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].CheckIsCurrentVehicle(targetType, isCraneControl))
            {
                return dataList[i].currentViewIndex;
            }
        }
        return -1;
    }
    public int GetCameraIndex()
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].isCurrentVehicle == true)
            {
                return dataList[i].currentViewIndex;
            }
        }
        return -1;
    }
}
