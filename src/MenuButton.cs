/*
 * Menu button that shows frame 13 while hovered and frame 12 otherwise, and loads the "StartMenu"
 * scene on mouse press through callbacks registered in Start.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {
   OTSprite sprite;

	void Start () {
	   sprite = GetComponent<OTSprite>();
	   sprite.InitCallBacks(this);
	}


	void Update () {
	}

   public void onMouseEnterOT(OTObject owner) {
		sprite.frameIndex = 13;
   }

   public void onMouseExitOT(OTObject owner) {
	   sprite.frameIndex = 12;
   }

   public void OnInput(OTObject owner) {
		  if (Input.GetMouseButtonDown(0)){
		     Application.LoadLevel("StartMenu");
		  }
	   else if (Input.GetMouseButtonUp(0)){
		   sprite.frameIndex = 12;
		   }
   }
}
