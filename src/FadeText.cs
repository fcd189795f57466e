using UnityEngine;

public class FadeText : MonoBehaviour {
	
	private OTTween tween;
	
	// Use this for initialization
	void Start () {
		tween = new OTTween(GetComponent<OTSprite>(), 1.5f, OTEasing.StrongIn);
		tween.Tween("alpha", 0f, 1f);
		tween.onTweenFinish = OnFadeInFinish;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnFadeInFinish(OTTween tween) {
		// Assigns the parameter, not the field, so the field keeps the finished fade-in tween.
		tween = new OTTween(GetComponent<OTSprite>(), 1.5f);
		// Holds full visibility for 1.5 seconds before fading out.
		tween.Wait(1.5f);
		tween.Tween("alpha", 1f, 0f);
	}
}
