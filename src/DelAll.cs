/*
 * Erases every saved PlayerPrefs key at startup when isDelAllPref is ticked.
 */
using UnityEngine;

public class DelAll : MonoBehaviour {

	 
	public bool isDelAllPref;
	void Start () {
		if (isDelAllPref) {
			PlayerPrefs.DeleteAll();
		} 
	
	}

	void Update () {
	
	}
}
