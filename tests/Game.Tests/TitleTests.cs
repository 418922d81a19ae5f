using System;
using UnityEngine;
using Xunit;

public class TitleTests {
	[Fact]
	public void TitleShowsCopyrightWithThisYear() {
		TestHost.Start("title");
		TestHost.Run("show");
		Assert.Contains("text: Copyright \"(C) Example Games 2019-" + DateTime.Now.Year + "\"", TestHost.Out);
		Assert.Empty(Engine.Errors);
	}
}
