// Replacement of PoolManager (PathologicalGames): named spawn pools created on demand, re-using despawned instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        /// <summary>
        /// A pool that does not exist yet (or was destroyed with its scene) is created.
        /// </summary>
        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (pools.TryGetValue(poolName, out pool) && pool != null)
                {
                    return pool;
                }
                return Create(poolName);
            }
        }

        private SpawnPool Create(string poolName)
        {
            SpawnPool pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
            pool.poolName = poolName;
            pools[poolName] = pool;
            return pool;
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        /// <summary>
        /// Prefabs by name, for Spawn(string, ...). Filled by every Spawn of a prefab; the host adds
        /// the pool's prefabs, as the inspector would. A name missing here is looked up with Resources.Load.
        /// </summary>
        public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

        private readonly List<Transform> spawned = new List<Transform>();
        private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        private readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
        private int instanceCount;

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, Vector3.zero, Quaternion.identity);
        }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefab.transform, pos, rot);
        }

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            Transform prefab;
            if (!prefabs.TryGetValue(prefabName, out prefab) || prefab == null)
            {
                GameObject loaded = Resources.Load<GameObject>(prefabName);
                if (loaded == null)
                {
                    Debug.LogError("SpawnPool " + poolName + ": no prefab named " + prefabName);
                    return null;
                }
                prefab = loaded.transform;
                prefabs[prefabName] = prefab;
            }
            return Spawn(prefab, pos, rot);
        }

        /// <summary>
        /// Re-uses a despawned instance of the prefab (placed first, then activated, so its OnEnable
        /// runs again at the new place) or instantiates a new one.
        /// </summary>
        private Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            if (!prefabs.ContainsKey(prefab.name))
            {
                prefabs[prefab.name] = prefab;
            }
            List<Transform> free;
            if (!despawned.TryGetValue(prefab, out free))
            {
                free = new List<Transform>();
                despawned[prefab] = free;
            }
            free.RemoveAll(t => t == null);
            Transform inst;
            if (free.Count > 0)
            {
                inst = free[0];
                free.RemoveAt(0);
                inst.SetParent(transform, true);
                inst.position = pos;
                inst.rotation = rot;
                inst.gameObject.SetActive(true);
            }
            else
            {
                inst = Instantiate(prefab, pos, rot);
                instanceCount++;
                inst.name = prefab.name + instanceCount.ToString("000");
                inst.SetParent(transform, true);
                prefabOf[inst] = prefab;
            }
            spawned.Add(inst);
            return inst;
        }

        /// <summary>
        /// Deactivates the instance and keeps it under the pool for the next Spawn of its prefab.
        /// </summary>
        public void Despawn(Transform instance)
        {
            Transform prefab;
            if (instance == null || !spawned.Remove(instance) || !prefabOf.TryGetValue(instance, out prefab))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " is not spawned by this pool");
                return;
            }
            instance.gameObject.SetActive(false);
            instance.SetParent(transform, true);
            despawned[prefab].Add(instance);
        }
    }
}
