/*
 * Freezes time on start, then fades a full-screen white texture in by a fixed 0.05 per GUI call,
 * since deltaTime is zero while paused, and shows a centered ESCAPED box.
 */
using UnityEngine;

public class WhiteOutFin : MonoBehaviour {
	private Rect boxRect = new Rect(0, 0, 80, 25);
	public Texture2D white;
	float alpha;
	
	void Start(){
		Time.timeScale = 0; //to make the camera stay still at zoom
	}
	
	void OnGUI () {
		if (alpha < 1){
			alpha += 0.05f;
		}
		GUI.color = new Color(1,1,1,alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), white);
		
		if (alpha > 0.99){
			GUI.BeginGroup(new Rect(Screen.width /2 - boxRect.width/2, Screen.height/2 - boxRect.height/2, boxRect.width, boxRect.height));
			GUI.Box(boxRect, "ESCAPED");
			GUI.EndGroup();
		}
	}
}
