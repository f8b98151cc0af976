/*
 * Works like CloudMove but in local coordinates, with optional markers that set the height band.
 * Start reads the marker heights into the inherited minHeight and maxHeight before scattering the
 * children, so both placement and wrap-around use the marker band.
 */
using UnityEngine; 
 
public class CloudMove2 : CloudMove { 
	 public Transform maxHeightMarker; 
	 public Transform minHeightMarker; 
 
	 // Use this for initialization 
	 void Start () { 
			// A missing marker keeps the inherited default, 16 for max or 4.5 for min.
			if (maxHeightMarker != null) { 
					maxHeight = maxHeightMarker.localPosition.y; 
			} 
			if (minHeightMarker != null) { 
					minHeight = minHeightMarker.localPosition.y; 
			} 
			// The markers' localPosition values are compared against the clouds' localPosition, so
			// the markers and clouds need to share a frame of reference for the positions to line
			// up.
			for (int i = 0; i < cloudParent.childCount; i++) { 
					cloudParent.GetChild(i).localPosition = new Vector3(Random.Range(endPoint.localPosition.x, startPoint.localPosition.x), Random.Range(minHeight, maxHeight)); 
			} 
	 } 
	 
	 // Update is called once per frame 
	 void Update () { 
			for (int i = 0; i < cloudParent.childCount; i++) { 
				tempPos = cloudParent.GetChild(i).localPosition; 
						tempPos.x -= moveSpeed * Time.deltaTime; 
						if (tempPos.x < endPoint.localPosition.x) { 
								tempPos = new Vector3(startPoint.localPosition.x, Random.Range(minHeight, maxHeight)); 
						} 
						cloudParent.GetChild(i).localPosition = tempPos;  
			} 
	 } 
} 
