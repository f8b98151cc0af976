/*
 * Holds the ResetSkinIcon hook that PopupController calls; the hook does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinController : MonoBehaviour {

	void Start () {
	
	}

    public void ResetSkinIcon()
    {
    }

}
