/*
 * Keeps per-level best times as lines in a file under the persistent data path. Start loads the
 * file or creates it, then gives the current level's best time to the player's ControllerMgr.
 */
using UnityEngine;

using System;
using System.IO;
using UnityEngine.UI;

public class RecordMgr : MonoBehaviour {

	public string File_Name;

	private string[] Records;
	public Text UIRecord;
	public GameObject ThisPlayer;

	public void Start () {

		// Unplayed levels default to 999.999, so any first finish below that becomes the record.
		Records = new string[90];
		for (int i = 0; i < 90; ++i)
			Records [i] = "999.999";

		File_Name = Application.persistentDataPath + "/Data.cjr";
		if (!File.Exists (File_Name)) {
			WriteFile ();
		} else {
			ReadFile();
			}


		((ControllerMgr)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(ControllerMgr))).bestTimeSet = getRecord();

	}
	
	// Update is called once per frame
	public void Update () {
	
	}

	public void WriteFile(){
		File.WriteAllLines (File_Name, Records);
	}

	public void ReadFile(){
		Records = File.ReadAllLines (File_Name);
	}

	public void setRecord(float r){
		// Scene index n uses slot n-1. Times are kept to four decimals, for example 12.3456.
		Records [Application.loadedLevel - 1] = r.ToString ("F4");
	}

	public float getRecord(){
		return Single.Parse (Records [Application.loadedLevel - 1]);
	}
}
