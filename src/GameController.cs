/*
 * Per-scene controller reached through GetInstance. Start seeds six block lines from y 0 down to
 * -750 and starts the level timer; lines that scroll off call InsertNewLine for a replacement,
 * which also sets the crystal value lines read. It maps keys to InputControl and pause, stops
 * scrolling and the dragon for 5 s per portal, counts eggs and fades to GameOver.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {
	public bool isPaused;
	public Transform pauseScreen;
	public GameObject blockLine;
	public float ySpeed;
	public string levelName = "stone";
	private static GameController instance;
	public int level;
	public OTTextSprite labelNumberEggs;
	/// <summary>
	/// Static fields persist across scene loads, so the GameOver scene can read this; Start resets
	/// it.
	/// </summary>
	public static int collectedEggs;
	private float timeLastBlueCrystal;
	private float timeLastRedCrystal;
	/// <summary>
	/// 0 none, 1 blue, 2 red, as BlockLine reads it.
	/// </summary>
	public int crystal;
	public bool instantiatePortal;
	public bool portalEffect;
	public bool isAudioOn;
	public OTSprite blackBg;

	public static GameController GetInstance()
	{
		return instance;
	}

	// Use this for initialization
	void Start () {
		isAudioOn = true;
		portalEffect = false;
		timeLastBlueCrystal = 0;
		timeLastRedCrystal = 0;
		level = 1;
		collectedEggs = 0;
		// instance is set only here, so GetInstance returns null until Start runs.
		instance = this;
		float line = 0;
		// inicia as linhas
		for(int i = 0; i < 6; i++) {
			this.InsertNewLine (line);
			line -= 150;
		}
		StartCoroutine("ResetKeyDown");
		StartCoroutine("LevelIncrement");


	}

	void Update () {
		
		if(Input.GetKeyDown(KeyCode.RightArrow)){
			InputControl.GetInstance().SetKeyDown(KeyCode.RightArrow);	
			InputControl.GetInstance().SetHorizontalAxis(1);
		}else if(Input.GetKeyDown(KeyCode.LeftArrow)){
			InputControl.GetInstance().SetKeyDown(KeyCode.LeftArrow);
			InputControl.GetInstance().SetHorizontalAxis(-1);
		}
		if(Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
		{
			InputControl.GetInstance().SetHorizontalAxis(0);
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(isPaused)
				resumeGame();
			else
				pauseGame();
		}
	}

	public void pauseGame() {
				isPaused = true;
				pauseScreen.gameObject.SetActive (true);
				// timeScale 0 halts deltaTime movement and WaitForSeconds timers until resume.
				Time.timeScale = 0;		
	}

	public void resumeGame() {
				isPaused = false;
				pauseScreen.gameObject.SetActive (false);
				Time.timeScale = 1;		
	
	}

IEnumerator LevelIncrement()
	{
		int cont = 0;
		while(true)
		{
			// Every 20 s the level goes up by one and the speed by 5 once a portal's pause is
			// over, with a portal every second step; it stops once ySpeed reaches 100, so from
			// 60 it stops after 8 steps.
			yield return new WaitForSeconds(20);
			level++;
			while(portalEffect)
				yield return null;
			ySpeed += 5;
			Debug.Log("Level " + level);
			cont++;
			if(cont == 2){
				instantiatePortal = true;
				cont = 0;
			}
			if(ySpeed >= 100)
				break;
		}
	}

	public void ActivatePortalEffect()
	{
		StartCoroutine ("PortalEffect");
	}

	IEnumerator PortalEffect()
	{	
		// Saves the speed so LevelIncrement's +5 steps, which wait on portalEffect, aren't lost.
		float currentYSpeed = ySpeed;
		ySpeed = 0;
		portalEffect = true;
		Dragon.GetInstance().GetComponent<OTAnimatingSprite>().Pauze();
		yield return new WaitForSeconds(5);
		portalEffect = false;
		Dragon.GetInstance().GetComponent<OTAnimatingSprite>().Play();
		ySpeed = currentYSpeed;
	}


	IEnumerator ResetKeyDown()
	{
		while(true)
		{
			yield return null;
			// Coroutines resume after Update, so an arrow key set in Update is overwritten later
			// the same frame.
			InputControl.GetInstance().SetKeyDown(KeyCode.A);
		}
	}

	public void InsertNewLine(float y = -450)
	{
		crystal = 0;
		// Below level 6 blue is due every 15 s and red every 25 s; from 6, every 30 and 50 s. Blue
		// wins ties: at t 25 with blue last at 15, red is given.
		if (level < 6) {
			if (Time.timeSinceLevelLoad - timeLastBlueCrystal >= 15) {
				timeLastBlueCrystal = Time.timeSinceLevelLoad;
				crystal = 1;
			} else if (Time.timeSinceLevelLoad - timeLastRedCrystal >= 25) {
				timeLastRedCrystal = Time.timeSinceLevelLoad;
				crystal = 2;
			}
		} else {
						
			if (Time.timeSinceLevelLoad - timeLastBlueCrystal >= 30) {
				timeLastBlueCrystal = Time.timeSinceLevelLoad;
				crystal = 1;
			} else if (Time.timeSinceLevelLoad - timeLastRedCrystal >= 50) {
				timeLastRedCrystal = Time.timeSinceLevelLoad;
				crystal = 2;
			}
		}
		if(blockLine)
		{
			// cria a linha na cena e move em y
			Instantiate(blockLine, new Vector3(-420, y, 0), Quaternion.identity);
		}
	}
	public void IncEggs()
	{
		collectedEggs++;
		labelNumberEggs.text = collectedEggs.ToString ();
	}

	public void GameOver () {
				// Fades a black sprite in over 1.5 s, then loads the GameOver scene.
				OTSprite bg = (OTSprite)Instantiate (blackBg, new Vector3 (0, 0, 0), Quaternion.identity);
				OTTween tween = new OTTween (bg, 1.5f);
				tween.Tween ("alpha", 0.0f, 1.0f);
				tween.onTweenFinish = OnFadeOutFinish;
	}

	void OnFadeOutFinish(OTTween tween)
	{
		Application.LoadLevel("GameOver");
	}
}
