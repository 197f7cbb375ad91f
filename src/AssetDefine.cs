/*
 * Holds mutable static path prefixes for asset data, not constants.
 */
using UnityEngine;

public class AssetDefine
{
    public static string AssetDataLoadPrefix = "Assets/";
    public static string AssetDataPath = "Assets/Resources/";
    public static string AssetDataPrefix = "AssetData/";
}
