// Stand-in for PoolManager (PathologicalGames; not its maker's code): a small working replacement
// with only the members the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        /// <summary>Each SpawnPool by its object's name, registered when it wakes.</summary>
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class SpawnPool : MonoBehaviour
    {
        /// <summary>The templates, by name; the host fills it.</summary>
        public Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
        readonly List<Transform> spawned = new List<Transform>();
        readonly List<Transform> despawned = new List<Transform>();
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        readonly Dictionary<Transform, int> made = new Dictionary<Transform, int>();

        void Awake() => PoolManager.Pools[name] = this;

        void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(name, out var pool) && pool == this) PoolManager.Pools.Remove(name);
        }

        /// <summary>Reuses a despawned instance of the prefab, or makes one named after it with a
        /// running number (Chicken001), then parents and activates it.</summary>
        public Transform Spawn(Transform prefab, Transform parent)
        {
            Transform instance = despawned.Find(t => prefabOf[t] == prefab);
            if (instance != null)
            {
                despawned.Remove(instance);
                instance.parent = parent;
            }
            else
            {
                instance = Instantiate(prefab, parent);
                made[prefab] = made.GetValueOrDefault(prefab) + 1;
                instance.name = prefab.name + made[prefab].ToString("000");
                prefabOf[instance] = prefab;
            }
            spawned.Add(instance);
            instance.gameObject.SetActive(true);
            return instance;
        }

        /// <summary>Deactivates the instance and keeps it for reuse.</summary>
        public void Despawn(Transform instance)
        {
            spawned.Remove(instance);
            despawned.Add(instance);
            instance.gameObject.SetActive(false);
        }

        public bool IsSpawned(Transform instance) => spawned.Contains(instance);
    }
}
