using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityEngine.UI;

/// <summary>
/// Shows the average frame rate on the Text component of the same object, refreshed every
/// updateInterval seconds of scaled time.
/// </summary>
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
		// Each frame adds its instantaneous rate, so the shown value is a mean of per-frame rates;
		// at timeScale 0 it adds zero.
		accum += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0;
		++frames;
		if ( !(timeleft > 0) )
		{
			Text text = (UnityEngine.UI.Text)(object)this.gameObject.GetComponent(typeof(Text));
			object arg;
			{
				string text_must_convert = "FPS: ";
				// Example: 30 frames summing 1800 show "FPS: 60.00".
				float num = accum / frames;
				arg = RuntimeServices.op_Addition(text_must_convert, num.ToString("f2"));
			}
			text.text = (string)arg;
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
