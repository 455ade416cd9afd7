/*
 * Each frame the hurdles follow the truck's activeInHierarchy and the paths follow the Ambulance's
 * activeSelf. Both lists come from tag searches in Start, which find only objects active at that
 * moment, so objects inactive then are never toggled.
 */
using UnityEngine;

public class pathNavigation : MonoBehaviour
{
	public GameObject Ambulance;
	public GameObject truck;
	public GameObject[] paths;
	public GameObject[] hurdles;

	// Use this for initialization
	void Start ()
	{
		paths = GameObject.FindGameObjectsWithTag ("paths");
		hurdles = GameObject.FindGameObjectsWithTag ("hurdle");
	}

	// Update is called once per frame
	void Update ()
	{
		if (!truck.activeInHierarchy) {
			foreach (GameObject hurdle in hurdles) {
				hurdle.SetActive (false);	
			}
		} else {
			foreach (GameObject hurdle in hurdles) {
				hurdle.SetActive (true);	
			}
		}

		if (Ambulance.activeSelf) {
			foreach (GameObject path in paths) {
				path.SetActive (true);
			}
		} else {
			foreach (GameObject path in paths) {
				path.SetActive (false);
			}
		}

	}
}
