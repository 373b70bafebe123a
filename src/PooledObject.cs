using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A pooled piece: its prefab hands out an instance that went back to the pool, or a new one, and the
/// instance goes back to its prefab's pool when it is done.
/// </summary>
public class PooledObject : MonoBehaviour {
	private PooledObject prefab;
	private List<PooledObject> pool = new List<PooledObject>();

	public T GetPooledInstance<T>() where T : PooledObject {
		PooledObject instance;
		if (pool.Count > 0) {
			instance = pool[pool.Count - 1];
			pool.RemoveAt(pool.Count - 1);
			instance.gameObject.SetActive(true);
		}
		else {
			instance = Instantiate(this);
			instance.prefab = this;
		}
		return (T)instance;
	}

	public void ReturnToPool () {
		gameObject.SetActive(false);
		transform.SetParent(null, false);
		prefab.pool.Add(this);
	}
}
