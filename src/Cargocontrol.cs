/*
 * Holds one cargo's height, which defaults to one unit.
 */
using UnityEngine;

public class Cargocontrol : MonoBehaviour
{
    public float height = 1;
}
