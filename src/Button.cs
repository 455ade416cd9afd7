using UnityEngine;

/// <summary>
/// Raises TouchDown_Click_Event when the mouse goes down on this object's own collider, unless a
/// dialog of the main menu is open.
/// </summary>
public class Button : MonoBehaviour {

	public delegate void OnClickEvent();
	public event OnClickEvent TouchDown_Click_Event;

	void Update () {
		if (Input.GetMouseButtonDown(0) && !MainMenuSceneScript.disableButtons && Mybutton.HitChecker(gameObject)) {
			if (TouchDown_Click_Event != null)
				TouchDown_Click_Event();
		}
	}
}
