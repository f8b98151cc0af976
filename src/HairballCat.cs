/*
 * Runs a cat obstacle that shoots its three hairballs in turn while the player is still below it.
 * When the active marker reaches the cat's height, it resets the balls and starts a loop that
 * fires every two seconds. Once the player's cat rises above it, firing stops for good until
 * ResetObsicle clears overShoot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HairballCat : MonoBehaviour
{
    bool isPlay;

    public Transform activeMarker;
    Animator myAni;

    bool startFlag;
    bool overShoot;

    Coroutine shootAction;

    public HairBall[] childHairBall = new HairBall[3];

    // Start is called before the first frame update
    protected void Start()
    {
        isPlay = false;
        myAni = GetComponent<Animator>();
        startFlag = true;
    }

    // Update is called once per frame

    protected void Update()
    {
        // When the player's cat is higher, overShoot stays true, and the start condition below
        // can't pass again until ResetObsicle.
        if (MainController.instance.gameController.GetCatPosition().y > transform.position.y)
        {
            isPlay = false;
            overShoot = true;
            if (shootAction != null)
            {
                StopCoroutine(shootAction);
            }
        }

        if (overShoot == false && isPlay == false)
        {          

            if (activeMarker.position.y >= transform.position.y)
            {
                ResetObsicle();
                shootAction = StartCoroutine(ShootRepeat());
                isPlay = true;
            }        
        }
    }

    private void OnDisable()
    {
        // Clearing isPlay lets the loop start again when the object is enabled again.
        StopAllCoroutines();
        isPlay = false;
    }

    public void ResetObsicle()
    {
        // startFlag keeps the balls from being touched before Start has run.
        if (startFlag)
        {
            for (int i = 0; i < childHairBall.Length; i++)
            {
                childHairBall[i].RemoveSelf();
            }
        }
        overShoot = false;
    }

    public void CallShoothairBall()
    {
        ShootHairBall();
    }

    IEnumerator ShootRepeat()
    {
        while (true)
        {
            ShootHairBall();            
            yield return new WaitForSeconds(2);

        }
    }

    /// <summary>
    /// Fires the first ball that isn't in flight; if all of them are flying, nothing happens.
    /// </summary>
    void ShootHairBall()
    {
        for (int i = 0; i < childHairBall.Length; i++)
        {
            if (childHairBall[i].GetisShoot() == false)
            {
                IngameSoundController.instance.PlayCatBallOutSE();
                myAni.SetTrigger("Shoot");
                childHairBall[i].Shoot();
                break;
            }
        }
    }
}
