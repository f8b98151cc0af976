using UnityEngine;

/// <summary>
/// Small helpers shared by the game scene; lives on the "Util" object.
/// </summary>
public class GeneralFunctionSet : MonoBehaviour
{
	public static GeneralFunctionSet instance;

	void Awake()
	{
		instance = this;
	}

	// 50% true or false
	public bool RandomBool()
	{
		return Random.Range(0, 2) == 0;
	}
}
