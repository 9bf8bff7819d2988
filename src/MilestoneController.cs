/*
 * Scores a milestone when an object tagged Target enters its trigger: it adds 100 to the Score
 * saved in PlayerPrefs, counts the pass in a static counter shared by all milestones, and swaps to
 * the passed sprite. The score label is refreshed from PlayerPrefs every frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MilestoneController : MonoBehaviour {

	public Sprite mailestonePassedSprite;
	public Sprite mailestoneSprite;
	public GameObject indicationPanel;
	public Text scoreText;
	private SpriteRenderer milestoneRenderer;
	private int levelNo;
	public AudioSource milestonePassSound;
	public AudioSource AllmilestonePassSound;
	/// <summary>
	/// Static, so every milestone adds to one count; any milestone's Start resets it to 0.
	/// </summary>
	public static int noOfPassedMilestones;
	/// <summary>
	/// recentPasses blocks re-scoring for 2 s after a pass, so repeated enter events from one
	/// crossing score only once.
	/// </summary>
	int recentPasses;
	int score;

	// Use this for initialization
	void Start () {
		noOfPassedMilestones = 0;
		milestoneRenderer = GetComponent<SpriteRenderer> ();
	
	}

	// Update is called once per frame
	void Update () {
		score = PlayerPrefs.GetInt ("Score");
		scoreText.text = score.ToString ();
	}
		
		void OnTriggerEnter (Collider col)
		{
			if(col.gameObject.CompareTag("Target") && recentPasses == 0){
				milestonePassSound.Play();
				score = PlayerPrefs.GetInt ("Score");
				score += 100;
				PlayerPrefs.SetInt ("Score", score);
				noOfPassedMilestones ++ ;
				milestoneRenderer.sprite = mailestonePassedSprite;
				levelNo = PlayerPrefs.GetInt ("levelNumber");
				Debug.Log("noOfPassedMilestones : "+ noOfPassedMilestones);
				// The third pass counted across all milestones shows the indication panel for 3 s
				// after a 1 s delay.
				if (noOfPassedMilestones == 3) {
				StartCoroutine("ShowIndication");
				}	
				recentPasses++;
				StartCoroutine("ZeroValue");
			}
		}

	/// <summary>
	/// Ends the 2 s block set by recentPasses.
	/// </summary>
	IEnumerator ZeroValue(){
		yield return new WaitForSeconds (2f);
		recentPasses = 0;
	}

	IEnumerator ShowIndication()
	{
		yield return new WaitForSeconds(1f);
		indicationPanel.SetActive(true);
		yield return new WaitForSeconds(3f);
		indicationPanel.SetActive(false);
	}
}
