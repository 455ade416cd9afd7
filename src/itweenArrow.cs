using UnityEngine;

public class itweenArrow : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	    // A new looping fade to alpha 0.5 over 0.9 s is requested every frame.
	    iTween.FadeTo(transform.gameObject,iTween.Hash("alpha",0.5f,"time",0.9f,"looptype",iTween.LoopType.loop,"easetype",iTween.EaseType.easeOutBack));
	}
}
