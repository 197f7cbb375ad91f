/*
 * Describes one image row that XmlSerializer reads from an element named Property, with Name,
 * Size, Type and SubType as XML attributes. Name is the key that TemplateDict uses to index the
 * row.
 */
using UnityEngine;
using System.Xml.Serialization;
using Assets.Scripts.Launch.Template;

[System.Serializable]
[XmlTypeAttribute("Property")]
public class ImageInfo : ITemplate<string>
{
    /// <summary>
    /// Unity serializes the backing fields through SerializeField, while XmlSerializer goes through
    /// the public properties.
    /// </summary>
    [SerializeField] private string _Name;
    /// <summary>
    /// 图片名
    /// </summary>
    [XmlAttribute("Name")]
    public string Name
    {
        get { return _Name; }
        set { _Name = value; }
    }
    [SerializeField] private int _Size;
    /// <summary>
    /// 贴片大小
    /// </summary>
    [XmlAttribute("Size")]
    public int Size
    {
        get { return _Size; }
        set { _Size = value; }
    }
    [SerializeField] private string _Type;
    /// <summary>
    /// 大主题
    /// </summary>
    [XmlAttribute("Type")]
    public string Type
    {
        get { return _Type; }
        set { _Type = value; }
    }
    [SerializeField] private string _SubType;
    /// <summary>
    /// 小主题
    /// </summary>
    [XmlAttribute("SubType")]
    public string SubType
    {
        get { return _SubType; }
        set { _SubType = value; }
    }

    /// <summary>
    /// Keying by Name means that when two rows share a Name, only the first reaches the table's key
    /// map.
    /// </summary>
    public string GetKey()
    {
        return Name;
    }

    /// <summary>
    /// There is nothing to prepare per row, because grouping by theme happens in
    /// ImageInfoData.Init.
    /// </summary>
    public void Init()
    {

    }
}
