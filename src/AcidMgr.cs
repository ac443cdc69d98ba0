/*
 * Spawns copies of Drop at DropPoint's position on a repeating timer, using this object's
 * rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class AcidMgr : MonoBehaviour
{
	public AcidMgr()
	{

	}

	public virtual void Start()
	{
		// With both timings left at zero, a whole period of 2 to 6 seconds is drawn at random and
		// the first drop comes at once.
		if ( StarTime == 0 && Interval == 0 )
		{
			int num = UnityEngine.Random.Range(2, 7);
			InvokeRepeating("SpawnDrop", 0, num);
		}
		else
		{
			InvokeRepeating("SpawnDrop", StarTime, Interval);
		}
	}

	public virtual void Update()
	{
		
	}

	public virtual void SpawnDrop()
	{
		UnityEngine.Object.Instantiate(Drop, DropPoint.transform.position, this.transform.rotation);
	}

	public GameObject Drop;

	public GameObject DropPoint;

	public float StarTime;

	public float Interval;
}
