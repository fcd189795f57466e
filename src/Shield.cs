using UnityEngine;

public class Shield : MonoBehaviour {

	private Player player;
	private float timeWhenInstantiated;

	// Use this for initialization
	void Start () {
		// Level time rather than total time, so the 7-second limit counts from this level.
		timeWhenInstantiated = Time.timeSinceLevelLoad;
		player = GameObject.FindWithTag ("Player").GetComponent<Player> ();
	}
	
	// Update is called once per frame
	void Update () {
		//follow player when player moves
		transform.position = new Vector3(player.transform.position.x, player.transform.position.y, transform.position.z);
		if(Time.timeSinceLevelLoad - timeWhenInstantiated >= 7.0f){ //after 7 seconds, player is no longer protected
			// Called every frame once expired, until the player removes this object.
			player.DestroyShield(); //player script takes care of the destruction of this object
		}
	}
}
