using System;
using UnityEngine;
using Xunit;

public class TitleTests {
	[Fact]
	public void TitleShowsCopyrightWithThisYear() {
		TestHost.Start("title");
		TestHost.Run("show");
		// The year range ends with the clock's current year, so the expected text follows the date
		// the test runs on.
		Assert.Contains("text: Copyright \"(C) Example Games 2019-" + DateTime.Now.Year + "\"", TestHost.Out);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData("Button_NewGame", "fsel")]
	[InlineData("Button_STest", "stest")]
	public void TitleButtonFadesOutThenLoadsItsScene(string button, string scene) {
		TestHost.Start("title");
		TestHost.Run("click " + button, "frames 60");
		Assert.True(FadeChange.isFadeOut);
		// After 60 frames the fade out is running but the scene has not changed yet; it changes
		// within 45 more frames.
		Assert.Equal("title", Engine.activeScene);
		TestHost.Run("frames 45");
		Assert.Equal(scene, Engine.activeScene);
		Assert.Contains("se: 01 0.75", TestHost.Out);
	}

	[Fact]
	public void PrivacyLinkReportsItsAddressAndEmptySpotDoesNothing() {
		TestHost.Start("title");
		TestHost.Run("click 1.9 1.1", "frames 110");
		Assert.Equal("title", Engine.activeScene);
		// A click on an empty spot plays no sound and reports no address.
		Assert.DoesNotContain(TestHost.Out, l => l.StartsWith("se:") || l.StartsWith("url:"));
		TestHost.Run("click PrivacyLink");
		Assert.Contains("url: https://games.example/privacy", TestHost.Out);
	}
}
