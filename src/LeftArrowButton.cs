/*
 * Turns mouse input on this sprite into left-arrow input: a press stores LeftArrow as the key,
 * holding sets the axis to -1, and release sets it back to 0.
 */
using UnityEngine;

public class LeftArrowButton : MonoBehaviour {
	OTSprite sprite;

	void Start () {
		sprite = GetComponent<OTSprite>();
		sprite.InitCallBacks(this);
	}


	void Update () {
	
	}
	public void OnInput(OTObject owner) {
		if (Input.GetMouseButtonDown(0)){
			InputControl.GetInstance().SetKeyDown(KeyCode.LeftArrow);
		}
		else if (Input.GetMouseButton(0)){
			InputControl.GetInstance().SetHorizontalAxis(-1);
		}
		else if (Input.GetMouseButtonUp(0)){
			InputControl.GetInstance().SetHorizontalAxis(0);
		}
				   
		
	}
}
