using UnityEngine;

/// <summary>
/// The radio inside the car.
/// </summary>
public class CarInsideRadio : MonoBehaviour
{
    public AudioSource radio;

    public void StartPlay()
    {
        radio.Play();
    }
}
