/*
 * Builds every scene in code. Register maps each scene name to a builder, and Engine.LoadScene
 * runs the chosen builder with Awake held back, then wakes the root objects, so every field
 * linking one object to another is filled in before any behaviour wakes. The builders share small
 * helpers: Make places an empty object and stores its size in pixels as localScale, Add puts one
 * component on it, and Prefab marks it as an asset that never wakes, updates or is found until
 * Instantiate copies it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes each scene's objects as Unity would load them from the scene files, in pixels, with the screen
/// from x -420 to 420 and y -300 to 300.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Engine.RegisterScene overwrites by name, so Host.Start calling this on each start only
	/// replaces the same five builders. LoadScene looks names up with the dictionary indexer, so
	/// loading a name not registered here throws KeyNotFoundException.
	/// </summary>
	public static void Register() {
		Engine.RegisterScene("Splash", Splash);
		Engine.RegisterScene("StartMenu", StartMenu);
		Engine.RegisterScene("Tutorial", Tutorial);
		Engine.RegisterScene("Game", Game);
		Engine.RegisterScene("GameOver", GameOver);
	}

	static void Splash() {
		Camera();
		Add<OTSprite>("Logo", 0, 40, 400, 200).gameObject.AddComponent<Fade>();
		OTTextSprite text = Add<OTTextSprite>("Text", 0, -120, 400, 40);
		text.text = "presents";
		text.gameObject.AddComponent<FadeText>();
	}

	static void StartMenu() {
		Camera();
		Button<StartButton>("StartButton", 0, 60, 0);
		// Credits is an asset, so neither it nor its Credits behaviour wakes, runs or shows in
		// Engine.Objects; CreditsButton only gets a reference to it.
		OTSprite credits = Prefab(Add<OTSprite>("Credits", 0, 170, 400, 120));
		credits.gameObject.AddComponent<Credits>();
		Button<CreditsButton>("CreditsButton", 0, 0, 2).credits = credits;
		ScoreButton score = Button<ScoreButton>("ScoreButton", 0, -60, 4);
		score.normalFrameIndex = 4;
		score.hoverFrameIndex = 5;
		score.scoreboard = Scoreboard();
		Make("HighScore", 0, 200).AddComponent<HighScore>();
		OTAnimatingSprite mage = Animated("Mage", 0, -230, 48, 64, "RunningR", Sides("Running"));
		mage.gameObject.AddComponent<MageMenu>();
		Animated("DragonMenu", -300, -230, 120, 100, "Flying", new OTFrameset("Flying", 0, 4, 8)).gameObject.AddComponent<DragonMenu>().mage = mage;
	}

	static void Tutorial() {
		AudioSource music = Camera();
		Controller();
		Controls(music);
		// Four names make eight framesets, four frames apart: StandingR 0, StandingL 4, RunningR
		// 8, RunningL 12, FallingR 16, FallingL 20, DashR 24, DashL 28, so the player starts on
		// frames 16 to 19.
		GameObject player = Player("FallingR", Sides("Standing", "Running", "Falling", "Dash"));
		PlayerTutorial script = player.AddComponent<PlayerTutorial>();
		script.walkSpeed = 150;
		script.dashEffect = DashEffect();
		script.soundDash = Sound("DashSound");
		script.soundBurning = Sound("BurningSound");
		script.soundDamage = Sound("DamageSound");
		// Twelve blocks 56 wide, centred from -308 to 308, meet edge to edge and cover x -336 to
		// 336 with no gap.
		for (int i = 0; i < 12; i++) {
			Make("Block", -308 + 56 * i, -100, 56, 40).AddComponent<Collider>();
		}
		Add<OTSprite>("Portal", 360, -60, 40, 80).gameObject.AddComponent<Collider>();
		Hint hint = Make("Hint", 0, 150).AddComponent<Hint>();
		// The text and arrows are children of the hint, so their offsets add to its (0, 150): the
		// text sits at (0, 150) and the arrows at (-30, 100) and (30, 100).
		hint.hintText = Add<OTTextSprite>("HintText", 0, 0, 300, 40, hint.gameObject);
		hint.hintText.text = "Tap an arrow twice to dash";
		hint.rightArrow1 = Add<OTSprite>("RightArrow1", -30, -50, 40, 40, hint.gameObject);
		hint.rightArrow2 = Add<OTSprite>("RightArrow2", 30, -50, 40, 40, hint.gameObject);
		hint.hintText.alpha = hint.rightArrow1.alpha = hint.rightArrow2.alpha = 0;
	}

	static void Game() {
		AudioSource music = Camera();
		OTSprite background = Add<OTSprite>("Background", 0, 0, 840, 600);
		GameController controller = Controller();
		controller.ySpeed = 60;
		controller.blackBg = Prefab(Add<OTSprite>("BlackBg", 0, 0, 840, 600));
		controller.labelNumberEggs = Add<OTTextSprite>("EggsLabel", 360, 260, 80, 40);
		controller.labelNumberEggs.text = "0";

		// The block prefab gets its tag and components on the bare object rather than through Add;
		// BlockPool and BlockLine both hold this same asset.
		GameObject block = Prefab(Make("Block", 0, 0, 56, 40));
		block.tag = "Block";
		block.AddComponent<OTSprite>();
		block.AddComponent<Collider>();
		BlockPool pool = Make("BlockPool", 2000, 2000).AddComponent<BlockPool>();
		pool.block = block;
		LevelManager levels = Make("LevelManager", 0, 0).AddComponent<LevelManager>();
		levels.background = background;
		levels.blockPool = pool;
		levels.blockVariations = 4;
		string[] names = { "stone", "metal", "ice", "lava", "tree" };
		levels.levels = new Level[names.Length];
		for (int i = 0; i < names.Length; i++) {
			// Each level's frame is 4 * i, so levels start four frames apart, as many as
			// blockVariations: stone 0, metal 4, ice 8, lava 12, tree 16.
			levels.levels[i] = new Level { name = names[i], texture = new Texture { name = names[i] }, frame = 4 * i };
		}

		BlockLine line = Prefab(Make("BlockLine", 0, 0)).AddComponent<BlockLine>();
		controller.blockLine = line.gameObject;
		line.blocks = new[] { block };
		line.egg = Item<Egg>("Egg", 24, 30);
		line.blueCrystal = Item<BlueCrystal>("BlueCrystal", 24, 30);
		line.redCrystal = Item<RedCrystal>("RedCrystal", 24, 30);
		OTSprite[] portals = new OTSprite[names.Length];
		for (int i = 0; i < names.Length; i++) {
			// The portal name capitalises the level name, as stone gives StonePortal; each
			// portal's egg is the Egg prefab sprite itself, not a copy.
			Portal portal = Item<Portal>(char.ToUpper(names[i][0]) + names[i].Substring(1) + "Portal", 40, 60).GetComponent<Portal>();
			portal.portalIndex = i;
			portal.egg = line.egg;
			portals[i] = portal.GetComponent<OTSprite>();
		}
		line.stonePortal = portals[0];
		line.metalPortal = portals[1];
		line.icePortal = portals[2];
		line.lavaPortal = portals[3];
		line.treePortal = portals[4];

		Controls(music);
		GameObject player = Player("FallingR", Sides("Standing", "Running", "Falling", "Dash", "Dying", "DyingFire"));
		// The dragon's framesets run back to back: Standing 0 to 3, Transition 4 to 7, Attack1 8
		// to 13, Attack2 14 to 19, Attack3 20 to 23.
		OTAnimatingSprite dragon = Animated("Dragon", -400, 0, 120, 100, "Standing", new OTFrameset("Standing", 0, 4, 8), new OTFrameset("Transition", 4, 4, 10), new OTFrameset("Attack1", 8, 6, 10), new OTFrameset("Attack2", 14, 6, 10), new OTFrameset("Attack3", 20, 4, 10));
		Player script = player.AddComponent<Player>();
		script.walkSpeed = 150;
		script.dashEffect = DashEffect();
		script.dragon = dragon;
		script.soundDash = Sound("DashSound");
		script.soundBurning = Sound("BurningSound");
		script.soundDamage = Sound("DamageSound");
		script.shieldPrefab = Prefab(Animated("Shield", 0, 0, 60, 80, "Shield", new OTFrameset("Shield", 0, 4, 8)));
		script.shieldPrefab.gameObject.AddComponent<Shield>();
		script.lifeIndicator = Make("LifeIndicator", -380, 260).AddComponent<LifeIndicator>();
		script.lifeIndicator.heartPF = Prefab(Add<OTSprite>("Heart", 0, 0, 32, 32)).gameObject;
		script.lifeIndicator.heartWidth = 40;

		CollisionDetection detection = Make("CollisionDetection", 0, 100, 40, 60).AddComponent<CollisionDetection>();
		detection.gameObject.AddComponent<Collider>();
		detection.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		detection.player = player.GetComponent<OTAnimatingSprite>();
		detection.dragon = dragon;

		dragon.gameObject.tag = "Dragon";
		dragon.gameObject.AddComponent<Collider>();
		Dragon dragonScript = dragon.gameObject.AddComponent<Dragon>();
		dragonScript.player = player;
		dragonScript.fire = Prefab(Animated("Fire", 0, 0, 40, 40, "Fire", new OTFrameset("Fire", 8, 4, 10)));
		dragonScript.fire.gameObject.AddComponent<Collider>();
		dragonScript.fire.gameObject.AddComponent<Fire>();
		dragonScript.flames = Prefab(Animated("Flames", 0, 0, 400, 60, "Flames", new OTFrameset("Flames", 0, 8, 10)));
		// Setting this after Animated still takes effect: the flames are an asset, so Awake runs
		// only on a copy, after Engine.Copy has copied this public field. Awake then plays Flames
		// once rather than looped, and the copy is destroyed when it ends.
		dragonScript.flames.destroyWhenFinished = true;
		dragonScript.flames.gameObject.AddComponent<Collider>();
		dragonScript.flames.gameObject.AddComponent<Flames>();
		dragonScript.soundAttack1 = Sound("Attack1Sound");
		dragonScript.soundAttack2 = Sound("Attack2Sound");
		dragonScript.soundAttack3 = Sound("Attack3Sound");

		Sounds sounds = Make("Sounds", 0, 0).AddComponent<Sounds>();
		sounds.powerUp = Sound("PowerUpSound");
		sounds.egg = Sound("EggSound");
		// Espinho spans the whole screen width along its top edge, y 280 to 300.
		GameObject spikes = Make("Espinho", 0, 290, 840, 20);
		spikes.AddComponent<Collider>();
		spikes.AddComponent<Espinho>();
	}

	static void GameOver() {
		Camera();
		BoardGameOver board = Make("Board", 0, 120).AddComponent<BoardGameOver>();
		board.collectedEggs = Add<OTTextSprite>("EggsText", 0, 0, 100, 40, board.gameObject);
		Button<RetryButton>("RetryButton", -200, -180, 22);
		Button<MenuButton>("MenuButton", 0, -180, 12);
		Button<ShareButton>("ShareButton", 200, -180, 14);
		SendScore send = Button<SendScore>("SendButton", 0, -100, 24);
		send.scoreboard = Scoreboard();
		send.sendButton = send.gameObject;
		send.customSkin = new GUISkin();
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are offsets from the parent. Width and
	/// height default to 1, so an object made only to hold children leaves their sizes unscaled
	/// through lossyScale.
	/// </summary>
	static GameObject Make(string name, float x, float y, float width = 1, float height = 1, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(width, height, 1);
		return go;
	}

	static T Add<T>(string name, float x, float y, float width, float height, GameObject parent = null) where T : Component, new() {
		return Make(name, x, y, width, height, parent).AddComponent<T>();
	}

	/// <summary>
	/// T must be a GameObject or a Component, since a GameObject is what gets marked; returning the
	/// argument lets one call wrap Add or Animated inline.
	/// </summary>
	static T Prefab<T>(T prefab) where T : UnityEngine.Object {
		Engine.MarkPrefab(prefab as GameObject ?? (prefab as Component).gameObject);
		return prefab;
	}

	static T Button<T>(string name, float x, float y, int frame, GameObject parent = null) where T : MonoBehaviour, new() {
		OTSprite sprite = Add<OTSprite>(name, x, y, 80, 50, parent);
		sprite.frameIndex = frame;
		return sprite.gameObject.AddComponent<T>();
	}

	static OTSprite Item<T>(string name, float width, float height) where T : MonoBehaviour, new() {
		OTSprite item = Prefab(Add<OTSprite>(name, 0, 0, width, height));
		item.gameObject.AddComponent<Collider>();
		item.gameObject.AddComponent<T>();
		return item;
	}

	/// <summary>
	/// framesets and startFrameset are set after AddComponent. This works only because Wake does
	/// nothing while a scene builds or for an asset; called at any other time,
	/// OTAnimatingSprite.Awake would already have run with startFrameset null.
	/// </summary>
	static OTAnimatingSprite Animated(string name, float x, float y, float width, float height, string start, params OTFrameset[] framesets) {
		OTAnimatingSprite sprite = Add<OTAnimatingSprite>(name, x, y, width, height);
		sprite.framesets = framesets;
		sprite.startFrameset = start;
		return sprite;
	}

	/// <summary>
	/// A right and a left frameset of four frames for each name, one after the other.
	/// </summary>
	static OTFrameset[] Sides(params string[] names) {
		List<OTFrameset> framesets = new List<OTFrameset>();
		foreach (string name in names) {
			// Count is read before each Add, so names[k] gets frame 8k for R and 8k + 4 for L.
			framesets.Add(new OTFrameset(name + "R", framesets.Count * 4, 4, 10));
			framesets.Add(new OTFrameset(name + "L", framesets.Count * 4, 4, 10));
		}
		return framesets.ToArray();
	}

	static AudioSource Camera() {
		GameObject camera = Make("Main Camera", 0, 0);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera.AddComponent<AudioSource>();
	}

	static AudioSource Sound(string name) {
		return Make(name, 0, 0).AddComponent<AudioSource>();
	}

	static GameController Controller() {
		GameController controller = Make("GameController", 0, 0).AddComponent<GameController>();
		GameObject pause = Make("PauseScreen", 0, 0);
		QuitButton resume = Button<QuitButton>("ResumeButton", 0, 40, 16, pause);
		resume.normalFrameIndex = 16;
		resume.hoverFrameIndex = 17;
		QuitButton quit = Button<QuitButton>("QuitButton", 0, -40, 18, pause);
		quit.normalFrameIndex = 18;
		quit.hoverFrameIndex = 19;
		// The pause screen is switched off while the build holds Awake back. After the build,
		// LoadScene's Wake skips it, and its buttons wake only on a later SetActive(true).
		pause.SetActive(false);
		controller.pauseScreen = pause.transform;
		Make("InputControl", 0, 0).AddComponent<InputControl>();
		return controller;
	}

	static GameObject Player(string start, OTFrameset[] framesets) {
		GameObject player = Animated("Player", 0, 100, 40, 60, start, framesets).gameObject;
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>();
		return player;
	}

	static OTAnimatingSprite DashEffect() {
		// With no start frameset, OTAnimatingSprite.Awake plays nothing, so the effect keeps its
		// plain frame 0, invisible at alpha 0.
		OTAnimatingSprite effect = Animated("DashEffect", 0, -200, 60, 60, null, Sides("Dash"));
		effect.alpha = 0;
		return effect;
	}

	static void Controls(AudioSource music) {
		Button<LeftArrowButton>("LeftArrowButton", -370, -260, 7);
		Button<RightArrowButton>("RightArrowButton", -280, -260, 8);
		Button<SoundButton>("SoundButton", 380, 210, 9).bgm = music;
	}

	static GameObject Scoreboard() {
		GameObject scoreboard = Make("Scoreboard", 0, 40);
		OnlineScoreboard online = scoreboard.AddComponent<OnlineScoreboard>();
		// The field initializer has already run by this point, so an unset SCOREBOARD_URL keeps
		// the default url.
		online.url = Environment.GetEnvironmentVariable("SCOREBOARD_URL") ?? online.url;
		online.scores = Add<OTTextSprite>("Scores", 0, 0, 400, 300, scoreboard);
		// ExitArea sits at (220, 200) on screen, its offset added to the scoreboard's (0, 40), and
		// it points back to the scoreboard root.
		Add<OTSprite>("ExitArea", 220, 160, 40, 40, scoreboard).gameObject.AddComponent<ExitArea>().scoreboard = scoreboard;
		// An inactive scoreboard never wakes or starts, so OnlineScoreboard.Start, and with it the
		// first score request, waits until the scoreboard is first activated.
		scoreboard.SetActive(false);
		return scoreboard;
	}
}
