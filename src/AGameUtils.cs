using UnityEngine;

/// <summary>
/// Links that leave the game. The feedback address and the publisher's store name are the
/// project's own settings and are left empty here.
/// </summary>
public class AGameUtils {

	public static string feedbackAddress = string.Empty;
	public static string publisherName = string.Empty;

	public static void SendFeedbackMail(){
		Application.OpenURL("mailto:" + feedbackAddress + "?subject=Feedback");
	}

	public static void moreAppsLink(){
		Application.OpenURL("market://search?q=pub:" + publisherName);
	}
}
