/*
 * Fire piece that scrolls with the block lines at ySpeed and spreads to the right by copying
 * itself.
 */
using UnityEngine;

public class Fire : MonoBehaviour {
	private OTAnimatingSprite player;
	private OTAnimatingSprite sprite;
	private bool instantiated;
	// Use this for initialization
	void Start () {
		player = (OTAnimatingSprite)GameObject.FindGameObjectWithTag("Player").GetComponent("OTAnimatingSprite");
		gameObject.name = "Fire";
		sprite = (OTAnimatingSprite)GetComponent("OTAnimatingSprite");
	}

	// Update is called once per frame
	void Update () {
		transform.Translate(0, GameController.GetInstance().ySpeed * Time.deltaTime, 0);

		if(sprite.position.x > 400)
		{	
			Destroy(this.gameObject);
		}

		// At frame 10 it spawns one copy 40 units right, started at frame 8; each copy does the
		// same, so fire creeps right until past x 400, and this piece goes once it reaches frame 9
		// again.
		if(sprite.frameIndex == 10 && !instantiated) {
			OTAnimatingSprite newFire = (OTAnimatingSprite)Instantiate(sprite, sprite.transform.position, Quaternion.identity);
			newFire.frameIndex = 8;
			newFire.ForceUpdate();
			newFire.position = new Vector2(newFire.position.x + 40, newFire.position.y);
			instantiated = true;
		}else if(sprite.frameIndex == 9 && instantiated)
		{
			Destroy(this.gameObject);
		}
	}
}
