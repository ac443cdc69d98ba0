/*
 * Leaves a bat idle until the player enters its trigger, then plays its sound, starts the fly
 * animation and moves it along its local right axis every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class BatMrg : MonoBehaviour
{
	public BatMrg()
	{

	}

	public virtual void Start()
	{
		AnimBat = (Animator)this.GetComponent(typeof(Animator));
	}

	public virtual void Update()
	{
		if ( flying )
		{
			this.transform.Translate(Vector3.right * (Time.deltaTime * speed));
		}
	}

	public virtual void OnTriggerEnter( Collider col )
	{
		if ( col.gameObject.tag == "Player" && !flying )
		{
			((AudioSource)this.gameObject.GetComponent(typeof(AudioSource))).Play();
			Vector3 position = this.transform.position;
			{
				// Drops the bat by a random 0 to 0.2 units before it flies off.
				float py = this.transform.position.y - UnityEngine.Random.Range(0, 0.2f);
				position.y = py;
				this.transform.position = position;
			}
			AnimBat.SetTrigger("fly");
			flying = true;
			// Integer overload, so speed is 2, 3 or 4 units per second.
			speed = UnityEngine.Random.Range(2, 5);
		}
	}

	public Animator AnimBat;

	public bool flying;

	public float speed;
}
