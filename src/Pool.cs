using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses scene objects by key: freed objects wait inactive until an object of the same key is
/// asked for again.
/// </summary>
public class Pool {
	private static Pool Instance;
	
	private Dictionary<string, List<GameObject>> freeObjects = new Dictionary<string, List<GameObject>>();
	private Dictionary<GameObject, string> usedObjects = new Dictionary<GameObject, string>();
	
	private Pool() {
	}
	
	public static Pool GetInstance() {
		if (Instance == null) {
			Instance = new Pool();
		}
		return Instance;
	}
	
	/// <summary>
	/// A freed object of the key is taken if there is one, else the prefab is cloned. Either way it
	/// is placed and activated.
	/// </summary>
	public GameObject GetGameObject(string key, GameObject prefab, Vector3 position, Vector3 eulerAngles) {
		GameObject go = null;
		List<GameObject> list;
		if (freeObjects.TryGetValue(key, out list)) {
			// Objects destroyed with their scene are dropped.
			while (go == null && list.Count > 0) {
				GameObject candidate = list[list.Count - 1];
				list.RemoveAt(list.Count - 1);
				if (candidate) {
					go = candidate;
				}
			}
		}
		if (go == null) {
			go = (GameObject)Object.Instantiate(prefab);
		}
		usedObjects[go] = key;
		go.transform.position = position;
		go.transform.eulerAngles = eulerAngles;
		go.SetActiveRecursively(true);
		return go;
	}
	
	/// <summary>
	/// Freeing an object twice, or one the pool never gave out, only deactivates it.
	/// </summary>
	public void FreeGameObject(GameObject go) {
		if (!go)
			return;
		go.SetActiveRecursively(false);
		string key;
		if (usedObjects.TryGetValue(go, out key)) {
			usedObjects.Remove(go);
			AddFree(key, go);
		}
	}
	
	/// <summary>
	/// Destroys the objects waiting free and forgets them; the objects in use stay as they are.
	/// </summary>
	public void Clean() {
		foreach (List<GameObject> list in freeObjects.Values) {
			foreach (GameObject go in list) {
				if (go) {
					Object.Destroy(go);
				}
			}
		}
		freeObjects.Clear();
	}
	
	private void AddFree(string key, GameObject go) {
		List<GameObject> list;
		if (!freeObjects.TryGetValue(key, out list)) {
			list = new List<GameObject>();
			freeObjects[key] = list;
		}
		list.Add(go);
	}
}
