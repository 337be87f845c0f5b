/*
 * Shows gun heat in the bottom-right corner as 100 minus PlayerControl.gunHeat, so a cool gun
 * reads 0%.
 */
using UnityEngine;

public class PlayerGunGUI : MonoBehaviour {
	
	private PlayerControl playerControl;
	// Use this for initialization
	void Awake () {
		playerControl = GetComponent<PlayerControl>();
	}
	
	void OnGUI(){
		Rect rect = new Rect(Screen.width-80, Screen.height-50, 70, 40);
		GUI.TextField(rect, "Gun Heat\n"+(100-Mathf.Round(playerControl.gunHeat))+"%");
	}
}
