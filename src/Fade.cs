/*
 * Fades the sprite in over 1.5 s, starts the main camera's audio, waits 1.5 s, fades out over 1.5
 * s, then loads StartMenu.
 */
using UnityEngine;

public class Fade : MonoBehaviour {
	private OTTween tween;

	// Use this for initialization
	void Start () {
		tween = new OTTween (GetComponent<OTSprite> (), 1.5f, OTEasing.StrongIn);
		tween.Tween ("alpha", 0f, 1f);
		tween.onTweenFinish  = OnFadeInFinish;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnFadeInFinish(OTTween tween)
	{

		tween = new OTTween (GetComponent<OTSprite> (), 1.5f);
		tween.Wait (1.5f);
		tween.Tween ("alpha", 1f, 0f);
		tween.onTweenFinish  = OnFadeOutFinish;

		// The audio starts as the wait before the fade-out begins.
		Camera.mainCamera.GetComponent<AudioSource> ().Play ();
	}

	void OnFadeOutFinish(OTTween tween)
	{
		Application.LoadLevel("StartMenu");
	}
}
