/*
 * Popup whose buttons restore normal time and destroy the popup after one second. Refill also sets
 * FuelController's fuel-collected flag and the static watchedVideo flag, which Start clears.
 */
using UnityEngine;

public class fuelPopUp : MonoBehaviour {
    public static bool watchedVideo;
    // Use this for initialization
    void Start () {
        watchedVideo = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public  void Refill()
    {
        Debug.Log("Refill//////////////////////////////////////////////////");
        Time.timeScale=1;
        FuelController.fuelCollected = true;
        watchedVideo = true;
        Destroy(gameObject, 1f);
    }

    public void OK()
    {
        Debug.Log("OK.......................................................");
        Destroy(gameObject, 1f);
        Time.timeScale = 1;

    }
}
