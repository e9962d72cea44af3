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

	// a new process would start with the engine's and the scripts' statics as declared
	public static void New(string folder = null) {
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
		Game.Start(Folder);
	}

	public static string Do(params string[] commands) { return string.Concat(commands.Select(Game.Command)); }

	public static GameObject Obj(string name) { return Host.Objects().First(o => o.name == name); }

	public static GUI.Entry Drawn(string text) { return Host.drawn.FirstOrDefault(e => e.text == text); }

	// boots into the garage, or on into the town by day or night
	public static void Garage() { New(); Do("frames 2"); }
	public static void Town(string day = "Day") { Garage(); Do("click " + day, "frames 3"); }
}
