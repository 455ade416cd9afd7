/*
 * Tells whether a ray from the mouse position, cast through the main camera or a given camera,
 * hits a given object first. The static HitChecker overloads go through the instance stored in
 * Start, so they only work after some Mybutton component has started.
 */
using UnityEngine;

public class Mybutton : MonoBehaviour {
	RaycastHit hit;
	Ray ray ;

	public static	Mybutton mybutton ;
	// Use this for initialization
	void Start () {
		mybutton = new Mybutton() ;
	}

	public static bool HitChecker(GameObject button){
		return mybutton.Basichit(button);
	}


	public static bool HitChecker(GameObject button , Camera hcamera){
		return mybutton.Basichit(button , hcamera);
	}

	public  bool Basichit(GameObject button){		
		
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	
			// The result is true only when the nearest collider hit is on the button object
			// itself, and a collider on a child object gives false.
			if(Physics.Raycast(ray,out hit) ){	
				if( (hit.collider).gameObject == button ){
					return true;
				}				
				return false;
			}
		return false;
	}

	public bool Basichit(GameObject button  , Camera camera){		
		ray = camera.ScreenPointToRay(Input.mousePosition);

		if(Physics.Raycast(ray,out hit) ){	
			if( (hit.collider).gameObject == button ){
				return true;
			}			
			return false;
		}
		return false;
	}

}
