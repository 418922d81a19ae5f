// Starts a scene of the host example for a test: the stand-in and every static of the game's scripts
// are put back as they were when the program started, then the scene is built and its first frame run.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestHost {
	static Dictionary<FieldInfo, object> initial;
	public static List<string> Out = new List<string>();

	public static void Start(string scene, System.Action setup = null) {
		// The snapshot is taken on the first call only, before any test has changed a static.
		if (initial == null) {
			Scenes.Register();
			initial = new Dictionary<FieldInfo, object>();
			foreach (System.Type t in typeof(Game_MyCtrl).Assembly.GetTypes()) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
					// Constants and readonly fields are left out; only fields a script can
					// reassign are restored.
					if (!f.IsLiteral && !f.IsInitOnly) initial[f] = Copy(f.GetValue(null));
				}
			}
		}
		// The snapshot is copied again on each restore, so it stays as it was taken.
		foreach (KeyValuePair<FieldInfo, object> p in initial) p.Key.SetValue(null, Copy(p.Value));
		Engine.Reset();
		if (setup != null) setup();
		Out.Clear();
		Engine.Output = Out.Add;
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	/// <summary>
	/// Arrays are cloned one level deep, so writes into an array's elements do not reach the
	/// snapshot.
	/// </summary>
	static object Copy(object o) { return o is System.Array a ? a.Clone() : o; }

	public static void Run(params string[] commands) {
		foreach (string c in commands) HostCommands.Exec(c);
	}

	public static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
}
