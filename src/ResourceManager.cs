/*
 * Loads assets synchronously from Resources and hands them to the callback right away. When
 * nothing is found, the callback is not called.
 */
using UnityEngine;

public class ResourceManager
{
    public static void LoadGameObject(string path, System.Action<GameObject> callback)
    {
		GameObject _item =  Resources.Load(path) as GameObject;
        if(_item!=null)
        {
            callback(_item);
        }
    }
    public static void LoadRes(string path, System.Action<object[]> callback)
    {
		object _o =  Resources.Load(path);
        if(_o!=null)
        {
			// The loaded asset is passed as element 0 of a one-item array.
			callback.Invoke(new object[] { _o });
        }
    }
}
