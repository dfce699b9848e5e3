/*
 * Pools copies of one prefab, treating active copies as in use and inactive ones as free.
 * Initialize fills the pool, then each GetNextObjectInCache call scans round-robin from a saved
 * index, drops destroyed entries, and grows or recycles when nothing is free. Returned copies are
 * always inactive, so callers activate them and deactivate them to give them back.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ObjectCache {
    public GameObject prefab;
    public bool limit = false;
    public int cacheSize = 10;
    /// <summary>
    /// Where the next scan starts; it is moved past each returned copy.
    /// </summary>
    private int cacheIndex = 0;
    private List<GameObject> objects = new List<GameObject>();

    public ObjectCache(GameObject prefab_, int cacheSize_) {
        objects = new List<GameObject>(); prefab = prefab_; cacheSize = cacheSize_;
    }

    /// <summary>
    /// Must run before GetNextObjectInCache, which indexes the list directly; calling it again
    /// replaces the list without destroying earlier copies.
    /// </summary>
    public void Initialize() {
        objects = new List<GameObject>();
        for (int i = 0; i < cacheSize; i++) {
            GameObject go = (GameObject)Object.Instantiate(prefab);
            go.SetActive(false);
            go.name = go.name + i;
            objects.Add(go);
        }
    }

    public GameObject GetNextObjectInCache() {
        GameObject cachedObject = null;
        for (int i = 0; i < cacheSize; i++) {
            cachedObject = objects[cacheIndex];
            if (cachedObject == null) {
                // Undoing i keeps the scan to one look at each remaining copy.
                objects.RemoveAt(cacheIndex); i--; cacheSize--;
                if (cacheIndex >= cacheSize) cacheIndex = 0;
                Debug.LogWarning("ObjectsPool: the object is deleted from the cache");
            } else if (!cachedObject.activeSelf)
                break;
            else
                cacheIndex = (cacheIndex + 1) % cacheSize;
        }
        // Every copy is busy here; without limit, or when the last copy looked at was destroyed, a
        // new copy is added, else the current busy copy is deactivated and reused.
        if (cachedObject == null || cachedObject.activeSelf) {
            if (!limit || cachedObject == null) {
                cachedObject = (GameObject)Object.Instantiate(prefab);
                cachedObject.SetActive(false);
                cachedObject.name = cachedObject.name + cacheSize;
                objects.Add(cachedObject); cacheSize++;
            } else 
            if (cachedObject.activeSelf) cachedObject.SetActive(false);
        }
        cacheIndex = (cacheIndex + 1) % cacheSize;
        return cachedObject;
    }
}
