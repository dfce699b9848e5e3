/*
 * Hands out pooled instances of a prefab: the first Spawn for a prefab builds and initializes its
 * cache of five in a static dictionary keyed by that prefab, and every call places, rotates and
 * activates the cache's next object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One ObjectCache per prefab, made on first use.
/// </summary>
public class ObjectsPool {
	private const int CACHE_SIZE = 5;
	private static Dictionary<GameObject, ObjectCache> caches = new Dictionary<GameObject, ObjectCache>();

	public static GameObject Spawn (GameObject prefab, Vector3 position, Quaternion rotation) {
		ObjectCache cache;
		if (!caches.TryGetValue(prefab, out cache)) {
			cache = new ObjectCache(prefab, CACHE_SIZE);
			cache.Initialize();
			caches[prefab] = cache;
		}
		GameObject go = cache.GetNextObjectInCache();
		go.transform.position = position;
		go.transform.rotation = rotation;
		go.SetActive(true);
		return go;
	}
}
