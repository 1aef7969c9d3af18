// Stand-in for the SALSA example scripts CM_SalsaWaypoints and CM_DialogSystem that CM_GameManager resets.
using UnityEngine;

namespace CrazyMinnow.SALSA.Examples
{
    public class CM_SalsaWaypoints : MonoBehaviour
    {
        public int currentWaypoint;

        public void ResetSalsaWaypoints() => currentWaypoint = 0;
    }

    public class CM_DialogSystem : MonoBehaviour
    {
        public int npcDialogIndex;

        public void ResetDialog() => npcDialogIndex = 0;
    }
}
