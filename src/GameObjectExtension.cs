using UnityEngine;

public static class GameObjectExtension
{
    /// <summary>
    /// The first descendant of that name, depth first, inactive ones included; null when none.
    /// </summary>
    public static GameObject FindChild(this GameObject go, string name)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            if (child.name == name)
                return child;
            GameObject found = child.FindChild(name);
            if (found != null)
                return found;
        }
        return null;
    }

    public static T FindChild<T>(this GameObject go, string name) where T : Component
    {
        GameObject child = go.FindChild(name);
        return child == null ? null : child.GetComponent<T>();
    }
}
