using UnityEngine;

/// <summary>
/// Lives on the object tagged "GamePlay". Holds the game's state flags, starts the car, and takes
/// the end of the game: 1 for a crash, 2 for a parked car.
/// </summary>
public class GamePlayScript : MonoBehaviour {

	public static bool isCrashed;
	public static bool isGameOver;
	public static bool isGamePaused;

	public GameObject car;

	void Start () {
		isCrashed = false;
		isGameOver = false;
		isGamePaused = false;
		// The car ignores every input until it is told that the game has started.
		car.GetComponent<CarController>().isGameStarted(true);
	}

	public void SetGameOverWithCrash(int crashState){
		isGameOver = true;
		isCrashed = crashState == 1;
		car.SendMessage("SetGameOverWithCrash", true);

		// A parked car earns the score that the car selection stored for it.
		if (crashState == 2) {
			PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + PlayerPrefs.GetInt("carscore"));
			PlayerPrefs.Save();
		}
	}
}
