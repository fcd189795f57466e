/*
 * Hover button for credits: frame 3 while hovered, frame 2 otherwise, and a click spawns a copy of
 * credits.
 */
using UnityEngine;

public class CreditsButton : MonoBehaviour {
	private OTSprite sprite;
	public OTSprite credits;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<OTSprite>();
		// Registers this component so the sprite's mouse events reach the methods below.
		sprite.InitCallBacks(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void onMouseEnterOT(OTObject owner) {
		sprite.frameIndex = 3;
	}
	
	public void onMouseExitOT(OTObject owner) {
		sprite.frameIndex = 2;
	}
	
	public void OnInput(OTObject owner)
	{
		if(Input.GetMouseButtonDown(0)) {
			Instantiate(credits, credits.transform.position, Quaternion.identity);
		}else if(Input.GetMouseButtonUp(0)){
			sprite.frameIndex = 2;
		}
	}
}
