/*
 * Drives the dragon. While standing at or right of attackPosition it runs a timed attack sequence;
 * left of it, it creeps right until it gets there. Each attack plays Transition first and starts
 * its real animation from the onAnimationFinish callback. Update also trails the player vertically
 * and dashes right during Attack3, and does nothing while GameController's portalEffect is set.
 */
using UnityEngine;
using System.Collections;

public class Dragon : MonoBehaviour {
	public static Dragon instance;
	public GameObject player;
	public OTAnimatingSprite fire;
	public OTAnimatingSprite flames;
	private OTAnimatingSprite sprite;
	private float timeWhenStartedAttack3;
	private float timeWhenStartedAttack2;
	private bool attack2;
	private bool attacking;
	private bool preparingAttack;
	private float attackPosition;
	public AudioSource soundAttack1;
	public AudioSource soundAttack2;
	public AudioSource soundAttack3;
	// Use this for initialization
	void Start () {
		// -400 - 45 = -445; the dragon attacks at or right of this x.
		attackPosition = -400.0f-45.0f;
		attack2 = false;
		attacking = false;
		preparingAttack = false;
		timeWhenStartedAttack2 = 0;
		timeWhenStartedAttack3 = 0;
		sprite = gameObject.GetComponent<OTAnimatingSprite>();
		instance = this;
	}

	public static Dragon GetInstance()
	{
		return instance;
	}
	
	/// <summary>
	/// Runs about 2 + 2.5 + 3 = 7.5 s; after each wait, a paused sprite ends it early. Attack1
	/// needs level above 3, Attack3 above 6; Attack2 always runs.
	/// </summary>
	IEnumerator LoopAttacks()
	{
		attacking = true;
		yield return new WaitForSeconds(2);
			
		if(!sprite.isPlaying) {
			attacking = false;
			yield break;
		}
		
		if (GameController.GetInstance().level > 3)
			Attack1();
		
		yield return new WaitForSeconds(2.5f);
		
		if(!sprite.isPlaying) {
			attacking = false;
			yield break;
		}
		
		Attack2();
		
		yield return new WaitForSeconds(3);
		
		if(!sprite.isPlaying) {
			attacking = false;
			yield break;
		}
		
		if (GameController.GetInstance().level > 6)
			Attack3();
		
		attacking = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(GameController.GetInstance().portalEffect) {
			return;
		}

		// attacking keeps a second LoopAttacks from starting while one runs.
		if(!attacking && sprite.animationFrameset == "Standing") {
		
			if(sprite.position.x >= attackPosition)
				StartCoroutine("LoopAttacks");
			else {
				if(!preparingAttack)
				{
					StartCoroutine("PreparingToAttackAgain");
				}
			}
		}

		// Dragon above the player gives -1 (60 units/s down), otherwise 2.5 (150 units/s up).
		float direction = transform.position.y - player.transform.position.y;
		direction = direction > 0.0f ? -1.0f : 2.5f;
		if(player.transform.position.y >= -245.0f && sprite.animationFrameset != "Attack3")
		{
			transform.Translate(0, direction * 60 * Time.deltaTime, 0);
		}
		if(sprite.animationFrameset == "Attack3")
		{	
			// Dash right at 400 units/s with a small vertical drift.
			transform.Translate(400* Time.deltaTime,direction * 7 * Time.deltaTime,sprite.depth);
			// Past x 700 the dash ends: back to Standing, moved to x -650, then creeping back
			// toward attackPosition.
			if(sprite.position.x >= 700)
			{
				sprite.PlayLoop("Standing");
				sprite.position= new Vector2(-650, sprite.position.y);
				StartCoroutine("PreparingToAttackAgain");
			}
		}  
		
		if(attack2)
		{
			// Attack2 first sinks at 120 units/s for 0.6 s, then plays Transition, whose finish
			// fires ReadyForAttack2.
			if(Time.time - timeWhenStartedAttack2 <= 0.6)
			{ 
				transform.Translate(0, -120 * Time.deltaTime, 0);
			}else{
				timeWhenStartedAttack2 = 0;
				attack2 = false;
				sprite.PlayOnce("Transition");
				sprite.onAnimationFinish = ReadyForAttack2;
			}
		}
	
	}
	
	IEnumerator PreparingToAttackAgain()
	{
		preparingAttack = true;
		// Each pass waits 0.1 s, then moves one frame's step at 200 units/s; the inner loop holds
		// during the portal effect.
		while (sprite.position.x < attackPosition) {
			
			while(GameController.GetInstance().portalEffect) {
				yield return null;
			}
			yield return new WaitForSeconds(0.1f);
			sprite.transform.Translate(new Vector3(200 * Time.deltaTime, 0, 0));
		}
		preparingAttack = false;
	}

	void Attack1()
	{
		sprite.PlayOnce("Transition");
		sprite.onAnimationFinish = ReadyForAttack1;
	}

	void ReadyForAttack1 (OTObject owner)
	{
		if (GameController.GetInstance ().isAudioOn) {
			soundAttack1.Play();		
		}
		sprite.PlayOnce("Attack1");	
		sprite.onAnimationFinish = AttackFinished;

		OTAnimatingSprite newFire = (OTAnimatingSprite)Instantiate (fire, new Vector3 (0, 0, 0), Quaternion.identity);
		newFire.ForceUpdate();
		newFire.position =  new Vector2(transform.position.x+50, transform.position.y);
		newFire.alpha = 1.0f;	
	}
		
	void AttackFinished (OTObject owner)
	{
		sprite.PlayLoop("Standing");
		sprite.onAnimationFinish = null;
	}
	
	void Attack2()
	{
		attack2 = true;
		timeWhenStartedAttack2 = Time.time;
		
	}
		
	void ReadyForAttack2 (OTObject owner)
	{
		if (GameController.GetInstance ().isAudioOn) {
			soundAttack2.Play();		
		}
		sprite.PlayOnce("Attack2");	
		sprite.onAnimationFinish = AttackFinished2;
		
		OTAnimatingSprite newFlames = (OTAnimatingSprite)Instantiate(flames, flames.transform.position, Quaternion.identity);
		newFlames.ForceUpdate();
		newFlames.name = "Flames";
		// Half the flames' x scale to the right of the dragon, minus 50.
		newFlames.position = new Vector2(transform.position.x + newFlames.transform.localScale.x/2 - 50, transform.position.y);
	}

	void AttackFinished2 (OTObject owner)
	{
		sprite.PlayLoop("Standing");
		sprite.onAnimationFinish = null;
	}
	
	void Attack3()
	{
		sprite.PlayOnce("Transition");
		sprite.onAnimationFinish = ReadyForAttack3;
	}
	
	void ReadyForAttack3 (OTObject owner)
	{
		if (GameController.GetInstance ().isAudioOn) {
			soundAttack3.Play();		
		}
		sprite.PlayOnce("Attack3");
		timeWhenStartedAttack3 = Time.time;
		// No callback here: the Attack3 dash in Update, not the animation end, returns the dragon
		// to Standing.
		sprite.onAnimationFinish = null;
	}
	
}
