/*
 * Checks whether the vehicle is parked. Each frame during play, a ray cast along the object's
 * local down axis tests whether the vehicle sits over parking1; arriving there starts a 3-2-1
 * countdown, and leaving stops it. When the countdown ends, the body turns kinematic, snaps to the
 * object tagged "pRef", toggles parking1 and enables the start button. Other helpers move toward a
 * target with iTween and play a mud sequence that ends in a crash-state game over.
 */
using UnityEngine;
using System.Collections;

public class Counter : MonoBehaviour {

	public TextMesh counterTextMesh;

	public GUISkin guiSkingTimeCount;


	public GameObject parking1 ;
	public GameObject parking2  ;
	public GameObject parking3 ;
	public GameObject parking4;
	public GameObject MudFillingDig ;

	RaycastHit hit;

	bool showCountdown ;
	string timeCount;
	bool isFinished ;
	bool isStartDetection ;

	public Transform moveToThisObject;


	void Start() {
		parkingReference = GameObject.FindWithTag("pRef");

		isParked = false;
		isFinished = false;
		timeCount = "CheckPointCount";
	}
	
	void Update() {



		print (transform.rotation);
		if (isFinished) {
			button_startMoaning.enabled = true;
			button_startMoaning.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		
		Vector3 downValue = transform.TransformDirection(Vector3.up); 

		if (!GamePlayScript.isCrashed && !GamePlayScript.isGameOver && !GamePlayScript.isGamePaused) {

			// The 50-unit ray points opposite the local up axis, so the probe tilts with the
			// vehicle. If the ray hits nothing, no state changes.
			if (Physics.Raycast (transform.position, -downValue, out hit, 50.0f)) {

				// isStartDetection stops the countdown from restarting every frame while the
				// vehicle stays on parking1.
				if (hit.collider.gameObject == parking1 && isStartDetection == false) {

					print (hit.collider.name);
					isStartDetection = true;//counter routine on
					isParked = false;//in case when we want to stay after first prk
					aniStart = 1;
					StartCoroutine (GetReadyString ());

				} else if (hit.collider.gameObject != parking1 && isParked == false) {
					isParked = true;//to break connection
					StopAllCoroutines ();
					isStartDetection = false;
				}
			}
		}
	}

	void OnGUI() {
		if (isStartDetection) {
			GUI.Label (new Rect (Utils.getX(Screen.width/2-25), Utils.getY(Screen.height/2-150), 400, 100), timeCount+"its Here");
		}
	}

	/// <summary>
	/// Each step waits 1.5 seconds, so the snap happens 4.5 seconds after arrival unless Update
	/// stops the routine first.
	/// </summary>
	System.Collections.IEnumerator GetReadyString() {
		if (isStartDetection) {

			print("Routine Started");
			timeCount = "  3";
			yield return new WaitForSeconds(1.5f);
			timeCount = "  2";
			yield return new WaitForSeconds(1.5f);
			timeCount = "  1";
			yield return new WaitForSeconds(1.5f);
			gameObject.rigidbody.isKinematic = true;
			timeCount = string.Empty;
			SetParkingLocation(parkingReference);
			ActiveDeactive(parking1);
			print("Still Running");
			isFinished = true;
			timeCount = string.Empty;
		}
	}

	public void SetParkingLocation(GameObject gobject)
	{
		// Keeps the vehicle's current height and copies only the reference's x, z and rotation.
		transform.position = new Vector3(gobject.transform.position.x,transform.position.y,gobject.transform.position.z);
		transform.rotation = gobject.transform.rotation;
	
	}

	public GameObject parkingReference;
	public GameObject parkingReference2;
	RaycastHit forwardHit;

	void MovingCrain ()
	{
		transform.LookAt (moveToThisObject);
		iTween.MoveTo (gameObject, moveToThisObject.position, 3f);
		gameObject.rigidbody.isKinematic = false;

	}

	IEnumerator DelayToDropInDig(float t)
	{
		yield return new WaitForSeconds(t);

		print("delay ani");
		ActiveDeactive(mudFallingParticles);
		ActiveDeactive(mudForExcavatorArm);
		ActiveDeactive(GameObject.Find("WhiteSmoke"));
		// Cross-fades over 0.3 seconds, then reports crash state 2 to the GamePlayScript on the
		// object tagged "GamePlay".
		craneArmForAnimation.GetComponent<Animation>().CrossFade(animationToLiftMud.name, 0.3f);
		GameOver (2);
	}


	void GameOver(int crashState)
	{		GameObject gameObj = GameObject.FindGameObjectWithTag("GamePlay");
		GamePlayScript gamePlayScripObj = gameObj.GetComponent<GamePlayScript>();
		gamePlayScripObj.SetGameOverWithCrash(crashState);
	}

	/// <summary>
	/// Flips the object's own active flag.
	/// </summary>
	void ActiveDeactive(GameObject gobj)
	{
		if(gobj.activeSelf)
		{
			gobj.SetActive(false);
		}
		else{
			gobj.SetActive(true);
		}
	}

	public GameObject mudForExcavatorArm;
	public GameObject mudFallingParticles;
	public GameObject mudParticles;

	public GameObject craneArmForAnimation;

	public AnimationClip animationToLiftMud;
	public AnimationClip animationToDropMud;


	int aniStart;
	bool isAnimationStarted;
	bool isParked;
	public SpriteRenderer button_startMoaning;
	public int state;
}
