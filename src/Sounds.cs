using UnityEngine;

public class Sounds : MonoBehaviour {

	public AudioSource powerUp;
	public AudioSource egg;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayPowerUp(){
		// Each effect checks the shared audio flag before playing, so muting also silences
		// effects.
		if(GameController.GetInstance().isAudioOn){
			powerUp.Play();
		}
	}

	public void PlayEgg(){
		if(GameController.GetInstance().isAudioOn){
			egg.Play();
		}
	}
}
