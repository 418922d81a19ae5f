// Builds each scene's objects as Unity's scene files would (see shared SCENES.md); sprites and clips that
// Unity's inspector would fill are blank placeholders named after their array and index.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder makes one scene's objects, and Register maps scene names to them. Engine.LoadScene
/// clears the old scene, runs the builder, and wakes the new scripts only after the builder
/// returns.
/// </summary>
public static class Scenes {
	public static void Register() {
		// Walks up from the program's folder until a parent holds src/Assets/Resources. If none
		// does, d ends null and ResourceRoot keeps Engine's default.
		string d = AppContext.BaseDirectory;
		while (d != null && !Directory.Exists(Path.Combine(d, "src", "Assets", "Resources"))) d = Path.GetDirectoryName(d);
		if (d != null) Engine.ResourceRoot = Path.Combine(d, "src", "Assets", "Resources");
		Engine.AddScene("title", Title);
		// fsel and ishop build nothing here, so loading either leaves only objects kept by
		// DontDestroyOnLoad.
		Engine.AddScene("fsel", () => { });
		Engine.AddScene("ishop", () => { });
		Engine.AddScene("stest", STest);
		Engine.AddScene("ssel", SSel);
		// storyd_0 to storyd_4 share one builder. StoryD tells them apart by Engine.activeScene,
		// which LoadScene sets before it builds.
		for (int i = 0; i < 5; i++) Engine.AddScene("storyd_" + i, StoryD);
		Engine.AddScene("staffr", StaffR);
		Engine.AddScene("game", Game);
	}

	static Sprite[] Blank(string name, int n) {
		Sprite[] s = new Sprite[n];
		// Names run name[0], name[1] and so on: Blank("font", 3) gives font[0], font[1], font[2].
		for (int i = 0; i < n; i++) s[i] = new Sprite(name + "[" + i + "]");
		return s;
	}

	// Every public Sprite[] of a script gets n blank sprites.
	static void FillSprites(Component c, int n) {
		// Only public instance fields of exactly type Sprite[] are filled, and each is replaced by
		// a fresh array named after the field.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.FieldType == typeof(Sprite[])) f.SetValue(c, Blank(f.Name, n));
		}
	}

	static GameObject Obj(string name, float x, float y, string tag = "Untagged") {
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static GameObject Sprite(string name, float x, float y, string tag = "Untagged") {
		GameObject g = Obj(name, x, y, tag);
		g.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
		return g;
	}

	static GameObject Button(string tag, float x, float y, string name = null) {
		// The tag is also the object's name unless a name is given, as for SSel's character
		// buttons, which reuse menu tags.
		GameObject g = Sprite(name ?? tag, x, y, tag);
		g.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.2f);
		return g;
	}

	static CharParent Chars(string name, float x, float y) {
		CharParent c = Obj(name, x, y).AddComponent<CharParent>();
		// 95 sprites, one for each character from ' ' (32) to '~' (126), the range
		// CharParent.SetText indexes with str[i] - ' '.
		c.font = Blank("font", 95);
		return c;
	}

	static BGParent Map(GameObject g) {
		BGParent b = g.AddComponent<BGParent>();
		// 512 chips cover chip numbers 0 to 511, that is 16 sheet rows of 32 in the row * 32 +
		// column numbering.
		b.chips = Blank("chips", 512);
		return b;
	}

	// What every scene holds: the camera, the fade and (unless one was kept) the sound manager.
	static void Common() {
		Obj("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>();
		GameObject fade = Obj("Fade", 0, 0);
		SpriteRenderer fsr = fade.AddComponent<SpriteRenderer>();
		fsr.sprite = new Sprite("Fade");
		fsr.color = new Color(0, 0, 0, 1);
		// Sorting order 1000 draws the fade over the scene's sprites, and it starts as opaque
		// black.
		fsr.sortingOrder = 1000;
		fade.AddComponent<FadeChange>();
		// A SoundManager kept by DontDestroyOnLoad survives LoadScene, so Find sees it here and a
		// second one is not built.
		if (GameObject.Find("SoundManager") != null) return;
		GameObject sm = Obj("SoundManager", 0, 0);
		SoundManager s = sm.AddComponent<SoundManager>();
		s.bgmSource = Obj("bgm", 0, 0).AddComponent<AudioSource>();
		s.seSource = Obj("se", 0, 0).AddComponent<AudioSource>();
		s.bgmSource.transform.parent = sm.transform;
		s.seSource.transform.parent = sm.transform;
		// This assumes bgmtrack and setrack already have at least 18 and 37 slots. Clips are named
		// by a two-digit index, such as "07".
		for (int i = 0; i < 18; i++) s.bgmtrack[i] = new AudioClip(i.ToString("D2"));
		for (int i = 0; i < 37; i++) s.setrack[i] = new AudioClip(i.ToString("D2"));
	}

	static void Title() {
		Common();
		Obj("Copyright", 0, -1.1f).AddComponent<Text>();
		Obj("Title", 0, 0).AddComponent<Title_ButtonCtrl>();
		Button("Button_NewGame", 0, -0.3f);
		Button("Button_STest", 0, -0.6f);
		// It is tagged Untagged and named PrivacyLink, so it is a plain clickable box that carries
		// its own script.
		Button("Untagged", 1.6f, -1.0f, "PrivacyLink").AddComponent<Title_PrivacyLink>();
	}

	static void STest() {
		Common();
		Chars("CharParent_STestNC", -0.6f, 0.9f);
		Chars("CharParent_BGMNC", -1.6f, 0.2f);
		Chars("CharParent_SENC", -1.6f, -0.4f);
		Chars("CharParent_BGMTrack", -0.04f, 0.2f);
		Chars("CharParent_SETrack", -0.04f, -0.4f);
		Button("Button_BPrev", -0.6f, 0.2f);
		Button("Button_BNext", 0.6f, 0.2f);
		Button("Button_BPlay", 1.4f, 0.2f);
		Button("Button_SPrev", -0.6f, -0.4f);
		Button("Button_SNext", 0.6f, -0.4f);
		Button("Button_SPlay", 1.4f, -0.4f);
		Button("Button_OK", 0, -1.0f);
		Obj("STest", 0, 0).AddComponent<STest_ButtonCtrl>();
	}

	static void SSel() {
		Common();
		string[] names = { "button_mona", "button_giko", "button_moraler", "button_ci", "button_fusa" };
		string[] tags = { "Button_NewGame", "Button_Continue", "Button_Manual", "Button_STest", "Button_Delete" };
		for (int i = 0; i < 5; i++) {
			// Five buttons at x = -1.6, -0.8, 0, 0.8 and 1.6, drawn at half brightness.
			Button(tags[i], -1.6f + i * 0.8f, 0.8f, names[i]).GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 1);
		}
		Chars("CharParent_Stage", -0.24f, 0.4f);
		Map(Obj("BGParent_StageSel", 0, 0));
		Sprite("StageSel_march0", 0, 0);
		Sprite("StageSel_march1", 0, 0);
		Button("Button_SPrev", -1.0f, -1.0f);
		Button("Button_SNext", 1.0f, -1.0f);
		Button("Button_Start", 0, -1.0f);
		Button("Button_Shop", 1.6f, -0.6f);
		Button("Button_OK", -1.6f, -0.6f);
		Obj("SSel", 0, 0).AddComponent<SSel_ButtonCtrl>();
	}

	static void StoryD() {
		Common();
		GameObject tb = Sprite("TalkBack", 0, -0.8f);
		CharaTalk ct = tb.AddComponent<CharaTalk>();
		ct.nameText = Obj("TalkName", -1.8f, -0.5f).AddComponent<Text>();
		ct.talkText = Obj("TalkText", -1.8f, -0.7f).AddComponent<Text>();
		// Only storyd_3 gets the two map layers and the Mona sprite. The other story scenes get a
		// plain background.
		if (Engine.activeScene == "storyd_3") {
			Map(Obj("BGParent_Main", -2, -1.2f));
			Map(Obj("BGParent_Back", -2, -1.2f));
			Sprite("Mona", -2.2f, -0.13f);
		} else {
			Sprite("backg", 0, 0);
		}
		StoryD_ButtonCtrl s = Obj("StoryD", 0, 0).AddComponent<StoryD_ButtonCtrl>();
		s.chara_Chr = Blank("chara_Chr", 20);
	}

	static void StaffR() {
		Common();
		Chars("CharParent_TFP", -0.76f, 0.4f);
		Chars("CharParent_PB", -0.44f, 0);
		Chars("CharParent_TJ", -0.28f, -0.2f);
		// Built in the scene, then taken out by AddPrefab, so it is never updated itself.
		// Resources.Load of its path returns it for Instantiate to copy.
		GameObject cp = Obj("CharParent_SR", 0, 0);
		cp.AddComponent<CharParent>().font = Blank("font", 95);
		cp.AddComponent<StaffR_ObjectScrl>();
		Engine.AddPrefab("Prefabs/CharParent_SR", cp);
		GameObject co = Obj("CastObject_SR", 0, 0);
		co.AddComponent<SpriteRenderer>();
		co.AddComponent<StaffR_ObjectScrl>();
		Engine.AddPrefab("Prefabs/CastObject_SR", co);
		StaffR_FieldScrl s = Obj("StaffR", 0, 0).AddComponent<StaffR_FieldScrl>();
		s.srChr = Blank("srChr", 35);
	}

	static void Game() {
		Common();
		GameObject enemy = Obj("Enemy", 0, 0, "Enemy");
		enemy.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		enemy.AddComponent<SpriteRenderer>();
		enemy.AddComponent<BoxCollider2D>();
		FillSprites(enemy.AddComponent<Game_EnemyCtrl>(), 64);
		// Game_EnemyBorn.Enemy points at this prefab, so every spawned enemy is a copy. The prefab
		// is out of the object list and gets no Start or Update.
		Engine.AddPrefab("Prefabs/Enemy", enemy);
		Obj("EnemyParent", 0, 0).AddComponent<Game_EnemyBorn>().Enemy = enemy;

		GameObject main = Obj("BGParent_Main", 0, 0);
		Map(main);
		main.AddComponent<Game_WarpJudge>();
		main.AddComponent<Game_FieldScrl>().Rain_Chr = Blank("Rain_Chr", 9);
		Map(Obj("BGParent_Back", 0, 0)).PrioBG(-10);
		Sprite("Rain", 0, 0);
		// The lake starts fully transparent.
		Sprite("Lake", 0, 0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		GameObject ib = Sprite("ItemBox", 0, 0.4f);
		ib.AddComponent<CharParent>().font = Blank("font", 95);
		ib.AddComponent<Game_ItemBox>();
		foreach (string g in new[] { "Guage_Life", "Guage_Pow", "Guage_Boss" }) Sprite(g, -1.9f, 1.1f);
		Chars("CharParent_Zanki", 1.6f, 1.1f);

		GameObject my = Obj("My", 0, 0, "My");
		my.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		my.AddComponent<SpriteRenderer>();
		BoxCollider2D bc = my.AddComponent<BoxCollider2D>();
		// With offset -4 and height 22, the box spans myy - 15 to myy + 7. Its bottom is the feet
		// line Game_StageInit uses for the start cell.
		bc.offset = new Vector2(0, -4);
		bc.size = new Vector2(14, 22);
		Game_MyCtrl mc = my.AddComponent<Game_MyCtrl>();
		// 135 player sprites. ckLM gets nine LayerMask slots left at their default.
		mc.Chr = Blank("Chr", 135);
		mc.ckLM = new LayerMask[9];
		GameObject feet = Obj("LiftCol", 0, 0, "LiftCol");
		feet.transform.parent = my.transform;
		feet.transform.localPosition = new Vector3(0, -14, 0);
		// The feet box: 3 px either side of his feet (myy - 15), LiftF's fall in a frame (LiftL and LiftC move 1.4
		// at most). On a lift (myy = its y + 18, its top 1 px above his feet) it keeps touching the lift when the
		// lift moves before him.
		BoxCollider2D fc = feet.AddComponent<BoxCollider2D>();
		// The centre sits at -14 - 1 = -15, the feet line, and a height of 6 makes the box reach
		// from -18 to -12.
		fc.offset = new Vector2(0, -1);
		fc.size = new Vector2(12, 6);
	}
}
