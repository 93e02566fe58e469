// Stand-in for the PathologicalGames pool manager: PoolManager.Pools, a registry of pools by
// name, and SpawnPool, a working pool that reuses despawned instances of each prefab.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
        readonly Dictionary<string, List<Action<SpawnPool>>> onCreated = new Dictionary<string, List<Action<SpawnPool>>>();

        public SpawnPool this[string poolName] =>
            pools.TryGetValue(poolName, out SpawnPool p) ? p : throw new KeyNotFoundException("A Pool with the name '" + poolName + "' not found.");

        /// <summary>Makes an object holding a new pool of that name and registers it.</summary>
        public SpawnPool Create(string poolName)
        {
            var go = new GameObject(poolName + "Pool");
            var pool = go.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            Add(pool);
            return pool;
        }

        /// <summary>Runs the delegate once the pool of that name is made.</summary>
        public void AddOnCreatedDelegate(string poolName, Action<SpawnPool> createdDelegate)
        {
            if (!onCreated.TryGetValue(poolName, out var list)) onCreated[poolName] = list = new List<Action<SpawnPool>>();
            list.Add(createdDelegate);
        }

        internal void Add(SpawnPool pool)
        {
            pools[pool.poolName] = pool;
            if (onCreated.TryGetValue(pool.poolName, out var list))
                foreach (Action<SpawnPool> d in list.ToList()) d(pool);
        }

        internal void Clear()
        {
            pools.Clear();
            onCreated.Clear();
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        readonly List<(Transform prefab, Transform instance)> items = new List<(Transform, Transform)>();

        /// <summary>A pool placed on an object registers itself under its poolName when it wakes.</summary>
        void Awake()
        {
            if (poolName != "") PoolManager.Pools.Add(this);
        }

        public Transform Spawn(Transform prefab) => Spawn(prefab, prefab.position, prefab.rotation);

        /// <summary>
        /// Reuses a despawned instance of the prefab or makes a new one, places and activates it,
        /// and sends it OnSpawned(pool).
        /// </summary>
        Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            items.RemoveAll(i => !i.instance);
            Transform inst = items.FirstOrDefault(i => i.prefab == prefab && !i.instance.gameObject.activeSelf).instance;
            if (inst == null)
            {
                inst = ((GameObject)Instantiate(prefab.gameObject, pos, rot)).transform;
                inst.parent = transform;
                items.Add((prefab, inst));
            }
            inst.position = pos;
            inst.rotation = rot;
            inst.gameObject.SetActive(true);
            inst.gameObject.SendMessage("OnSpawned", this);
            return inst;
        }

        public T Spawn<T>(T prefab, Vector3 pos, Quaternion rot) where T : Component =>
            Spawn(prefab.transform, pos, rot).GetComponent<T>();

        /// <summary>Deactivates the instance and sends it OnDespawned(pool).</summary>
        public void Despawn(Transform instance)
        {
            if (!instance || !items.Any(i => i.instance == instance) || !instance.gameObject.activeSelf) return;
            instance.gameObject.SendMessage("OnDespawned", this);
            instance.gameObject.SetActive(false);
        }

        /// <summary>Despawns the instance after seconds of game time.</summary>
        public void Despawn(Transform instance, float seconds) => StartCoroutine(DespawnLater(instance, seconds));

        System.Collections.IEnumerator DespawnLater(Transform instance, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Despawn(instance);
        }
    }
}
