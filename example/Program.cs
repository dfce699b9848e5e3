using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// The example host: it does Unity's part. It registers the scenes, loads the first, runs frames and turns
/// typed lines into what a player, the VR gaze pointer or the engine would do. It holds no game logic.
/// </summary>
public static class Program {

	public static void Main (string[] args) {
		Start(args.Length > 0 ? args[0] : "InitScene");
		string line;
		while (!EngineHost.quitting && (line = Console.ReadLine()) != null) {
			Execute(line);
		}
	}

	/// <summary>Loads the first scene; the init scene then hands on to the game, as its loader would.</summary>
	public static void Start (string scene) {
		EngineHost.Reset();
		Scenes.RegisterAll();
		EngineHost.Load(scene);
		Step();
		if (scene == "InitScene") {
			GameObject.Find("SettingsManager").SendMessage("LoadGamePlay");
			Step();
		}
	}

	/// <summary>One frame; after a scene load one more, so the new scene has started before the next input.</summary>
	static void Step () {
		int loads = EngineHost.loads;
		EngineHost.Frame();
		if (EngineHost.loads != loads) EngineHost.Frame();
	}

	public static void Execute (string line) {
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		try {
			switch (words[0]) {
				case "press":
					EngineHost.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
					break;
				case "joystick":
					EngineHost.joysticks.Clear();
					if (words[1] != "none") EngineHost.joysticks.Add(line.Trim().Substring(9));
					break;
				case "click":
					Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
					break;
				case "gaze":
					IGvrGazeResponder responder = Find(words[1]).GetComponent<IGvrGazeResponder>();
					if (words[2] == "enter") responder.OnGazeEnter();
					else if (words[2] == "exit") responder.OnGazeExit();
					else responder.OnGazeTrigger();
					break;
				case "wait":
					EngineHost.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
					return;
				case "pause":
				case "resume":
					EngineHost.Broadcast("OnApplicationPause", words[0] == "pause");
					break;
				case "look":
					foreach (GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
						if (go.transform.parent == null) Look(go, "");
					}
					return;
				case "debug":
					CubeSettings settings = Find("BellemexCube").GetComponent<CubeSettings>();
					settings.DebugAdsVR();
					Console.WriteLine(settings.debugString);
					return;
				case "quit":
					EngineHost.Broadcast("OnApplicationQuit", null);
					EngineHost.quitting = true;
					return;
				default:
					Console.WriteLine("Unknown command: " + words[0]);
					return;
			}
		} catch (Exception e) {
			Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
			return;
		}
		Step();
	}

	static GameObject Find (string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object named " + name);
		return go;
	}

	/// <summary>Prints the active objects under go, with the text of active labels: the screen.</summary>
	static void Look (GameObject go, string indent) {
		Text label = go.GetComponent<Text>();
		Console.WriteLine(indent + go.name + (label != null ? ": " + label.text : ""));
		for (int i = 0; i < go.transform.childCount; i++) {
			GameObject child = go.transform.GetChild(i).gameObject;
			if (child.activeSelf) Look(child, indent + "  ");
		}
	}
}
