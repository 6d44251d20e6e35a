/*
 * Plays a sprite-sheet animation by moving the material's main texture offset across a grid of
 * xWidth by yWidth frames. Awake fixes each axis's start cell, end cell and step from the
 * direction flags. Start shows the first frame, and Update then advances one cell for each elapsed
 * timeBetweenFrames, walking x first or y first. On reaching (lastX, lastY) or the grid's last
 * cell, it restarts if looping and otherwise destroys the object.
 */
using UnityEngine;

public class ExplosionAnimator : MonoBehaviour
{
	public int xWidth;
	public int yWidth;

	public int lastX;
	public int lastY;

	public bool bottomToTop;
	public bool leftToRight;
	public bool xThenY;
	
	public bool loopIndefinitely;
	public float timeBetweenFrames;
	private float timeForFrameUpdate;
	
	private float xShift;
	private float yShift;

	private int xStart;
	private int xEnd;
	private int yStart;
	private int yEnd;
	
	private int xAdvancer;
	private int yAdvancer;

	private int xIndex;
	private int yIndex;

	void Awake()
	{
		xStart = leftToRight ? 0 : xWidth - 1;
		xEnd = leftToRight ? xWidth - 1 : 0;
		yStart = bottomToTop ? 0 : yWidth - 1;
		yEnd = bottomToTop ? yWidth - 1 : 0;

		xAdvancer = leftToRight ? 1 : -1;
		yAdvancer = bottomToTop ? 1 : -1;

		// This is the offset step per cell: with xWidth 4, xShift is 0.25, so column 2 maps to
		// offset 0.5.
		xShift = 1f / xWidth;
		yShift = 1f / yWidth;
	}

	void Start()
	{
		Reset();
	}

	void Update()
	{
		// Skips advancing while time is paused, because deltaTime is zero then.
		if (Time.deltaTime > 0)
		{
			// The loop catches up several frames when one slow frame spans more than one interval,
			// and it ends once AdvanceIndices has destroyed the object.
			while (Time.time > timeForFrameUpdate && AdvanceIndices())
			{
				SetTexturePosition(xIndex, yIndex);

				timeForFrameUpdate += timeBetweenFrames;
			}
		}
	}

	public void Reset()
	{
		ResetX();
		ResetY();
		SetTexturePosition(xIndex, yIndex);
		// Depends on Awake having already set xStart and yStart.
		timeForFrameUpdate = Time.time + timeBetweenFrames;
	}

	void ResetX()
	{
		xIndex = xStart;
	}

	void ResetY()
	{
		yIndex = yStart;
	}

	bool AdvanceIndices()
	{
		if (xIndex == lastX && yIndex == lastY)
		{
			if (loopIndefinitely)
			{
				Reset();
			}
			else
			{
				Destroy(gameObject);
				return false;
			}
		}
		else if (xThenY)
		{
			if (xIndex == xEnd)
			{
				ResetX();
				if (yIndex == yEnd)
				{
					if (loopIndefinitely)
					{
						ResetY();
					}
					else
					{
						Destroy(gameObject);
						return false;
					}
				}
				else
				{
					yIndex += yAdvancer;
				}
			}
			else
			{
				xIndex += xAdvancer;
			}
		}
		else
		{
			if (yIndex == yEnd)
			{
				ResetY();
				if (xIndex == xEnd)
				{
					if (loopIndefinitely)
					{
						ResetX();
					}
					else
					{
						Destroy(gameObject);
						return false;
					}
				}
				else
				{
					xIndex += xAdvancer;
				}
			}
			else
			{
				yIndex += yAdvancer;
			}
		}

		return true;

	}

	void SetTexturePosition(int xIndex, int yIndex)
	{
		renderer.material.mainTextureOffset = new Vector2(xIndex * xShift, yIndex * yShift);
	}
}
