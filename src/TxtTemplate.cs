/*
 * A text row with a key and a value. TemplateDict.BuildIni fills it through the Key and Value
 * properties, or it can be read from XML, and the table indexes it by Key.
 */
using UnityEngine;
using System.Xml.Serialization;
using Assets.Scripts.Launch.Template;

[System.Serializable]
public class TxtTemplate : ITemplate<string>
{
    [SerializeField]
    private string _Key;
    public string Key
    {
        get
        {
            return _Key;
        }
        set
        {
            this._Key = value;
        }
    }

    [SerializeField]
    private string _Value;
    public string Value
    {
        get
        {
            return _Value;
        }
        set
        {
            this._Value = value;
        }
    }
    /// <summary>
    /// Virtual, so a subclass can key its rows by something other than Key.
    /// </summary>
    public virtual string GetKey()
    {
        return _Key;
    }

    public virtual void Init()
    {

    }
}
