/*
 * Shows average frames per second on this object's Text every updateInterval seconds, averaging
 * timeScale divided by deltaTime over the frames counted.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FramesPerSecond : MonoBehaviour
{
	public FramesPerSecond()
	{
		updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		timeleft = updateInterval;
	}

	public virtual void Update()
	{
		timeleft -= Time.deltaTime;
		// With timeScale 0 each frame adds 0, so the display reads 0 while paused; 30 frames of
		// 1/60 s average 60.
		accum += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0;
		++frames;
		if ( !(timeleft > 0) )
		{
			Text text = (Text)this.gameObject.GetComponent(typeof(Text));
			float num = accum / frames;
			text.text = "FPS: " + num.ToString("f2");
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}

	public float updateInterval;

	private float accum;

	private int frames;

	private float timeleft;
}
