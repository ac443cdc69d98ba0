/*
 * Fails the run when the player touches this object, unless the level is already passed. Touching
 * an acid pool plays the pool's sound and removes this object, and touching a "Stag" object
 * removes it too.
 */
using UnityEngine;

public class PlayerKiller : MonoBehaviour {
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
	}


	public void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "Player") {
			if(!((ControllerMgr)col.gameObject.GetComponent(typeof(ControllerMgr))).GamePassed)
			((ControllerMgr)col.gameObject.GetComponent(typeof(ControllerMgr))).GameFailed = true;
		}
		else if(col.gameObject.tag == "AcidPool"){
			((AudioSource)col.gameObject.GetComponent(typeof(AudioSource))).Play();
			Destroy(gameObject);
		}
		else if(col.gameObject.tag == "Stag")
			Destroy(gameObject);
	}
}
