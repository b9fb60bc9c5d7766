/*
 * Shows a smoothed frame rate next to the current frame's rate, refreshing the text every 30
 * frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class dsFPS : MonoBehaviour
{
	public Text txtFPS;

	private float deltaTime = 0;
	private float frames = 0;
	private float lastMed = 0;

	private int frameCount;

	void Update()
	{
		frameCount++;
		float fps = compute(Time.deltaTime);
		if (frameCount % 30 == 0 && txtFPS != null)
		{
			txtFPS.text = fps.ToString("F") + " (" + (1.0f/Time.deltaTime).ToString("F") + ")";
		}
	}

	public float compute(float dt)
	{
		deltaTime += dt;
		frames++;
		if (deltaTime >= 3f)
		{
			// Every 3 seconds the window is stored and reset; for example, 180 frames in 3.0
			// seconds store 60.
			lastMed = frames / deltaTime;
			deltaTime = 0.0f;
			frames = 0;
			return lastMed;
		}
		else if (deltaTime != 0f)
		{
			if (lastMed == 0)
			{
				return (frames / deltaTime);
			}
			else
			{
				// Between resets it returns the mean of the current window's rate and the last
				// stored rate.
				return (((frames / deltaTime) + lastMed) / 2f);
			}
		}
		return 0.0f;
	}
}
