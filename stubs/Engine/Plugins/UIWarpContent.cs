// Stand-in for UIWarpContent, the recycled scroll list: Init builds every row (no recycling) from the item view and binds each through onInitializeItem.
using System.Collections.Generic;
using UnityEngine;

public class UIWarpContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int dataIndex);

    /// <summary>Item view: a Resources path, or a name under Prefab/UI/Items/.</summary>
    public string goItemPrefabPath;

    public OnInitializeItem onInitializeItem;

    /// <summary>Parent of the rows; when not set from the view, the first descendant named "content"/"Content".</summary>
    public RectTransform content;

    private readonly List<GameObject> m_Rows = new List<GameObject>();

    /// <summary>Destroys the rows of the last Init still under content, then creates count rows and binds each.</summary>
    public void Init(int count)
    {
        Transform parent = Content();
        foreach (GameObject row in m_Rows)
            if (row != null && row.transform.parent == parent)
                Destroy(row);
        m_Rows.Clear();
        GameObject prefab = Resources.Load<GameObject>(goItemPrefabPath);
        if (prefab == null && !string.IsNullOrEmpty(goItemPrefabPath) && !goItemPrefabPath.Contains("/"))
            prefab = Resources.Load<GameObject>("Prefab/UI/Items/" + goItemPrefabPath);
        if (prefab == null)
        {
            Debug.LogError("UIWarpContent: no item view " + goItemPrefabPath);
            return;
        }
        for (int i = 0; i < count; i++)
        {
            GameObject row = (GameObject)Instantiate(prefab);
            row.transform.SetParent(parent, false);
            m_Rows.Add(row);
            if (onInitializeItem != null)
                onInitializeItem(row, i);
        }
    }

    private Transform Content()
    {
        if (content == null)
            content = Find(transform);
        return content != null ? content : transform;
    }

    private static RectTransform Find(Transform t)
    {
        foreach (Transform child in t)
        {
            if (child.name == "content" || child.name == "Content")
                return child as RectTransform;
            RectTransform found = Find(child);
            if (found != null)
                return found;
        }
        return null;
    }
}
