/*
 * Forwards a call from this object to the sub-mission controller's close-mission reset.
 */
using UnityEngine;

public class AnimatorEvent : MonoBehaviour {
    public SubMissionController subMissionController;

    public void CallCloseMissionAnimation()
    {
        subMissionController.CallCloseMissionAnimation();
    }
}
