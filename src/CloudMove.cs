/*
 * Scrolls every child of cloudParent to the left in world space. Start scatters the clouds
 * randomly between the two markers and across heights 4.5 to 16. Update moves each cloud left and
 * sends any cloud that passes endPoint back to startPoint's x at a new random height. The
 * two-argument Vector3 sets z to 0.
 */
using UnityEngine; 
 
public class CloudMove : MonoBehaviour { 
	 public Transform startPoint; 
	 public Transform endPoint; 
	 public Transform cloudParent; 
	 public float moveSpeed = 0.1F; 
	 protected float maxHeight = 16; 
	 protected float minHeight = 4.5F; 
 
	 protected Vector3 tempPos; 
 
	 // Use this for initialization 
	 void Start () { 
			for (int i = 0; i < cloudParent.childCount; i++) { 
					// x is drawn between endPoint and startPoint, so the clouds begin spread
					// across the whole path.
					cloudParent.GetChild(i).position = new Vector3(Random.Range(endPoint.position.x, startPoint.position.x), Random.Range(minHeight, maxHeight)); 
			} 
	 } 
	 
	 // Update is called once per frame 
	 void Update () { 
			for (int i = 0; i < cloudParent.childCount; i++) { 
				tempPos = cloudParent.GetChild(i).position; 
						tempPos.x -= moveSpeed * Time.deltaTime; 
						// The wrap replaces the whole position, so the cloud's old height is
						// dropped.
						if (tempPos.x < endPoint.position.x) { 
								tempPos = new Vector3(startPoint.position.x, Random.Range(minHeight, maxHeight)); 
						} 
						cloudParent.GetChild(i).position = tempPos;  
			} 
	 } 
} 
