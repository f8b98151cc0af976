/*
 * Forwards portal-mask animation events to PortalController: minimizing runs the first transition
 * half and then fires the Next trigger, and maximizing runs the second half.
 */
using UnityEngine;

public class PortalMask : MonoBehaviour
{
    public PortalController portalController;

    private Animator myAni;

    private void Start()
    {
        myAni = GetComponent<Animator>();
    }

    public void MinimizeAfterAction()
    {
        portalController.PortalAnimationAfterAction();

        myAni.SetTrigger("Next");
    }

    //어린 고양이 기준! 부푸는 중일떄 액션
    public void MaximizeAfterAction()
    {
        portalController.PortalAnimationAfterAction2();
    }
}
