using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's scene is one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene as the example host does, with empty PlayerPrefs unless kept, and records what the scripts log.
/// </summary>
public class TestHost : IDisposable {
	StringWriter log = new StringWriter();
	TextWriter console = Console.Out;

	public TestHost (string scene, bool keepPrefs = false) {
		Console.SetOut(log);
		if (!keepPrefs) PlayerPrefs.DeleteAll();
		Program.Start(scene);
	}

	public string Log { get { return log.ToString(); } }

	/// <summary>Typed lines, as a user gives them to the example host.</summary>
	public void Run (params string[] lines) {
		foreach (string line in lines) Program.Execute(line);
	}

	public static T Find<T> (string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	public void Dispose () {
		EngineHost.Broadcast("OnApplicationQuit", null);
		Console.SetOut(console);
	}
}
