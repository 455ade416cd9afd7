/*
 * Forces landscape orientation, then widens this object's x scale and x position once by 480/800
 * times the long-to-short screen ratio. The static MultiScaleX applies the same position change to
 * any object, but it uses Screen.width/Screen.height as they stand.
 */
using UnityEngine;

public class MultiresolutionObject : MonoBehaviour
{
	public float x;
	public float y;
	
	SpriteRenderer render ;
	// Use this for initialization
	void Start () {

		// The screen size may still be the portrait one in this frame, so the longer side is the
		// width.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		render = (SpriteRenderer)gameObject.GetComponent<SpriteRenderer>().renderer;
		Vector3 nextPosition = Camera.main.WorldToScreenPoint(render.transform.localScale);

		float width = Mathf.Max(Screen.width, Screen.height);
		float height = Mathf.Min(Screen.width, Screen.height);

		float currentX = this.transform.localScale.x;

		//Portrait
		float XscaleDesigenFromPortrait = (currentX *480f) /800f;

		float newXscale =  XscaleDesigenFromPortrait * width /height;

        transform.localScale = new Vector3(newXscale, transform.localScale.y , transform.localScale.z);
        // Example: x position 5 on a 1280×720 screen gives 5*0.6*1.78 ≈ 5.33.
        float newXpos  = this.transform.localPosition.x * 480f / 800f * width / height ;
        transform.localPosition = new Vector3(newXpos , transform.localPosition.y,transform.localPosition.z );
	}

    public static void MultiScaleX(GameObject obj)
    {
        // Unlike Start, the raw ratio is used here. On a 720×1280 portrait screen, x 10 becomes
        // 10*0.6*0.5625 = 3.375.
        float newXpos = obj.transform.localPosition.x * 480f / 800f * Screen.width / Screen.height;
        obj.transform.localPosition = new Vector3(newXpos, obj.transform.localPosition.y, obj.transform.localPosition.z);
    }

}
