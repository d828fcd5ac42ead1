// Stand-in for the free "ObjectPool.cs" pooling script (ObjectPool + ObjectPoolExtensions), written from what
// the game's scripts call; not the script's code. CreatePool registers a prefab; Spawn reuses one of its
// recycled instances (reactivated and moved) or instantiates a new one; Recycle deactivates an instance and
// keeps it, under the pool's object in the scene, for the next Spawn of its prefab. An object that did not
// come from a pool is destroyed by Recycle.
using System.Collections.Generic;
using UnityEngine;

public sealed class ObjectPool : MonoBehaviour
{
	static ObjectPool _instance;
	/// <summary>Recycled (inactive) instances of each pooled prefab.</summary>
	static readonly Dictionary<GameObject, List<GameObject>> _pooled = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
	/// <summary>The prefab of each live instance that Spawn handed out.</summary>
	static readonly Dictionary<GameObject, GameObject> _spawned = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

	/// <summary>The scene object that holds the recycled instances; made when first needed (a new one after a
	/// level load has destroyed the old one, together with the instances it held).</summary>
	static ObjectPool Holder
	{
		get
		{
			if (_instance == null)
			{
				_instance = Object.FindObjectOfType<ObjectPool>();
				if (_instance == null) _instance = new GameObject("ObjectPool").AddComponent<ObjectPool>();
			}
			return _instance;
		}
	}

	// ---- pools ----

	public static void CreatePool(GameObject prefab)
	{
		if (prefab == null) throw new System.ArgumentNullException(nameof(prefab));
		if (!_pooled.ContainsKey(prefab)) _pooled[prefab] = new List<GameObject>();
	}
	public static void CreatePool<T>(T prefab) where T : Component
	{
		if (prefab == null) throw new System.ArgumentNullException(nameof(prefab));
		CreatePool(prefab.gameObject);
	}

	public static bool IsPooled(GameObject prefab) { return prefab != null && _pooled.ContainsKey(prefab); }
	/// <summary>How many recycled instances of the prefab wait in its pool.</summary>
	public static int CountPooled(GameObject prefab)
	{
		if (prefab == null || !_pooled.TryGetValue(prefab, out List<GameObject> list)) return 0;
		list.RemoveAll(o => o == null);
		return list.Count;
	}
	/// <summary>How many live instances of the prefab Spawn has handed out and not had back.</summary>
	public static int CountSpawned(GameObject prefab)
	{
		Forget();
		int n = 0;
		foreach (GameObject p in _spawned.Values) if (p == prefab) n++;
		return n;
	}

	// ---- spawning ----

	public static GameObject Spawn(GameObject prefab) { return Spawn(prefab, null, prefab.transform.localPosition, prefab.transform.localRotation); }
	public static GameObject Spawn(GameObject prefab, Vector3 position) { return Spawn(prefab, null, position, prefab.transform.rotation); }
	public static T Spawn<T>(T prefab) where T : Component { return Spawn(prefab.gameObject).GetComponent<T>(); }
	public static T Spawn<T>(T prefab, Vector3 position) where T : Component { return Spawn(prefab.gameObject, position).GetComponent<T>(); }

	static GameObject Spawn(GameObject prefab, Transform parent, Vector3 position, Quaternion rotation)
	{
		if (prefab == null) throw new System.ArgumentNullException(nameof(prefab));
		Forget();
		GameObject obj = null;
		if (_pooled.TryGetValue(prefab, out List<GameObject> list))
		{
			while (obj == null && list.Count > 0)
			{
				obj = list[list.Count - 1];
				list.RemoveAt(list.Count - 1);
			}
			if (obj != null)
			{
				obj.transform.SetParent(parent, false);
				obj.transform.localPosition = position;
				obj.transform.localRotation = rotation;
				obj.SetActive(true);
			}
			else
			{
				obj = (GameObject)Object.Instantiate(prefab, position, rotation);
				if (parent != null) obj.transform.SetParent(parent, false);
				obj.SetActive(true);
			}
			_spawned[obj] = prefab;
			return obj;
		}
		// Not pooled: a plain copy, as the script does.
		obj = (GameObject)Object.Instantiate(prefab, position, rotation);
		if (parent != null) obj.transform.SetParent(parent, false);
		obj.SetActive(true);
		return obj;
	}

	// ---- recycling ----

	public static void Recycle(GameObject obj)
	{
		if (obj == null) return;
		Forget();
		if (_spawned.TryGetValue(obj, out GameObject prefab))
		{
			_spawned.Remove(obj);
			if (!_pooled.TryGetValue(prefab, out List<GameObject> list)) _pooled[prefab] = list = new List<GameObject>();
			if (!list.Contains(obj)) list.Add(obj);
			obj.SetActive(false);
			obj.transform.SetParent(Holder.transform, false);
		}
		else
		{
			bool waiting = false;
			foreach (List<GameObject> list in _pooled.Values) if (list.Contains(obj)) { waiting = true; break; }
			if (!waiting) Object.Destroy(obj);
		}
	}
	public static void Recycle<T>(T obj) where T : Component
	{
		if (obj == null) return;
		Recycle(obj.gameObject);
	}

	/// <summary>Drops the instances that were destroyed meanwhile (by Destroy or a level load).</summary>
	static void Forget()
	{
		List<GameObject> dead = null;
		foreach (GameObject o in _spawned.Keys) if (o == null) (dead ??= new List<GameObject>()).Add(o);
		if (dead != null) foreach (GameObject o in dead) _spawned.Remove(o);
		foreach (List<GameObject> list in _pooled.Values) list.RemoveAll(o => o == null);
	}

	void OnDestroy() { if (_instance == this) _instance = null; }
}

public static class ObjectPoolExtensions
{
	public static void CreatePool<T>(this T prefab) where T : Component { ObjectPool.CreatePool(prefab); }
	public static void CreatePool(this GameObject prefab) { ObjectPool.CreatePool(prefab); }

	public static T Spawn<T>(this T prefab) where T : Component { return ObjectPool.Spawn(prefab); }
	public static T Spawn<T>(this T prefab, Vector3 position) where T : Component { return ObjectPool.Spawn(prefab, position); }
	public static GameObject Spawn(this GameObject prefab) { return ObjectPool.Spawn(prefab); }
	public static GameObject Spawn(this GameObject prefab, Vector3 position) { return ObjectPool.Spawn(prefab, position); }

	public static void Recycle<T>(this T obj) where T : Component { ObjectPool.Recycle(obj); }
	public static void Recycle(this GameObject obj) { ObjectPool.Recycle(obj); }
}
