/*
 * Loads the dialog texture and two button skins from Resources when constructed, and fixes a
 * centred rect from that moment's screen size. The owner shows or hides it and forwards OnGUI;
 * while it is shown, each pass draws the texture and two buttons, each raising its own event when
 * clicked.
 */
using UnityEngine;

/// <summary>
/// Asks the player to rate the game. Drawn by its owner's OnGUI; both events need subscribers.
/// </summary>
public class RateUsDialog {

	private Texture2D dialog;
	private GUISkin button_sure;
	private GUISkin button_later;

	private Rect rect;
	public bool isShown;


	public RateUsDialog(){
		dialog = (Texture2D)Resources.Load("_UIGame/Dialogs/" + "rateus", typeof(Texture2D));

		button_sure = (GUISkin)Resources.Load("GUISkins/Game Play/" + "Button_Sure", typeof(GUISkin));
		button_later = (GUISkin)Resources.Load("GUISkins/Game Play/" + "Button_Later", typeof(GUISkin));

		rect = new Rect(Screen.width/2 - Utils.getX(dialog.width)/2, Screen.height/2 - Utils.getY(dialog.height)/2, Utils.getX(dialog.width), Utils.getY(dialog.height));

	}

	#region EventHandeling
	public delegate void OnClickEvent();

	public event OnClickEvent RateUs_Button_Sure_OnClick;
	public event OnClickEvent RateUs_Button_Later_OnClick;

	public void Show()
	{
		isShown = true;
	}
	public void Hide()
	{
		isShown = false;
	}

	#endregion

	#region OnGUI

	public void OnGUI(){
		GUI.depth = 1;

		if(isShown){

			GUI.DrawTexture(rect, dialog);

			GUI.skin = button_sure;
			if(GUI.Button(new Rect(Utils.getX(240), Utils.getY(290), Utils.getX(button_sure.button.active.background.width),Utils.getY(button_sure.button.active.background.height)), string.Empty)){
				RateUs_Button_Sure_OnClick();
			}

			// This Later skin is the same resource the no-coins dialog loads, and the button takes
			// the same place, 430 across and 290 down.
			GUI.skin = button_later;
			if(GUI.Button(new Rect(Utils.getX(430), Utils.getY(290), Utils.getX(button_later.button.active.background.width),Utils.getY(button_later.button.active.background.height)), string.Empty)){
				RateUs_Button_Later_OnClick();
			}

		}
	}

	#endregion

}
