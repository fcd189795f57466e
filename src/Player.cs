/*
 * Controls the player character. Each frame, Update handles falling off screen, waits out a death,
 * pins the player to the dragon when caught, and advances a dash. Otherwise it reads InputControl
 * for walking and for double-tap dashes. FixedUpdate applies constant downward force. Collisions
 * with blocks set grounding, while spikes, fire and the dragon call Hurt. Hurt first spends a
 * shield. Without one it costs a life, then blinks through an invulnerable spell or ends the game.
 * Animation names end in R or L, and that letter is the facing read everywhere.
 */
using UnityEngine;
using System.Collections;
using System;
public class Player : MonoBehaviour {
    public float walkSpeed;
    public OTAnimatingSprite dashEffect;
    public LifeIndicator lifeIndicator;
	public OTAnimatingSprite shieldPrefab;
	private OTAnimatingSprite shieldInstance;
    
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
    /// <summary>
    /// Input is ignored until the first contact with a block sets this, so the player cannot act
    /// before landing.
    /// </summary>
    private bool started = false;
    public OTAnimatingSprite dragon;

    private float timeWhenFell = 100;
    private bool falling = true;

    public AudioSource soundDash;
    public AudioSource soundBurning;
    public AudioSource soundDamage;

    public int lives = 3;

    public enum HurtReason { Bitten, Fall, Pierced, Burnt }

    void Start() {
        sprite = (OTAnimatingSprite)GetComponent("OTAnimatingSprite");
        
        if (lifeIndicator) {
            lifeIndicator.CreateAllLives(lives);
        }
    }

    public void AddLive() {
        if (lives < 3) {
            lives++;
            lifeIndicator.AddLive();
        }
    }
	public void ActivateShield(){
		// Keeps the shield's z of -20 but takes the player's x and y; the shield is not parented,
		// so it stays where it was placed.
		shieldInstance = (OTAnimatingSprite)Instantiate(shieldPrefab, new Vector3 (0, 0, -20), Quaternion.identity);
		shieldInstance.ForceUpdate();
		shieldInstance.transform.position = new Vector3(transform.position.x,transform.position.y,shieldInstance.transform.position.z);
					
	}
	public void DestroyShield(){
			Destroy(shieldInstance.gameObject);
				
	}

    private void ProcessInput() {

		// Waiting for first time to play.
		if(!started){
			return;
		}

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
            // Taps at 3.10 and 3.30 differ by 0.20, which is under 0.25, so a dash starts;
            // resetting to -1 makes the next tap count as a first tap.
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
        
        // Below y -325 counts as a fall. A life is lost unless the player is invulnerable, and the
        // player returns to the origin either way.
        if (sprite.position.y <= -325) {
            if (!invulnerable) {
                 Hurt(HurtReason.Fall);
            }
            sprite.position = new Vector2(0, 0);
            
        }
        
        if (died) {
            // Restarts when the dying animation ends, or at once if no Dying animation began, as
            // with falls and bites. With no lives left the player stays dead.
            if (lives > 0 && (!sprite.isPlaying || !sprite.animationFrameset.StartsWith("Dying"))) {
                Restart();
            }
            return;
        }

        if (caught) {
            // While caught, the player sits at the dragon's position offset by half its x scale,
            // and all input is ignored.
            sprite.position = dragon.position + new Vector2(dragon.transform.localScale.x / 2, 0);
            return;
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

    private void Dash() {
       
        // The dragon cannot touch the player during a dash; FinishDash turns this collision back
        // on.
        Physics.IgnoreCollision(sprite.collider, dragon.collider);
        if (sprite.animationFrameset == "DashR" || sprite.animationFrameset == "DashL") {
        	// The dash effect starts once per dash, and its finish callback ends the dash, so the
        	// dash lasts as long as that animation, moving at 2.5 times walking speed.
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
    	Physics.IgnoreCollision(sprite.collider, dragon.collider, false);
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
        // Zeroing x and z velocity leaves sideways motion entirely to Translate calls.
        rigidbody.AddForce(0, -500, 0);
        Vector3 velocity = rigidbody.velocity;
        rigidbody.velocity = new Vector3(0, velocity.y, 0);
    }

    private IEnumerator TimeAfterShieldDestroyed(){
		  yield return new WaitForSeconds (3);
		  invulnerable = false;
	 }

    private void Hurt(HurtReason reason) {
		// A shield absorbs the hit: no life is lost, and the player stays invulnerable for three
		// seconds.
		if(shieldInstance != null){
			Destroy(shieldInstance.gameObject);
			invulnerable =  true;
			StartCoroutine("TimeAfterShieldDestroyed");
			return;

		}else{
			invulnerable = true;
			died = true;
			FinishDash(null);
			// Only Pierced and Burnt start a Dying animation; FinishDash(null) above cancels any
			// dash in progress.
			if (reason == HurtReason.Pierced) {
				if (GameController.GetInstance().isAudioOn) {
					soundDamage.Play();
				}
				sprite.PlayOnce("Dying" + GetOrientation());
			}
			else if (reason == HurtReason.Bitten) {
				if (GameController.GetInstance().isAudioOn) {
					soundDamage.Play();
				}   
			}
			else if (reason == HurtReason.Fall) {
				// Don't do animation when fell
			}
			else { //Burnt
				if (GameController.GetInstance().isAudioOn) {
					soundBurning.Play();
				}
				sprite.PlayOnce("DyingFire" + GetOrientation());
			}
			
			
			if (lives > 0) {
				lives--;
				lifeIndicator.LoseLife();
			} 
			
			// With a life left the player blinks while invulnerable; at zero the game controller
			// ends the game.
			if (lives >= 1) {
				StartCoroutine("BlinkEffect");
			}
			else {
				GameController.GetInstance().GameOver();
			}
			
		}
    }

    private IEnumerator BlinkEffect() {
        sprite.alpha = 0;
       
        // Toggles visibility every 0.08 seconds for about four seconds, roughly 50 toggles. It
        // then restores full alpha, vulnerability and dragon collision.
        while (blinkingTime < 4) {
            yield return new WaitForSeconds(0.08f);    
            blinkingTime += 0.08f;
            sprite.alpha = (sprite.alpha == 0 ? 1 : 0); 
        }

        yield return new WaitForSeconds(0.08f);
        blinkingTime = 0;
        sprite.alpha = 1;            
        invulnerable = false;
        Physics.IgnoreCollision(sprite.collider, dragon.collider, false);
    }

    void Restart() {
        died = false;
        sprite.PlayLoop("Standing" + GetOrientation());
    }

    /// <summary>
    /// Grounding is tracked only through objects whose names start with "Block": leaving one sets
    /// falling, and staying on one clears it every physics step.
    /// </summary>
    void OnCollisionExit(Collision collision) {
        if (collision.gameObject.name.StartsWith("Block")) {
           falling = true;
        }
    }

    void OnCollisionStay(Collision collision) {
        if (collision.gameObject.name.StartsWith("Block")) {
			started = true;
            falling = false;   
        }
    }

    /// <summary>
    /// Ignores dragon collision at once. If the player can be hurt, it then takes a bite; on the
    /// last life without a shield the player is also caught and pinned to the dragon.
    /// </summary>
    public void PreCollisionWithDragon() {
        Physics.IgnoreCollision(sprite.collider, dragon.collider);
        if (!dashing && !caught && !invulnerable) {
            if (lives == 1 && shieldInstance == null) {
                caught = true;
                changeAnimation("Falling" + GetOrientation());
            }
            Hurt(HurtReason.Bitten);    
        }
    }

    void OnCollisionEnter(Collision collision) {
        
        if (!died) {
			
            // The prefix match ignores case, and the player is pushed 100 units down even when
            // invulnerable.
            if (collision.gameObject.name.ToLower().StartsWith("espinho")) {
                if (!invulnerable) {
                    Hurt(HurtReason.Pierced);  
                }                
                sprite.position = new Vector2(sprite.position.x, sprite.position.y - 100);
            }
            if (collision.gameObject.name == "Fire" || collision.gameObject.name == "Flames") {
                if (!died && !dashing && !invulnerable) {
                    Hurt(HurtReason.Burnt);
                }  
            }
         }
     }
   
}
