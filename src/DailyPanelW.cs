using eeGames.Core;
using eeGames.Widget;
using UnityEngine;
using UnityEngine.UI;

public class DailyPanelW : eeGames.Widget.Widget
{

    /// <summary>
    /// Overridden with an empty body, so the base Widget Awake does not run.
    /// </summary>
    protected override void Awake()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
    }


    private void OnDestroy()
    {
        // Widget cleanup runs whenever this object is destroyed.
        DestroyWidget();
    }
}
