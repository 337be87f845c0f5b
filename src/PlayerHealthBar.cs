/*
 * Shows PlayerControl's health, rounded, in a text field near the top-right corner of the screen.
 */
using UnityEngine;

public class PlayerHealthBar : MonoBehaviour {
	
	private PlayerControl playerControl;
	// Use this for initialization
	void Awake () {
		playerControl = GetComponent<PlayerControl>();
	}
	
	void OnGUI(){
		Rect rect = new Rect(Screen.width-80, 10, 70, 40);
		GUI.TextField(rect, "Health:\n"+Mathf.Round(playerControl.health));
	}
}
