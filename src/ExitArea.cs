/*
 * Clicking this sprite deactivates its parent object; InitCallBacks routes the input here.
 */
using UnityEngine;

public class ExitArea : MonoBehaviour {
	public GameObject scoreboard;

	// Use this for initialization
	void Awake () {
		OTSprite exit = GetComponent<OTSprite>();
		exit.InitCallBacks(this);
	}

	public void OnInput(OTObject owner)
	{
		if(Input.GetMouseButtonDown(0)) {
			this.transform.parent.gameObject.SetActive(false);
		}
	}
}
