/*
 * Turns a held click on this sprite into right-arrow input in the InputControl singleton.
 */
using UnityEngine;

public class RightArrowButton : MonoBehaviour {

	private OTSprite sprite;
	// Use this for initialization
	void Start () {
		sprite = GetComponent<OTSprite>();

		sprite.InitCallBacks(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnInput(OTObject owner) {
		if (Input.GetMouseButtonDown (0)) {
			InputControl.GetInstance().SetKeyDown(KeyCode.RightArrow);
		}else if (Input.GetMouseButton(0)) {
			InputControl.GetInstance().SetHorizontalAxis(1);
		} else if(Input.GetMouseButtonUp(0)) {
			InputControl.GetInstance().SetHorizontalAxis(0);
		}
	}
}
