/*
 * Swaps the sprite between two configurable frames on hover; a left click resumes the game through
 * the GameController singleton, then loads the StartMenu scene unless the object's name is
 * ResumeButton in any letter case.
 */
using UnityEngine;

public class QuitButton : MonoBehaviour {

	private OTSprite sprite;
	public int normalFrameIndex;
	public int hoverFrameIndex = 1;

	void Awake() {
		sprite = GetComponent<OTSprite>();

		sprite.frameIndex = normalFrameIndex;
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
			GameController.GetInstance().resumeGame();
			if (name.ToLower().Equals("resumebutton")== false) {
				Application.LoadLevel ("StartMenu");
			}
		} else if (Input.GetMouseButtonUp(0)) {
			sprite.frameIndex = normalFrameIndex;
		}
	}
}
