/*
 * Static GUI and camera helpers used across screens. They provide a cached scene camera for
 * converting between world and screen points, centered and link buttons for GUILayout, the title,
 * and touch buttons drawn with GUI.Label that test Input.touches themselves. The camera cache is
 * cleared by OnLevelWasLoaded, which runs only on a MyUI component present in the loaded scene.
 */
using UnityEngine;

public class MyUI : MonoBehaviour
{
	static Camera p_sceneCamera = null;
	public static Camera sceneCamera
	{
		get
		{
			// Found by the MainCamera tag on first use and kept until cleared; this needs an
			// object with that tag that has a camera.
			if (p_sceneCamera == null)
			{
				p_sceneCamera = GameObject.FindGameObjectWithTag("MainCamera").camera;
			}
			return p_sceneCamera;
		}
		private set
		{
			p_sceneCamera = value;
		}
	}

	/// <summary>
	/// The corner points are converted to screen pixels on every call, so they follow the current
	/// camera and resolution.
	/// </summary>
	static Vector3 leftCheckVector = new Vector3(-2.5f, 3.0f, 0);
	public static Vector3 GetUpperLeftMostPoint()
	{
		return sceneCamera.WorldToScreenPoint(leftCheckVector);
	}
	static Vector3 rightCheckVector = new Vector3(2.5f, -3.0f, 0);
	public static Vector3 GetLowerRightMostPoint()
	{
		return sceneCamera.WorldToScreenPoint(rightCheckVector);
	}

	public static Vector3 ScreenToWorldPoint(Vector3 screenPoint)
	{
		return sceneCamera.ScreenToWorldPoint(screenPoint);
	}

	public static float GetOuterPixelCount()
	{
		return GetUpperLeftMostPoint().x; // The outer pixel count is basically the
		// distance from the center that is just outside the 5unit x 6unit camera area.
		// Since the camera is centered on point 0,0, which is the center of the screen,
		// all we really need is the left edge of the camera.
	}

	public static bool UnexpandedCenteredButton(string buttonText)
	{
		GUILayout.BeginHorizontal();
		// FlexibleSpace on both sides, together with ExpandWidth(false), keeps the button at its
		// text width and centered in the enclosing area.
		GUILayout.FlexibleSpace();
		bool clicked = GUILayout.Button(buttonText, GUILayout.ExpandWidth(false));
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		return clicked;
	}

	public static void Url(string url)
	{
		Url(url, url);
	}

	public static void Url(string text, string url)
	{
		if (GUILayout.Button(text, "url"))
		{
			Application.OpenURL(url);
		}
	}

	public static void RenderTitle()
	{
		GUI.Label(new Rect((Screen.width / 2) - 75, 80, 150, 120), "Shoot Things\nand\nGet Points!", "titleText");
	}

	public static bool MultiTouchButton(Rect position, string text, bool useStyle = true)
	{
		Rect correctedPosition = FixRect(position);
		bool pressed = false;

		// A press counts only on the frame a touch ends inside the rectangle, so this fires once
		// per tap; several fingers still give a single true.
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Ended &&
				correctedPosition.Contains(touch.position))
			{
				pressed = true;
				break;
			}
		}

		RenderTouchButton(position, text, pressed, useStyle);
		return pressed;
	}

	static Rect FixRect(Rect position)
	{
		// Flips y between GUI space (origin at top) and touch space (origin at bottom): with
		// Screen.height 600, a rect at y 500 with height 50 has yMax 550 and becomes y 50.
		return new Rect(position.x, Screen.height - position.yMax, position.width, position.height);
	}

	public static bool MultiTouchRepeatButton(Rect position, string text, bool useStyle = true)
	{
		Rect correctedPosition = FixRect(position);
		bool pressed = false;

		foreach (Touch touch in Input.touches)
		{
			// Repeat buttons report true on every frame a touch is inside in any phase but
			// Canceled or Ended.
			if (touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended &&
				correctedPosition.Contains(touch.position))
			{
				pressed = true;
				break;
			}
		}

		RenderTouchButton(position, text, pressed, useStyle);
		return pressed;
	}

	public static bool MultiTouchRepeatButton(Rect position, Texture texture, bool useStyle = true)
	{
		Rect correctedPosition = FixRect(position);
		bool pressed = false;

		foreach (Touch touch in Input.touches)
		{
			if (touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended &&
				correctedPosition.Contains(touch.position))
			{
				pressed = true;
				break;
			}
		}

		RenderTouchButton(position, texture, pressed, useStyle);
		return pressed;
	}

	static void RenderTouchButton(Rect position, string text, bool pressed, bool useStyle)
	{
		if (pressed)
		{
			// With useStyle false, both states fall back to the skin's plain button style.
			GUI.Label(position, text, useStyle ? "leatherTouchButtonPressed" : "button");
		}
		else
		{
			GUI.Label(position, text, useStyle ? "leatherTouchButton" : "button");
		}
	}

	static void RenderTouchButton(Rect position, Texture texture, bool pressed, bool useStyle)
	{
		if (pressed)
		{
			GUI.Label(position, texture, useStyle ? "leatherTouchButtonPressed" : "button");
		}
		else
		{
			GUI.Label(position, texture, useStyle ? "leatherTouchButton" : "button");
		}
	}

	void OnLevelWasLoaded()
	{
		p_sceneCamera = null;
	}

	public static bool InSnappedMode()
	{
		return false;
	}
}
