/*
 * Lets the title animation reach TitleEventHandler and the bubble icons. Its public methods pass
 * phase changes and end signals through, and start the bobbing of every BubbleIcon, either at once
 * or after half a second.
 */
using UnityEngine; 
 
public class TitleAnimatorController : MonoBehaviour { 
	 public TitleEventHandler titleEventHandler; 
	 public BubbleIcon[] bubbleIcons = new BubbleIcon[5]; 
 
	 public void BGAnimatonEnd () { 
			titleEventHandler.PlayButtonAnimation(); 
	 } 
 
	 private void ActiveBubbleIcon (int index) { 
			bubbleIcons[index].ActiveBalloonAction(); 
	 } 
 
	 /// <summary>
	 /// Invoke looks the method up by name, so renaming AllActiveBubbleIcon would stop the delayed
	 /// call without a compile error.
	 /// </summary>
	 public void AllActiveBubbleIconDeily () { 
			Invoke("AllActiveBubbleIcon", 0.5F); 
	 } 
 
	 public void AllActiveBubbleIcon () { 
			// Each array slot needs a BubbleIcon. Each call sets a new resting point and random
			// speed.
			for (int i = 0; i < bubbleIcons.Length; i++) { 
				bubbleIcons[i].ActiveBalloonAction(); 
			} 
	 } 
 
	 public void SetPhase (int phaseIndex) { 
			titleEventHandler.SetPhase(phaseIndex); 
	 } 
 
	 public void AllAnimationEnd () { 
			titleEventHandler.TitlePageAllReady(); 
	 } 
} 
