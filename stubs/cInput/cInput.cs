// Stand-in for the cInput key-binding library: a small working replacement. Init makes cInput's own object,
// whose Update takes the next key pressed while a ChangeKey scan waits. Key names that are not KeyCode
// names (such as "Joy1 Axis 1-") are kept as KeyCode.None and never fire.
using System;
using System.Collections.Generic;
using UnityEngine;

public class cInput : MonoBehaviour {
	public static bool scanning;

	private static cInput instance;
	private static string scanAction;
	private static Dictionary<string, KeyCode[]> keys = new Dictionary<string, KeyCode[]>();
	private static Dictionary<string, string[]> axes = new Dictionary<string, string[]>();

	public static void Init () {
		if (instance) return;
		instance = new GameObject("cObject").AddComponent<cInput>();
		DontDestroyOnLoad(instance.gameObject);
	}

	public static void AddModifier (KeyCode key) {
	}

	public static void SetKey (string action, string primary, string secondary) {
		keys[action] = new KeyCode[] { Parse(primary), Parse(secondary) };
	}

	public static void SetAxis (string axis, string negativeAction, string positiveAction) {
		axes[axis] = new string[] { negativeAction, positiveAction };
	}

	// Starts a scan: the next key pressed becomes the action's primary key.
	public static void ChangeKey (string action) {
		scanAction = action;
		scanning = true;
	}

	void Update () {
		if (!scanning) return;
		foreach (KeyCode key in Enum.GetValues(typeof(KeyCode))) {
			if (key != KeyCode.None && Input.GetKeyDown(key)) {
				keys[scanAction][0] = key;
				scanning = false;
				Debug.Log("cInput: " + scanAction + " = " + key);
				return;
			}
		}
	}

	public static bool GetButtonDown (string action) {
		KeyCode[] bound;
		if (scanning || !keys.TryGetValue(action, out bound)) return false;
		return Input.GetKeyDown(bound[0]) || Input.GetKeyDown(bound[1]);
	}

	public static float GetAxis (string axis) {
		string[] actions;
		if (!axes.TryGetValue(axis, out actions)) return 0f;
		return (Held(actions[1]) ? 1f : 0f) - (Held(actions[0]) ? 1f : 0f);
	}

	private static bool Held (string action) {
		KeyCode[] bound = keys[action];
		return Input.GetKey(bound[0]) || Input.GetKey(bound[1]);
	}

	private static KeyCode Parse (string name) {
		KeyCode key;
		if (!Enum.TryParse(name, out key)) key = KeyCode.None;
		return key;
	}
}

public static class cGUI {
	public static Vector2 windowMaxSize;
}
