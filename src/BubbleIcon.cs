/*
 * Makes an object bob up and down between its resting height and 0.2 units above it.
 * ActiveBalloonAction sets the resting point and picks a random speed, and Update moves the object
 * each frame while balloonAction is true. Start calls ActiveBalloonAction itself only when no
 * marker is assigned; with a marker, another script has to call it, as TitleAnimatorController
 * does.
 */
using UnityEngine; 
 
public class BubbleIcon : MonoBehaviour { 
	 public bool bubbleAction = false; 
	 public bool balloonAction = false; 
 
	 public Transform thisPositionMarker; 
 
	 private Coroutine Action = null; 
	 private const float moveUpPoint = 0.2f; 
	 private Vector2 defaultPosition; 
	 private Vector2 maxPosition; 
	 private Vector2 minPosition; 
	 private Vector2 wontPosition; 
	 private bool isMoveUp; 
	 private float moveSpeed = 0.2f; 
 
	 /// <summary>
	 /// Without a marker, the bounds are taken from the object's own starting position.
	 /// </summary>
	 void Start () { 
			if (thisPositionMarker == null) { 
					ActiveBalloonAction(); 
			} 
	} 
 
	public void ActiveBalloonAction () { 
			if (thisPositionMarker != null) { 
					transform.position = thisPositionMarker.position; 
					defaultPosition = thisPositionMarker.position; 
			} else { 
					defaultPosition = transform.position; 
			} 
			maxPosition = defaultPosition; 
			maxPosition.y += moveUpPoint; 
			minPosition = defaultPosition; 
			isMoveUp = true; 
			// The speed is drawn again on every call, so the bubbles bob out of step.
			moveSpeed = Random.Range(0.5f, 0.7f); 
	} 
	 
	 // Update is called once per frame 
	 void Update () { 
			if (balloonAction) { 
				// The object can pass a bound by up to one frame's step before it turns. For
				// example, with a resting y of 1, max y is 1.2, and at 0.6 units per second it
				// turns just above 1.2.
				if (transform.position.y < minPosition.y) { 
					isMoveUp = true; 
				}  
				if (transform.position.y > maxPosition.y) { 
					isMoveUp = false; 
				} 
				if (isMoveUp) { 
					wontPosition = transform.position; 
					wontPosition.y += moveSpeed * Time.deltaTime; 
				} else { 
					wontPosition = transform.position; 
					wontPosition.y -= moveSpeed * Time.deltaTime; 
				} 
				transform.position = wontPosition; 
			} 
	 } 
} 
