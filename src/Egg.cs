/*
 * Collectible egg that bobs at 15 units/s, flipping every 0.6 s (about 9 units each way), and when
 * touched by the player plays a sound, counts itself and is destroyed.
 */
using UnityEngine;

public class Egg : MonoBehaviour {
	private float time;
	private int movement;

	// Use this for initialization
	void Start () {
		time = 0;
		movement = 15;
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		transform.Translate(new Vector3(0, movement * Time.deltaTime, 0));
		if(time > 0.6)
		{
			time = 0;
			movement *= -1;
		}
	}

	void OnCollisionEnter(Collision collision)
	{	
		if(collision.gameObject.name == "Player")
		{
			GameObject.Find("Sounds").GetComponent<Sounds>().PlayEgg();
			GameController.GetInstance().IncEggs();
			Destroy(this.gameObject);
		}
	}
}
