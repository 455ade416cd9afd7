/*
 * Drives a four-wheeled vehicle from on-screen gas, brake and gear-lever objects hit by raycasts
 * from hcamera. The mouse is used in the Unity editor and touches are used on every other
 * platform. Start moves the pedals to fixed offsets from the screen's right edge, reads steering
 * and drive options from PlayerPrefs and starts a looping idle sound. Update runs only while the
 * game is started, not paused and not over. It turns pedal state into motor or brake torque on the
 * wheel colliders and spins the tyre meshes. Collisions report a single crash to the GamePlay
 * object, and "UnrealisticEffect" hits freeze the body until ResetExcavator restores it.
 */
using UnityEngine;
using System.Collections;

public class CarController : MonoBehaviour {
	
	
	public float maxSteer = 30f;
	public float divider=30f;
	public Transform[] wheels;
	public Transform[] frdisks;
	public Transform[] tyre;
	
	GameObject car;
	
	string gearstring = "Forward"; 
	
	
	public Vector3 Center_of_Mass;
	public Vector3 Center_of_Mass_Break;
	
	public float enginePower;	
	public float power;	
	public float brake;	
	public float steer;
	
	public bool isForwardGear;
	private int keypressed=0;
	public GameObject gas;
	public GameObject breakpad;
	public GameObject gear;
	public GameObject gear_base;
	public Camera hcamera;
	
	private bool isCollisionEnable=true;
	private bool front, back;
	private bool apply_gas;
	private bool apply_brakes;
	
	private bool isPaused;
	
	private bool animat=false;
    private CarController carscript;
	private Vector3 v3StartRot;
    private Vector2 v2Axis;
    private float fStartAngle;
    private bool flag = false;
    private Vector2 lastMousePosition;
    public float totalRotation = 0f;
    private bool reachedMaxRotation = false;
    private bool isMouseUp;
	private int platform;

	private RaycastHit hitt;
	public int i;
	private RaycastHit hit;
	private RaycastHit hit2;
	private Ray ray;
	private bool EngineStart=true;
	
	
	private bool isGameOver=false;
	WheelHit whit;
	public bool isFourWheelDrive;
	public bool isGameStart=false;
	
	public AudioClip sound_carIdle;
	public AudioSource carIdle_audio;
	public AudioClip crashsound;
	public bool soundPlay=true;
	public bool soundStopFlag=true;
	
	private float timeToCollide=0;
	private Texture2D handleTexture;
	
	private RaycastHit hitinside;
	private bool StartTheCar=false;
	public AudioClip Carignition;
	public GameObject StartTheCarText;
	public GameObject hornButton;
	public AudioClip hornSound;
	public float Brake;
	private bool iscollided=false;
	public Animation backHall;
	
	public Transform _unrealisticTransformExcavator;
	public GameObject _unrealisticParticle;
	public GameObject _unrealisticControllers;
	private bool touchDown;
	private string previousCollider = string.Empty;
	void Start () {
		rigidbody.interpolation=RigidbodyInterpolation.Interpolate;
		timeToCollide=Time.timeSinceLevelLoad;
		isCollisionEnable=true;
		iscollided=false;
		
		
		rigidbody.centerOfMass = Center_of_Mass; 	
		isForwardGear=true; 
		apply_gas=false;
		apply_brakes=false;
		platform = (int)Application.platform;
		carscript  = (CarController)transform.GetComponent("CarController");
		flag=false;
		gas=GameObject.Find("Gas");
		breakpad=GameObject.Find("Break");
		gear=GameObject.Find("Gearlevel");
		gear_base=GameObject.Find("Gear_Base");
		
		breakpad.transform.localScale=new Vector3(7.5f,7.5f,7f);
	    gas.transform.localScale=new Vector3(4f,4f,4f);

		// Each pedal goes to screen space, gets a new x measured from the right edge, and comes
		// back to world space. The depth z is kept, so the pedal stays the same distance from the
		// camera.
		Vector3 a=hcamera.WorldToScreenPoint(gas.transform.position);
		a.x=Screen.width-Utils.getX(70f);
		Vector3 xd=hcamera.ScreenToWorldPoint(a);
		gas.transform.position=xd;
		a=hcamera.WorldToScreenPoint(breakpad.transform.position);
		a.x=Screen.width-Utils.getX(180f);
		xd=hcamera.ScreenToWorldPoint(a);
		breakpad.transform.position=xd;
		
		a=hcamera.WorldToScreenPoint((GameObject.Find("gear").transform.position));
		a.x=Screen.width-Utils.getX(80f);
		xd=hcamera.ScreenToWorldPoint(a);
		GameObject.Find("gear").transform.position=xd;

		// With the default steer value of 15, divider is 270 / 15 = 18.
		divider=270f/PlayerPrefs.GetInt("steer",15);
		 
		if(PlayerPrefs.GetInt("fourwheeldrive")==1){
			isFourWheelDrive=true;
		}else{
			isFourWheelDrive=false;
		}
		
		sound_carIdle=(AudioClip)Resources.Load("Sounds/Car Idle",typeof(AudioClip));
		handleTexture=(Texture2D)Resources.Load("handle",typeof(Texture2D));
		carIdle_audio=transform.gameObject.AddComponent<AudioSource>();
		carIdle_audio.clip=sound_carIdle;
		carIdle_audio.playOnAwake=false;
		
		carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
		carIdle_audio.volume=0.6f;
		carIdle_audio.loop=true;
		// The idle loop starts two seconds after Start, at pitch 1. Pitch is later raised and
		// lowered to follow the gas pedal.
		carIdle_audio.PlayDelayed(2);
	}
	public void SoundPlayOneTime(){
		soundPlay=false;
		soundStopFlag=true;
		
	}
	public void SoundStop(){
		carIdle_audio.Stop();
		soundStopFlag=false;
		soundPlay=true;
	}
	public void isGameStarted(bool started){
		isGameStart=started;
	}
	
	
	// Gear UP
	public void Default(){
		// Only the lever animation is played here, and isForwardGear is left unchanged.
		gear.animation.Play("GearUpAnimation");
	}
	

	void Update () {
		if(Input.GetKeyDown(KeyCode.Return) && backHall){
			backHall.animation.Play("TractorHallAnimation");
		}

		if(!isPaused && !isGameOver && isGameStart){

			ray = hcamera.ScreenPointToRay (Input.mousePosition);

			if (Input.touchCount > 0)  {
				ray = hcamera.ScreenPointToRay (Input.GetTouch(0).position);
			}

			// Braking below moves the centre of mass to Center_of_Mass_Break, so it is restored at
			// the start of each frame.
			rigidbody.centerOfMass = Center_of_Mass;

			// Both pedals are reset to their 90° rest pose every frame, and only the pedal in use
			// is tilted to 65° further down.
			gas.transform.localRotation=Quaternion.Euler(90,180,0);
			breakpad.transform.localRotation=Quaternion.Euler(90,180,0);
			
			power = 0;	
			brake = 0;
			int j=0;
			int touchCount=Input.touchCount;
			
			//touch controls
			if (touchCount == 0) {

				// On a phone with no touches, both pedals are released.
				if (platform == (int)RuntimePlatform.Android || platform == (int)RuntimePlatform.IPhonePlayer) {
					power = 0;
					brake = 0;
					apply_brakes = false;
					apply_gas = false;
				}
			}
			
			touchDown=false;
			// Only editor platforms use the mouse, so standalone builds go through the touch
			// branch.
			if(platform==(int)RuntimePlatform.OSXEditor || platform==(int)RuntimePlatform.WindowsEditor){
				
				ray = hcamera.ScreenPointToRay (Input.mousePosition);
				if(Physics.Raycast(ray,out hit)){
					// Gas is checked while the button is held, so touchDown is true on every held
					// frame. Brake and gear react only on the press frame, and brake stays latched
					// until a release over Gas or Break.
					if(Input.GetMouseButton(0)){
						
						if(hit.collider.gameObject==hornButton){
							if(EngineStart)
							audio.PlayOneShot(hornSound);
						}
						if(hit.collider.gameObject.name=="Gas"){
							apply_gas = true;
							apply_brakes = false;
							touchDown=true;
						}
					}
					
					if(Input.GetMouseButtonDown(0)){
						if(hit.collider.gameObject.name=="Break"){
							apply_brakes = true;
							apply_gas = false;
						}
						
						if(hit.collider.gameObject.name=="Gearlevel"){
							if(isForwardGear){
								hit.collider.gameObject.animation.Play("GearDownAnimation");
							}else{
								hit.collider.gameObject.animation.Play("GearUpAnimation");
							}
							isForwardGear=!isForwardGear;
						}
					}					
					// A release clears the pedals only when the pointer is still over Gas or
					// Break, so a release elsewhere leaves apply_gas or apply_brakes set.
					if(Input.GetMouseButtonUp(0) && Physics.Raycast(ray,out hit)){
						if(hit.collider.gameObject.name=="Gas" || hit.collider.gameObject.name=="Break"){
							power = 0;
							brake = 0;
							apply_brakes = false;
							apply_gas = false;
						}
					}					
					
				}
				
				
				// Pitch climbs by 0.01 per frame while gas is held and can reach about 1.41. It
				// falls by 0.02 per frame until it is no longer above 1.0.
				if(touchDown){
					if(carIdle_audio.pitch<=1.4f){
						carIdle_audio.pitch+=0.01f;
					}
				}else if(!touchDown){
					if(carIdle_audio.pitch>1.0f){
						carIdle_audio.pitch-=0.02f;
					}else if(carIdle_audio.pitch < 0f){
						carIdle_audio.pitch=0f;
					}
				}
				
			}else{

				bool touchGas=false;
				// First pass: each touch's Began or Ended phase presses or releases the pedal or
				// lever it is over.
				for(j=0;j<touchCount && !isGameOver;j++){
					Touch touch=Input.GetTouch(j);
					ray = hcamera.ScreenPointToRay (touch.position);
					
					if(Physics.Raycast(ray,out hit)){
						if(touch.phase==TouchPhase.Began){
							
							if(hit.collider.gameObject==hornButton){
								if(EngineStart)
								audio.PlayOneShot(hornSound);
							}
							if(hit.collider.gameObject.name=="Gas"){
								apply_gas = true;
								apply_brakes = false;
								touchDown=true;
							}
							if(hit.collider.gameObject.name=="Break"){
								apply_brakes = true;
								apply_gas = false;

							}
							
							if(hit.collider.gameObject.name=="Gearlevel"){
								if(isForwardGear){
									hit.collider.gameObject.animation.Play("GearDownAnimation");
								}else{
									hit.collider.gameObject.animation.Play("GearUpAnimation");
								}
								isForwardGear=!isForwardGear;
							}
						}
						if(touch.phase==TouchPhase.Ended){
							
							if(hit.collider.gameObject.name=="Gas" || hit.collider.gameObject.name=="Break"){
								power = 0;
								brake = 0;
								apply_brakes = false;
								apply_gas = false;
							}
						}
					}
				}//for loop
				
				touchDown=false;
				touchGas=false;
				// Second pass: gas counts as held if any touch is over Gas in any phase. If none
				// is, the gas is released and the pitch falls, but a latched brake is kept.
				for(j=0;j<touchCount && !isGameOver;j++){
					Touch touch=Input.GetTouch(j);
					ray = hcamera.ScreenPointToRay (touch.position);
					if(Physics.Raycast(ray,out hit)){
						if(hit.collider.gameObject.name=="Gas"){
							touchDown=true;
							break;
						}
					}
				}
				// Gas is re-asserted only while pitch is at or below 1.4 and the idle audio is
				// playing.
				if(carIdle_audio.isPlaying && touchDown){
					if((carIdle_audio.pitch<=1.4f)){
						carIdle_audio.pitch+=0.01f;
						apply_gas = true;
						apply_brakes = false;
					}						
				}else if(carIdle_audio.isPlaying && !touchDown && (carIdle_audio.pitch>=1)){
					carIdle_audio.pitch-=0.02f;
					power=0;
					brake=0;
					apply_gas=false;
				}
				
			}
			
			
			// Gas takes precedence over brake. With enginePower 500, power becomes 0.6 × 500 = 300
			// motor torque forward, or -300 in reverse.
			if (apply_gas) {
				gas.transform.localRotation=Quaternion.Euler(65,180,0);
				
				if (isForwardGear) {
					
					power=0.6f;
				}else {
					power=-0.6f;
				}
			}else if(apply_brakes) {
				
				breakpad.transform.localRotation=Quaternion.Euler(65,180,0);
				rigidbody.centerOfMass = Center_of_Mass_Break;
				// A 2000 kg body gives a brake torque of 100 on all four wheels.
				brake = (rigidbody.mass * 0.05f);
			}
			
			power=power*enginePower*1;
			
			// Only colliders 0 and 1 are steered. Colliders 2 and 3 are always driven, and 0 and 1
			// are added when isFourWheelDrive is set.
			GetCollider(0).steerAngle = steer;
			GetCollider(1).steerAngle = steer;
			
			if (brake>0) {
				GetCollider(0).brakeTorque=brake;
				GetCollider(1).brakeTorque=brake;
				GetCollider(2).brakeTorque=brake;
				GetCollider(3).brakeTorque=brake;
				
				GetCollider(2).motorTorque = 0;
				GetCollider(3).motorTorque = 0;
			}else {
				GetCollider(0).brakeTorque=0;
				GetCollider(1).brakeTorque=0;
				GetCollider(2).brakeTorque=0;
				GetCollider(3).brakeTorque=0;
				
				GetCollider(2).motorTorque = power;
				GetCollider(3).motorTorque = power;
				
				if(isFourWheelDrive){
					GetCollider(0).motorTorque = power;
					GetCollider(1).motorTorque = power;
				}
			}
			
			// With steering setting 0, the visible disks follow the collider angle. Otherwise they
			// follow tilt, so an acceleration.x of 0.5 turns them 10°.
			if(PlayerPrefs.GetInt("steering") == 0){
				frdisks[0].localRotation = Quaternion.Euler(0, GetCollider (0).steerAngle , 0); 
				frdisks[1].localRotation = Quaternion.Euler(0, GetCollider (1).steerAngle , 0); 
			}else{
				frdisks[0].localRotation = Quaternion.Euler(0,Input.acceleration.x * 20 ,0);
				frdisks[1].localRotation = Quaternion.Euler(0,Input.acceleration.x * 20,0);
			}
			

			// rpm × 6 gives degrees per second, since 360° per revolution / 60 s = 6. At 100 rpm
			// and a 0.02 s frame, the tyre turns 12°.
			tyre[0].Rotate(GetCollider(0).rpm*6*Time.deltaTime,0,0);
			tyre[1].Rotate(GetCollider(1).rpm*6*Time.deltaTime,0,0);
			tyre[2].Rotate(GetCollider(2).rpm*6*Time.deltaTime,0,0);
			tyre[3].Rotate(GetCollider(3).rpm*6*Time.deltaTime,0,0);
			

			// Collisions count again once 0.5 s have passed since timeToCollide was last reset.
			if((Time.timeSinceLevelLoad-timeToCollide)>0.5f &&!isCollisionEnable){
				isCollisionEnable=true;
			}

		}
	}
	
	public void stopAllSounds(){
		carIdle_audio.Stop();
	}
	
	/// <summary>
	/// Looks up the WheelCollider on each call. wheels needs at least four entries, and the same
	/// holds for tyre, while frdisks needs two.
	/// </summary>
	private WheelCollider GetCollider (int n) {
		return wheels[n].gameObject.GetComponent(typeof(WheelCollider)) as WheelCollider;
	}	
	
	
	
	/// <summary>
	/// The car is held with a brake torque of mass × 0.9 on every wheel. Update skips all input
	/// while isPaused, so these torques stay until play resumes.
	/// </summary>
	public void Pause(bool val){
		isPaused=val;
		power=0;
		brake=0;
		apply_brakes = false;
		apply_gas = false;

		GetCollider(0).brakeTorque=rigidbody.mass*0.9f;
		GetCollider(1).brakeTorque=rigidbody.mass*0.9f;
		GetCollider(2).brakeTorque=rigidbody.mass*0.9f;
		GetCollider(3).brakeTorque=rigidbody.mass*0.9f;
		
		GetCollider(2).motorTorque = 0f;
		GetCollider(3).motorTorque = 0f;

	}
	
	
	/// <summary>
	/// Once val is true, Update stops all driving input and torque updates.
	/// </summary>
	void SetGameOverWithCrash(bool val){
		isGameOver=val;
	}
	
	
	
	void OnCollisionEnter(Collision collision)
	{
		
		// Terrain contacts, and any collision while collisions are disabled, only restart the 0.5
		// s timer.
		if(isCollisionEnable && collision.collider.tag!="Terrain"){
			for (var i = 0; i < collision.contacts.Length; i++) {
				ContactPoint contact = collision.contacts[i];
				if(contact.thisCollider.tag=="Collider" || contact.otherCollider.tag=="Collider")
				{
					// iscollided lets the crash message and sound fire only once per life of this
					// component.
					if(!iscollided){
						GameObject gobj=GameObject.FindGameObjectWithTag("GamePlay");
						gobj.SendMessage("SetGameOverWithCrash",1);
						audio.PlayOneShot(crashsound);
						iscollided=true;
						break;
					}
				}
				

				// This check runs once per contact point, so a collision with several contacts
				// starts one ResetExcavator per contact.
				if (collision.gameObject.tag == "UnrealisticEffect") {
					
					transform.gameObject.GetComponent<Rigidbody>().isKinematic = true;
					
					_unrealisticParticle.SetActive(true);
					StartCoroutine(ResetExcavator(5.0f));
				}
			}
			
		}else
		{
			timeToCollide=Time.timeSinceLevelLoad;
		}
	}
	
	/// <summary>
	/// After the delay, the particle effect is hidden, the vehicle is moved to the stored pose and
	/// physics control is restored.
	/// </summary>
	IEnumerator ResetExcavator(float time)
	{
		yield return new WaitForSeconds(time);
		_unrealisticParticle.SetActive(false);
		transform.position = _unrealisticTransformExcavator.position;
		transform.rotation = _unrealisticTransformExcavator.rotation;
		
		transform.gameObject.GetComponent<Rigidbody>().isKinematic = false;
	}
	
	void OnCollisionStay(Collision collision)
	{
				
	}
	
	/// <summary>
	/// This check and the two that follow look only at the first touch's phase.
	/// </summary>
	bool isTouchDown(){
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			switch (touch.phase) {
				case TouchPhase.Began : return true;
			}
		}
		return false;
	}
	
	bool isTouchMoved(){
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			switch (touch.phase) {
				case TouchPhase.Moved : return true;
			}
		}
		return false;
	}
		
	bool isTouchEnded(){
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			switch (touch.phase) {
				case TouchPhase.Ended : return true;
			}
		}
		return false;
	}	

}
