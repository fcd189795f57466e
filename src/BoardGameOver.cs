using UnityEngine;

public class BoardGameOver : MonoBehaviour {
	public OTTextSprite collectedEggs;

	// Use this for initialization
	void Start () {
		// collectedEggs is static, so it keeps its value after the game scene has been unloaded.
		collectedEggs.text = GameController.collectedEggs.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
