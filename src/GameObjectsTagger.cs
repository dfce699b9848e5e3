/*
 * Static wrapper around GameObject.FindGameObjectsWithTag for one tag.
 */
using UnityEngine;

public class GameObjectsTagger {
	// Active objects only.
	public static GameObject[] FindGameObjects (string tag) {
		return GameObject.FindGameObjectsWithTag(tag);
	}
}
