/*
 * Fades a full-screen white texture in at 0.75 alpha per second, about 1.3 seconds to full, then
 * shows a centered GAME OVER box whose replay button reloads the current level.
 */
using UnityEngine;

public class WhiteOutDeath : MonoBehaviour {
	private Rect boxRect = new Rect(0, 0, 190, 95);
	public Texture2D white;
	float alpha;
	
	void OnGUI () {
		if (alpha < 1){
			alpha += 0.75f * Time.deltaTime;
		}
		GUI.color = new Color(1,1,1,alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), white);
		
		if (alpha > 0.99){
			GUI.BeginGroup(new Rect(Screen.width /2 - boxRect.width/2, Screen.height/2 - boxRect.height/2, boxRect.width, boxRect.height));
			GUI.Box(boxRect, "GAME OVER");
			
			if(GUI.Button(new Rect(boxRect.width - 140, boxRect.height - 35, 90, 25), "replay")){
				Application.LoadLevel(Application.loadedLevel);
			}
			
			GUI.EndGroup();
		}
	}
}
