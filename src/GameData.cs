using UnityEngine;

/// <summary>
/// The saved cat food total; every instance reads and writes the same PlayerPrefs key.
/// </summary>
public class GameData : MonoBehaviour
{
	public int CatFood()
	{
		return PlayerPrefs.GetInt("catFood", 0);
	}

	/// <summary>
	/// A negative count spends cat food.
	/// </summary>
	public void AddCatFood(int count)
	{
		PlayerPrefs.SetInt("catFood", CatFood() + count);
	}
}
