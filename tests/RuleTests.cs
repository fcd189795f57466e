/*
 * Checks the rules beneath the job tests directly on game objects: row layout, which portals get
 * laid, crystal timing, heart placement, shield protection, dash timing and the scoreboard's error
 * text. Most tests start the game with Play.StartGame, then call the game's methods or set its
 * fields instead of playing through. Fall and LayLines hold the setup that several tests share.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, in the game scene the host builds.
/// </summary>
public class RuleTests {
	static void Fall() {
		// y=-330 is where the tests put the player to make it fall out; 0.1 s lets the hit take
		// effect.
		Play.Player.position = new Vector2(0, -330);
		Play.Do("wait 0.1");
	}

	/// <summary>
	/// Lays lines as GameController does, each with a crystal and a portal due, and hands each one's items,
	/// by name and x, to check before the line goes.
	/// </summary>
	static void LayLines(int count, System.Action<List<Transform>> check) {
		Play.StartGame();
		GameController controller = GameController.GetInstance();
		// With ySpeed at 0 the rows stay put while the new row's items are read.
		controller.ySpeed = 0;
		for (int i = 0; i < count; i++) {
			GameObject line = (GameObject)Object.Instantiate(controller.blockLine, new Vector3(-420, -450, 0), Quaternion.identity);
			// crystal alternates 1, 2, 1, … so both crystal kinds are laid. The first short wait
			// lets the row lay its items, and the second lets the destroyed row go before the next
			// one.
			controller.crystal = 1 + i % 2;
			controller.instantiatePortal = true;
			Play.Do("wait 0.02");
			check(Enumerable.Range(0, line.transform.childCount).Select(line.transform.GetChild).ToList());
			Object.Destroy(line);
			Play.Do("wait 0.02");
		}
	}

	[Fact]
	public void LinesHaveOneToThreeHolesAndTheirItemsStandOnBlocks() {
		LayLines(30, items => {
			List<float> blocks = items.Where(t => t.name == "Block(Clone)").Select(t => t.localPosition.x).ToList();
			Assert.InRange(blocks.Count, 12, 14);
			List<Transform> others = items.Where(t => t.name != "Block(Clone)").ToList();
			Assert.Equal(3, others.Count);
			foreach (Transform item in others) {
				// Eggs sit 25 right of their block's x and other items half a block width right.
				// Subtracting that offset must land on a block, so an egg at x=125 needs a block
				// at 100.
				float offset = item.name == "Egg(Clone)" ? 25 : BlockLine.blockWidth / 2;
				Assert.Contains(item.localPosition.x - offset, blocks);
			}
			Assert.Equal(3, others.Select(t => t.localPosition.x).Distinct().Count());
		});
	}

	[Fact]
	public void PortalsOfEveryLevelButTheCurrentOneAreLaid() {
		HashSet<string> portals = new HashSet<string>();
		LayLines(40, items => portals.UnionWith(items.Select(t => t.name).Where(n => n.EndsWith("Portal(Clone)"))));
		// Exactly four portal names are expected, so the current level's portal is never among
		// them.
		Assert.Equal(new[] { "IcePortal(Clone)", "LavaPortal(Clone)", "MetalPortal(Clone)", "TreePortal(Clone)" }, portals.OrderBy(n => n));
	}

	[Fact]
	public void CrystalsAreDueEvery15And25SecondsThen30And50FromLevel6() {
		Play.StartGame();
		GameController controller = GameController.GetInstance();
		controller.blockLine = null;
		controller.ySpeed = 0;
		// Expected timeline: no crystal at 14.4 s, then crystal 1 at 14.6 s, and none on the
		// immediate repeat. Crystal 2 comes at 24.6 s and none at 39.6 s. Level 6 is set after
		// that wait, and crystal 1 is due again at 44.7 s.
		int[] expected = { 0, 1, 0, 2, 0, 1 };
		string[] waits = { "wait 14.4", "wait 0.2", "wait 0", "wait 10", "wait 15", "wait 5.1" };
		for (int i = 0; i < waits.Length; i++) {
			Play.Do(waits[i]);
			if (i == 4) {
				controller.level = 6;
			}
			controller.InsertNewLine();
			Assert.Equal(expected[i], controller.crystal);
		}
	}

	[Fact]
	public void LifeIndicatorTakesTheLastHeartAndAddsItBackInItsPlace() {
		Play.StartGame();
		LifeIndicator indicator = Play.Get<LifeIndicator>("LifeIndicator");
		indicator.LoseLife();
		indicator.LoseLife();
		Play.Do("wait 0.02");
		indicator.AddLive();
		Play.Do("wait 0.02");
		// Losing two hearts and adding one back leaves them at x=-380 and -340. These are the
		// first two slots, so the returned heart fills the second slot.
		Assert.Equal(new float[] { -380, -340 }, Engine.Objects.Where(o => o.name == "Heart(Clone)").Select(o => o.transform.position.x).OrderBy(x => x));
	}

	[Fact]
	public void ShieldTakesOneHitThenThreeSafeSeconds() {
		Play.StartGame();
		Play.Player.GetComponent<Player>().ActivateShield();
		Fall();
		Assert.Equal(3, Play.Count("Heart(Clone)"));
		Assert.Equal(0, Play.Count("Shield(Clone)"));
		Play.Do("wait 2.5");
		Fall();
		Assert.Equal(3, Play.Count("Heart(Clone)"));
		Play.Do("wait 0.5");
		Fall();
		Assert.Equal(2, Play.Count("Heart(Clone)"));
	}

	[Fact]
	public void ADashTakesTwoPressesWithinAQuarterSecond() {
		Play.StartGame();
		// Taps 0.3 s apart must not dash, while 0.2 s apart must. The last step checks that
		// clicking the arrow button while paused starts no dash.
		Play.Do("tap RightArrow", "wait 0.3", "tap RightArrow");
		Assert.DoesNotContain("Dash!!!", Play.Log);
		Play.Do("tap RightArrow");
		Assert.Equal("DashR", Play.Player.animationFrameset);
		Play.Do("wait 1", "tap LeftArrow", "wait 0.2", "tap LeftArrow");
		Assert.Equal("DashL", Play.Player.animationFrameset);
		int mark = Play.Log.Length;
		Play.Do("wait 1", "tap Escape", "click RightArrowButton", "wait 0.5");
		Assert.DoesNotContain("Dash!!!", Play.Log.Substring(mark));
	}

	[Fact]
	public void ScoreboardShowsTheErrorWhenTheServerCannotBeReached() {
		Play.Start("StartMenu");
		// Port 1 on the loopback address has no listener here, so the board must show the
		// request's error text in place of scores.
		Play.Get<ScoreButton>("ScoreButton").scoreboard.GetComponent<OnlineScoreboard>().url = "http://localhost:1/";
		Play.Do("click ScoreButton", "wait 0.1");
		Assert.StartsWith("Connection refused", Play.Get<OTTextSprite>("Scores").text);
	}
}
