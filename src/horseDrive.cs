using UnityEngine;

public class horseDrive : MonoBehaviour {

	Vector3 f;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	    f = transform.TransformDirection(Vector3.forward);
        // Moves 0.55 units forward per second, whatever the frame rate.
        transform.position += f * 0.55f * Time.deltaTime;
	}
}
