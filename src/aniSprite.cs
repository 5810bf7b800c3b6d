using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sprite-sheet animation: shows one cell of the sheet on the renderer's material. Frames count along
/// the columns from (colFrameStart, rowFrameStart), rows counted from the top.
/// </summary>
public class aniSprite : MonoBehaviour
{
	// Each one-shot, by its arguments: when it started and the last frame it was called in.
	Dictionary<string, float> onceStart = new Dictionary<string, float>();
	Dictionary<string, int> onceFrame = new Dictionary<string, int>();

	// Loops totalFrames at framesPerSecond.
	public void animateSprite(int columnSize, int rowSize, int colFrameStart, int rowFrameStart, int totalFrames, int framesPerSecond)
	{
		int index = (int)(Time.time * framesPerSecond) % totalFrames;
		showFrame(columnSize, rowSize, colFrameStart, rowFrameStart, index);
	}

	/// <summary>
	/// Plays totalFrames once: true while it plays, false once done, and false for as long as it is
	/// still called after that. Not called for a frame, it plays again from its first frame.
	/// </summary>
	public bool animateSpriteOnce(int columnSize, int rowSize, int colFrameStart, int rowFrameStart, int totalFrames, int framesPerSecond)
	{
		string key = columnSize + "," + rowSize + "," + colFrameStart + "," + rowFrameStart + "," + totalFrames + "," + framesPerSecond;
		int lastFrame;
		if (!onceFrame.TryGetValue(key, out lastFrame) || lastFrame < Time.frameCount - 1)
		{
			onceStart[key] = Time.time;
		}
		onceFrame[key] = Time.frameCount;

		int index = (int)((Time.time - onceStart[key]) * framesPerSecond);
		if (index >= totalFrames)
		{
			return false;
		}
		showFrame(columnSize, rowSize, colFrameStart, rowFrameStart, index);
		return true;
	}

	void showFrame(int columnSize, int rowSize, int colFrameStart, int rowFrameStart, int index)
	{
		int cell = colFrameStart + index;
		int column = cell % columnSize;
		int row = rowFrameStart + cell / columnSize;
		renderer.material.mainTextureScale = new Vector2(1.0f / columnSize, 1.0f / rowSize);
		renderer.material.mainTextureOffset = new Vector2((float)column / columnSize, 1.0f - (float)(row + 1) / rowSize);
	}
}
