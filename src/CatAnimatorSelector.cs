using UnityEngine;

/// <summary>
/// Shows the chosen cat on the title and hands the shop each cat's face.
/// </summary>
public class CatAnimatorSelector : MonoBehaviour
{
	private const int catCount = 10;

	public SpriteRenderer selectedCatSR;
	public Animator selectedCatAni;
	public Sprite[] catSprites = new Sprite[catCount];			// the title pose of each cat
	public Sprite[] catFaceSprites = new Sprite[catCount];		// the shop's button face of each cat
	public Sprite noBuyCatFace;
	public Vector3 centerPosition;

	public int GetCatCount()
	{
		return catCount;
	}

	public int GetSelectedCatIndex()
	{
		return PlayerPrefs.GetInt("SelectCatIndex", 0);
	}

	public int GetSelectedBGIndex()
	{
		return PlayerPrefs.GetInt("SelectBGIndex", 0);
	}

	/// <summary>
	/// Only an owned cat becomes the saved choice; a cat not bought leaves the title as it is.
	/// </summary>
	public void SelectCat(int index, bool isBuy)
	{
		if (isBuy)
		{
			PlayerPrefs.SetInt("SelectCatIndex", index);
			RefreshSelectedCat();
		}
	}

	public void RefreshSelectedCat()
	{
		int index = GetSelectedCatIndex();
		selectedCatSR.sprite = catSprites[index];
		// The jump clips pick the cat by this parameter.
		selectedCatAni.SetInteger("catIndex", index);
	}

	/// <summary>
	/// Cat 1's jump starts from the middle of the screen.
	/// </summary>
	public void UpdateCenter()
	{
		selectedCatSR.transform.localPosition = centerPosition;
	}

	public Sprite GetCatFaceSprite(int index)
	{
		return catFaceSprites[index];
	}

	public Sprite GetNoBuyCatFace()
	{
		return noBuyCatFace;
	}
}
