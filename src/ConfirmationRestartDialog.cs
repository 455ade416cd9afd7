/*
 * Shows a modal yes/no restart prompt that works the same way as the exit prompt. The constructor
 * loads its texture and the shared Yes/No skins from Resources and centres the texture once. The
 * owner toggles isShown through Show and Hide and calls OnGUI each frame. Each button press
 * invokes its event directly, so both events need handlers attached before the dialog appears.
 */
using UnityEngine;

public class ConfirmationRestartDialog {
	
	private Texture2D dialog;
	private GUISkin button_yes ;
	private GUISkin button_no;
	
	private Rect rect;
	public bool isShown;
	
	
	public ConfirmationRestartDialog(){
		dialog = (Texture2D)Resources.Load("_UIGame/Dialogs/" + "restart", typeof(Texture2D));
		
		button_yes = (GUISkin)Resources.Load("GUISkins/Game Play/" + "Button_Yes", typeof(GUISkin));
		button_no = (GUISkin)Resources.Load("GUISkins/Game Play/" + "Button_No", typeof(GUISkin));
		
		rect = new Rect(Screen.width/2 - Utils.getX(dialog.width)/2, Screen.height/2 - Utils.getY(dialog.height)/2, Utils.getX(dialog.width), Utils.getY(dialog.height));
		
	}
	
	#region EventHandeling
	public delegate void OnClickEvent();
	
	public event OnClickEvent Restart_Button_Yes_OnClick;
	public event OnClickEvent Restart_Button_No_OnClick;
	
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
			// Button positions are fixed reference coordinates scaled through Utils, while the
			// dialog image itself is centred.
			if(GUI.Button(new Rect(Utils.getX(245), Utils.getY(290), Utils.getX(button_yes.button.active.background.width),Utils.getY(button_yes.button.active.background.height)), string.Empty)){
				Restart_Button_Yes_OnClick();

			}
			
			GUI.skin = button_no;
			if(GUI.Button(new Rect(Utils.getX(430), Utils.getY(290), Utils.getX(button_yes.button.active.background.width),Utils.getY(button_yes.button.active.background.height)), string.Empty)){
				Restart_Button_No_OnClick();
				
			}
			
		}
	}
	
	#endregion
}
