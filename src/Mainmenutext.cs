/*
 * Fades this object's alpha to 0.2 and back every half second, endlessly, using iTween.
 */
using UnityEngine;

public class Mainmenutext : MonoBehaviour {

	// Use this for initialization
	void Start () {
	iTween.FadeTo (transform.gameObject, iTween.Hash ("alpha" , 0.2f , "time" , 0.5f , "looptype" , iTween.LoopType.pingPong , "easetype" , iTween.EaseType.linear ));
	}
}
