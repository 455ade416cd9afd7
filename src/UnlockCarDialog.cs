/*
 * Loads the dialog texture and the yes and no skins from Resources when constructed, and fixes a
 * centred rect from that moment's screen size. The owner shows or hides it and forwards OnGUI;
 * while it is shown, each pass draws the texture and two buttons whose clicks raise the matching
 * event.
 */
using UnityEngine;

/// <summary>
/// Asks whether to buy the locked car. Drawn by its owner's OnGUI; both events need subscribers.
/// </summary>
public class UnlockCarDialog {

	private Texture2D dialog;
	private GUISkin button_yes;
	private GUISkin button_no;

	private Rect rect;
	public bool isShown;


	public UnlockCarDialog(){
		dialog = (Texture2D)Resources.Load("_UIGame/Dialogs/" + "unlockcar", typeof(Texture2D));

		button_yes = (GUISkin)Resources.Load("GUISkins/Game Play/" + "Button_Yes", typeof(GUISkin));
		button_no = (GUISkin)Resources.Load("GUISkins/Game Play/" + "Button_No", typeof(GUISkin));

		rect = new Rect(Screen.width/2 - Utils.getX(dialog.width)/2, Screen.height/2 - Utils.getY(dialog.height)/2, Utils.getX(dialog.width), Utils.getY(dialog.height));

	}

	#region EventHandeling
	public delegate void OnClickEvent();

	public event OnClickEvent UnlockCar_Yes_OnClick;
	public event OnClickEvent UnlockCar_No_OnClick;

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

			GUI.skin = button_yes;
			if(GUI.Button(new Rect(Utils.getX(240), Utils.getY(290), Utils.getX(button_yes.button.active.background.width),Utils.getY(button_yes.button.active.background.height)), string.Empty)){
				UnlockCar_Yes_OnClick();
			}

			// GUI.skin stays on the No skin after this pass, so GUI that the owner draws
			// afterwards uses it unless the owner sets another.
			GUI.skin = button_no;
			if(GUI.Button(new Rect(Utils.getX(430), Utils.getY(290), Utils.getX(button_no.button.active.background.width),Utils.getY(button_no.button.active.background.height)), string.Empty)){
				UnlockCar_No_OnClick();
			}

		}
	}

	#endregion

}
