/*
 * Runs the story scenes: lines are written out one at a time, each story leads to its next scene,
 * story 3 draws its field and walks a character in, and the introduction and ending start music.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests {
	static string Talk() { return TestHost.Get<Text>("TalkText").text; }

	[Fact]
	public void LinesComeOneAfterAnotherOnlyOnceWritten() {
		TestHost.Start("storyd_1");
		TestHost.Run("frames 32");
		Assert.True(TestHost.Get<CharaTalk>("TalkBack").talkf);
		string part = Talk();
		TestHost.Run("click 0 0", "frames 40");
		Assert.Equal("三月ウサギ", TestHost.Get<Text>("TalkName").text);
		Assert.StartsWith(part, Talk());
		Assert.Equal("ガッハハハハハハハハハハハ！\n諸君、よく聞きたまえ！", Talk());
		TestHost.Run("hold Jump 1", "frames 60");
		Assert.StartsWith("我輩は世界各地", Talk());
	}

	[Theory]
	[InlineData("storyd_0", "storyd_1")]
	[InlineData("storyd_1", "storyd_2")]
	[InlineData("storyd_2", "ssel")]
	[InlineData("storyd_3", "game")]
	[InlineData("storyd_4", "staffr")]
	public void EachStoryLeadsToTheNextSceneAfterItsFade(string scene, string next) {
		TestHost.Start(scene);
		// Up to 12 rounds of waiting 80 frames and clicking are allowed for the scene to change.
		for (int i = 0; i < 12 && Engine.activeScene == scene; i++) TestHost.Run("frames 80", "click 0 0");
		Assert.Equal(next, Engine.activeScene);
		Assert.False(FadeChange.isFadeOut);
	}

	[Fact]
	public void Story3DrawsItsFieldAndWalksMonaInBeforeTheTalk() {
		TestHost.Start("storyd_3");
		// The field is drawn as 25 × 6 = 150 sprites.
		Assert.Equal(25 * 6, GameObject.Find("BGParent_Main").GetComponentsInChildren<SpriteRenderer>().Length);
		float x = GameObject.Find("Mona").transform.position.x;
		TestHost.Run("frames 40");
		Assert.Equal("", Talk());
		TestHost.Run("frames 40");
		// Mona moves 0.03 per frame, 1.2 over the 40 frames.
		Assert.Equal(x + 40 * 0.03f, GameObject.Find("Mona").transform.position.x, 3);
		Assert.Equal("chara_Chr[3]", TestHost.Get<SpriteRenderer>("Mona").sprite.name);
		Assert.NotEqual("", Talk());
	}

	[Theory]
	[InlineData("storyd_0", "bgm: 00 0.5")]
	[InlineData("storyd_4", "bgm: 15 0.5")]
	public void IntroductionAndEndingStartTheirMusic(string scene, string bgm) {
		TestHost.Start(scene);
		Assert.Contains(bgm, TestHost.Out);
	}
}
