/*
 * Types out the label's starting text one character at a time, playing a typing sound that Update
 * stops once every character is shown or Finish is called.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MissionStatement : MonoBehaviour {
	public GameObject statementPanel;
	public AudioSource typeSound;
	private bool finish;
	private string message;
	public Text textComp;
	public float letterPause = 0.05f;
	int n;
	// Use this for initialization
	void Start () {
		message = textComp.text;
		textComp.text = string.Empty;
		StartCoroutine(TypeText());
		// n counts characters left; TypeText lowers it after each pause, so Update sees 0 once the
		// last letter's pause is over.
		n = message.Length;
	}

	void Update(){
		if (n == 0 || finish) {
			typeSound.Stop ();
		}
	}
	
	IEnumerator TypeText () {
		foreach (char letter in message.ToCharArray()) {
			textComp.text += letter;
			if (!typeSound.isPlaying) {
				typeSound.Play ();
				Debug.Log ("play");
			}
			// Each letter waits one frame and then letterPause seconds.
			yield return 0;
			yield return new WaitForSeconds (letterPause);
			n--;
		}
	}

	public void Finish(){
		finish = true;
		statementPanel.SetActive (false);
	}

}
