/*
 * Runs a cable that randomly plays a "Shock" animation. It starts with a count from 0 to 5, and
 * ResetObsicle draws a new one.
 */
using UnityEngine;

public class ShockCable : MonoBehaviour
{
    Animator myAni;

    bool startFlag;

    int shockCount;

    // Start is called before the first frame update
    void Start()
    {
        myAni = GetComponentInChildren<Animator>();
        startFlag = true;

        shockCount = Random.Range(0, 6);
    }

    public void CallShock()
    {
        shockCount++;
        // The count must be at least 2, and the int roll of 0 to 9 must be 6 or more, a 4 in 10
        // chance. A successful shock sets the count back to 0.
        if (shockCount > 1 && Random.Range(0, 10) >= 6)
        {
            myAni.SetTrigger("Shock");
            shockCount = 0;
        }
    }

    public void PlayShockSound()
    {
        IngameSoundController.instance.PlayShockSE();
    }

    public void ResetObsicle()
    {
        if (startFlag)
        {
            shockCount = Random.Range(0, 6);
        }
    }
}
