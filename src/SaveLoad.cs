using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Saves objects as XML files in the data folder, one file a name.
/// </summary>
public class SaveLoad
{
    public static string GetDocumentPath()
    {
        return Application.persistentDataPath + "/";
    }

    public static void SaveData(object obj, Type type, string name)
    {
        File.WriteAllText(GetDocumentPath() + name, PluginXmlUtil.Serializer(type, obj));
    }

    /// <summary>
    /// Null when nothing has been saved under that name.
    /// </summary>
    public static object LoadData(Type type, string name)
    {
        string path = GetDocumentPath() + name;
        if (!File.Exists(path))
            return null;
        return PluginXmlUtil.Deserialize(type, File.ReadAllText(path));
    }
}
