/*
 * Tutorial version of the player controller with the same walking, double-tap dashing, gravity and
 * block grounding, but no lives, shield, dragon or start gate. Touching an object whose name
 * starts with "portal", in any case, loads the "Game" scene.
 */
using UnityEngine;
using System;
public class PlayerTutorial : MonoBehaviour {
	public float walkSpeed;
	public OTAnimatingSprite dashEffect;
	
	private OTAnimatingSprite sprite;
	//Double click detection
	private float timeWhenPressedL;
	private float timeWhenPressedR;
	private bool effectStarted;
	

	private float blinkingTime;
	private bool invulnerable;
	private bool died;
	public bool dashing;

	private bool caught;

	public OTAnimatingSprite dragon;

	private float timeWhenFell = 100;
	private bool falling = true;

	public AudioSource soundDash;
	public AudioSource soundBurning;
	public AudioSource soundDamage;

	public enum HurtReason { Bitten, Fall, Pierced, Burnt }
	
	void Start() {
		sprite = (OTAnimatingSprite)GetComponent("OTAnimatingSprite");
	}
	



	/// <summary>
	/// Input is read from the first frame, without waiting for a block contact.
	/// </summary>
	private void ProcessInput() {


		
		// Walking
		if (InputControl.GetInstance().GetHorizontalAxis() != 0 ) {
			transform.Translate(InputControl.GetInstance().GetHorizontalAxis() * walkSpeed * Time.deltaTime, 0, 0);
			char c = InputControl.GetInstance().GetHorizontalAxis() == 1 ? 'R' : 'L';
			if (!falling) {
				changeAnimation("Running" + c);
			}
			
		}
		else if (!falling) {
			changeAnimation("Standing" + sprite.animationFrameset[sprite.animationFrameset.Length - 1]);
		}
		
		// Dashing
		if (InputControl.GetInstance().GetKeyDown(KeyCode.RightArrow)) {
			Debug.Log("Right arrow!");
			// A second tap within 0.25 seconds dashes, and the stored time becomes -1 so that a
			// third tap starts a new pair.
			if (Time.time - timeWhenPressedR < 0.25 && !dashing) {
				if (GameController.GetInstance().isAudioOn) {
					soundDash.Play();
				}
				Debug.Log("Dash!!!");
				timeWhenPressedR = -1;
				changeAnimation("DashR");
				dashing = true;
			}
			else {
				timeWhenPressedR = Time.time;
			}  
		}
		else if (InputControl.GetInstance().GetKeyDown(KeyCode.LeftArrow)) {
			Debug.Log("Left arrow!");
			if (Time.time - timeWhenPressedL < 0.25 && !dashing) {
				if (GameController.GetInstance().isAudioOn) {
					soundDash.Play();
				}
				Debug.Log("Dash!!!");
				timeWhenPressedL = -1;
				changeAnimation("DashL");
				dashing = true;
			}
			else {
				timeWhenPressedL = Time.time;     
			}
		}
		
	}
	
	void Update() {
		
		// At y -325 or below, Hurt runs unless the player is invulnerable, and the player returns
		// to the origin either way.
		if (sprite.position.y <= -325) {
			if (!invulnerable) {
				Hurt(HurtReason.Fall);
			}
			sprite.position = new Vector2(0, 0);
			
		}
		
		if (dashing) {
			
			Dash();
		}
		if (!dashing && falling) {
			changeAnimation("Falling" + sprite.animationFrameset[sprite.animationFrameset.Length - 1]);
		}
		if (!dashing && !died) {
			ProcessInput();
		}
		
	}
	
	public string GetOrientation() {
		return (string.Empty + sprite.animationFrameset[sprite.animationFrameset.Length - 1]);
	}
	
	/// <summary>
	/// This dash leaves collisions unchanged and moves at 2.5 times walking speed until the effect
	/// animation calls FinishDash.
	/// </summary>
	private void Dash() {
		
		if (sprite.animationFrameset == "DashR" || sprite.animationFrameset == "DashL") {
			if(!effectStarted){
				dashEffect.alpha = 1;
				dashEffect.PlayOnce(sprite.animationFrameset);
				dashEffect.onAnimationFinish = FinishDash;
				effectStarted = true;
			}
			int direction = GetOrientation().Equals("R") ? 1 : -1;
			transform.Translate(2.5f * direction * walkSpeed * Time.deltaTime, 0, 0);
		}
	}
	
	
	private void FinishDash(OTObject owner) {
		changeAnimation("Standing" + GetOrientation());
		dashEffect.alpha = 0;
		dashEffect.frameIndex = 0;
		effectStarted = false;
		dashing = false;
	}
	
	private void changeAnimation(string animName) {
		if (!sprite.animationFrameset.Equals(animName)) {
			sprite.animationFrameset = animName;
		}
	}
	
	void FixedUpdate() {
		// Constant downward force, with x and z velocity cleared so that sideways motion comes
		// only from Translate.
		rigidbody.AddForce(0, -500, 0);
		Vector3 velocity = rigidbody.velocity;
		rigidbody.velocity = new Vector3(0, velocity.y, 0);
	}
	/// <summary>
	/// Cancels any dash, and plays the burning sound for reasons other than Fall. Invulnerable is
	/// set here and never cleared in this class, so later falls only reset the position.
	/// </summary>
	private void Hurt(HurtReason reason) {
		
		invulnerable = true;
		FinishDash(null);
		
		if (reason != HurtReason.Fall) { 
			if (GameController.GetInstance().isAudioOn) {
				soundBurning.Play();
			} 
		}
		
	}
	private void Restart() {
		died = false;
		sprite.PlayLoop("Standing" + GetOrientation());
	}
	
	void OnCollisionExit(Collision collision) {
		if (collision.gameObject.name.StartsWith("Block")) {
			falling = true;
		}
	}
	
	/// <summary>
	/// Grounding is refreshed every physics step while touching a block, and OnCollisionExit sets
	/// falling again when contact ends.
	/// </summary>
	void OnCollisionStay(Collision collision) {
		if (collision.gameObject.name.StartsWith("Block")) {
			falling = false;   
		}
	}

	
	void OnCollisionEnter(Collision collision) {

		if (collision.gameObject.name.ToLower().StartsWith("portal")) {
			Application.LoadLevel("Game");
		}

		  
	}

}
