/*
 * Fires the heroine's pooled heart balls. StartShoot repeats a shot every 2 seconds, and each shot
 * launches the first ball not already in flight and plays the Shoot animation. Start prepares
 * every ball through ManulStart, and ResetObsicle removes them all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroineCatController : MonoBehaviour
{
    public HeroineHeartBall[] childHeartBall = new HeroineHeartBall[5];
    private Animator myAni;
    private Coroutine shootAction;
    private bool isPlay = true;

    // Use this for initialization
    void Start()
    {
        isPlay = false;
        myAni = GetComponent<Animator>();
        for (int a = 0; a < childHeartBall.Length; a++)
        {
            childHeartBall[a].ManulStart();
        }
    }

    public void StartShoot() {
        shootAction = StartCoroutine(ShootRepeat());
        isPlay = true;
		Debug.Log("heart! me!");

	}
    public void StopShoot() {
        isPlay = false;
        if (shootAction != null) {
			StopCoroutine(shootAction);
		}
		Debug.Log("Don't shoot heart.");
    }
    public void CallShootHeartBall() {
		ShootHeartBall();
    }

    IEnumerator ShootRepeat(){
        while(true){
            ShootHeartBall();
			yield return new WaitForSeconds(2f);
        }
    }

    private void ShootHeartBall() {
        // If every ball is busy, nothing is shot and the animation is not triggered; otherwise
        // exactly one ball fires per call.
        for (int a = 0; a < childHeartBall.Length; a++) {
			if (!childHeartBall[a].GetisShoot()) {
				myAni.SetTrigger("Shoot");
				childHeartBall[a].Shoot();
				break;
			}
		}
    }

    public void ResetObsicle() {
        for (int a = 0; a < childHeartBall.Length; a++)
        {
            childHeartBall[a].RemoveSelf();
        }
    }
}
