/*
 * Drifts a cloud left by a random 0.005 to 0.01 units per physics step and wraps it from past x =
 * -30 back to x = 65.
 */
using System;
using UnityEngine;

[Serializable]
public class CloudMgr : MonoBehaviour
{
	public CloudMgr()
	{

	}

	public virtual void Start()
	{
		speed = UnityEngine.Random.Range(0.005f, 0.01f);
	}

	public virtual void Update()
	{
		
	}

	public virtual void FixedUpdate()
	{
		Vector3 position = this.gameObject.transform.position;
		{
			float px = this.gameObject.transform.position.x - speed;
			position.x = px;
			this.gameObject.transform.position = position;
		}
		// A 95-unit loop: at 0.01 per step one pass takes 9500 steps.
		if ( !(this.gameObject.transform.position.x >= -30) )
		{
			Vector3 position2 = this.gameObject.transform.position;
			position2.x = 65;
			this.gameObject.transform.position = position2;
		}
	}

	private float speed;
}
