/*
 * Each frame shows exactly one of three bus objects, chosen by ItemSelectionScript.startCounter
 * being 0, 1 or 2; any other value leaves their active states as they were.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {

	public GameObject bus1;
	public GameObject bus2;
	public GameObject bus3;

	public static int selectedbus;

	// Use this for initialization
	void Start () {
		// selectedbus is reset to 0 on start and not changed elsewhere in this class.
		selectedbus = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (ItemSelectionScript.startCounter == 0) {
			bus1.SetActive (true);
			bus2.SetActive (false);
			bus3.SetActive (false);
		} else if (ItemSelectionScript.startCounter == 1) {
			bus2.SetActive (true);
			bus1.SetActive (false);
			bus3.SetActive (false);
		} else if (ItemSelectionScript.startCounter == 2) {
			bus3.SetActive (true);
			bus2.SetActive (false);
			bus1.SetActive (false);
		}
	}
}
