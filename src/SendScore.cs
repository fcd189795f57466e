/*
 * Draws a name field of up to 12 characters while the scoreboard is hidden. A left click submits
 * that name with the collected egg count, refreshes the scores after 1.5 seconds and hides the
 * send button.
 */
using UnityEngine;
using System.Collections;

public class SendScore : MonoBehaviour {
	private float osize = 300, aspect = 1.333333f; // 4 x 3
	public GUISkin customSkin;
	public string stringToEdit;
	public GameObject scoreboard;
	private bool sent;
	public GameObject sendButton;

	void Awake() {
		OTSprite sprite = GetComponent<OTSprite>();
		
		sprite.InitCallBacks(this);
	}

	public void OnInput(OTObject owner) {
		// sent stays true afterwards, so later clicks never submit again.
		if(Input.GetMouseButtonDown(0) && !sent) {
			sent = true;
			scoreboard.SetActive (true);
			OnlineScoreboard webscore = scoreboard.GetComponent<OnlineScoreboard>();
			webscore.SubmitScore (stringToEdit, GameController.collectedEggs);
			StartCoroutine (ShowScoreboard (webscore));
		}
	}

	IEnumerator ShowScoreboard(OnlineScoreboard webscore) {
		yield return new WaitForSeconds (1.5f);
		webscore.UpdateScores ();
		sendButton.SetActive (false);
	}

	void OnGUI() {
		if (scoreboard.activeInHierarchy)
			return;

		GUI.skin = customSkin;
		
		if (Camera.current) {
			osize = Camera.current.orthographicSize;
			aspect = Camera.current.aspect;
		}
		// On screens narrower than 4:3 the full width is used, otherwise the width of a 4:3 area:
		// at 1920x1080 this is 1440, so the field is 576 px wide.
		float fwidth = (aspect < 1.33333) ? Screen.width : 1.33333f * Screen.height;
		
		float w = 0.4f * fwidth;
		float h = 30f * Screen.height / osize;
		stringToEdit = GUI.TextField (new Rect(Screen.width/2 - w/2, Screen.height/2, w , h), stringToEdit , 12);
	}
}
