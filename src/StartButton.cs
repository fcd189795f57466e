/*
 * Hover shows frame 1, and exit or release shows frame 0; a left press loads the Tutorial scene.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {

	private OTSprite sprite;
	// Use this for initialization
	void Start () {
		sprite = GetComponent<OTSprite>();

		sprite.InitCallBacks(this);
	}

	public void onMouseEnterOT(OTObject owner) 
	{
		sprite.frameIndex = 1; 
	}
	
	public void onMouseExitOT(OTObject owner) {
		sprite.frameIndex = 0;
	}
	public void OnInput(OTObject owner) {
		if (Input.GetMouseButtonDown (0)) {
			Application.LoadLevel("Tutorial");
		} else if(Input.GetMouseButtonUp(0)) {
			sprite.frameIndex = 0;
		}
	}
}
