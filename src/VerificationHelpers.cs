/*
 * Throws with the given message when a required array is null or empty, or a required object is
 * null.
 */
using UnityEngine;

public static class VerificationHelpers
{
	public static void CheckArray(System.Array array, string message)
	{
		if (array == null || array.Length == 0)
		{
			throw new System.Exception(message);
		}
	}

	public static void CheckObject(Object obj, string message)
	{
		if (obj == null)
		{
			throw new System.NullReferenceException(message);
		}
	}
}
