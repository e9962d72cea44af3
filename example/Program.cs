/*
 * The host's part: starts the game on a save folder, then runs frames on the player's commands read
 * from standard input and prints what the screen shows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Game {
	public static void Start(string folder) {
		Directory.CreateDirectory(folder);
		Application.persistentDataPath = folder;
		Levels.Register();
		Application.LoadLevel(0);
	}

	static void Run(int n) {
		for (int i = 0; i < n && !Host.quit; i++) Host.Frame();
	}

	static Vector2 At(float x, float y) { return new Vector2(x, Screen.height - y); }

	static void Touching(Func<int, Touch[]> frame, int n) {
		for (int i = 0; i < n && !Host.quit; i++) {
			Host.touches = frame(i);
			Host.Frame();
		}
		Host.touches = new Touch[0];
	}

	// runs one command and returns what it prints
	public static string Command(string line) {
		string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return "";
		Func<int, float> num = i => float.Parse(a[i], CultureInfo.InvariantCulture);
		Func<int, int> count = i => a.Length > i ? int.Parse(a[i]) : 1;
		try {
			switch (a[0]) {
			case "frames":
				Run(count(1));
				return "";
			case "key":
				KeyCode[] keys = a[1].Split('+').Select(k => Enum.Parse<KeyCode>(k, true)).ToArray();
				foreach (KeyCode k in keys) Host.Press(k);
				Run(count(2));
				foreach (KeyCode k in keys) Host.held.Remove(k);
				return "";
			case "touch":
				Touching(i => new[] { new Touch { position = At(num(1), num(2)), phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary } }, count(3));
				return "";
			case "drag":
				Touching(i => new[] { new Touch { position = At(num(1) + i * num(3), num(2) + i * num(4)),
					deltaPosition = i == 0 ? Vector2.zero : new Vector2(num(3), -num(4)), phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved } }, count(5) + 1);
				return "";
			case "pinch":
				int n = count(3);
				Touching(i => {
					float d = num(1) + (num(2) - num(1)) * i / n;
					TouchPhase p = i == 0 ? TouchPhase.Began : TouchPhase.Moved;
					return new[] { new Touch { position = At(Screen.width / 2 - d / 2, Screen.height / 2), phase = p },
						new Touch { position = At(Screen.width / 2 + d / 2, Screen.height / 2), phase = p } };
				}, n + 1);
				return "";
			case "tilt":
				Host.acceleration = new Vector3(num(1), 0, 0);
				return "";
			case "click":
				string text = line.Trim().Substring(5).Trim();
				GUI.Entry b = Host.drawn.FirstOrDefault(e => e.kind == "button" && e.text == text)
					?? Host.drawn.FirstOrDefault(e => e.kind == "button" && e.text != null && e.text.StartsWith(text));
				if (b == null) return "no button \"" + text + "\" on the screen\n";
				Host.click = new Vector2(b.rect.x + b.rect.width / 2, b.rect.y + b.rect.height / 2);
				Run(1);
				return "";
			case "screen":
				return Screen_();
			case "show":
				return Show(line.Trim().Substring(4).Trim());
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			return "bad command: " + line + "\n";
		}
		return "unknown command: " + a[0] + "\n";
	}

	static string Screen_() {
		StringBuilder s = new StringBuilder();
		s.AppendFormat(CultureInfo.InvariantCulture, "level {0}, time {1:0.00} s\n", Application.loadedLevel, Time.time);
		foreach (GUI.Entry e in Host.drawn)
			s.AppendFormat(CultureInfo.InvariantCulture, "  {0} {1} {2}{3}\n", e.kind, e.rect, e.kind == "texture" ? e.text : "\"" + e.text + "\"", e.rotation != 0 ? " rotated " + e.rotation.ToString("0.#", CultureInfo.InvariantCulture) : "");
		admob.Admob ad = admob.Admob.Instance();
		s.AppendFormat("ads: banner {0}, interstitials shown {1}\n", ad.bannerShown ? "on" : "off", ad.interstitialsShown);
		if (Host.urls.Count > 0) s.Append("urls: " + string.Join(", ", Host.urls) + "\n");
		return s.ToString();
	}

	static string Show(string name) {
		StringBuilder s = new StringBuilder();
		foreach (GameObject g in Host.Objects().Where(o => o.name == name)) {
			Transform t = g.transform;
			s.AppendFormat("{0}: {1}, at {2}, rotation {3}\n", g.name, g.activeInHierarchy ? "active" : "inactive", t.position, t.eulerAngles);
			if (t.parent != null) s.Append("  parent: " + t.parent.name + "\n");
			List<string> children = new List<string>();
			foreach (GameObject c in Host.Objects().Where(o => o.transform.parent == t)) children.Add(c.name);
			if (children.Count > 0) s.Append("  children: " + string.Join(", ", children) + "\n");
			foreach (Component c in g.GetComponents<Component>()) {
				if (c is Transform) continue;
				IEnumerable<string> fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + " " + Value(f.GetValue(c)));
				s.Append("  " + c.GetType().Name + ": " + string.Join(", ", fields) + "\n");
			}
		}
		return s.Length > 0 ? s.ToString() : "no object named \"" + name + "\"\n";
	}

	static string Value(object v) {
		if (v is UnityEngine.Object) return (UnityEngine.Object)v ? v.ToString() : "none";
		if (v == null) return "none";
		if (v is float) return ((float)v).ToString("0.###", CultureInfo.InvariantCulture);
		if (v is Array) return "[" + string.Join(", ", ((Array)v).Cast<object>().Select(Value)) + "]";
		if (v.GetType().IsValueType && v.ToString() == v.GetType().FullName)
			return "{" + string.Join(", ", v.GetType().GetFields().Select(f => f.Name + " " + Value(f.GetValue(v)))) + "}";
		return v.ToString();
	}
}

public static class Program {
	public static void Main(string[] args) {
		string folder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".towncars");
		Game.Start(folder);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) Console.Write(Game.Command(line));
		if (Host.quit) Console.WriteLine("the game has quit");
	}
}
