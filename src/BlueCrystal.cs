using UnityEngine;

public class BlueCrystal : MonoBehaviour {
	private Player player;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player").GetComponent<Player>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision)
	{	
		// Matches by object name, so the player object must be named exactly "Player".
		if(collision.gameObject.name == "Player")
		{
			GameObject.Find("Sounds").GetComponent<Sounds>().PlayPowerUp();
			player.ActivateShield();
			Destroy(this.gameObject);
		}
	}
}
