/*
 * Loads the dialog texture and its one button skin from Resources when constructed, centring the
 * dialog using that moment's screen size. While isShown is set, each OnGUI pass the owner forwards
 * draws the texture and an OK button.
 */
using UnityEngine;

/// <summary>
/// Tells the player that the cash is short. Drawn by its owner's OnGUI; the event needs a
/// subscriber.
/// </summary>
public class NotEnoughCashDialog {

	private Texture2D dialog;
	private GUISkin button_ok;

	private Rect rect;
	public bool isShown;


	public NotEnoughCashDialog(){
		dialog = (Texture2D)Resources.Load("_UIGame/Dialogs/" + "notenoughcash", typeof(Texture2D));

		button_ok = (GUISkin)Resources.Load("GUISkins/Game Play/" + "Button_Ok", typeof(GUISkin));

		rect = new Rect(Screen.width/2 - Utils.getX(dialog.width)/2, Screen.height/2 - Utils.getY(dialog.height)/2, Utils.getX(dialog.width), Utils.getY(dialog.height));

	}

	#region EventHandeling
	public delegate void OnClickEvent();

	public event OnClickEvent NoCash_Button_Ok_OnClick;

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

			GUI.skin = button_ok;
			// The OK button sits at 335 across, between the 240 and 430 used by the two-button
			// dialogs.
			if(GUI.Button(new Rect(Utils.getX(335), Utils.getY(290), Utils.getX(button_ok.button.active.background.width),Utils.getY(button_ok.button.active.background.height)), string.Empty)){
				NoCash_Button_Ok_OnClick();
			}

		}
	}

	#endregion

}
