using UnityEngine;

public class WindFanAntiClockwiseRotation : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
	{
		// The fan turns a fixed 5 degrees per frame, so its speed follows the frame rate.
		transform.Rotate(-5, 0, 0);
	}
}
