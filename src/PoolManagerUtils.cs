using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of copies of a template object, one pool a key.
/// </summary>
public class PoolManagerUtils
{
    public enum PoolKey
    {
        ImageRoot,
        ColorBtn,
    }

    static Dictionary<PoolKey, GameObject> templates = new Dictionary<PoolKey, GameObject>();
    static Dictionary<PoolKey, Stack<GameObject>> pools = new Dictionary<PoolKey, Stack<GameObject>>();

    public static void Init()
    {
        templates.Clear();
        pools.Clear();
    }

    /// <summary>
    /// overwrite: true replaces a pool already made under this key; false keeps that one.
    /// </summary>
    public static void CreatePrefabPool(PoolKey key, GameObject template, bool overwrite)
    {
        if (templates.ContainsKey(key) && !overwrite)
            return;
        templates[key] = template;
        pools[key] = new Stack<GameObject>();
    }

    /// <summary>
    /// A pooled copy, or a new one when the pool is empty; active either way.
    /// </summary>
    public static GameObject PopPrefab(PoolKey key)
    {
        GameObject obj = pools[key].Count > 0 ? pools[key].Pop() : Object.Instantiate(templates[key]);
        obj.SetActive(true);
        return obj;
    }

    public static void PushPrefab(PoolKey key, GameObject obj)
    {
        obj.SetActive(false);
        pools[key].Push(obj);
    }
}
