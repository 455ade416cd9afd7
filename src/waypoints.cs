/*
 * Moves an animated object around a loop of targets, steering with Slerp toward target[waypoint]
 * and moving forward at horseSpeed units per second. Reaching waypoint 1 switches to the idle
 * animation and stops movement; a coroutine then waits 5 seconds and resumes at walking speed
 * 0.55. Wrapping back to 0 crossfades to the run animation at 1.5.
 */
using UnityEngine;
using System.Collections;

public class waypoints : MonoBehaviour {

	public int waypoint = 0;
	public Transform[] target;
	
	[HideInInspector]
	public Quaternion rotation;
	
	
	
	public Transform temp;
	
	/// <summary>
	/// While true, Update skips move, so the object stands still. Arrival at waypoint 1 sets it,
	/// and ForAnimation clears it.
	/// </summary>
	private bool forStopAnimation = false;
	
	public Vector3 fwd;
	
	 float horseSpeed;
	private Vector3 f;
	
	public float speed = 2.0f;
	
	
	void Start()
	{
		
		animation.Play("Horse_Run");
		
		animation["Horse_Run"].layer = 1;
        animation["Horse_Idle"].layer = 1;
        animation["Horse_Walk"].layer = 1;
        animation.wrapMode = WrapMode.Loop;
   
        horseSpeed = 1.5f;
	}

	// Update is called once per frame
	void Update () 
	{
            
        temp = target[waypoint];
        
	    if(!forStopAnimation)
	    {
	       move(true,horseSpeed);  
	    }
	    
	    
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		
		target[waypoint].gameObject.SetActive(false);

		waypoint++;
		if (waypoint == target.Length) 
	            waypoint = 0;
	            target[waypoint].gameObject.SetActive(true);
	         
	         
	    // This runs after the increment, so it fires when the trigger for target 0 is entered; the
	    // check for 0 below fires after the wrap from the last target.
	    if(waypoint == 1)
	    {
	        
	        
	        gameObject.animation.CrossFade("Horse_Idle",0.2f);
	        animation.wrapMode = WrapMode.Loop;
	        forStopAnimation = true;
	        StartCoroutine("ForAnimation");
	    
	    }
	    
	    if(waypoint == 0)
	    {
	        
	        gameObject.animation.CrossFade("Horse_Run",0.2f);
	        animation.wrapMode = WrapMode.Loop;
	        horseSpeed = 1.5f;
	        
	    }    
	     
	     
	     
	}
	
	void move(bool move,float speed)
	     {
	         if(move)
	            {
	                
	        f = transform.TransformDirection(Vector3.forward);
	        
	            	rotation = Quaternion.LookRotation(temp.position - transform.position);
	        // Slerp with t = 2 × deltaTime turns a share of the remaining angle each frame, about
	        // 3% at 60 fps, so the turn eases out as it nears the target.
	        transform.rotation = Quaternion.Slerp(transform.rotation, rotation,  Time.deltaTime * 2f);
				// The step is scaled by deltaTime: 1.5 units per second while running.
				transform.position += f * speed * Time.deltaTime;
				
				Debug.Log(speed);
            
	            }
	     }
	     
	private IEnumerator ForAnimation()
	{
	    yield return new WaitForSeconds(5f);
	    
	    forStopAnimation = false;
	    gameObject.animation.CrossFade("Horse_Walk",0.2f);
	    animation.CrossFade("Horse_Walk",2.10f);
	    animation.wrapMode = WrapMode.Loop;
	    horseSpeed = 0.55f;
	    
	   StopCoroutine("ForAnimation");
    }
    
    
}
