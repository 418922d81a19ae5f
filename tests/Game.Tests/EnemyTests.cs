using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Enemies 11-33 in a room of their own: 25 x 15 cells, the floor's top at y 16, walls on columns 0 and 24.
// The player stands at (184, 31), shielded from harm (mymutd) unless a test says otherwise.
public class EnemyTests {
	const float MyX = 184, MyY = 31;

	static void Room(params int[] chips) {		// chips: x, y, chip, ...
		TestHost.Start("game", () => Game_WarpJudge.stage = 0);
		TestHost.Run("frames 60");
		foreach (Game_EnemyCtrl e in Enemies()) Object.Destroy(e.gameObject);
		int w = 25, h = 15;
		Game_StageInit.fldw = w;
		Game_StageInit.fldh = h;
		Game_StageInit.fld = new int[w * h];
		for (int x = 0; x < w; x++) Game_StageInit.fld[x] = 1;
		for (int y = 1; y < h; y++) Game_StageInit.fld[y * w] = Game_StageInit.fld[y * w + w - 1] = 2;
		for (int i = 0; i < chips.Length; i += 3) Game_StageInit.fld[chips[i + 1] * w + chips[i]] = chips[i + 2];
		Game_StageInit.fldhit = Game_StageInit.fld.Select(Game_StageInit.HitOf).ToArray();
		Game_StageInit.fldenc = Game_StageInit.fldshc = Game_StageInit.fldwpc = 0;
		Game_StageInit.autoscr = Game_StageInit.lakeh = -1;
		Game_FieldScrl.scrx = Game_FieldScrl.scry = 0;
		Game_MyCtrl.myx = MyX;
		Game_MyCtrl.myy = MyY;
		Game_MyCtrl.myvx = Game_MyCtrl.myvy = 0;
		Game_MyCtrl.mymutd = 100000;
		TestHost.Run("frames 1");
	}

	static Game_EnemyCtrl[] Enemies() {
		return GameObject.Find("EnemyParent").GetComponentsInChildren<Game_EnemyCtrl>();
	}

	// an enemy born at the centre of cell (cx, cy), as Game_FieldScrl does
	static Game_EnemyCtrl Born(int num, int cx, int cy, float act0 = 0, float act1 = 0) {
		return GameObject.Find("EnemyParent").GetComponent<Game_EnemyBorn>()
			.EnemyBorn(-1, num, cx * 16 + 8, cy * 16 + 8, false, act0, act1).GetComponent<Game_EnemyCtrl>();
	}

	// runs n frames, gathering (number, act0) of every enemy object seen
	static HashSet<(float, float)> Watch(int n) {
		HashSet<(float, float)> seen = new HashSet<(float, float)>();
		for (int i = 0; i < n; i++) {
			Engine.Frame();
			foreach (Game_EnemyCtrl e in Enemies()) seen.Add((e.GetNum(), e.GetAct(0)));
		}
		return seen;
	}

	[Theory]
	[InlineData(11, 4, 1)]		// Usasword walks to the player
	[InlineData(12, 4, 1)]		// Bunnymite
	[InlineData(13, 4, 6)]		// Usarky, up and down
	[InlineData(14, 4, 6)]		// Usarky, left and right
	[InlineData(15, 4, 1)]		// Rabbirill
	[InlineData(16, 4, 1)]		// Jien hops
	[InlineData(17, 4, 1)]		// Pyonrow
	[InlineData(18, 11, 8)]		// Rabbipress drops on the player below
	[InlineData(19, 6, 1)]		// Totsuwall charges the player level with it
	[InlineData(20, 4, 1)]		// Carrotman
	[InlineData(21, 4, 8)]		// Akausan floats after the player
	[InlineData(22, 4, 1)]		// BMarimo bounces
	[InlineData(23, 4, 1)]		// BIce
	public void EnemyIsBornAndMoves(int num, int cx, int cy) {
		Room();
		Game_EnemyCtrl en = Born(num, cx, cy);
		TestHost.Run("frames 1");
		Vector3 p0 = en.GetPos();
		float top = p0.y, shot = p0.y;
		HashSet<Game_EnemyCtrl> seen = new HashSet<Game_EnemyCtrl>(Enemies());
		for (int i = 0; i < 120; i++) {
			Engine.Frame();
			top = Mathf.Max(top, en.GetPos().y);
			foreach (Game_EnemyCtrl e in Enemies()) if (seen.Add(e)) shot = Mathf.Max(shot, e.GetPos().y);
		}
		Assert.Contains(en, Enemies());
		float moved = Mathf.Abs(en.GetPos().x - p0.x) + Mathf.Abs(en.GetPos().y - p0.y);
		Assert.True(moved > 4, "moved " + moved);
		Assert.True(top < p0.y + 64, "rose " + (top - p0.y));			// hops come back down
		Assert.True(shot < p0.y + 16, "fired at " + (shot - p0.y));		// shots leave from where it stands
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(12, 4, 1, 0, 65, 0)]			// Bunnymite throws a grenade
	[InlineData(15, 4, 1, 0, 70, -1)]			// Rabbirill lobs a rock on an arc that reaches the player
	[InlineData(16, 4, 1, 0, 68, 361)]			// Jien sparks along the ground where it lands
	[InlineData(16, 4, 1, 0, 68, 541)]
	[InlineData(17, 4, 1, 0, 66, 0)]			// Pyonrow shoots a missile
	[InlineData(20, 4, 1, 0, 67, 0)]			// Carrotman, a homing missile
	[InlineData(21, 4, 8, 0, 73, 1)]			// Akausan drops a fire bomb aimed at the player
	[InlineData(21, 4, 8, 0, 74, 0)]			// which bursts into flame on the floor
	[InlineData(23, 4, 1, 0, 68, 361 * 2 + 360)]	// BIce, an ice shard aimed at the player
	[InlineData(24, 5, 0, 10, 74, 0)]			// Burner0 on a flame-up wall: a flame up
	[InlineData(24, 5, 14, 12, 74, 1)]			// flame-down wall: a flipped flame
	[InlineData(24, 0, 3, 11, 68, 0)]			// flame-right wall: a stream of sparks to the right
	[InlineData(24, 24, 3, 13, 68, 180)]		// flame-left wall: to the left
	[InlineData(25, 0, 3, 11, 72, 0)]			// Buttery launches missiles toward its side
	[InlineData(25, 24, 3, 13, 72, 1)]
	public void EnemyFiresItsShot(int num, int cx, int cy, int chip, int shot, float act0) {
		Room(cx, cy, chip);
		Born(num, cx, cy);
		HashSet<(float, float)> seen = Watch(150);
		Assert.Contains(seen, s => s.Item1 == shot && (act0 == -1 || s.Item2 == act0));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FlameOfADownBurnerHangsBelowIt() {
		Room(5, 14, 12);
		Born(24, 5, 14);
		Game_EnemyCtrl flame = null;
		for (int i = 0; i < 100 && flame == null; i++) {
			Engine.Frame();
			flame = Enemies().FirstOrDefault(e => e.GetNum() == 74);
		}
		Assert.NotNull(flame);
		Assert.Equal(-24, flame.GetComponent<BoxCollider2D>().offset.y);
	}

	[Fact]
	public void UsaswordGuardsAfterAHitAndLeavesGuardAfter240Frames() {
		Room();
		Game_MyCtrl.myx = 360;
		Game_EnemyCtrl en = Born(11, 4, 1);
		TestHost.Run("frames 1");
		float life = en.GetLife();
		Vector3 p = en.GetPos();
		Born(52, (int)p.x / 16, (int)p.y / 16, 0, 1);			// the player's shot, on it
		TestHost.Run("frames 2");
		Assert.True(en.GetGuard());
		Assert.Equal(2, en.GetAct(1));
		Assert.True(en.GetLife() < life);
		life = en.GetLife();

		TestHost.Run("frames 60");
		Born(52, (int)en.GetPos().x / 16, (int)en.GetPos().y / 16, 0, 1);	// a second hit only clinks
		TestHost.Run("frames 2");
		Assert.Equal(life, en.GetLife());
		Assert.Equal("se: 35 0.5", TestHost.Out.Last(s => s.StartsWith("se:")));
		Assert.DoesNotContain(Enemies(), e => e.GetNum() == 52);

		int frames = 64;
		while (en.GetGuard() && frames < 400) {
			TestHost.Run("frames 1");
			frames++;
		}
		Assert.InRange(frames, 240, 15 + 240 + 1);			// the first 15 frames of the hit it stands still
		Assert.Equal(0, en.GetAct(1));
		Vector3 q = en.GetPos();
		TestHost.Run("frames 30");
		Assert.True(en.GetPos().x > q.x);						// walks to the player again
	}

	[Fact]
	public void TotsuwallIsHarmlessAtRestAndHurtsWhenItCharges() {
		Room();
		Game_MyCtrl.mymutd = 0;
		int life = Game_MyCtrl.mylife;
		Game_EnemyCtrl en = Born(19, 11, 1);		// on the player
		TestHost.Run("frames 40");
		Assert.Equal(0, en.GetAct(1));
		Assert.Equal(life, Game_MyCtrl.mylife);
		Assert.Equal(0, Game_MyCtrl.mydam);
		TestHost.Run("frames 30");				// its rest ends: the player is level with it
		Assert.Equal(1, en.GetAct(1));
		Assert.True(Game_MyCtrl.mylife < life);
		TestHost.Run("frames 80");				// stopped by the right wall, it rests again
		Assert.Equal(0, en.GetAct(1));
		Assert.Equal(24 * 16 - 7, en.GetPos().x);
	}

	static void Near(float expected, float actual, float tol = 0.5f) {
		Assert.True(Mathf.Abs(expected - actual) <= tol, expected + " != " + actual);
	}

	[Theory]
	[InlineData(26, 160, 0)]		// right
	[InlineData(28, 0, 160)]		// up
	[InlineData(29, -113.14f, 113.14f)]	// up-left
	public void LiftLGoesOutAndBackAlongItsLineCarryingThePlayer(int num, float dx, float dy) {
		Room();
		Game_EnemyCtrl lift = Born(num, 10, 2);
		Vector3 p0 = lift.GetPos();
		Game_MyCtrl.myx = p0.x;
		Game_MyCtrl.myy = p0.y + 18;
		TestHost.Run("frames 2");
		Assert.Equal(lift.gameObject, Game_MyCtrl.mylift);
		Vector3 a = lift.GetPos();
		TestHost.Run("frames 1");
		Near(lift.GetPos().x - a.x, lift.GetVec().x, 0.001f);	// GetVec is the frame's move
		Near(lift.GetPos().y - a.y, lift.GetVec().y, 0.001f);
		TestHost.Run("frames 177");							// half way: the far end of its line
		Vector3 p = lift.GetPos();
		Near(p0.x + dx, p.x);
		Near(p0.y + dy, p.y);
		Assert.Equal(lift.gameObject, Game_MyCtrl.mylift);	// the player rode along
		Near(p.x, Game_MyCtrl.myx);
		Near(p.y + 18, Game_MyCtrl.myy);
		TestHost.Run("frames 180");							// and back
		Near(p0.x, lift.GetPos().x, 0.01f);
		Near(p0.y, lift.GetPos().y, 0.01f);
	}

	[Fact]
	public void LiftFFallsCarryingThePlayer() {
		Room();
		Game_EnemyCtrl lift = Born(38, 10, 6);
		Game_MyCtrl.myx = lift.GetPos().x;
		Game_MyCtrl.myy = lift.GetPos().y + 18;
		for (int i = 0; i < 20; i++) {
			TestHost.Run("frames 1");
			Assert.Equal(lift.gameObject, Game_MyCtrl.mylift);	// caught at once, never dropped
		}
		Near(108 - 19 * 3, lift.GetPos().y);					// 3 px a frame once he is on it
		Near(lift.GetPos().y + 18, Game_MyCtrl.myy);
		Assert.Single(TestHost.Out, "se: 06 0.75");				// one landing
	}
}
