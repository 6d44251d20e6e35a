/*
 * One shared play area, made on the first GetInstance, with a test for whether a point lies inside
 * it and a clamp to its sides. The bounds are inclusive, so (2.5, 3) is inside, but
 * IsAboveBottomBound is strict, so y = -3 is not above.
 */
using UnityEngine;

// The 5 x 6 unit play area in the middle of the screen (see MyUI).
public class SceneBounds : ScriptableObject
{
	public Vector3 lowerBounds = new Vector3(-2.5f, -3f, 0);
	public Vector3 upperBounds = new Vector3(2.5f, 3f, 0);

	public static SceneBounds _instance = null;

	public static SceneBounds GetInstance()
	{
		if (_instance == null)
		{
			_instance = ScriptableObject.CreateInstance<SceneBounds>();
		}
		return _instance;
	}

	public bool IsInBounds(Vector3 position)
	{
		return position.x >= lowerBounds.x && position.x <= upperBounds.x
			&& position.y >= lowerBounds.y && position.y <= upperBounds.y;
	}

	public bool IsAboveBottomBound(Vector3 position)
	{
		return position.y > lowerBounds.y;
	}

	public Vector3 KeepWithinSideBounds(Vector3 position)
	{
		return new Vector3(Mathf.Clamp(position.x, lowerBounds.x, upperBounds.x), position.y, position.z);
	}
}
