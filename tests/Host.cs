using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example as a person would: its start, then commands, and reads what they print.
/// </summary>
public static class Host {
	public static string Start () {
		return Capture(Program.Start);
	}

	public static string Run (params string[] lines) {
		return Capture(() => { foreach (string line in lines) Program.Run(line); });
	}

	static string Capture (Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// Any live object of that name, active or not.
	public static GameObject Object (string name) {
		return Engine.All().FirstOrDefault(go => go.name == name);
	}

	public static T Get<T> (string name) {
		return Object(name).GetComponent<T>();
	}

	public static float Y (string panel) {
		return Get<RectTransform>(panel).anchoredPosition.y;
	}
}
