using UnityEngine;

/// <summary>
/// Attached to platforms; it has no behaviour of its own.
/// </summary>
public class PlatformCollider : MonoBehaviour {
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
	}
}
