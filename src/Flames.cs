using UnityEngine;

public class Flames : MonoBehaviour {
	public OTAnimatingSprite dragon;
	private OTAnimatingSprite sprite;

	// Use this for initialization
	void Start () {
		// Overwrites any value set in the inspector with the object tagged "Dragon".
		dragon = (OTAnimatingSprite)GameObject.FindGameObjectWithTag("Dragon").GetComponent("OTAnimatingSprite");
		sprite = (OTAnimatingSprite)GetComponent("OTAnimatingSprite");
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps its own x but tracks the dragon's height.
		sprite.position =new Vector2(sprite.position.x, dragon.position.y); 
	}
}
