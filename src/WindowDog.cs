/*
 * Plays a dog's attack animation and sound, and stores the cat that was hit.
 */
using UnityEngine;

public class WindowDog : MonoBehaviour
{
    Animator myAni;

    public GameController gameController;

    /// <summary>
    /// Set by CallAttackAction to the cat passed in.
    /// </summary>
    CatClass victimCat;

    bool startFlag;

    // Start is called before the first frame update
    void Start()
    {
        myAni = GetComponentInChildren<Animator>();
        startFlag = true;

    }

    public void ResetObsicle()
    {
        if (startFlag == true)
        {
        }
    }

    public void CallAttackAction(CatClass hittedCat)
    {
        myAni.SetTrigger("Attack");
        victimCat = hittedCat;
        IngameSoundController.instance.PlayDogAttackSE();
    }

    public void AnimationAfterAction()
    {
    }
}
