/*
 * Slides a door between its starting position and a point at height -30, easing every frame; Open
 * has no effect until UnLock is called.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {

	private bool open = false;
	public bool locked = true;
	
	private Vector3 defaultPosition;
	private Vector3 openPosition;


	// Use this for initialization
	void Awake () {
		defaultPosition = this.transform.position;
		openPosition = defaultPosition;
		openPosition.y = -30;
	}
	
	public void UnLock () {
		locked = false;
	}
	
	public void Open () {
		if (!locked) {
			open = true;
		}
	}
	
	public void Close () {
		open = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (open) {
			// Moving 1/80 of the remaining gap each frame gives an ease-out that keeps approaching
			// the target without landing on it exactly.
			transform.position += (openPosition - this.transform.position)/80.0f;
		}	else {
			transform.position += (defaultPosition - this.transform.position)/80.0f;
		}
	}
}
