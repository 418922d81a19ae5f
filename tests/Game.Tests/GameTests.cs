/*
 * Runs the game scene through TestHost and checks the statics on Game_WarpJudge and Game_MyCtrl,
 * together with colliders, sprite colours and gauge scales, after scripted input and frame counts.
 * Play starts an area past its fade in, Enemies gathers the enemy controllers, Born spawns one
 * through Game_EnemyBorn, and At moves the player by writing its position statics. The tests share
 * global state, so each one relies on TestHost.Start putting every static back first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	// Starts an area of a stage with the chosen character, past its fade in.
	static void Play(int stage, int area, int chr = 0) {
		// The setup runs after the statics are reset and before the scene loads, so the scene
		// reads this stage, area, character and a life of 8.
		TestHost.Start("game", () => {
			Game_WarpJudge.stage = stage;
			Game_WarpJudge.area = area;
			Game_MyCtrl.mychr = chr;
			Game_MyCtrl.mylife = 8;
		});
		// The 31 frames follow the one frame Start has already run; the assert stops the test
		// early if play has not reached gamef 1 by then.
		TestHost.Run("frames 31");
		Assert.Equal(1, Game_WarpJudge.gamef);
	}

	/// <summary>
	/// Each call searches again, so the result only holds enemies present in the current frame.
	/// </summary>
	static IEnumerable<Game_EnemyCtrl> Enemies() { return GameObject.Find("EnemyParent").GetComponentsInChildren<Game_EnemyCtrl>(); }
	static Game_EnemyCtrl Born(int num, float x, float y) {
		// Tests later compare the returned controller with null, which Unity's overloaded == makes
		// true once the object is destroyed.
		return TestHost.Get<Game_EnemyBorn>("EnemyParent").EnemyBorn(-1, num, x, y).GetComponent<Game_EnemyCtrl>();
	}
	/// <summary>
	/// The engine sees the new position only when the next frame runs.
	/// </summary>
	static void At(float x, float y) { Game_MyCtrl.myx = x; Game_MyCtrl.myy = y; }

	[Fact]
	public void StartFromStageSelectThenWalkJumpAndCrouch() {
		TestHost.Start("ssel");
		// The first 105 frames let the stage select fade out and load the game scene, and the next
		// 32 cover the area's fade in.
		TestHost.Run("click Button_Start", "frames 105", "frames 32");
		Assert.Equal(new[] { 0, 1 }, new[] { Game_WarpJudge.area, Game_WarpJudge.gamef });
		float x = Game_MyCtrl.myx, y = Game_MyCtrl.myy;
		TestHost.Run("hold Arrow_X=-1 20");
		Assert.True(Game_MyCtrl.myx < x);
		TestHost.Run("hold Jump 10");
		Assert.True(Game_MyCtrl.myy > y + 20);
		TestHost.Run("frames 40");
		// Landing brings the feet back to the starting height and myj back to 0.
		Assert.Equal(new[] { 0f, 0f }, new[] { Game_MyCtrl.myy - y, Game_MyCtrl.myj });
		TestHost.Run("hold Arrow_Y=-1 2");
		Assert.True(Game_MyCtrl.mys);
		// Crouching sets mys and the collider's height, which this assert checks at 14.
		Assert.Equal(14f, TestHost.Get<BoxCollider2D>("My").size.y);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CiJumpsTwiceInTheAir() {
		Play(0, 0, 3);
		float y = Game_MyCtrl.myy;
		// The jump is held for 8 frames, released for 1 and pressed again in the air; that second
		// press counts as the double jump.
		TestHost.Run("hold Jump 8", "frames 1", "hold Jump 1");
		Assert.Equal(1, Game_MyCtrl.mydj);
		Assert.Equal(3.5f, Game_MyCtrl.mycvy);
		TestHost.Run("hold Jump 12", "frames 60");
		Assert.Equal(y, Game_MyCtrl.myy);
		// Landing clears the double jump count back to 0.
		Assert.Equal(0, Game_MyCtrl.mydj);
	}

	[Fact]
	public void ViewScrollsAndEnemiesAreBornAsTheirCellsComeIntoView() {
		Play(4, 0);
		Assert.DoesNotContain(Enemies(), e => e.GetNum() == 11);
		At(300, Game_MyCtrl.myy);
		TestHost.Run("frames 1");
		// Moving the player to x 300 must scroll the view to at least 96, which brings the cells
		// holding enemy 11 into view.
		Assert.True(Game_FieldScrl.scrx >= 96);
		Assert.Contains(Enemies(), e => e.GetNum() == 11);
	}

	[Theory]
	[InlineData(0, 52, 55)]
	[InlineData(1, 56, 57)]
	[InlineData(2, 58, 60)]
	[InlineData(3, 61, -1)]
	[InlineData(4, 62, -1)]
	public void EachCharacterAttacksAndUsesItsSpecial(int chr, int shot, int special) {
		Play(0, 1, chr);
		// Clearing the area first means seen only gathers objects made by the attacks, which are
		// enemy controllers too.
		foreach (Game_EnemyCtrl e in Enemies()) e.DestroyEnemy();
		HashSet<float> seen = new HashSet<float>();
		TestHost.Run("hold Attack 1");
		// The numbers are polled every frame and merged, because a shot may exist for only a few
		// frames.
		for (int i = 0; i < 25; i++) { TestHost.Run("frames 1"); seen.UnionWith(Enemies().Select(e => e.GetNum())); }
		Assert.Contains(shot, seen);
		TestHost.Run("frames 60");
		// A full gauge of 10 lets the special fire, and using it drains the gauge to 0.
		Game_MyCtrl.mypow = 10;
		Game_EnemyCtrl target = Born(0, Game_MyCtrl.myx + 120, Game_MyCtrl.myy - 4);
		TestHost.Run("hold Special 1");
		Assert.Equal(0f, Game_MyCtrl.mypow);
		for (int i = 0; i < 40; i++) { TestHost.Run("frames 1"); seen.UnionWith(Enemies().Select(e => e.GetNum())); }
		// A special of -1 marks a character whose special spawns nothing this test looks for.
		if (special >= 0) Assert.Contains(special, seen);
		if (chr == 3) Assert.True(target == null);
		if (chr == 4) Assert.True(Game_MyCtrl.mymuts > 300);
	}

	[Fact]
	public void DefeatedEnemyRaisesThePowerGauge() {
		Play(0, 1);
		Game_EnemyCtrl en = Born(0, Game_MyCtrl.myx + 40, Game_MyCtrl.myy - 4);
		TestHost.Run("hold Attack 1", "frames 20");
		Assert.True(en == null);
		// Defeating one enemy adds 1 to mypow, and the gauge scale is mypow / 10: 1 becomes 0.1.
		Assert.Equal(1f, Game_MyCtrl.mypow);
		Assert.Equal(0.1f, GameObject.Find("Guage_Pow").transform.localScale.x, 3);
	}

	[Fact]
	public void EnemyHurtsKnocksBackAndBlinks() {
		Play(0, 1);
		float x = Game_MyCtrl.myx;
		// An enemy 6 px away overlaps the player at once.
		Born(0, x + 6, Game_MyCtrl.myy - 4);
		TestHost.Run("frames 2");
		Assert.Equal(7, Game_MyCtrl.mylife);
		// One hit takes life from 8 to 7, and the life gauge shows 7 / 8 = 0.875.
		Assert.Equal(0.875f, GameObject.Find("Guage_Life").transform.localScale.x, 3);
		TestHost.Run("frames 10");
		Assert.True(Game_MyCtrl.myx < x);
		TestHost.Run("frames 20");
		float a = TestHost.Get<SpriteRenderer>("My").color.a;
		TestHost.Run("frames 1");
		// After the knockback the player blinks, so its alpha differs between two consecutive
		// frames.
		Assert.NotEqual(a, TestHost.Get<SpriteRenderer>("My").color.a);
	}

	[Fact]
	public void LosingTheLastLifeRetriesTheAreaAndWithNoneLeftReturnsToStageSelect() {
		Play(0, 1);
		Game_MyCtrl.mylife = 1;
		Born(0, Game_MyCtrl.myx + 6, Game_MyCtrl.myy - 4);
		TestHost.Run("frames 2");
		Assert.True(Game_WarpJudge.missf);
		// After the 215 frames of the miss the game scene reloads with zanki at 1, and 31 more
		// frames restore life 8 in area 1.
		TestHost.Run("frames 215");
		Assert.Equal(1, Game_WarpJudge.zanki);
		Assert.Equal("game", Engine.activeScene);
		TestHost.Run("frames 31");
		Assert.Equal(8, Game_MyCtrl.mylife);
		Assert.Equal(1, Game_WarpJudge.area);
		Game_WarpJudge.zanki = 0;
		// With zanki at 0, moving below the field causes another miss, which returns to stage
		// select.
		At(Game_MyCtrl.myx, -40);
		TestHost.Run("frames 215");
		Assert.Equal("ssel", Engine.activeScene);
	}

	[Fact]
	public void ItemsAreTakenOrStocked() {
		Play(0, 1);
		float x = Game_MyCtrl.myx, y = Game_MyCtrl.myy;
		Born(40, x, y);
		Born(41, x, y);
		Born(43, x, y);
		Born(44, x, y);
		TestHost.Run("frames 2");
		// All four items are taken within 2 frames, leaving coin 10, pdrink 1, zanki 3 and
		// sclbtnsf set.
		Assert.Equal(new[] { 10, 1, 3 }, new[] { Game_WarpJudge.coin, Game_WarpJudge.pdrink, Game_WarpJudge.zanki });
		Assert.True(Game_WarpJudge.sclbtnsf);
		Game_MyCtrl.mylife = 4;
		Born(41, x, y);
		TestHost.Run("frames 2");
		// With life below full, item 41 takes effect at once: life goes from 4 to 7.
		Assert.Equal(7, Game_MyCtrl.mylife);
		Assert.Equal("x3", TestHost.Get<CharParent>("CharParent_Zanki").text);
	}

	[Fact]
	public void BossClosesItsRoomShowsItsGaugeAndOpensTheRoomWhenDefeated() {
		Play(2, 1);
		Game_EnemyCtrl boss = Game_WarpJudge.bossob.GetComponent<Game_EnemyCtrl>();
		Assert.True(Game_WarpJudge.bossf);
		// Cell (24, 4) has hit 1 while the boss lives, which closes its room.
		Assert.Equal(1, Game_StageInit.fldhit[4 * Game_StageInit.fldw + 24]);
		Assert.Equal(1f, GameObject.Find("Guage_Boss").transform.localScale.x);
		boss.DamageEnemy(TestHost.Get<BoxCollider2D>("My"), 5, false);
		// 5 damage takes the boss gauge from 1 to 0.75, and 15 more, 20 in all, defeat it and
		// clear the cell.
		Assert.Equal(0.75f, GameObject.Find("Guage_Boss").transform.localScale.x, 3);
		boss.DamageEnemy(TestHost.Get<BoxCollider2D>("My"), 15, false);
		TestHost.Run("frames 1");
		Assert.Equal(0, Game_StageInit.fldhit[4 * Game_StageInit.fldw + 24]);
	}

	[Fact]
	public void WarpLeadsToTheNextArea() {
		Play(0, 0);
		// This puts the player's feet on row 2 at the centre of column 39, which starts a warp
		// (gamef 2).
		At(39 * 16 + 8, 2 * 16 + 15);
		TestHost.Run("frames 1");
		Assert.Equal(2, Game_WarpJudge.gamef);
		TestHost.Run("frames 32");
		Assert.Equal("game", Engine.activeScene);
		Assert.Equal(1, Game_WarpJudge.area);
	}

	[Fact]
	public void ClearingAStageOpensTheNextInStageSelect() {
		Play(0, 1);
		Game_EnemyCtrl first = Enemies().First(e => e.GetNum() == 2);
		first.DamageEnemy(TestHost.Get<BoxCollider2D>("My"), 10, false);
		// Single fails the test unless exactly one number-78 object exists after the first
		// number-2 enemy is defeated.
		Game_EnemyCtrl exit = Enemies().Single(e => e.GetNum() == 78);
		TestHost.Run("frames 90");
		At(exit.GetPos().x, exit.GetPos().y + 4);
		TestHost.Run("frames 2");
		// Standing on the exit sets area to -3, and the scene then returns to stage select with
		// cstage raised to 1.
		Assert.Equal(-3, Game_WarpJudge.area);
		TestHost.Run("frames 32");
		Assert.Equal("ssel", Engine.activeScene);
		Assert.Equal(1, Game_WarpJudge.cstage);
		TestHost.Run("click Button_SNext");
		Assert.Equal(1, Game_WarpJudge.stage);
	}

	[Fact]
	public void FinalStageGoesThroughStory3AndItsBossToTheEnding() {
		Play(15, 0);
		At(39 * 16 + 8, 2 * 16 + 15);
		TestHost.Run("frames 33");
		Assert.Equal("storyd_3", Engine.activeScene);
		// The story is clicked through, 80 frames at a time, until it leaves storyd_3, with at
		// most 10 rounds.
		for (int i = 0; i < 10 && Engine.activeScene == "storyd_3"; i++) TestHost.Run("frames 80", "click 0 0");
		TestHost.Run("frames 31");
		Assert.Equal(50f, Game_WarpJudge.bossob.GetComponent<Game_EnemyCtrl>().GetNum());
		// Waits up to 600 frames, checking every 10, for an object numbered 69 to appear.
		for (int f = 0; f < 60 && !Enemies().Any(e => e.GetNum() == 69); f++) TestHost.Run("frames 10");
		Assert.Contains(Enemies(), e => e.GetNum() == 69);		// it comes down from its rise to the ceiling and fires its shots
		Game_WarpJudge.bossob.GetComponent<Game_EnemyCtrl>().DamageEnemy(TestHost.Get<BoxCollider2D>("My"), 100, false);
		// 515 frames cover the defeated boss's finish and the fade into storyd_4, with estagef set
		// to 1.
		TestHost.Run("frames 515");
		Assert.Equal("storyd_4", Engine.activeScene);
		Assert.Equal(1, Game_WarpJudge.estagef);
	}

	[Fact]
	public void PauseAndItemBoxStopTheGameAndLetItGoOn() {
		Play(0, 1);
		Game_EnemyCtrl en = Enemies().First(e => e.GetNum() == 2);
		TestHost.Run("hold Pause 1");
		Vector3 p = en.GetPos();
		TestHost.Run("frames 20");
		// While paused the enemy's position does not change.
		Assert.Equal(p, en.GetPos());
		TestHost.Run("hold Pause 1", "hold ItemBox 1");
		Assert.True(Game_WarpJudge.iboxf);
		Assert.Equal(1f, TestHost.Get<SpriteRenderer>("ItemBox").color.a);
		Assert.StartsWith("COIN 000", TestHost.Get<CharParent>("ItemBox").text);
		p = en.GetPos();
		TestHost.Run("frames 10");
		Assert.Equal(p, en.GetPos());
		TestHost.Run("hold ItemBox 1", "frames 2");
		Assert.False(Game_WarpJudge.iboxf);
		// Closing the item box lets the game go on, so within 2 frames the enemy has moved.
		Assert.NotEqual(p, en.GetPos());
	}
}
