/*
 * Drives the car's cosmetic parts each frame from the vehicle controller and the cross-platform
 * input: dashboard needles, the steering wheel, indicator lights, brake lights and a repeating
 * reverse beep. Lights and the beep respond only while the vehicle's canControl is true. Each
 * group of lights is switched through SetLightsOn.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CarLightsCtrl : MonoBehaviour {

    public RCCCarControllerV2 targetVehicle;

    public GameObject[] breakLight;
    public GameObject[] rightLight;
    public GameObject[] leftLight;
    bool isBackPlaying;

    public CarInsideRadio radioui;
    public Transform steeringWheel;
    float nowWheelAngle;

    public Transform insideSpeedArrow;
    public Transform insideRpmArrow;
    public Transform insideWaterArrow;

 
    // Use this for initialization
    void Start()
    {
        // Falls back to a controller on the same object; Update needs one.
        if (targetVehicle == null)
            targetVehicle = gameObject.GetComponent<RCCCarControllerV2>();
        if (radioui!=null)
        {
            radioui.StartPlay();
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // The water needle gates all gauges; with it set, the rpm and speed needles must be set
        // too.
        if (insideWaterArrow != null)
        {
          
            // RotateTowards with maxDegreesDelta of Time.deltaTime moves 1 degree per second, so
            // the full 40-degree swing takes about 40 seconds.
            if(targetVehicle.speed < 10)
            {
                insideWaterArrow.localRotation = Quaternion.RotateTowards(insideWaterArrow.localRotation, Quaternion.Euler(0, 0, 0), Time.deltaTime);
        }
            else
            {
                insideWaterArrow.localRotation = Quaternion.RotateTowards(insideWaterArrow.localRotation, Quaternion.Euler(0, 0, -40), Time.deltaTime);
            }
            // Linear needle mapping: 3000 rpm gives about -83 degrees.
            insideRpmArrow.localEulerAngles = new Vector3(0, 0,targetVehicle.EngineRPM * -0.02775f);
            // Speed 100 gives 100 × 1.5 × -1.17857, about -177 degrees.
            insideSpeedArrow.localEulerAngles = new Vector3(0, 0, targetVehicle.speed * 1.5f * -1.17857f);
        }
        if (steeringWheel!=null)
        {
            // Full input turns the wheel 540 degrees, one and a half turns, moving at 300 degrees
            // per second, so centre to full lock takes 1.8 seconds.
            nowWheelAngle = Mathf.MoveTowards(nowWheelAngle, CrossPlatformInputManager.GetAxis("Horizontal") * 540, 300 * Time.deltaTime);
            steeringWheel.localEulerAngles = new Vector3(steeringWheel.localEulerAngles.x,steeringWheel.localEulerAngles.y, nowWheelAngle);
        }
        // An indicator lights only while steering that way with throttle or brake input; steering
        // alone leaves it off.
        if (targetVehicle.canControl && CrossPlatformInputManager.GetAxis("Horizontal") > 0f && CrossPlatformInputManager.GetAxis("Vertical") != 0)
        {
            SetLightsOn(rightLight, true);
        }
        else
        {
            SetLightsOn(rightLight, false);
        }
        if (targetVehicle.canControl && CrossPlatformInputManager.GetAxis("Horizontal") < 0.0f && CrossPlatformInputManager.GetAxis("Vertical") != 0)
        {
            SetLightsOn(leftLight, true);
        }
        else
        {
            SetLightsOn(leftLight, false);
        }
        // Brake lights follow the Jump button.
        if (targetVehicle.canControl && CrossPlatformInputManager.GetButton("Jump"))
        {
            SetLightsOn(breakLight, true);
        }
        else
        {
            SetLightsOn(breakLight, false);
        }

        // The beep starts only when reverse input is held and the car's local forward velocity is
        // below -2, so a car still rolling forward stays silent.
        if (targetVehicle.canControl && CrossPlatformInputManager.GetAxis("Vertical") < 0)
        {
            if (transform.InverseTransformVector(targetVehicle.Rigid.velocity).z < -2)
            {
                // isBackPlaying stops repeated InvokeRepeating calls from stacking several beeps.
                if(!isBackPlaying)
                {
                    isBackPlaying = true;
                    // First beep after 0.1 seconds, then one per second.
                    InvokeRepeating("PlayBackSound", 0.1f, 1.0f);
                }
             
            }
            else
            {
                if (isBackPlaying)
                {
                    isBackPlaying = false;
                    CancelInvoke("PlayBackSound");

                }
            }
        }
        else
        {
            // Releasing reverse or losing control stops the beep.
            if (isBackPlaying)
            {
                isBackPlaying = false;
                CancelInvoke("PlayBackSound");
            }
        }
    }
    void PlayBackSound()
    {
        MasterAudio.PlaySound3DAtVector3("CarBackSound", transform.position);
    }

    /// <summary>
    /// Sets every object in the array active or inactive; isOn defaults to true.
    /// </summary>
    public void SetLightsOn(GameObject[] array, bool isOn = true)
    {
        for (int i = 0; i < array.Length; i++)
        {
            array[i].SetActive(isOn);
        }
    }
}
