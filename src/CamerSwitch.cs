/*
 * Toggles scene objects on left clicks and tilts a pivot. When the click hits Camerabutton,
 * InsideCamera is switched on or off. When it hits hillAnimationStart, the pivot starts tilting,
 * the waterfall and splash are toggled, the roller animation is enabled and this object's
 * rigidbody is handed to physics. The pivot's tilt then continues on every frame.
 */
using UnityEngine;

public class CamerSwitch : MonoBehaviour {
	
	private bool FlagForCameraChange;
	public GameObject  InsideCamera;
	public GameObject Camerabutton;
	public GameObject hillAnimationStart;
	public Animation hillAnimation;
	public GameObject pivot;
	public GameObject WaterFall;
	public GameObject WaterSplash;
	public GameObject rollerRol;
	
	public float v=0;
	public bool hillDownTrue=false;
	void Start () {
		Camerabutton=GameObject.Find ("CameraButton");
		
	}
	
	void Update () {
		if(hillDownTrue){
			v-=.4f;
			// v drops by 0.4 each frame with no lower bound, but only its clamped value is used.
			// From 0 it reaches the -4 limit after 10 frames and then holds there, with Y and Z
			// kept from the current rotation.
			pivot.transform.localRotation=Quaternion.Euler(new Vector3(Mathf.Clamp(v,-4,10),pivot.transform.localRotation.eulerAngles.y,pivot.transform.localRotation.eulerAngles.z));
			Debug.Log("HillAnimation");
		}
		
		if(Input.GetMouseButtonDown(0)){
				if(Mybutton.HitChecker(Camerabutton)){
					if(FlagForCameraChange == false){
						FlagForCameraChange = true;
						InsideCamera.gameObject.SetActive(FlagForCameraChange);
					}
					else
					{
						FlagForCameraChange = false;
						InsideCamera.gameObject.SetActive(FlagForCameraChange);
					}
				}
				
				if(Mybutton.HitChecker(hillAnimationStart)){
					hillDownTrue=true;
					
					if(WaterFall && WaterSplash){
						ActiveDeactive(WaterFall);
						ActiveDeactive(WaterSplash);
					}
					
					if(rollerRol){
						rollerRol.GetComponent<Animation>().enabled=true;
					}
					rigidbody.isKinematic=false;
				}
		}
		
		if(Input.GetMouseButtonUp(0)){
		}
	}
	
	void OnTriggerStay(Collider col){
	}
	
	/// <summary>
	/// Flips the object's own active flag, so each hit on hillAnimationStart switches the water
	/// effects the other way.
	/// </summary>
	void ActiveDeactive(GameObject gobj){
		if(gobj.activeSelf){
			gobj.SetActive(false);
		}else{
			gobj.SetActive(true);
			
		}
	}
}
