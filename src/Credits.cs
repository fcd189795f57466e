using UnityEngine;

public class Credits : MonoBehaviour {
	private OTSprite sprite;
	private OTTween tween;
	// Use this for initialization
	void Start () {
		sprite = GetComponent<OTSprite>();
		this.tween = new OTTween(sprite, 0.6f);
		// Fades in over 0.6 s.
		this.tween.Tween("alpha", 0.0f, 1.0f);
	}
	
	// Update is called once per frame
	void Update () {
		// Any click restarts a 0.3 s fade-out with a new tween, and the credits object is
		// destroyed when it finishes.
		if (Input.GetMouseButtonDown(0)) {
			Debug.Log ("CLIQUEI!");
			this.tween = new OTTween(this.sprite, 0.3f);
			this.tween.Tween("alpha", 1.0f, 0.0f);
			this.tween.onTweenFinish = OnFadeOutFinish;
		}
	}

	void OnFadeOutFinish(OTTween thisTween)
	{
		Destroy (((MonoBehaviour)thisTween.target).gameObject);
	}	
}
