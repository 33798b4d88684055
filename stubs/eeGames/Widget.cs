// Stand-in for the eeGames widget (a UI panel): DestroyWidget removes the panel's object.
using UnityEngine;

namespace eeGames.Widget
{
    public class Widget : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        public void DestroyWidget()
        {
            Destroy(gameObject);
        }
    }
}

namespace eeGames.Core
{
    // The namespace DailyPanelW names; nothing of it is used.
    internal static class CoreNamespace
    {
    }
}
