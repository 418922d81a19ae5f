/*
 * Runs the menu scenes (sound test, stage select and staff roll) by clicking named buttons. Each
 * test then reads CharParent text, sprite colours, Engine.activeScene and the bgm, se and prefs
 * lines that TestHost gathers from Engine.Output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Reads the text of the CharParent on the object with this name.
	/// </summary>
	static string Text(string name) { return TestHost.Get<CharParent>(name).text; }

	[Fact]
	public void SoundTestStepsTracksWithWrapAroundAndPlaysThem() {
		TestHost.Start("stest");
		TestHost.Run("click Button_BPrev", "click Button_SPrev");
		// One Prev from the scene's starting state shows 18 for BGM and 36 for SE.
		Assert.Equal("18", Text("CharParent_BGMTrack"));
		Assert.Equal("36", Text("CharParent_SETrack"));
		TestHost.Run("click Button_BNext", "click Button_SNext", "click Button_BNext", "click Button_BNext");
		// Three Next steps from 18 reach 02, so BGM 18 wraps to 00; one SE Next from 36 wraps to
		// 00.
		Assert.Equal("02", Text("CharParent_BGMTrack"));
		Assert.Equal("00", Text("CharParent_SETrack"));
		TestHost.Run("click Button_BPlay", "click Button_SPlay");
		// BGM label 02 plays track 01 at volume 0.5, while SE label 00 plays 00 at 0.75; only the
		// last two output lines are compared.
		Assert.Equal(new[] { "bgm: 01 0.5", "se: 00 0.75" }, TestHost.Out.Skip(TestHost.Out.Count - 2));
		TestHost.Run("click Button_BPrev", "click Button_BPrev", "click Button_BPlay");
		// Two Prev steps from 02 reach label 00, which stops the music instead of playing a track.
		Assert.Equal("bgm: stop", TestHost.Out.Last());
		TestHost.Run("click Button_OK", "frames 105");
		Assert.Equal("title", Engine.activeScene);
	}

	[Fact]
	public void StageSelectCharacterButtonsChooseAndLightOne() {
		TestHost.Start("ssel");
		TestHost.Run("click button_ci");
		Assert.Equal(3, Game_MyCtrl.mychr);
		// The chosen button is drawn with red 1 and the others with 0.5.
		Assert.Equal(1f, TestHost.Get<SpriteRenderer>("button_ci").color.r);
		Assert.Equal(0.5f, TestHost.Get<SpriteRenderer>("button_mona").color.r);
		TestHost.Run("click button_fusa");
		Assert.Equal(4, Game_MyCtrl.mychr);
		Assert.Equal(0.5f, TestHost.Get<SpriteRenderer>("button_ci").color.r);
	}

	[Fact]
	public void StageSelectMovesOnlyWithinClearedStages() {
		TestHost.Start("ssel", () => Game_WarpJudge.cstage = 1);
		TestHost.Run("click Button_SNext", "click Button_SNext");
		// With cstage 1, two Next clicks stop at stage 1, shown as STAGE 2.
		Assert.Equal(1, Game_WarpJudge.stage);
		Assert.Equal("STAGE 2", Text("CharParent_Stage"));
		Assert.Equal(-2.88f, GameObject.Find("BGParent_StageSel").transform.position.x, 3);
		TestHost.Run("click Button_SPrev", "click Button_SPrev");
		Assert.Equal(0, Game_WarpJudge.stage);
		TestHost.Start("ssel", () => { Game_WarpJudge.cstage = 15; Game_WarpJudge.stage = 14; Game_WarpJudge.estagef = 1; });
		TestHost.Run("click Button_SNext");
		// Labels are seven characters wide: "STAGE 2", "STAGE16" and " EXTRA ".
		Assert.Equal("STAGE16", Text("CharParent_Stage"));
		TestHost.Run("click Button_SNext");
		Assert.Equal(" EXTRA ", Text("CharParent_Stage"));
	}

	[Theory]
	[InlineData("Button_Start", "game")]
	[InlineData("Button_Shop", "ishop")]
	public void StageSelectStartAndShopLoadTheirScenes(string button, string scene) {
		TestHost.Start("ssel");
		TestHost.Run("click " + button, "frames 105");
		Assert.Equal(scene, Engine.activeScene);
		// After either scene loads, area reads -1.
		Assert.Equal(-1, Game_WarpJudge.area);
	}

	[Fact]
	public void StageSelectOkSavesTheFileAndReturnsToTitle() {
		TestHost.Start("ssel", () => { Game_WarpJudge.savedn = 1; Game_WarpJudge.coin = 42; Game_WarpJudge.sclbtnf[2] = true; });
		TestHost.Run("click Button_OK", "frames 105");
		// Single also requires exactly one prefs line to be written.
		string prefs = TestHost.Out.Single(l => l.StartsWith("prefs:"));
		Assert.Contains("File_B_Coin=42", prefs);
		// With savedn 1 the keys use the File_B prefix, and true in sclbtnf[2] is saved as
		// File_B_SclBtnF_02=1.
		Assert.Contains("File_B_SclBtnF_02=1", prefs);
		Assert.Equal(42, PlayerPrefs.GetInt("File_B_Coin"));
		Assert.Equal("title", Engine.activeScene);
	}

	[Fact]
	public void StaffRollScrollsCreditsThenClickReturnsToStageSelect() {
		TestHost.Start("staffr");
		TestHost.Run("frames 120");
		GameObject line = Engine.Objects.First(g => g.GetComponent<CharParent>()?.text == "MONA'S ADVENTURE VI");
		float y = line.transform.position.y;
		TestHost.Run("frames 10");
		// The credits rise 0.05 in 10 frames, 0.005 per frame.
		Assert.Equal(y + 0.05f, line.transform.position.y, 3);
		TestHost.Run("frames 200");
		Assert.Contains(Engine.Objects, g => g.name == "CastObject_SR(Clone)" && g.GetComponent<SpriteRenderer>().sprite.name == "srChr[0]");
		TestHost.Run("click 0 0");
		// A click during the roll leaves the closing line empty; it appears only after the 7500
		// frames run.
		Assert.Equal("", Text("CharParent_TFP"));
		TestHost.Run("frames 7500");
		Assert.Equal("THANKS FOR PLAYING!!", Text("CharParent_TFP"));
		TestHost.Run("click 0 0", "frames 50");
		Assert.Equal("ssel", Engine.activeScene);
		Assert.Empty(Engine.Errors);
	}
}
