using UnityEngine;
using System.Collections;

/// <summary>
/// Sends scores to the score server at url and shows the list it answers, or the error when it cannot be reached.
/// </summary>
public class OnlineScoreboard : MonoBehaviour {
	public string url = "http://localhost:8080/";
	public OTTextSprite scores;

	void Start () {
		UpdateScores();
	}

	public void SubmitScore(string player, int score) {
		WWWForm form = new WWWForm();
		form.AddField("player", player);
		form.AddField("score", score);
		StartCoroutine(Send(new WWW(url, form)));
	}

	public void UpdateScores() {
		StartCoroutine(Show(new WWW(url)));
	}

	IEnumerator Send(WWW www) {
		yield return www;
		if (www.error != null)
			Debug.Log(www.error);
	}

	IEnumerator Show(WWW www) {
		yield return www;
		scores.text = www.error == null ? www.text : www.error;
	}
}
