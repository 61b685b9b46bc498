// Stand-in for the PathologicalGames PoolManager package: named pools that re-use despawned instances of registered prefabs.
using System;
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
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (!pools.TryGetValue(poolName, out pool)) throw new KeyNotFoundException("No spawn pool named " + poolName);
                return pool;
            }
        }

        // Makes the pool's group object (instances spawned without a parent go under it) and registers it,
        // replacing any pool of that name.
        public SpawnPool Create(string poolName)
        {
            SpawnPool pool = new GameObject(poolName).AddComponent<SpawnPool>();
            pool.poolName = poolName;
            pools[poolName] = pool;
            return pool;
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        readonly Dictionary<string, Func<GameObject>> factories = new Dictionary<string, Func<GameObject>>();
        readonly Dictionary<string, Stack<Transform>> despawned = new Dictionary<string, Stack<Transform>>();
        readonly Dictionary<Transform, string> prefabOf = new Dictionary<Transform, string>(ReferenceEqualityComparer.Instance);
        readonly HashSet<Transform> isDespawned = new HashSet<Transform>(ReferenceEqualityComparer.Instance);

        // The factory makes one new instance of the prefab each time the pool has none despawned.
        public void AddPrefab(string prefabName, Func<GameObject> factory)
        {
            factories[prefabName] = factory;
            if (!despawned.ContainsKey(prefabName)) despawned[prefabName] = new Stack<Transform>();
        }

        public Transform Spawn(string prefabName) { return Spawn(prefabName, transform); }

        public Transform Spawn(string prefabName, Transform parent)
        {
            Func<GameObject> factory;
            if (!factories.TryGetValue(prefabName, out factory))
                throw new KeyNotFoundException("Spawn pool " + poolName + " has no prefab named " + prefabName);
            Transform instance = null;
            Stack<Transform> free = despawned[prefabName];
            while (instance == null && free.Count > 0) // skips destroyed instances
            {
                instance = free.Pop();
                isDespawned.Remove(instance);
            }
            if (instance == null)
            {
                instance = factory().transform;
                prefabOf[instance] = prefabName;
            }
            instance.SetParent(parent, false);
            instance.gameObject.SetActive(true);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            // An instance the pool did not spawn (one a section prefab holds) is only hidden: it is not re-used.
            string prefabName;
            instance.gameObject.SetActive(false);
            if (prefabOf.TryGetValue(instance, out prefabName) && isDespawned.Add(instance)) despawned[prefabName].Push(instance);
        }
    }
}
