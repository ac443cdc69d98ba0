/*
 * Keeps the camera on the target's x position each physics step and eases its height and depth
 * toward one of two framings chosen by camera_zoom_out. Target must carry a ControllerMgr, whose
 * pause and end flags freeze the camera.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraFollow : MonoBehaviour
{
	public CameraFollow()
	{

	}

    public virtual void Start()
	{
		camera_zoom_out = false;
		Player = (ControllerMgr)Target.GetComponent(typeof(ControllerMgr));
	}

	public virtual void FixedUpdate()
	{
		// The camera also stays put while the target is left of x = 0.
		if (Target.transform.position.x < 0 || Player.GamePause || Player.GamePassed || Player.GameFailed)
		{
			return;
		}
		Vector3 position = this.transform.position;
		{
			float px = Target.transform.position.x;
			position.x = px;
			this.transform.position = position;
		}
		if ( camera_zoom_out )
		{
			Vector3 position2 = this.transform.position;
			{
				// Inside FixedUpdate deltaTime is the fixed step; at 0.02 the factor is 0.1, so
				// each step closes a tenth of the gap to y 3.4 and z -20.
				float py = UnityEngine.Mathf.Lerp(this.transform.position.y, 3.4f, 5 * Time.deltaTime);
				position2.y = py;
				this.transform.position = position2;
			}
			Vector3 position3 = this.transform.position;
			{
				float pz = UnityEngine.Mathf.Lerp(this.transform.position.z, -20, 5 * Time.deltaTime);
				position3.z = pz;
				this.transform.position = position3;
			}
		}
		else
		{
			Vector3 position4 = this.transform.position;
			{
				// Default framing eases toward y 1.5 and z -10 at the same rate.
				float py = UnityEngine.Mathf.Lerp(this.transform.position.y, 1.5f, 5 * Time.deltaTime);
				position4.y = py;
				this.transform.position = position4;
			}
			Vector3 position5 = this.transform.position;
			{
				float pz = UnityEngine.Mathf.Lerp(this.transform.position.z, -10, 5 * Time.deltaTime);
				position5.z = pz;
				this.transform.position = position5;
			}
		}
	}

	public GameObject Target;

	private ControllerMgr Player;

	public bool camera_zoom_out;
}
