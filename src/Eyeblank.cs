/*
 * Picks the next blink animation by setting the Animator's BlinkType integer to a random value
 * from 0 to 2, trying to avoid repeating the current one.
 */
using UnityEngine; 
 
public class Eyeblank : MonoBehaviour { 
	 private Animator myAni; 
	 
	 void Start () { 
			myAni = GetComponent<Animator>();	 
	 } 
 
	 public void SelectNextBlink (int nowState) { 
			SelectNextBlink(nowState, false); 
	 } 
 
	 public void SelectNextBlink (int nowState, bool secondSelect) { 
			int temp = Random.Range(0, 3); 
			// Only one re-roll is made, and its result is kept even if it matches. A repeat
			// therefore still happens with probability 1/3 × 1/3 = 1/9.
			if (!secondSelect && nowState == temp) { 
					SelectNextBlink(nowState, true); 
			} else { 
					myAni.SetInteger("BlinkType", temp); 
			} 
	 } 
} 
