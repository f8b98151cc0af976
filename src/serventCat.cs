/*
 * Exposes HideSelf, which deactivates this cat's whole game object.
 */
using UnityEngine;

public class serventCat : MonoBehaviour
{
	public void HideSelf() {
		gameObject.SetActive(false);

	}
}
