/*
 * Once at start, converts this object's x scale and x position from a 480:800 ratio to the
 * screen's width-to-height ratio, and each flag turns one of them on.
 */
using UnityEngine;

public class MultiResGameObject : MonoBehaviour
{

	public bool MultiresPosition = true;
	public bool MultiresScale = true;
	// Use this for initialization
	void Start () {

		float width = Screen.width;
		float height = Screen.height;

		float currentX = this.transform.localScale.x;

		//Portrait
		float XscaleDesigenFromPortrait = (currentX *480f) /800f;

		// Example: x scale 1 on a 1280×720 screen gives 1*480/800 = 0.6, and 0.6*1280/720 ≈ 1.07.
		float newXscale = XscaleDesigenFromPortrait * width/height;

		if(MultiresScale){
			this.transform.localScale = new Vector3(newXscale , this.transform.localScale.y ,this.transform.localScale.z );
		}

		if(MultiresPosition){
			float newXpos  = (this.transform.localPosition.x *  480f ) / 800f * width / height ;
			this.transform.localPosition = new Vector3(newXpos , this.transform.localPosition.y ,this.transform.localPosition.z );
		}
	}
}
