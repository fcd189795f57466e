/*
 * Hover shows frame 23, and leaving the sprite or releasing the left button restores frame 22.
 * Pressing the left button reloads the Game scene. The frame is set only by these callbacks, never
 * at startup.
 */
using UnityEngine;

public class RetryButton : MonoBehaviour {

	private OTSprite sprite;
	// Use this for initialization
	void Start () {
		sprite = GetComponent<OTSprite>();

		sprite.InitCallBacks(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onMouseEnterOT(OTObject owner) 
	{
		sprite.frameIndex = 23; 
	}
	
	public void onMouseExitOT(OTObject owner) {
		sprite.frameIndex = 22;
	}

	public void OnInput(OTObject owner) {
		if (Input.GetMouseButtonDown (0)) {
			Application.LoadLevel("Game");
		} else if(Input.GetMouseButtonUp(0)) {
			sprite.frameIndex = 22;
		}
	}
}
