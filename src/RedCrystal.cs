using UnityEngine;

public class RedCrystal : MonoBehaviour {

	/*Script responsible for detecting when the player had collided with the RedCrystal Prefab*/

	private Player player;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag ("Player").GetComponent<Player> ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision) {
		// Matches on the object's name, not its tag, so the player object must be named exactly
		// "Player".
		if(collision.gameObject.name == "Player") {
			GameObject.Find ("Sounds").GetComponent<Sounds>().PlayPowerUp();
			player.AddLive();
			// Destroyed on first contact so the life is granted once.
			Destroy (gameObject);
		}
	}
}
