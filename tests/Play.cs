using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game as the example's host does, each time with a settings folder of its own.
/// </summary>
static class Play
{
	public static Host Start(bool android = false)
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "cram-tests", Guid.NewGuid().ToString("N"));
		return new Host(android);
	}

	public static Host Run(this Host host, params string[] commands)
	{
		foreach (string command in commands)
		{
			host.Do(command);
		}

		return host;
	}

	/// <summary>
	/// The colour names of one board row, as the screen shows them.
	/// </summary>
	public static string Row(this Host host, int row)
	{
		return string.Join(" ", host.Show().Split('\n')[1 + row].Split(' ', StringSplitOptions.RemoveEmptyEntries));
	}

	public static Text Text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>();
	}
}
