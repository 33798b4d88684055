/*
 * Drives a vehicle's brake, reverse and turn signal objects from a car controller's inputs and its
 * rigidbody velocity. Start finds the controller, collects the signal flags in the hierarchy when
 * none are assigned, makes each flag with an empty list control its own object, and switches every
 * signal off. Each Update derives the signal states and then pushes them to every flag by its
 * type, also to the flags of any added managers. Only brake, left, right and reverse flags are
 * switched; other signal types are left as they are.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 车辆灯光管理类
/// </summary>
public class VehicleSignalManager : MonoBehaviour
{
    

    /// <summary>
    /// 目标游戏车辆
    /// </summary>
    RCCCarControllerV2 userCar;

    /// <summary>
    /// 目标游戏车辆刚体
    /// </summary>
    public Rigidbody _Rigid;

    /// <summary>
    /// 目标 灯光控制
    /// </summary>
    public VehicleSignalFlag[] signalFlags;




    /// <summary>
    /// 是否 刹车
    /// </summary>
    public bool inBraking;

    /// <summary>
    /// 是否 左转向灯
    /// </summary>
    public bool inTurnLeftIndicator;
    /// <summary>
    /// 是否 右转向灯
    /// </summary>
    public bool inTurnRightIndicator;

    /// <summary>
    /// 在倒档
    /// </summary>
    public bool InReverse;

    /// <summary>
    /// 自动设置转向灯
    /// </summary>
    public bool autoTurnIndicator = true;
    /// <summary>
    /// 本地速度
    /// </summary>
    public Vector3 localVelocity=Vector3.zero;


    /// <summary>
    /// 附加信号 管理类
    /// <para>可以添加在座椅上面的灯</para>
    /// </summary>
    [SerializeField]
    private List<VehicleSignalManager> additionSignalManager = new List<VehicleSignalManager>();


    /// <summary>
    /// 信号灯刚体
    /// </summary>
    public Rigidbody Rigid
    {
        // Looks up the Rigidbody on the car's object when no rigidbody is assigned, and keeps it
        // for later calls.
        get
        {
            if (_Rigid == null && userCar != null)
            {
                _Rigid = userCar.GetComponent<Rigidbody>();
            }
            return _Rigid;
        }
    }


    /// <summary>
    /// 初始化
    /// </summary>
    void Reset()
    {
        
        // Unity calls Reset in the editor; Start repeats the lookup when the controller is still
        // missing at runtime.
        userCar = this.GetComponent<RCCCarControllerV2>();
    }

    // Start is called before the first frame update
    void Start()
    {
        if (userCar == null)
        {
            userCar = this.GetComponent<RCCCarControllerV2>();
        }


        // Flags are gathered automatically only when the array is empty, so a hand-filled array is
        // kept.
        if (signalFlags.Length == 0)
        {
            GetSignalFlags();
        }

        // Runs before ToggleAllOff so that a flag with an empty list already controls its own
        // object when the lights are turned off.
        CheckItems();

        ToggleAllOff();
    }


    [ContextMenu("GetSignalFlags")]
    /// <summary>
    /// 获取信号
    /// </summary>
    public void GetSignalFlags()
    {
        // The child search covers this object and its active children, since inactive ones are
        // skipped by default.
        signalFlags = this.gameObject.GetComponentsInChildren<VehicleSignalFlag>();
        CheckItems();
    }

    [ContextMenu("ToggleAllOff")]
    /// <summary>
    /// 切换所有状态到关闭状态
    /// </summary>
    public void ToggleAllOff()
    {
        // Clears the four states and then pushes them, so every driven light goes off; the next
        // Update may turn them back on from input.
        inBraking = false;
        inTurnLeftIndicator = false;
        inTurnRightIndicator = false;
        InReverse = false;

        FreshVehicleSignalState();
    }

    [ContextMenu("CheckItems")]
    /// <summary>
    /// 检测所有类的对象是否正确
    /// </summary>
    public void CheckItems()
    {
        for (int i = 0; i < signalFlags.Length; i++)
        {
            // Null entries in the array are skipped rather than stopping the loop.
            if (signalFlags[i] == null) continue;

            signalFlags[i].CheckItems();
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Without a controller the states are neither updated nor pushed, so the lights stay as
        // Start left them.
        if (userCar == null) { return; }

        FreshVehicleInputState();


        FreshVehicleSignalState();
    }

    /// <summary>
    /// 刷新 车辆 输入状态
    /// </summary>
    public void FreshVehicleInputState()
    {
        // The velocity is turned into this object's axes so that z is forward speed. Braking then
        // means handbrake, or throttle against the motion: motorInput 0.5 while z is -2 counts as
        // braking.
        localVelocity = transform.InverseTransformDirection(Rigid.velocity);

        // 刷新 刹车状态
        inBraking = userCar.inHandbrakeInput || ((userCar.motorInput > 0.1f) && (localVelocity.z < -0.1f)) || ((userCar.motorInput < -0.1f) && (localVelocity.z > 0.1f));

        // The reverse state latches: it turns on only while moving backward with negative throttle
        // and turns off only while moving forward with positive throttle, so between those cases
        // it keeps its last value.
        if (InReverse == false && (localVelocity.z < -0.1) && userCar.motorInput < -0.1)
        {
            InReverse = true;
        }
        else
        if (InReverse == true && (localVelocity.z > 0.1) && userCar.motorInput > 0.1)
        {
            InReverse = false;
        }


        // With this option off the turn states are left as set from outside and only pushed to the
        // lights.
        if (autoTurnIndicator)
        {

            // Indicators light only while steering and throttle both pass 0.1 in magnitude, so
            // steer -0.5 with no throttle leaves both off.
            inTurnLeftIndicator = userCar.steerInput < -0.1f && Mathf.Abs(userCar.motorInput) > 0.1f;
            inTurnRightIndicator = userCar.steerInput > 0.1f && Mathf.Abs(userCar.motorInput) > 0.1f;

        }
    }

    [ContextMenu("FreshVehilceSignalState")]
    /// <summary>
    /// 刷新 车辆 灯光状态
    /// </summary>
    public void FreshVehicleSignalState()
    {
        // Added managers' flags are driven by this manager's states, not their own.
        FreshVehicleSignalState(this, this.signalFlags);

  

        for (int i = 0; i < additionSignalManager.Count; i++)
        {
            FreshVehicleSignalState(this, additionSignalManager[i].signalFlags);
        }

    }

    /// <summary>
    /// 刷新车辆信号状态
    /// </summary>
    /// <param name="manager"></param>
    /// <param name="signalFlags"></param>
    private static void FreshVehicleSignalState(VehicleSignalManager manager, VehicleSignalFlag[] signalFlags)
    {
        // A null flag array, such as one never filled on an added manager, is skipped.
        if (manager == null || signalFlags == null)
        {
            return;
        }

        for (int i = 0; i < signalFlags.Length; i++)
        {
            // 获取 当个 灯光信号
            VehicleSignalFlag signalFlag = signalFlags[i];

            if (signalFlag == null)
            {
                continue;
            }

            // The type picks which state a flag follows; headlight and generic indicator flags
            // match no branch and are never switched here.
            if (signalFlag.signalType == VehicleSignalFlag.SignalType.BrakeLight)
            {
                signalFlag.ToggleObject(manager.inBraking);
            }
            else
            if (signalFlag.signalType == VehicleSignalFlag.SignalType.TurnIndicatorLeft)
            {
                signalFlag.ToggleObject(manager.inTurnLeftIndicator);
            }
            else
            if (signalFlag.signalType == VehicleSignalFlag.SignalType.TurnIndicatorRight)
            {
                signalFlag.ToggleObject(manager.inTurnRightIndicator);
            }
            else
            if(signalFlag.signalType == VehicleSignalFlag.SignalType.ReverseLight)
            {
                signalFlag.ToggleObject(manager.InReverse);
            }
        }
    }

    /// <summary>
    /// 添加 附加信号管理类
    /// </summary>
    public void AddAdditionSignalManager(VehicleSignalManager manager)
    {
        // 添加 不能 为空 ，且 不存在与之前
        if (manager != null && !additionSignalManager.Contains(manager))
        {
            // 添加对象
            additionSignalManager.Add(manager);

            // Makes flags on the added manager that have empty lists control their own objects
            // before this manager starts driving them.
            manager.CheckItems();
        }
    }

    /// <summary>
    /// 移除 附加信号管理类
    /// </summary>
    /// <param name="manager"></param>
    public void RemoveAdditionSignalManager(VehicleSignalManager manager)
    {
        // 检测 是否存在之前
        if (additionSignalManager.Contains(manager))
        {
            // 移除对象
            additionSignalManager.Remove(manager);

            // The removed manager clears its own states and pushes them, so its lights go off.
            if (manager != null)
            {
                manager.ToggleAllOff();
            }
        }
    }
}
