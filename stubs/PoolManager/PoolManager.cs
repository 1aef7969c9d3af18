// Stand-in for PoolManager: named spawn pools that hand out despawned instances again before making new ones.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    /// <summary>The pools by name; asking for a missing (or destroyed) pool creates it.</summary>
    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                // PoolManager throws KeyNotFoundException here instead of creating the pool.
                if (!pools.TryGetValue(poolName, out SpawnPool pool) || pool == null)
                {
                    pool = new GameObject(poolName).AddComponent<SpawnPool>();
                    pools[poolName] = pool;
                }
                return pool;
            }
        }

        internal void Add(SpawnPool pool) => pools[pool.poolName] = pool;
    }

    /// <summary>Spawned instances live under the pool; despawned ones are inactive until spawned again.</summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        [System.NonSerialized] readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        [System.NonSerialized] readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = name;
            PoolManager.Pools.Add(this);
        }

        public Transform Spawn(GameObject prefab) => Spawn(prefab.transform);

        public Transform Spawn(Transform prefab)
        {
            if (!despawned.TryGetValue(prefab, out List<Transform> free)) despawned[prefab] = free = new List<Transform>();
            Transform instance = null;
            while (instance == null && free.Count > 0)
            {
                instance = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
            }
            if (instance == null)
            {
                instance = Instantiate(prefab);
                prefabOf[instance] = prefab;
            }
            instance.SetPositionAndRotation(Vector3.zero, Quaternion.identity);
            instance.SetParent(transform, true);
            // No OnSpawned message goes to the instance, unlike PoolManager.
            instance.gameObject.SetActive(true);
            return instance;
        }

        public void Despawn(Transform instance) => Despawn(instance, transform);

        public void Despawn(Transform instance, Transform parent)
        {
            if (!prefabOf.TryGetValue(instance, out Transform prefab))
            {
                Debug.LogWarning(instance.name + " was not spawned by pool " + poolName);
                return;
            }
            List<Transform> free = despawned[prefab];
            if (free.Contains(instance)) return;
            // No OnDespawned message is sent, unlike PoolManager.
            instance.gameObject.SetActive(false);
            instance.SetParent(parent, true);
            free.Add(instance);
        }
    }
}
