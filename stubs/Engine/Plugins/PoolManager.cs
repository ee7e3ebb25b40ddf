// Stand-in for PathologicalGames PoolManager: pools register by name; Spawn reuses a despawned instance of the prefab or clones it.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        /// <summary>Live pools by poolName.</summary>
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class SpawnPool : MonoBehaviour
    {
        /// <summary>Registered name; empty means the object's name without a trailing "Pool".</summary>
        public string poolName = string.Empty;

        private readonly Dictionary<Transform, List<Transform>> m_Despawned = new Dictionary<Transform, List<Transform>>();
        private readonly Dictionary<Transform, Transform> m_PrefabOf = new Dictionary<Transform, Transform>();

        public void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
                poolName = gameObject.name.EndsWith("Pool") ? gameObject.name.Substring(0, gameObject.name.Length - 4) : gameObject.name;
            PoolManager.Pools[poolName] = this;
        }

        public void OnDestroy()
        {
            SpawnPool registered;
            if (PoolManager.Pools.TryGetValue(poolName, out registered) && registered == this)
                PoolManager.Pools.Remove(poolName);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            Transform inst = null;
            List<Transform> free;
            if (m_Despawned.TryGetValue(prefab, out free))
            {
                free.RemoveAll(t => t == null);
                if (free.Count > 0)
                {
                    inst = free[free.Count - 1];
                    free.RemoveAt(free.Count - 1);
                }
            }
            if (inst == null)
            {
                inst = ((GameObject)Instantiate(prefab.gameObject)).transform;
                inst.SetParent(transform, false);
                m_PrefabOf[inst] = prefab;
            }
            inst.position = pos;
            inst.rotation = rot;
            inst.gameObject.SetActive(true);
            return inst;
        }

        /// <summary>Spawns and plays the source.</summary>
        public AudioSource Spawn(AudioSource prefab, Vector3 pos, Quaternion rot)
        {
            AudioSource src = Spawn(prefab.transform, pos, rot).GetComponent<AudioSource>();
            // The spawned source stays active after it stops playing, until Despawn is called.
            // PoolManager despawns a spawned AudioSource by itself once it finishes.
            src.Play();
            return src;
        }

        public AudioSource Spawn(AudioSource prefab)
        {
            return Spawn(prefab, Vector3.zero, Quaternion.identity);
        }

        /// <summary>Spawns and plays the particle system.</summary>
        public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
        {
            ParticleSystem ps = Spawn(prefab.transform, pos, rot).GetComponent<ParticleSystem>();
            // The particle system stays spawned after its particles die, until Despawn is called.
            // PoolManager despawns it by itself once it stops emitting and all its particles are
            // gone.
            ps.Play();
            return ps;
        }

        /// <summary>Deactivates an instance this pool spawned and keeps it for the next Spawn of its prefab.</summary>
        public void Despawn(Transform instance)
        {
            Transform prefab;
            if (instance == null || !m_PrefabOf.TryGetValue(instance, out prefab))
                return;
            instance.gameObject.SetActive(false);
            List<Transform> free;
            if (!m_Despawned.TryGetValue(prefab, out free))
                m_Despawned[prefab] = free = new List<Transform>();
            if (!free.Contains(instance))
                free.Add(instance);
        }
    }
}
