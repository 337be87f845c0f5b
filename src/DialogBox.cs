/*
 * Shows a centered, word-wrapped text box with a "next" button; pressing it tells the
 * GameController the dialog closed and destroys the box.
 */
using UnityEngine;

public class DialogBox : MonoBehaviour {
	private string dialogContent;
	
	private Rect boxRect = new Rect(0.0f, 0.0f, 190.0f, 95.0f);
	private GameController controller;
	
	void Awake (){
		controller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}
	
	public void SetText (string content){
		dialogContent = content;
	}
	
	void CloseDialog () {
		controller.DialogClosed();
		Destroy(this.gameObject);
	}

	void OnGUI () {
		
		// Nothing is drawn until SetText supplies content.
		if (dialogContent != null){
			GUI.skin.box.wordWrap = true;
			GUI.BeginGroup ( new Rect(Screen.width/2 - (boxRect.width/2), (Screen.height/2 - (boxRect.height/2)), boxRect.width, boxRect.height));
			GUI.Box (boxRect, dialogContent);
			// Button coordinates are relative to the group, so for the 190 by 95 box it sits at x
			// 130, y 80, the bottom-right corner.
			if (GUI.Button(new Rect(boxRect.width - 60.0f, boxRect.height - 15.0f, 60.0f, 15.0f), "next")) {
				CloseDialog();
			}
			GUI.EndGroup();
		}
	}
}
