/*
 * Drives an object around a loop of target transforms. Each frame it turns smoothly toward
 * target[waypoint], moves forward along its own facing at horseSpeed units per second and spins
 * every tyre. Entering any trigger hides the current target, advances the index with wraparound
 * and shows the next target.
 */
using UnityEngine;

public class cartScript : MonoBehaviour {

	public float speed = 2.0f;
	
	public int waypoint = 0;
	public Transform[] target;
	public Transform[] Tyres;
	[HideInInspector]
	public Quaternion rotation;
	
	
	
	public Transform temp;
	
	private bool forStopAnimation = false;
	
	public Vector3 fwd;
	
	 float horseSpeed;
	private Vector3 f;

	
	
	void Start()
	{
		
		animation.Play("Horse_Run");
		
		animation["Horse_Run"].layer = 1;
        animation["Horse_Idle"].layer = 1;
        animation["Horse_Walk"].layer = 1;
        animation.wrapMode = WrapMode.Loop;
   
        horseSpeed = 1.7f;
	}

	// Update is called once per frame
	void Update () 
	{
            
        temp = target[waypoint];
        
	    if(!forStopAnimation)
	    {
	       move(true,horseSpeed);  
	    }
        
        foreach(Transform tyre in Tyres)
        {
            // Turns each tyre 7 degrees per frame, so the spin speed follows the frame rate.
            tyre.Rotate(7,0,0);
        }
       

        

	}
	
	void OnTriggerEnter(Collider other)
	{
		
		
		target[waypoint].gameObject.SetActive(false);

		waypoint++;
		// Only the reset to 0 depends on the if; the next target is activated on every trigger.
		// For example, with 3 targets, index 2 becomes 3 and then wraps to 0.
		if (waypoint == target.Length) 
	            waypoint = 0;
	            target[waypoint].gameObject.SetActive(true);
	         
	     
	     
	     
	}
	
	void move(bool move,float speed)
	     {
	         if(move)
	            {
	                
	        f = transform.TransformDirection(Vector3.forward);
	        
	            	rotation = Quaternion.LookRotation(temp.position - transform.position);
	        transform.rotation = Quaternion.Slerp(transform.rotation, rotation,  Time.deltaTime * 2f);
				// The step is per second, not per frame: 1.7 units each second.
				transform.position += f * speed * Time.deltaTime;
				
				Debug.Log(speed);
            
	            }
	     }
	     

	    
}
