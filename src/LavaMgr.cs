/*
 * Scrolls six objects upward in their parents' local space by 0.01 units each frame and sends any
 * that reach y = 0 back down to -0.77, giving a looping rising motion. The step is per frame, not
 * per second, so the speed follows the frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class LavaMgr : MonoBehaviour
{
	public LavaMgr()
	{

	}

	public virtual void Start()
	{
		
	}

	public virtual void Update()
	{
		// Each layer moves first; the wrap checks below run in the same Update, so a layer that
		// reached 0 is reset before the frame is drawn.
		Vector3 localPosition = L1.transform.localPosition;
		{
			float ly = L1.transform.localPosition.y + 0.01f;
			localPosition.y = ly;
			L1.transform.localPosition = localPosition;
		}
		Vector3 localPosition2 = L2.transform.localPosition;
		{
			float ly = L2.transform.localPosition.y + 0.01f;
			localPosition2.y = ly;
			L2.transform.localPosition = localPosition2;
		}
		Vector3 localPosition3 = L3.transform.localPosition;
		{
			float ly = L3.transform.localPosition.y + 0.01f;
			localPosition3.y = ly;
			L3.transform.localPosition = localPosition3;
		}
		Vector3 localPosition4 = L4.transform.localPosition;
		{
			float ly = L4.transform.localPosition.y + 0.01f;
			localPosition4.y = ly;
			L4.transform.localPosition = localPosition4;
		}
		Vector3 localPosition5 = L5.transform.localPosition;
		{
			float ly = L5.transform.localPosition.y + 0.01f;
			localPosition5.y = ly;
			L5.transform.localPosition = localPosition5;
		}
		Vector3 localPosition6 = L6.transform.localPosition;
		{
			float ly = L6.transform.localPosition.y + 0.01f;
			localPosition6.y = ly;
			L6.transform.localPosition = localPosition6;
		}
		// From -0.77 a layer needs about 77 frames to reach 0, about 1.3 seconds at 60 frames per
		// second. The reset is absolute, so a layer starting above 0 jumps straight to -0.77 on
		// the first frame.
		if ( !(L1.transform.localPosition.y < 0) )
		{
			Vector3 localPosition8 = L1.transform.localPosition;
			localPosition8.y = -0.77f;
			L1.transform.localPosition = localPosition8;
		}
		if ( !(L2.transform.localPosition.y < 0) )
		{
			Vector3 localPosition10 = L2.transform.localPosition;
			localPosition10.y = -0.77f;
			L2.transform.localPosition = localPosition10;
		}
		if ( !(L3.transform.localPosition.y < 0) )
		{
			Vector3 localPosition12 = L3.transform.localPosition;
			localPosition12.y = -0.77f;
			L3.transform.localPosition = localPosition12;
		}
		if ( !(L4.transform.localPosition.y < 0) )
		{
			Vector3 localPosition14 = L4.transform.localPosition;
			localPosition14.y = -0.77f;
			L4.transform.localPosition = localPosition14;
		}
		if ( !(L5.transform.localPosition.y < 0) )
		{
			Vector3 localPosition16 = L5.transform.localPosition;
			localPosition16.y = -0.77f;
			L5.transform.localPosition = localPosition16;
		}
		if ( !(L6.transform.localPosition.y < 0) )
		{
			Vector3 localPosition18 = L6.transform.localPosition;
			localPosition18.y = -0.77f;
			L6.transform.localPosition = localPosition18;
		}
	}

	/// <summary>
	/// All six fields must be assigned, since each is read every frame.
	/// </summary>
	public GameObject L1;

	public GameObject L2;

	public GameObject L3;

	public GameObject L4;

	public GameObject L5;

	public GameObject L6;
}
