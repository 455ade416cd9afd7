using UnityEngine;

/// <summary>
/// Tells the player that the coins are short. Drawn by its owner's OnGUI.
/// </summary>
public class NotEnoughCoinsDialog {

	private Texture2D dialog;

	private Rect rect;
	public bool isShown;


	public NotEnoughCoinsDialog(){
		dialog = (Texture2D)Resources.Load("_UIGame/Dialogs/" + "notenoughcoins", typeof(Texture2D));

		rect = new Rect(Screen.width/2 - Utils.getX(dialog.width)/2, Screen.height/2 - Utils.getY(dialog.height)/2, Utils.getX(dialog.width), Utils.getY(dialog.height));

	}

	public void Show()
	{
		isShown = true;
	}
	public void Hide()
	{
		isShown = false;
	}

	public void OnGUI(){
		GUI.depth = 1;

		if(isShown){
			GUI.DrawTexture(rect, dialog);
		}
	}

}
