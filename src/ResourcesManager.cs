using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sprites by name and pooled copies of the views under Resources/Prefab. A despawned object is
/// kept inactive under the pool root and handed out again for the same pool key.
/// </summary>
public class ResourcesManager : Singleton<ResourcesManager>
{
    private const string m_spritePath = "Icon/";
    private const string m_effectPath = "Prefab/Effect/";

    private readonly Dictionary<string, Sprite> m_sprites = new Dictionary<string, Sprite>();
    private readonly Dictionary<string, Stack<GameObject>> m_pools = new Dictionary<string, Stack<GameObject>>();
    private readonly Dictionary<GameObject, string> m_spawned = new Dictionary<GameObject, string>();
    private Transform m_poolRoot;

    /// <summary>A sprite by its name; the lookup is cached.</summary>
    public Sprite GetSprite(string spriteName)
    {
        Sprite sp;
        if (!m_sprites.TryGetValue(spriteName, out sp) || sp == null)
        {
            sp = Resources.Load<Sprite>(m_spritePath + spriteName);
            m_sprites[spriteName] = sp;
        }
        return sp;
    }

    /// <summary>An object of the resource table by its id (effects: Prefab/Effect/resource); null when there is no view.</summary>
    public GameObject GetObjFromID(eResourcesType type, int resourceId)
    {
        RESOURCE res;
        if (!Singleton<CoreStaticData>.GetInstance().resourceDic.TryGetValue(resourceId, out res))
        {
            IxrilorCustom.Debug.Error("can not find resource id : " + resourceId);
            return null;
        }
        return GetObj(type, m_effectPath + res.resource, resourceId);
    }

    /// <summary>
    /// A pooled copy of the view at path, active, at the scene root. The key keeps copies of one
    /// view apart when they are set up per id.
    /// </summary>
    public GameObject GetObj(eResourcesType type, string path, int key)
    {
        string poolKey = type + "/" + path + "/" + key;
        Stack<GameObject> pool;
        if (m_pools.TryGetValue(poolKey, out pool))
        {
            while (pool.Count > 0)
            {
                GameObject go = pool.Pop();
                // Objects destroyed with their scene are skipped.
                if (go != null)
                {
                    go.transform.SetParent(null, false);
                    go.SetActive(true);
                    return go;
                }
            }
        }
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            return null;
        }
        GameObject obj = GameObject.Instantiate(prefab);
        m_spawned[obj] = poolKey;
        return obj;
    }

    /// <summary>
    /// Returns an object to its pool. False for an object this manager did not spawn (the caller
    /// destroys it), except UI items, which are only hidden.
    /// </summary>
    public bool DespawnObj(eResourcesType type, Transform tran)
    {
        if (tran == null)
        {
            return true;
        }
        string poolKey;
        if (!m_spawned.TryGetValue(tran.gameObject, out poolKey))
        {
            if (type != eResourcesType.UI)
            {
                return false;
            }
            tran.gameObject.SetActive(false);
            return true;
        }
        if (m_poolRoot == null)
        {
            // The old root went with its scene, and so did every copy made in it.
            foreach (GameObject dead in new List<GameObject>(m_spawned.Keys))
            {
                if (dead == null)
                {
                    m_spawned.Remove(dead);
                }
            }
            m_poolRoot = new GameObject("ResourcesPool").transform;
        }
        tran.gameObject.SetActive(false);
        tran.SetParent(m_poolRoot, false);
        Stack<GameObject> pool;
        if (!m_pools.TryGetValue(poolKey, out pool))
        {
            pool = new Stack<GameObject>();
            m_pools.Add(poolKey, pool);
        }
        if (!pool.Contains(tran.gameObject))
        {
            pool.Push(tran.gameObject);
        }
        return true;
    }
}
