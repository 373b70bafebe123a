using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pooled ground plane: each time it is taken from the pool it starts at the spawner with obstacles and
/// pick-ups on it, moves toward the player and goes back to the pool once it is planeSize behind.
/// </summary>
public class planeMaker : PooledObject {
	public PooledObject[] prefabs;
	public int obstacleNumber;
	private GroundSpawn groundScr;
	private List<PooledObject> items = new List<PooledObject>();

	void OnEnable () {
		groundScr = GameObject.Find("Ground").GetComponent<GroundSpawn>();
		transform.position = groundScr.transform.position;

		for (int i = 0; i < obstacleNumber; i++) {
			PooledObject item = prefabs[Random.Range(0, prefabs.Length)].GetPooledInstance<PooledObject>();
			item.transform.SetParent(transform, false);
			items.Add(item);
		}
	}

	void Update () {
		transform.Translate(-groundScr.velocity * Time.deltaTime, 0, 0);

		if (transform.position.x < -groundScr.planeSize) {
			foreach (PooledObject item in items) {
				item.ReturnToPool();
			}
			items.Clear();
			ReturnToPool();
		}
	}
}
