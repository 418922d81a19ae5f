// The host's commands: frames N, click NAME | click X Y, hold INPUT[,INPUT...] N, show.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs one text command per call; malformed arguments are reported instead of thrown.
/// </summary>
public static class HostCommands {
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	public static void Exec(string line) {
		// Empty entries are dropped, so repeated spaces never produce empty arguments.
		string[] a = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		try {
			switch (a[0]) {
			case "frames":
				Frames(int.Parse(a[1]));
				break;
			case "click":
				Vector3 w;
				// Exactly three tokens means world coordinates; otherwise the second token is an
				// object name.
				if (a.Length == 3) {
					w = new Vector3(float.Parse(a[1], inv), float.Parse(a[2], inv), 0);
				} else {
					GameObject g = GameObject.Find(a[1]);
					if (g == null) { Engine.Report("no object " + a[1]); return; }
					Collider2D c = g.GetComponent<Collider2D>();
					// The collider centre is used when there is one, so the click lands on the hit
					// box rather than the transform pivot.
					w = c != null ? c.bounds.center : g.transform.position;
				}
				// The press lasts exactly one Engine.Frame and is released at the current mouse
				// position.
				Input.SetMouse(true, Camera.main.WorldToScreenPoint(w));
				Engine.Frame();
				Input.SetMouse(false, Input.mousePosition);
				break;
			case "hold":
				List<string> buttons = new List<string>();
				Dictionary<string, float> axes = new Dictionary<string, float>();
				// "name=value" tokens become axes and everything else is a button. For example
				// "hold left,h=0.5 3" holds left with axis h at 0.5 for 3 frames.
				foreach (string i in a[1].Split(',')) {
					string[] kv = i.Split('=');
					if (kv.Length == 2) axes[kv[0]] = float.Parse(kv[1], inv); else buttons.Add(i);
				}
				// The frame count defaults to 1 when omitted.
				int n = a.Length > 2 ? int.Parse(a[2]) : 1;
				Input.SetButtons(buttons, axes);
				Frames(n);
				// Clears all buttons and axes so the held state does not carry into later
				// commands.
				Input.SetButtons(new string[0], new Dictionary<string, float>());
				break;
			case "show":
				Show();
				break;
			default:
				Engine.Report("unknown command: " + a[0]);
				break;
			}
		} catch (System.Exception e) when (e is System.IndexOutOfRangeException || e is System.FormatException || e is System.OverflowException) {
			Engine.Report("bad command: " + line);
		}
	}

	static void Frames(int n) {
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	/// <summary>
	/// Two decimals in the invariant culture, so 1.5 prints as "1.50" on any locale.
	/// </summary>
	static string F(float f) { return f.ToString("0.00", inv); }

	static void Show() {
		Engine.Report("scene: " + Engine.activeScene);
		foreach (GameObject g in Engine.Objects.ToList()) {
			if (!g.activeInHierarchy) continue;
			// Only root objects get an object line; text and enemy lines cover active children as
			// well.
			if (g.transform.parent == null) {
				SpriteRenderer sr = g.GetComponent<SpriteRenderer>();
				Vector3 p = g.transform.position;
				Engine.Report("object: " + g.name + " tag=" + g.tag + " pos=(" + F(p.x) + "," + F(p.y) + ")" +
					(sr == null ? "" : " sprite=" + (sr.sprite == null ? "-" : sr.sprite.name) + " alpha=" + F(sr.color.a)));
			}
			CharParent cp = g.GetComponent<CharParent>();
			if (cp != null && cp.text != "") Engine.Report("text: " + g.name + " \"" + cp.text + "\"");
			Text t = g.GetComponent<Text>();
			// Newlines are escaped so each report stays on one line.
			if (t != null) Engine.Report("text: " + g.name + " \"" + t.text.Replace("\n", "\\n") + "\"");
			Game_EnemyCtrl en = g.GetComponent<Game_EnemyCtrl>();
			if (en != null) Engine.Report("enemy: " + en.GetNum() + " life=" + F(en.GetLife()) + " at=(" + F(en.GetPos().x) + "," + F(en.GetPos().y) + ")");
		}
		// Game state is only printed while the game scene is active.
		if (Engine.activeScene == "game") {
			Engine.Report("game: stage=" + Game_WarpJudge.stage + " area=" + Game_WarpJudge.area + " gamef=" + Game_WarpJudge.gamef +
				" zanki=" + Game_WarpJudge.zanki + " coin=" + Game_WarpJudge.coin + " cstage=" + Game_WarpJudge.cstage);
			Engine.Report("my: mychr=" + Game_MyCtrl.mychr + " mylife=" + Game_MyCtrl.mylife + " mypow=" + F(Game_MyCtrl.mypow) +
				" myx=" + F(Game_MyCtrl.myx) + " myy=" + F(Game_MyCtrl.myy));
		}
	}
}
