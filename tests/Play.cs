using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the host's own scenes and commands, as a player would type them, and reads what they print
/// and save.
/// </summary>
public static class Play
{
	/// <summary>Empties the saves (or keeps them) and starts the host on the splash scene.</summary>
	public static void Start(bool keepSaves = false)
	{
		if (!keepSaves) PlayerPrefs.DeleteAll();
		Host.Out = TextWriter.Null;
		Host.Boot();
	}

	/// <summary>Runs host commands, one a line, and returns what they printed.</summary>
	public static string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		Host.Out = output;
		foreach (string line in lines) Host.Exec(line);
		Host.Out = TextWriter.Null;
		return output.ToString();
	}

	/// <summary>Knocks a unit out through the game's own hit path; a hit may be dodged, so it hits until one lands.</summary>
	public static void KnockOut(GameObject unit)
	{
		for (int i = 0; i < 100 && unit.activeSelf; i++) unit.SendMessage("OnGetAttacked", 1000);
	}

	/// <summary>The line that `show` prints for one object path, or null.</summary>
	public static string Shown(string path)
	{
		foreach (string line in Run("show").Split('\n'))
		{
			if (line.StartsWith(path + ": ")) return line.Substring(path.Length + 2).TrimEnd('\r');
		}
		return null;
	}
}
