using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// a player at the example: a fresh launch on a new save folder, commands, and what the screen shows
static class Play {
	public static string Folder;
	// saved options with Car traffic set to No, for the jobs that traffic would get in the way of
	public const string NoTraffic = "3 2 0 0 1 0 0";

	// a new process starts with the engine's and the scripts' statics as declared; options, when
	// given, are the seven lines of a saved options file
	public static void New(string options = null, string folder = null) {
		foreach (Type t in typeof(Host).Assembly.GetTypes().Concat(typeof(spawn).Assembly.GetTypes())) {
			if (t.ContainsGenericParameters) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer == null) continue;
			DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
			init.GetILGenerator().Emit(OpCodes.Call, t.TypeInitializer);
			init.GetILGenerator().Emit(OpCodes.Ret);
			init.Invoke(null, null);
		}
		Folder = folder ?? Path.Combine(Path.GetTempPath(), "towncars-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Folder);
		if (options != null) File.WriteAllLines(Save("option.solvaro"), options.Split(' '));
		Game.Start(Folder);
	}

	public static string Save(string name) { return Path.Combine(Folder, name); }

	public static string Do(params string[] commands) { return string.Concat(commands.Select(Game.Command)); }

	public static GameObject Obj(string name) { return Host.Objects().FirstOrDefault(o => o.name == name); }
	public static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }

	public static GUI.Entry Drawn(string text) { return Host.drawn.FirstOrDefault(e => e.text == text); }

	// boots into the garage, or on into the town by day or night with the player's car
	public static void Garage(string options = null) { New(options); Do("frames 2"); }
	public static GameObject Town(string options = null, string day = "Day") {
		Garage(options);
		Do("click " + day, "frames 3");
		return Car();
	}
	public static GameObject Car() { return Get<spawn>("spawn").lastcar; }
}
