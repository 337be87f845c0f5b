/*
 * Keeps the camera looking straight down at the Player-tagged object from height units above it,
 * following it every frame.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {

	public GameObject player;
	public float height = 10.0f;
	
	void Awake () {
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	void Start () {
		transform.Rotate(Vector3.left * -90.0f);
		UpdateCameraPosition();
	}
	
	void Update () {
		UpdateCameraPosition();
	}
	
	void UpdateCameraPosition () {
		transform.position = player.transform.position;
		// After the downward tilt in Start, local forward points down, so moving backward along it
		// lifts the camera height units up.
		transform.Translate (Vector3.forward * - height);
	}
}
