/*
 * Draws immediate-mode GUI buttons that switch among three snow effect objects, so that no more
 * than one is active after any click. Start turns all three off, each effect button turns its own
 * object on and the other two off, and Close turns all three off.
 */
using UnityEngine;

public class Snow : MonoBehaviour
{
    public GameObject Blizzard;
    public GameObject FastSnow;
    public GameObject FluffySnow;


    // Use this for initialization
    void Start()
    {
        // All effects start hidden until a button is clicked; this call sets the state on the
        // object and all of its children.
        Blizzard.SetActiveRecursively(false);
        FastSnow.SetActiveRecursively(false);
        FluffySnow.SetActiveRecursively(false);
    }

    /// <summary>
    /// OnGUI can run several times per frame, but GUILayout.Button reports true only for the event
    /// of the click itself.
    /// </summary>
    void OnGUI()
    {
        if (GUILayout.Button("Blizzard"))
        {
            Blizzard.SetActiveRecursively(true);
            FastSnow.SetActiveRecursively(false);
            FluffySnow.SetActiveRecursively(false);
        }

        if (GUILayout.Button("FastSnow"))
        {
            FastSnow.SetActiveRecursively(true);
            Blizzard.SetActiveRecursively(false);
            FluffySnow.SetActiveRecursively(false);
        }

        if (GUILayout.Button("FluffySnow"))
        {
            FluffySnow.SetActiveRecursively(true);
            Blizzard.SetActiveRecursively(false);
            FastSnow.SetActiveRecursively(false);
        }

        if (GUILayout.Button("Close"))
        {
            Blizzard.SetActiveRecursively(false);
            FastSnow.SetActiveRecursively(false);
            FluffySnow.SetActiveRecursively(false);
        }
    }
}
