using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console host: it plays the engine's part. It registers the scene builders, starts the
/// splash scene and turns typed commands into what a player does (clicks, keys, taps).
/// </summary>
public static class Host
{
	/// <summary>Where show and list print; tests point it at a StringWriter.</summary>
	public static TextWriter Out = Console.Out;

	/// <summary>Registers the builders, loads the splash scene and runs one frame.</summary>
	public static void Boot()
	{
		EngineLoop.Scenes["splash"] = SplashScene.Build;
		EngineLoop.Scenes["main"] = MainScene.Build;
		EngineLoop.Scenes["exhibition"] = ExhibitionScene.Build;
		EngineLoop.Scenes["podium"] = PodiumScene.Build;
		EngineLoop.LoadScene("splash");
		EngineLoop.Frame();
	}

	public static void Run(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null) Exec(line);
	}

	/// <summary>Runs one command line; a wrong command says so on stderr.</summary>
	public static void Exec(string line)
	{
		int hash = line.IndexOf('#');
		if (hash >= 0) line = line.Substring(0, hash);
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			switch (w[0])
			{
				case "frames":
					Frames(int.Parse(w[1]));
					break;
				case "send":
					GameObject target = Need(w[1]);
					if (target == null) return;
					if (w.Length > 3)
					{
						string v = string.Join(" ", w, 3, w.Length - 3);
						int n;
						if (int.TryParse(v, out n)) target.SendMessage(w[2], n);
						else target.SendMessage(w[2], v);
					}
					else target.SendMessage(w[2]);
					EngineLoop.Frame();
					break;
				case "active":
					GameObject panel = Need(w[1]);
					if (panel == null) return;
					panel.SetActive(w[2] == "1");
					EngineLoop.Frame();
					break;
				case "key":
					Input.Hold(w[1]);
					Frames(int.Parse(w[2]));
					Input.Release(w[1]);
					break;
				case "gui":
					GUI.Press(string.Join(" ", w, 1, w.Length - 1));
					EngineLoop.Frame();
					break;
				case "show":
					ShowAll(EngineLoop.Roots(), "");
					break;
				case "list":
					IEnumerable<GameObject> items = EngineLoop.Roots();
					if (w.Length > 1)
					{
						GameObject parent = Need(w[1]);
						if (parent == null) return;
						items = Children(parent);
					}
					foreach (GameObject go in items) Out.WriteLine(go.name + (go.activeSelf ? "" : " (inactive)"));
					break;
				default:
					Console.Error.WriteLine("unknown command: " + w[0]);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.Error.WriteLine("bad command: " + line.Trim());
		}
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) EngineLoop.Frame();
	}

	static List<GameObject> Children(GameObject go)
	{
		List<GameObject> list = new List<GameObject>();
		foreach (Transform t in go.transform) list.Add(t.gameObject);
		return list;
	}

	/// <summary>Finds an object by its path of names (a space typed as _); name[i] picks the i-th sibling of that name.</summary>
	public static GameObject Find(string path)
	{
		IEnumerable<GameObject> level = EngineLoop.Roots();
		GameObject found = null;
		foreach (string part in path.Split('/'))
		{
			string name = part;
			int index = 0;
			int b = part.LastIndexOf('[');
			if (b > 0 && part.EndsWith("]"))
			{
				name = part.Substring(0, b);
				index = int.Parse(part.Substring(b + 1, part.Length - b - 2));
			}
			found = null;
			foreach (GameObject go in level)
			{
				if ((go.name == name || go.name.Replace(' ', '_') == name) && index-- == 0) { found = go; break; }
			}
			if (found == null) return null;
			level = Children(found);
		}
		return found;
	}

	static GameObject Need(string path)
	{
		GameObject go = Find(path);
		if (go == null) Console.Error.WriteLine("no object: " + path);
		return go;
	}

	/// <summary>Prints the active Texts below these siblings; name[i] marks the i-th of a name.</summary>
	static void ShowAll(IEnumerable<GameObject> siblings, string prefix)
	{
		Dictionary<string, int> seen = new Dictionary<string, int>();
		foreach (GameObject go in siblings)
		{
			int n;
			seen.TryGetValue(go.name, out n);
			seen[go.name] = n + 1;
			if (!go.activeSelf) continue;
			string path = prefix + go.name + (n > 0 ? "[" + n + "]" : "");
			Text text = go.GetComponent<Text>();
			if (text != null) Out.WriteLine(path + ": " + (text.text ?? "").Replace("\n", " | "));
			ShowAll(Children(go), path + "/");
		}
	}
}
