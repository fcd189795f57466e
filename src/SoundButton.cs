/*
 * Each left press flips the shared isAudioOn flag in GameController. Turning sound off shows frame
 * 10 and pauses bgm; turning it on shows frame 9 and plays bgm.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {

	private OTSprite sprite;
	public AudioSource bgm;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<OTSprite>();

		sprite.InitCallBacks(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnInput(OTObject owner) {
		if (Input.GetMouseButtonDown (0)) {
			if (GameController.GetInstance().isAudioOn){
				sprite.frameIndex = 10;
				GameController.GetInstance().isAudioOn = false;
				bgm.Pause();
			}
			else {
				sprite.frameIndex = 9;
				GameController.GetInstance().isAudioOn = true;
				bgm.Play();
			}
		}
	}
}
