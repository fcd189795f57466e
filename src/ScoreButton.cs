/*
 * Shows the hover frame while the pointer is over the sprite and the normal frame on exit. A left
 * press activates the assigned scoreboard object, and nothing here hides it again.
 */
using UnityEngine;

public class ScoreButton : MonoBehaviour {

	private OTSprite sprite;
	public int normalFrameIndex;
	public GameObject scoreboard;
	public int hoverFrameIndex = 1;

	void Awake() {
		sprite = GetComponent<OTSprite>();

		sprite.InitCallBacks(this);
	}
	
	
	public void onMouseEnterOT(OTObject owner) 
	{
		sprite.frameIndex = hoverFrameIndex; 
	}
	
	public void onMouseExitOT(OTObject owner) {
		sprite.frameIndex = normalFrameIndex;
	}
	
	public void OnInput(OTObject owner) {
		if (Input.GetMouseButtonDown (0)) {
			scoreboard.SetActive(true);
		}
	}
}
