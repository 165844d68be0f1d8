// Stands in for the PoolManager asset's SpawnPool and SpawnPoolsDict (PathologicalGames): reusable prefab instances.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	// Every awake SpawnPool by its poolName. PoolManager.Pools (in src/) is a view of this one registry,
	// which pools join on Awake and leave on OnDestroy.
	public class SpawnPoolsDict
	{
		internal static readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook() { Engine.OnReset += pools.Clear; }

		public SpawnPool this[string poolName] { get { return pools[poolName]; } }

		public bool ContainsKey(string poolName) { return pools.ContainsKey(poolName); }
	}

	public class SpawnPool : MonoBehaviour
	{
		// Name in PoolManager.Pools; empty takes the GameObject's name.
		public string poolName = "";
		// The prefabs this pool makes, found by name (host fills this).
		public List<Transform> prefabs = new List<Transform>();

		private class Instance
		{
			public Transform inst, prefab;
			public bool spawned;
			public int spawnCount;
		}
		private List<Instance> instances = new List<Instance>();

		protected internal override void OnCloned()
		{
			base.OnCloned();
			instances = new List<Instance>();
		}

		void Awake()
		{
			if (poolName == "") poolName = gameObject.name;
			SpawnPoolsDict.pools[poolName] = this;
		}

		void OnDestroy()
		{
			SpawnPool registered;
			if (SpawnPoolsDict.pools.TryGetValue(poolName, out registered) && ReferenceEquals(registered, this)) SpawnPoolsDict.pools.Remove(poolName);
		}

		public Transform Spawn(string prefabName)
		{
			Transform prefab = prefabs.Find(p => p != null && p.name == prefabName);
			if (prefab == null) throw new KeyNotFoundException("SpawnPool " + poolName + ": no prefab named '" + prefabName + "'");
			return Spawn(prefab, Vector3.zero, Quaternion.identity, null);
		}

		// Reuses a despawned instance of prefab or makes a new one, places it under parent (else under
		// the pool) at pos/rot and activates it.
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent = null)
		{
			instances.RemoveAll(i => i.inst == null);
			Instance item = instances.Find(i => !i.spawned && i.prefab == prefab);
			if (item == null)
			{
				item = new Instance { inst = Instantiate(prefab, pos, rot, parent != null ? parent : transform), prefab = prefab };
				instances.Add(item);
			}
			else
			{
				item.inst.SetParent(parent != null ? parent : transform);
				item.inst.position = pos;
				item.inst.rotation = rot;
			}
			item.spawned = true;
			item.spawnCount++;
			item.inst.gameObject.SetActive(true);
			return item.inst;
		}

		// Deactivates the instance for reuse, at once or after seconds of scaled time (unless it was
		// despawned and spawned again meanwhile).
		public void Despawn(Transform instance, float seconds = 0f)
		{
			Instance item = instances.Find(i => i.inst == instance);
			if (item == null)
			{
				Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
				return;
			}
			if (seconds <= 0f) DoDespawn(item);
			else StartCoroutine(DespawnLater(item, item.spawnCount, seconds));
		}

		private IEnumerator DespawnLater(Instance item, int spawnCount, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if (item.spawnCount == spawnCount && item.spawned && item.inst != null) DoDespawn(item);
		}

		private void DoDespawn(Instance item)
		{
			item.spawned = false;
			item.inst.gameObject.SetActive(false);
			item.inst.SetParent(transform);
		}

		public void DespawnAll()
		{
			foreach (Instance item in instances.ToArray())
				if (item.spawned && item.inst != null) DoDespawn(item);
		}
	}
}
