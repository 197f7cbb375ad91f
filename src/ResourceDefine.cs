/*
 * Folder prefixes that are joined with an asset name before loading from Resources. SoundControl,
 * for example, prefixes clip names with Sounds.
 */
using UnityEngine;

public class ResourceDefine
{
    public const string UIPath = "UIPrefab/";
    public const string Image = "Image/";
    public const string TablePath = "Tables/";
    public const string Spinners = "Spinners/";
    public const string CustomSpinner = "CustomSpinner/";
    public const string Sounds = "Sounds/";
    //增加广告模块资源位置
    public const string Ad = "AD/";
}
