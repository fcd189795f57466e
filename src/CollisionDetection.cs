/*
 * Follows the player each frame and, during the dragon's Attack3 frameset, tells the player once
 * per contact that the dragon hit.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour {
	public OTAnimatingSprite player;
	public OTAnimatingSprite dragon;
	private bool collided;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(player.position.x, player.position.y,0);
	}

	void OnCollisionEnter(Collision collision)
	{
		// collided blocks repeat calls until OnCollisionExit clears it.
		if(collision.gameObject.name == "Dragon" && !collided
			&& dragon.animationFrameset == "Attack3")
		{
			collided = true;
			player.GetComponent<Player>().PreCollisionWithDragon();
		}
	}

	void OnCollisionExit(Collision collision)
	{
		if(collision.gameObject.name == "Dragon"){
			collided = false;
		}
	}
}
