using UnityEngine;

public static class Asserts
{
	/// <summary>
	/// A failed assertion is reported as an error; the game goes on.
	/// </summary>
	public static void Assert(bool condition)
	{
		if (!condition)
		{
			Debug.LogError("Assertion failed");
		}
	}
}
