using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests {
	// A small map for the rule tests, top row first: . open, # ground, H ladder, ~ ice, < > conveyors,
	// { } wind to the left / right.
	static void Map(params string[] rows) {
		// A character's position in this string is its chip number. IndexOf takes the first match,
		// so '.' always gives 0, and a character not in the string gives -1.
		const string chars = ".#.H~..<>.....{}";
		Game_StageInit.fldw = rows[0].Length;
		Game_StageInit.fldh = rows.Length;
		Game_StageInit.fld = new int[Game_StageInit.fldw * Game_StageInit.fldh];
		Game_StageInit.fldhit = new int[Game_StageInit.fld.Length];
		for (int y = 0; y < rows.Length; y++) {
			for (int x = 0; x < rows[0].Length; x++) {
				// Rows are listed top first but y counts up from the bottom. With 5 rows, y 0
				// reads rows[4].
				int chip = chars.IndexOf(rows[rows.Length - 1 - y][x]);
				Game_StageInit.fld[y * Game_StageInit.fldw + x] = chip;
				// The hit kind is stored beside each chip, as a loaded stage has it, because the
				// collision reads fldhit.
				Game_StageInit.fldhit[y * Game_StageInit.fldw + x] = Game_StageInit.HitOf(chip);
			}
		}
		// -1 means no auto scroll; the stage scan below counts any other value as scrolling.
		Game_StageInit.autoscr = -1;
		Game_FieldScrl.scrx = Game_FieldScrl.scry = 0;
		Game_WarpJudge.missf = false;
		Game_MyCtrl.myj = 0;
		Game_MyCtrl.mylift = null;
		Game_MyCtrl.mymuts = Game_MyCtrl.mymutd = 0;
		// A known life count, so the miss test can see it drop to 0.
		Game_MyCtrl.mylife = 8;
	}

	// the player's box: offset (0, -4), size 14 x 22 (feet at y - 15)
	static Vector4 My(float x, float y, float vx, float vy) {
		// Enemy number -1 is the player. The feet are at y - 4 - 22 / 2 = y - 15.
		return new Game_SpHitBG().SpHitBG(-1, x, y, 0, -4, 14, 22, vx, vy, vx, vy);
	}

	/// <summary>
	/// A 14 x 14 box centred on (x, y): 7 px on each side, so an enemy standing on a floor top at
	/// 16 has y 23.
	/// </summary>
	static Vector4 En(int enn, float x, float y, float vx, float vy) {
		return new Game_SpHitBG().SpHitBG(enn, x, y, 0, 0, 14, 14, vx, vy, vx, vy);
	}

	/// <summary>
	/// Cells are 16 px, and row y spans y * 16 .. y * 16 + 16.
	/// </summary>
	static readonly string[] Room = {
		"........",		// y 64..80
		"....##..",		// a ceiling over columns 4, 5 (y 48..64)
		"......#.",		// a wall on column 6 (x 96..112)
		"......#.",
		"########",		// the floor's top at y 16
	};

	[Fact]
	public void StageLoadsAndPlayerStandsOnItsGround() {
		TestHost.Start("game", () => Game_WarpJudge.stage = 0);
		TestHost.Run("frames 60");
		Assert.Equal(1, Game_WarpJudge.gamef);
		Assert.Equal(0, Game_WarpJudge.area);
		Assert.Equal(2 * 16 + 8, Game_MyCtrl.myx);
		Assert.Equal(2 * 16 + 15, Game_MyCtrl.myy);
		Assert.Equal(0, Game_MyCtrl.myj);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LandingAndWallsStopTheBlockedAxisOnly() {
		Map(Room);
		// x still moves by 1.5 while y stops at 16 + 7.
		Assert.Equal(new Vector4(41.5f, 23, 1.5f, 0), En(0, 40, 30, 1.5f, -10));	// lands on the floor
		// The wall starts at x 96, so x is held at 96 - 7. The vertical motion is kept.
		Assert.Equal(new Vector4(89, 29.75f, 0, -0.25f), En(0, 80, 30, 12, -0.25f));	// the wall's left side
		Assert.Equal(new Vector4(119, 30, 0, 0), En(0, 125, 30, -10, 0));			// its right side
		// The ceiling's underside is at 48, so y is held at 48 - 7.
		Assert.Equal(new Vector4(72, 41, 0, 0), En(0, 72, 30, 0, 20));				// a ceiling
		Assert.Equal(new Vector4(7, 30, 0, 0), En(0, 10, 30, -10, 0));				// the field's left edge
		Assert.Equal(new Vector4(40, 30, 2, 0), En(0, 38, 30, 2, 0));				// nothing in the way
		Assert.Equal(new Vector4(40, 23, 0, 0), En(0, 40, 20, 0, -0.25f));			// born 3 px into the ground
		Game_StageInit.autoscr = 1;
		Game_FieldScrl.scrx = 40;
		// The left edge follows the scroll: 40 + 7.
		Assert.Equal(40 + 7, My(30, 31, 0, -0.25f).x);								// pushed by the auto scroll
		Assert.False(Game_WarpJudge.missf);
	}

	[Theory]
	[InlineData(65, 40, 30, 0, -10, 0, -100)]		// Grenade1: floor
	[InlineData(65, 72, 30, 0, 20, 0, 100)]			// ceiling
	[InlineData(65, 80, 30, 12, 0, 100, 0)]			// wall to the right
	[InlineData(65, 125, 30, -10, 0, -100, 0)]		// wall to the left
	[InlineData(66, 80, 30, 12, 0, 100, 0)]			// Missile0, Missile1, Shot3: any hit
	[InlineData(67, 40, 30, 0, -10, 100, 0)]
	[InlineData(75, 72, 30, 0, 20, 100, 0)]
	[InlineData(71, 40, 30, 0, -10, 200, 0)]		// Ice: 200 on a floor, 100 on the rest
	[InlineData(71, 80, 30, 12, 0, 100, 0)]
	[InlineData(71, 72, 30, 0, 20, 100, 0)]
	[InlineData(50, 72, 30, 0, 20, 0, -0.125f)]		// Boss1, Boss6: the top of a rise on a ceiling
	[InlineData(45, 40, 30, 0, -10, 0, 0)]
	[InlineData(0, 80, 30, 12, 0, 0, 0)]			// no marker for the others
	public void MarkersOfTheCallersThatReadThem(int enn, float x, float y, float vx, float vy, float cvx, float cvy) {
		Map(Room);
		Vector4 r = En(enn, x, y, vx, vy);
		Assert.Equal(cvx, r.z);
		Assert.Equal(cvy, r.w);
	}

	[Fact]
	public void LadderIsClimbedToItsTopWhichCarriesThePlayer() {
		Map("........",
			"..H#####",		// the ladder's top on row 4 (y 64..80), level with the ledge
			"..H.....",
			"..H.....",
			"..H.....",
			"########");
		// y 31 = floor top 16 + 15, so the feet stand on the floor.
		Vector4 r = My(40, 31, 0, -0.25f);
		Assert.Equal(0, Game_MyCtrl.myj);
		Assert.NotEqual(0, Game_MyCtrl.mylad & 3);		// ladder at the body: up starts climbing
		Game_MyCtrl.myj = 2;
		// Bounded, so a climb that never ends fails instead of hanging.
		for (int i = 0; i < 200 && Game_MyCtrl.myj == 2; i++) {
			r = My(r.x, r.y, 0, 0.75f);
		}
		Assert.Equal(0, Game_MyCtrl.myj);				// left the ladder at its top onto the ground
		// The ledge's top is at 80, plus 15 to the feet.
		Assert.Equal(80 + 15, r.y);
		Assert.Equal(4, Game_MyCtrl.mylad & 4);			// ladder under the feet: down starts climbing down
		r = My(r.x, r.y, 0, -0.25f);
		Assert.Equal(80 + 15, r.y);						// standing on the top
		Game_MyCtrl.myj = 2;
		r = My(r.x, r.y, 0, -0.75f);
		Assert.Equal(80 + 15 - 0.75f, r.y);				// climbing goes through it
		Assert.Equal(2, Game_MyCtrl.myj);
		for (int i = 0; i < 200 && Game_MyCtrl.myj == 2; i++) {
			r = My(r.x, r.y, 0, -0.75f);
		}
		Assert.Equal(0, Game_MyCtrl.myj);				// down to the floor
		Assert.Equal(16 + 15, r.y);

		Map("..H.....",		// a ladder ending in the air
			"..H.....",
			"........",
			"........",
			"########");
		Game_MyCtrl.myj = 2;
		for (int i = 0; i < 200 && Game_MyCtrl.myj == 2; i++) {
			// Only the first step starts at y 70; later steps go on from the result.
			r = My(40, i == 0 ? 70 : r.y, 0, -0.75f);
		}
		Assert.Equal(1, Game_MyCtrl.myj);				// no ladder at the body: falls
		Assert.True(r.y > 16 + 15);
	}

	[Theory]
	[InlineData(16, true, 0, 0)]
	[InlineData(48, false, -1, 0)]
	[InlineData(80, false, 1, 0)]
	[InlineData(104, false, 0, 1)]
	[InlineData(120, false, 0, -1)]
	public void IceConveyorAndWindUnderAndAroundThePlayer(float x, bool ice, int conv, int push) {
		// Bottom row, column x / 16: 16 ice, 48 '<', 80 '>', 104 ground under '}', 120 ground
		// under '{'.
		Map("........",
			"......}{",
			"~~<<>>##");
		Game_MyCtrl.myj = 1;
		Game_MyCtrl.mydj = 1;
		// Starts 2 px above the floor while falling, so this single call lands.
		Vector4 r = My(x, 16 + 15 + 2, 0, -2);
		Assert.Equal(16 + 15, r.y);
		Assert.Equal(0, Game_MyCtrl.myj);
		Assert.Equal(0, Game_MyCtrl.mydj);
		Assert.Equal(ice, Game_MyCtrl.myice);
		Assert.Equal(conv, Game_MyCtrl.myconv);
		Assert.Equal(push, Game_MyCtrl.mysenp);
	}

	[Fact]
	public void FallingOutOfTheFieldIsAMiss() {
		Map("........",
			"........",
			"###....#");
		// Column 3 is over the pit, so nothing stops the fall.
		Vector4 r = My(56, 10, 0, -6);
		Assert.Equal(4, r.y);							// falls through the pit
		Assert.False(Game_WarpJudge.missf);
		// Below the field's bottom.
		r = My(56, -30, 0, -6);
		Assert.True(Game_WarpJudge.missf);
		Assert.Equal(180, Game_WarpJudge.missc);
		Assert.Equal(0, Game_MyCtrl.mylife);
		// Column 1 is ground, yet y goes from 16 to 10.
		Assert.Equal(new Vector4(24, 10, 0, -6), My(24, 16, 0, -6));	// the miss jump goes through the ground
	}

	[Fact]
	public void ShutterClosesBehindThePlayer() {
		TestHost.Start("game", () => Game_WarpJudge.stage = 3);		// a tunnel's shutter (kind 1) at column 18
		TestHost.Run("frames 50");
		// Rows 2 to 4 of column 18.
		int[] cells = { 2 * Game_StageInit.fldw + 18, 3 * Game_StageInit.fldw + 18, 4 * Game_StageInit.fldw + 18 };
		Assert.Equal(1, Game_StageInit.fldsh[0, 3]);
		Assert.All(cells, i => Assert.Equal(0, Game_StageInit.fldhit[i]));
		// Column 20, past the shutter.
		Game_MyCtrl.myx = 20 * 16 + 8;
		Game_MyCtrl.myy = 2 * 16 + 15;
		TestHost.Run("frames 1");
		Assert.True(Game_StageInit.fldshf[0]);
		Assert.All(cells, i => Assert.Equal(1, Game_StageInit.fldhit[i]));
		Assert.All(cells, i => Assert.Equal(6, Game_StageInit.fld[i]));
		TestHost.Run("hold Arrow_X=-1 30");
		// Column 19 starts at 304, and half the body's width puts x at 304 + 7.
		Assert.Equal(19 * 16 + 7, Game_MyCtrl.myx);		// the way back is shut
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EveryStageLoadsAndEveryEnemyAppears() {
		TestHost.Start("title");
		HashSet<int> enemies = new HashSet<int>();
		bool lake1 = false, lake2 = false, rain = false, snow = false, scroll = false;
		HashSet<int> hits = new HashSet<int>(), shutters = new HashSet<int>();
		for (int s = 0; s <= 16; s++) {
			int areas = 0;
			while (Resources.Load("Stages/stage_" + s.ToString("00") + "_" + areas) != null) areas++;
			Assert.True(areas >= 1, "stage " + s);
			for (int a = 0; a < areas; a++) {
				Game_StageInit.Load(s, a);
				int w = Game_StageInit.fldw, sx = Game_StageInit.startx, sy = Game_StageInit.starty;
				Assert.Equal(w * Game_StageInit.fldh, Game_StageInit.fld.Length);
				// The cell under the start position must be solid.
				Assert.True(Game_SpHitBG.Solid(Game_StageInit.fldhit[(sy - 1) * w + sx]), "start of " + s + "/" + a);
				for (int i = 0; i < Game_StageInit.fldenc; i++) enemies.Add(Game_StageInit.flden[i, 2]);
				for (int i = 0; i < Game_StageInit.fldshc; i++) shutters.Add(Game_StageInit.fldsh[i, 3]);
				for (int i = 0; i < Game_StageInit.fldwpc; i++) Assert.InRange(Game_StageInit.fldwp[i, 2], 0, areas - 1);
				hits.UnionWith(Game_StageInit.fldhit);
				lake1 |= Game_StageInit.lakeh >= 0 && Game_StageInit.laken == (int)E.laken.lake1;
				lake2 |= Game_StageInit.lakeh >= 0 && Game_StageInit.laken == (int)E.laken.lake2;
				rain |= Game_StageInit.brain == (int)E.brain.rain;
				snow |= Game_StageInit.brain == (int)E.brain.snow;
				scroll |= Game_StageInit.autoscr != -1;
				// Enemy numbers from 45 up are treated as bosses here.
				if (Enumerable.Range(0, Game_StageInit.fldenc).Any(i => Game_StageInit.flden[i, 2] >= 45)) {
					Assert.InRange(Game_StageInit.fldsh[0, 3], 4, 5);		// a boss room's walls come first
				}
			}
			// The area that counts as this stage's clear.
			int clear = Game_WarpJudge.sclarea[s];
			Game_StageInit.Load(s, clear);
			Assert.InRange(Game_StageInit.flden[0, 2], 0, 25);			// drops the exit block
		}
		Assert.Superset(new HashSet<int>(Enumerable.Range(0, 52)), enemies);
		Assert.Superset(new HashSet<int>(Enumerable.Range(0, 8)), hits);
		Assert.Superset(new HashSet<int>(Enumerable.Range(0, 4)), shutters);	// close behind the player
		Assert.True(lake1 && lake2 && rain && snow && scroll);
		Game_StageInit.Load(0, 0);
		Assert.Equal(1, Game_StageInit.fldwp[0, 2]);						// stage 0: area 0 -> area 1
		Game_StageInit.Load(15, 1);
		Assert.Equal(50, Game_StageInit.flden[1, 2]);						// the last boss in the last area
	}
}
