/*
 * Drives each player-facing behaviour of the game end to end. Each test loads a scene through
 * Play.Start or Play.StartGame, advances it with Play.Do commands, and checks sprites, objects
 * counted by name, Application.loadedLevelName and the console text that Play captures. Sounds,
 * quitting and opened addresses are checked through that captured text, because AudioSource.Play,
 * Application.Quit and OpenURL here each write a line to the console. Play.Start replaces the log
 * and reseeds BlockLine.rd, so every test starts with its own log and the same row layout. Static
 * game state such as GameController.collectedEggs carries over, so tests that depend on it set it
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the scenes the host builds and the host's typed commands.
/// </summary>
public class JobTests {
	/// <summary>
	/// Used only to reach the blueCrystal and redCrystal items that Drop spawns.
	/// </summary>
	static BlockLine Line {
		get { return GameController.GetInstance().blockLine.GetComponent<BlockLine>(); }
	}

	/// <summary>
	/// Counts heart objects by their clone name. It therefore follows the hearts on screen, while
	/// Player.lives is checked on its own where needed.
	/// </summary>
	static int Hearts {
		get { return Play.Count("Heart(Clone)"); }
	}

	/// <summary>
	/// Spawns a copy of the item right on the player so the two overlap at once. It then waits 0.1
	/// s of game time so the pickup can take effect before the caller checks.
	/// </summary>
	static void Drop(OTSprite item) {
		Object.Instantiate(item, Play.Player.transform.position, Quaternion.identity);
		Play.Do("wait 0.1");
	}

	/// <summary>
	/// Timeline checked: at 0.75 s the logo is barely visible and no sound has played. By 1.55 s
	/// both sprites are fully opaque and the camera's music has started. At 3.75 s both are about
	/// half faded, and by 4.75 s StartMenu is loaded.
	/// </summary>
	[Fact]
	public void SplashFadesTheLogoInAndOutWithTheMusicThenLoadsTheMenu() {
		Play.Start("Splash");
		OTSprite logo = Play.Get<OTSprite>("Logo"), text = Play.Get<OTSprite>("Text");
		Play.Do("wait 0.75");
		Assert.InRange(logo.alpha, 0.001f, 0.1f);
		Assert.DoesNotContain("sound:", Play.Log);
		Play.Do("wait 0.8");
		Assert.Equal(1, logo.alpha);
		Assert.Equal(1, text.alpha);
		Assert.Contains("sound: Main Camera", Play.Log);
		Play.Do("wait 2.2");
		Assert.InRange(logo.alpha, 0.3f, 0.7f);
		Assert.InRange(text.alpha, 0.3f, 0.7f);
		Play.Do("wait 1");
		Assert.Equal("StartMenu", Application.loadedLevelName);
	}

	[Fact]
	public void StartButtonShowsItsHoverFrameAndOpensTheTutorial() {
		Play.Start("StartMenu");
		Play.Do("hold StartButton");
		// Frame 1 is the hover look shown while the pointer is held on the button.
		Assert.Equal(1, Play.Get<OTSprite>("StartButton").frameIndex);
		Play.Do("drop", "click StartButton");
		Assert.Equal("Tutorial", Application.loadedLevelName);
	}

	[Fact]
	public void MenuCharactersRunBetween700AndMinus650() {
		Play.Start("StartMenu");
		OTAnimatingSprite mage = Play.Get<OTAnimatingSprite>("Mage");
		Transform dragon = GameObject.Find("DragonMenu").transform;
		Play.Do("wait 4.5");
		Assert.Equal("RunningR", mage.animationFrameset);
		Play.Do("wait 0.5");
		Assert.Equal("RunningL", mage.animationFrameset);
		Assert.InRange(mage.position.x, 640, 660);
		Play.Do("wait 3");
		Assert.InRange(dragon.position.x, 490, 510);
		Play.Do("wait 6");
		Assert.Equal("RunningR", mage.animationFrameset);
		Assert.InRange(mage.position.x, -610, -590);
	}

	[Fact]
	public void EscapeOnTheStartMenuQuits() {
		Play.Start("StartMenu");
		Assert.False(Play.Do("tap Escape"));
		Assert.Contains("quit\n", Play.Log);
	}

	[Fact]
	public void CreditsFadeInOnAClickAndOutOnTheNext() {
		Play.Start("StartMenu");
		Play.Do("click CreditsButton", "wait 0.3");
		OTSprite credits = Play.Get<OTSprite>("Credits(Clone)");
		Assert.InRange(credits.alpha, 0.3f, 0.7f);
		Play.Do("wait 0.4");
		Assert.Equal(1, credits.alpha);
		Play.Do("click Credits(Clone)", "wait 0.1");
		Assert.InRange(credits.alpha, 0.3f, 0.7f);
		Play.Do("wait 0.3");
		Assert.True(credits == null);
	}

	[Fact]
	public void ScoreButtonShowsTheOnlineScoresAndTheExitAreaHidesThem() {
		// Posts a score straight to the test server at Play.ScoreUrl. The board that the game then
		// fetches through SCOREBOARD_URL must list it as "Board: 77".
		new HttpClient().PostAsync(Play.ScoreUrl, new FormUrlEncodedContent(new Dictionary<string, string> { { "player", "Board" }, { "score", "77" } })).Wait();
		Play.Start("StartMenu");
		Play.Do("click ScoreButton", "wait 0.1");
		Assert.Contains("Board: 77", Play.Get<OTTextSprite>("Scores").text);
		Play.Do("click ExitArea");
		Assert.Null(GameObject.Find("Scores"));
	}

	[Fact]
	public void HighScoresKeepFiveHighestFirstWithoutTiesAcrossARestartAndAClearBeforeQuitting() {
		// PlayerPrefs.Use points the prefs at a file and drops the cached table. Each Use before
		// Play.Start therefore reloads only what was saved, which acts as a restart.
		string file = System.IO.Path.GetTempFileName();
		PlayerPrefs.Use(file);
		Play.Start("StartMenu");
		HighScore table = Play.Get<HighScore>("HighScore");
		foreach (int score in new[] { 40, 90, 10, 20, 30 }) {
			table.AddScore("P" + score, score);
		}
		// After the five scores the lowest one kept is 10. A tie at 10 doesn't enter, while 15
		// displaces the old 10, leaving P90, P40, P30, P20, New as the reload must print.
		table.AddScore("Tie", 10);
		table.AddScore("New", 15);
		PlayerPrefs.Use(file);
		Play.Start("StartMenu");
		Assert.Contains("P90: 90\nP40: 40\nP30: 30\nP20: 20\nNew: 15\n", Play.Log);
		Play.Get<HighScore>("HighScore").Clear();
		// Application.Quit calls PlayerPrefs.Save, so the cleared table reaches the file before
		// the next Use reloads it.
		Play.Do("tap Escape");
		PlayerPrefs.Use(file);
		Play.Start("StartMenu");
		Assert.Contains("Empty: 0\nEmpty: 0\nEmpty: 0\nEmpty: 0\nEmpty: 0\n", Play.Log);
	}

	[Fact]
	public void TutorialPlayerLandsWalksDashesFallsBackAndThePortalOpensTheGame() {
		Play.Start("Tutorial");
		Play.Do("wait 1");
		// The third argument is a precision of zero decimal places, so y only has to round to -50.
		Assert.Equal(-50, Play.Player.position.y, 0);
		Play.Do("press RightArrow", "wait 0.5", "release RightArrow");
		Assert.InRange(Play.Player.position.x, 70, 80);
		Play.Do("click LeftArrowButton", "click LeftArrowButton");
		Assert.Equal("DashL", Play.Player.animationFrameset);
		Play.Do("wait 1", "hold LeftArrowButton", "wait 2");
		Assert.True(Play.Player.position.x < -336);
		Play.Do("wait 1", "drop");
		Assert.InRange(Play.Player.position.x, -160, 0);
		Play.Do("wait 6");
		Assert.True(Play.Get<OTSprite>("HintText").alpha > 0);
		Play.Do("hold RightArrowButton", "wait 4");
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void SixRowsWithHolesScrollUpAndAreReplacedWithPooledBlocks() {
		Play.StartGame();
		List<GameObject> lines = Engine.Objects.Where(o => o.name == "BlockLine(Clone)").ToList();
		Assert.Equal(6, lines.Count);
		float y = lines[0].transform.position.y;
		Play.Do("wait 1");
		Assert.Equal(y + 60, lines[0].transform.position.y, 0);
		foreach (GameObject line in lines) {
			// A row's items are its child transforms, read by index through GetChild.
			Transform[] items = Enumerable.Range(0, line.transform.childCount).Select(line.transform.GetChild).ToArray();
			Assert.InRange(items.Count(t => t.name == "Block(Clone)"), 12, 14);
			Assert.Single(items, t => t.name == "Egg(Clone)");
		}
		Play.Do("wait 6");
		Assert.True(lines[0] == null);
		Assert.Equal(6, Play.Count("BlockLine(Clone)"));
		Assert.Equal(100, Play.Count("Block(Clone)"));
	}

	[Fact]
	public void PlayerTakesInputOnlyOnceLandedThenWalksFallsAndDashes() {
		Play.Start("Game");
		Assert.Equal("FallingR", Play.Player.animationFrameset);
		Play.Do("press RightArrow", "wait 0.2", "release RightArrow");
		Assert.Equal(0, Play.Player.position.x);
		Play.Do("wait 0.5");
		Assert.Equal("StandingR", Play.Player.animationFrameset);
		Play.Do("press LeftArrow", "wait 1.4", "release LeftArrow", "wait 0.1");
		Assert.InRange(Play.Player.position.x, -215, -195);
		Assert.Equal("FallingL", Play.Player.animationFrameset);
		Play.Do("wait 1", "tap LeftArrow", "tap LeftArrow", "wait 0.1");
		Assert.Equal("DashL", Play.Player.animationFrameset);
		Assert.Contains("sound: DashSound", Play.Log);
		Play.Do("wait 0.4");
		Assert.True(Play.Player.position.x < -300);
	}

	[Fact]
	public void TouchingAnEggCountsItAndPlaysItsSound() {
		Play.StartGame();
		// mark keeps the log length so that only sound lines printed after the move are searched.
		// collectedEggs is static, so the label is compared with its earlier value plus one.
		int mark = Play.Log.Length, eggs = GameController.collectedEggs;
		GameObject egg = Engine.Objects.First(o => o.name == "Egg(Clone)");
		Play.Player.transform.position = egg.transform.position;
		Play.Do("wait 0.1");
		Assert.True(egg == null);
		Assert.Equal((eggs + 1).ToString(), Play.Get<OTTextSprite>("EggsLabel").text);
		Assert.Contains("sound: EggSound", Play.Log.Substring(mark));
	}

	[Fact]
	public void BlueCrystalGivesAShieldForSevenSeconds() {
		Play.StartGame();
		Drop(Line.blueCrystal);
		Assert.Contains("sound: PowerUpSound", Play.Log);
		Assert.NotNull(Play.Get<OTAnimatingSprite>("Shield(Clone)"));
		Play.Do("wait 6.5");
		Assert.NotNull(Play.Get<OTAnimatingSprite>("Shield(Clone)"));
		Play.Do("wait 0.5");
		Assert.Equal(0, Play.Count("Shield(Clone)"));
	}

	[Fact]
	public void RedCrystalGivesAHeartBackUpToThree() {
		Play.StartGame();
		Play.Player.position = new Vector2(0, -330);
		Play.Do("wait 0.1");
		Assert.Equal(2, Hearts);
		Drop(Line.redCrystal);
		Assert.Equal(3, Hearts);
		Drop(Line.redCrystal);
		Assert.Equal(3, Hearts);
		Assert.Equal(3, Play.Player.GetComponent<Player>().lives);
	}

	[Theory]
	[InlineData("fall")]
	[InlineData("spikes")]
	[InlineData("fire")]
	[InlineData("flames")]
	[InlineData("bite")]
	public void HarmCostsAHeartAndMakesThePlayerBlink(string harm) {
		Play.Start("Game");
		Play.Do("wait 0.5");
		Dragon dragon = Dragon.GetInstance();
		if (harm == "fall") {
			Play.Player.position = new Vector2(0, -330);
		} else if (harm == "spikes") {
			Play.Player.position = new Vector2(0, 255);
		} else if (harm == "fire") {
			Object.Instantiate(dragon.fire, Play.Player.transform.position, Quaternion.identity);
		} else if (harm == "flames") {
			Object.Instantiate(dragon.flames, Play.Player.transform.position, Quaternion.identity).name = "Flames";
		} else {
			dragon.transform.position = Play.Player.transform.position - new Vector3(100, 0, 0);
			dragon.GetComponent<OTAnimatingSprite>().PlayOnce("Attack3");
		}
		Play.Do("wait 0.2");
		Assert.Equal(2, Hearts);
		List<float> alphas = new List<float>();
		for (int i = 0; i < 10; i++) {
			Play.Do("wait 0.05");
			alphas.Add(Play.Player.alpha);
		}
		Assert.Contains(0f, alphas);
		Assert.Contains(1f, alphas);
	}

	[Fact]
	public void LosingTheLastHeartFadesToGameOver() {
		Play.StartGame();
		for (int i = 0; i < 3; i++) {
			Play.Player.position = new Vector2(0, -330);
			Play.Do("wait 4.5");
		}
		Assert.Equal(0, Hearts);
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void DragonFollowsThePlayerFlamesEachCycleFiresFromLevel4AndChargesFromLevel7() {
		Play.StartGame();
		Play.Do("wait 1.5");
		Assert.InRange(Dragon.GetInstance().transform.position.y - Play.Player.transform.position.y, -5, 5);
		Play.Do("wait 3.8");
		Assert.Equal(1, Play.Count("Flames"));
		Play.Do("wait 2");
		Assert.Contains("sound: Attack2Sound", Play.Log);
		Assert.DoesNotContain("sound: Attack1Sound", Play.Log);
		GameController.GetInstance().level = 7;
		Play.Do("wait 2.8");
		Assert.Contains("sound: Attack1Sound", Play.Log);
		Assert.True(Play.Count("Fire") > 0);
		Play.Do("wait 5.7");
		Assert.Contains("sound: Attack3Sound", Play.Log);
		Assert.Equal("Attack3", Dragon.GetInstance().GetComponent<OTAnimatingSprite>().animationFrameset);
		Assert.True(Dragon.GetInstance().transform.position.x > -400);
	}

	[Fact]
	public void LevelsGoUpEvery20SecondsAndAPortalChangesTheLevel() {
		Play.StartGame();
		GameController controller = GameController.GetInstance();
		Play.Do("wait 20");
		Assert.Contains("Level 2\n", Play.Log);
		Assert.Equal(65, controller.ySpeed);
		Play.Do("wait 22");
		Assert.Contains("Level 3\n", Play.Log);
		Portal portal = Engine.Objects.Select(o => o.GetComponent<Portal>()).First(p => p != null);
		int eggs = Play.Count("Egg(Clone)") + GameController.collectedEggs;
		Play.Player.transform.position = portal.transform.position;
		Play.Do("wait 0.1");
		Assert.Equal(portal.portalIndex, LevelManager.instance.currentLevel);
		Assert.Equal(LevelManager.instance.levels[portal.portalIndex].texture, Play.Get<OTSprite>("Background").texture);
		Assert.Equal(0, controller.ySpeed);
		Assert.Equal(eggs + 15, Play.Count("Egg(Clone)") + GameController.collectedEggs);
		Play.Do("wait 5");
		Assert.Equal(70, controller.ySpeed);
	}

	[Fact]
	public void EscapePausesAndResumesAndThePauseButtonsResumeOrQuit() {
		Play.StartGame();
		GameObject pauseScreen = GameController.GetInstance().pauseScreen.gameObject;
		Play.Do("tap Escape");
		Vector2 position = Play.Player.position;
		Play.Do("wait 1");
		Assert.True(pauseScreen.activeInHierarchy);
		Assert.Equal(position.y, Play.Player.position.y);
		Play.Do("tap Escape");
		Assert.False(pauseScreen.activeInHierarchy);
		Assert.Equal(1, Time.timeScale);
		Play.Do("tap Escape", "click ResumeButton");
		Assert.False(pauseScreen.activeInHierarchy);
		Assert.Equal(1, Time.timeScale);
		Play.Do("tap Escape", "click QuitButton");
		Assert.Equal("StartMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesMusicAndEffects() {
		Play.StartGame();
		int mark = Play.Log.Length, eggs = GameController.collectedEggs;
		Play.Do("click SoundButton");
		Assert.Equal(10, Play.Get<OTSprite>("SoundButton").frameIndex);
		Play.Player.transform.position = Engine.Objects.First(o => o.name == "Egg(Clone)").transform.position;
		Play.Do("wait 0.1");
		Assert.Equal((eggs + 1).ToString(), Play.Get<OTTextSprite>("EggsLabel").text);
		Assert.DoesNotContain("sound:", Play.Log.Substring(mark));
		Play.Do("click SoundButton");
		Assert.Equal(9, Play.Get<OTSprite>("SoundButton").frameIndex);
		Assert.Contains("sound: Main Camera", Play.Log);
	}

	[Fact]
	public void GameOverBoardShowsTheEggsAndRetryOrMenuLeaveIt() {
		// The GameOver scene reads collectedEggs, so it is set before the scene loads.
		GameController.collectedEggs = 7;
		Play.Start("GameOver");
		Play.Do("wait 0.1");
		Assert.Equal("7", Play.Get<OTTextSprite>("EggsText").text);
		Play.Do("click RetryButton");
		Assert.Equal("Game", Application.loadedLevelName);
		Play.Start("GameOver");
		Play.Do("click MenuButton");
		Assert.Equal("StartMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ShareButtonOpensTheFeedDialogWithTheEggCount() {
		GameController.collectedEggs = 5;
		Play.Start("GameOver");
		Play.Do("click ShareButton");
		Assert.Contains("open: https://www.facebook.com/dialog/feed?app_id=", Play.Log);
		Assert.Contains("coletar+5+ovos", Play.Log);
	}

	[Fact]
	public void SendScoreSendsTheTypedNameCutTo12LettersOnceAndShowsTheScoreboard() {
		GameController.collectedEggs = 9;
		Play.Start("GameOver");
		Play.Do("type Ana Maria Silva Santos", "click SendButton", "click SendButton", "wait 2");
		Assert.Single(Play.Get<OTTextSprite>("Scores").text.Split('\n'), line => line == "Ana Maria Si: 9");
		Assert.Null(GameObject.Find("SendButton"));
	}
}
