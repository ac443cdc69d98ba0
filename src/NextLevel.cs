/*
 * Runs a level's timer bar and finishes the level when the player touches this object. Update
 * keeps retrying the UI lookup, slides the bar left, shows elapsed seconds and greys out stars as
 * time thresholds pass, and it halts while the player's ControllerMgr reports pause, pass or
 * failure. On contact, OnCollisionEnter saves a faster time through this object's RecordMgr,
 * counts stars, reports the pass and starts pulling the player in.
 */
using UnityEngine;

using UnityEngine.UI;

public class NextLevel : MonoBehaviour
{
	GameObject TimerBar;
	Text TimerCount;
	GameObject Star3obj,Star2obj,Star1obj;
	public float MaxTime;
	public float Star3;
	public float Star2;
	public float Star1;
	bool star3 = false,star2 = false,star1 = false;

	float t,ellapsed;
	float vartemp;
	Vector4 star_locked_color = new Vector4 (0.566f, 0.566f, 0.566f, 1.0f);
	bool suckPlayer = false;
	GameObject playerobj;

	ControllerMgr playerobjSrc;

	public void Start ()
	{
		t = Time.time;
		playerobj = GameObject.FindGameObjectWithTag("Player");
		playerobjSrc = playerobj.GetComponent("ControllerMgr") as ControllerMgr;
		createAndInstantiateUI ();
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// This runs every frame because the UI may not exist yet at Start, and it does nothing
		// once TimerBar has been found.
		createAndInstantiateUI ();

		// After a pass, each frame moves the player a deltaTime*5 fraction of the remaining
		// distance toward this object.
		if (suckPlayer)
			playerobj.transform.position = Vector3.Lerp (playerobj.transform.position, gameObject.transform.position,
				Time.deltaTime * 5);

		if ((playerobj == null))
			Debug.Log ("WHAT?");

		if ((playerobjSrc == null))
			Debug.Log ("WHAT?");
		if(	playerobjSrc.GamePause || playerobjSrc.GamePassed || playerobjSrc.GameFailed)
				return;
		if (TimerBar == null)
			return;
		if (TimerBar.transform.localPosition.x < -2400) {
			return;
		}
		ellapsed = Time.time - t;
		TimerCount.text = ellapsed.ToString("F2");
		// The bar travels 2400 units over MaxTime seconds. With MaxTime 60 it moves 40 units per
		// second, and the check above stops it once it is past -2400.
		vartemp = TimerBar.transform.localPosition.x - 2400 / MaxTime * Time.deltaTime;
		TimerBar.transform.localPosition = new Vector3 (vartemp, TimerBar.transform.localPosition.y, TimerBar.transform.localPosition.z);
		// A star greys out once the remaining time drops below its threshold. The else-if chain
		// locks at most one star per frame, and the flags stop a star from locking twice.
		if (MaxTime - ellapsed < Star3 && star3 == false) {
			star3 = true;
			Star3obj.GetComponent (typeof(Image)).GetComponent<Image> ().color = star_locked_color;
		} else if (MaxTime - ellapsed < Star2 && star2 == false) {
			star2 = true;
			Star2obj.GetComponent (typeof(Image)).GetComponent<Image> ().color = star_locked_color;
		} else if (MaxTime - ellapsed < Star1 && star1 == false) {
			star1 = true;
			Star1obj.GetComponent (typeof(Image)).GetComponent<Image> ().color = star_locked_color;
		}
	}

	public void OnCollisionEnter(Collision col){
	
		if (col.gameObject.tag == "Player") {
			playerobj = col.gameObject;
			if( ellapsed < ((RecordMgr)gameObject.GetComponent(typeof(RecordMgr))).getRecord() )
			{
				((RecordMgr)gameObject.GetComponent(typeof(RecordMgr))).setRecord(ellapsed);
				((RecordMgr)gameObject.GetComponent(typeof(RecordMgr))).WriteFile();
			}
			// star handler

			int NumStar = 0;
			// Stars come from the time left. With MaxTime 60, Star3 40 and Star2 20, finishing at
			// 15 s leaves 45 and gives 3 stars, while finishing at 50 s leaves 10 and gives 1 or 0
			// depending on Star1.
			if(MaxTime - ellapsed >= Star3) NumStar = 3;
			else if(MaxTime - ellapsed >= Star2) NumStar = 2;
			else if(MaxTime - ellapsed >= Star1) NumStar = 1;

			((ControllerMgr)playerobj.GetComponent(typeof(ControllerMgr))).PassLevel(ellapsed,NumStar);
			suckPlayer = true;

			((AudioSource)gameObject.GetComponent(typeof(AudioSource))).Play();

		}
	}




	public void createAndInstantiateUI(){
		if (TimerBar == null) {
			TimerBar = GameObject.FindGameObjectWithTag("Timebar_Bar");

			// Anchor
			Star3obj = GameObject.FindGameObjectWithTag("Timebar_Star1");
			Star2obj = GameObject.FindGameObjectWithTag("Timebar_Star2");
			Star1obj = GameObject.FindGameObjectWithTag("Timebar_Star3");

			if(Star3obj != null && Star2obj != null && Star1obj != null)
			{
				// Each marker sits at its threshold scaled to the bar's 2400-unit length, so
				// MaxTime 60 and Star3 40 give x = 1600.
				float var = (2400)/MaxTime*Star3;
				Star3obj.transform.localPosition = new Vector3(var, Star3obj.transform.localPosition.y, Star3obj.transform.localPosition.z);

				var = (2400)/MaxTime*Star2;
				Star2obj.transform.localPosition = new Vector3(var, Star2obj.transform.localPosition.y, Star2obj.transform.localPosition.z);


				var = (2400)/MaxTime*Star1;
				Star1obj.transform.localPosition = new Vector3(var, Star1obj.transform.localPosition.y, Star1obj.transform.localPosition.z);

			}


			if(GameObject.FindGameObjectWithTag("Timebar_Time") != null)
				TimerCount = (Text)GameObject.FindGameObjectWithTag("Timebar_Time").GetComponent(typeof(Text));
		}
	}
}
