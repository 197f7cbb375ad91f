using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Assets.Scripts.Launch.Template;

/// <summary>
/// The default members do nothing, yield no rows and report empty, so a table that overrides none
/// of them appears empty.
/// </summary>
[System.Serializable]
public class TemplateData : ScriptableObject
{
    public virtual void Build(TextAsset text)
    {
    }

    public virtual void BuildString(string text)
    {
    }
    public virtual void BuildIni(string text)
    {
    }

    public virtual void Init()
    {
    }
    public virtual void InitTemplates()
    {
    }

    public virtual IEnumerable<object> GetData()
    {
        yield break;
    }
    public virtual object[] GetAll()
    {
        return null;
    }

    public virtual bool isEmpty()
    {
        return true;
    }
}

/// <summary>
/// K must match the ITemplate&lt;K&gt; that T implements, or the cast in InitInternal fails.
/// </summary>
public class TemplateDict<K, T> : TemplateData
{
    /// <summary>
    /// Only InitInternal fills this map, so lookups before Init find nothing.
    /// </summary>
    private Dictionary<K, T> dataMap = new Dictionary<K, T>();
    public T[] data;

    /// <summary>
    /// Init and all Build methods set this to this instance; GetTemplate, GetData and Query read
    /// through it, so one of those methods must run first.
    /// </summary>
    protected TemplateDict<K, T> InstanceDic;

    public override void Init()
    {
        InstanceDic = this;
        // When data is still null, Init leaves the map empty and calls no hooks.
        if (InstanceDic.data != null)
            InitInternal();
    }

    public override void Build(TextAsset text)
    {
        InstanceDic = this;
        // The text must have an Object root with one element per row; the rows become the data
        // array.
        var dataObj = PluginXmlUtil.Deserialize(typeof(MyList<T>), text.text) as MyList<T>;
        data = dataObj.ToArray();
    }

    public override void BuildString(string text)
    {
        InstanceDic = this;
        var dataObj = PluginXmlUtil.Deserialize(typeof(MyList<T>), text) as MyList<T>;
        data = dataObj.ToArray();
    }
    public override void BuildIni(string text)
    {
        InstanceDic = this;
        var myList = new List<T>();
        // Text with an '=' anywhere is read as Key=Value lines; otherwise each line serves as both
        // key and value.
        if (text.Contains("="))
        {
            // Only CRLF separates lines, so text with LF-only line ends is read as a single line.
            var values = text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < values.Length; i++)
            {
                T obj = System.Activator.CreateInstance<T>();
                Type type = obj.GetType();
                // Limiting the split to two parts keeps later '=' characters in the value: "a=b=c"
                // gives key "a" and value "b=c". Lines that split into one part after empty parts
                // are removed are dropped.
                var str = values[i].Split(new[] { "=" }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (str.Length == 2)
                {
                    // T needs writable string properties named Key and Value, as TxtTemplate has;
                    // reflection looks them up by name.
                    var keyProperty = type.GetProperty("Key");
                    keyProperty.SetValue(obj, str[0], null);
                    var valueProperty = type.GetProperty("Value");
                    // Literal [n] markers in the value become newlines.
                    valueProperty.SetValue(obj, str[1].Replace("[n]", "\n"), null);
                    myList.Add(obj);
                }
            }
        }
        else
        {
            var values = text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < values.Length; i++)
            {
                T obj = System.Activator.CreateInstance<T>();
                Type type = obj.GetType();
                var keyProperty = type.GetProperty("Key");
                keyProperty.SetValue(obj, values[i], null);
                var valueProperty = type.GetProperty("Value");
                valueProperty.SetValue(obj, values[i], null);
                myList.Add(obj);
            }
        }
        data = myList.ToArray();
    }

    public override IEnumerable<object> GetData()
    {
        if (InstanceDic.data == null)
            yield break;
        foreach (var obj in InstanceDic.data)
        {
            yield return obj;
        }
        yield break;
    }

    public override bool isEmpty()
    {
        return data == null || data.Length == 0;
    }

    protected bool InitInternal()
    {
        // Clearing first lets Init run again after a new Build.
        InstanceDic.dataMap.Clear();
        int index = 0;
        foreach (var template in InstanceDic.data)
        {
            // Counting starts at 1 so the warning shows the row number.
            index++;
            K entry = ((ITemplate<K>)template).GetKey();
            // The first row with a key wins. Later duplicates are logged, kept out of the map and
            // skip OnRowFinished, but they stay in data.
            if (InstanceDic.dataMap.ContainsKey(entry))
            {
                LogSystem.LogWarning(string.Format("Dumplicated key {0} at {1} template, row {2}，<color=#FF00000>请相关策划注意！！！</color>", entry, typeof(T).Name, index));
                continue;
            }
            InstanceDic.dataMap.Add(entry, template);
            OnRowFinished(template);
        }
        OnFinished();
        return true;
    }

    /// <summary>
    /// Iterates data rather than the map, so duplicate rows also get Init; data must not be null.
    /// </summary>
    public override void InitTemplates()
    {
        foreach (var template in data)
        {
            ((ITemplate<K>)template).Init();
        }
    }

    protected virtual void OnRowFinished(T template)
    {
    }

    protected virtual void OnFinished()
    {
    }

    public T GetTemplate(K entry)
    {
        T template = default(T);
        // A missing key returns default(T), which is null for class rows. The warning is skipped
        // when the key prints as empty, and a null key makes TryGetValue throw.
        if (!InstanceDic.dataMap.TryGetValue(entry, out template) && !string.IsNullOrEmpty(entry.ToString()))
        {
            LogSystem.LogWarning(string.Format("Can't find data with {0} at {1} template，<color=#FF00000>请相关策划注意！！！</color>", entry, typeof(T)));
        }
        return template;
    }

    /// <summary>
    /// This hides rather than overrides TemplateData.GetAll, so a call through a TemplateData
    /// reference returns null.
    /// </summary>
    public T[] GetAll() { return data; }

    /// <summary>
    /// Unlike GetTemplate, this reads the map directly and never logs.
    /// </summary>
    public bool HasTemplate(K entry)
    {
        return dataMap.ContainsKey(entry);
    }

    public void Visit(Action<T> func)
    {
        if (dataMap == null || func == null)
            return;

        // The order follows dictionary enumeration, not file order, and duplicate rows are not
        // visited.
        foreach (var t in dataMap.Values)
        {
            func(t);
        }
    }

    public T[] QueryAll(Func<T, bool> func)
    {
        List<T> result = new List<T>();
        if (dataMap == null || func == null)
        {
            return result.ToArray();
        }
        foreach (var t in dataMap.Values)
        {
            if (func(t))
            {
                result.Add(t);
            }
        }
        return result.ToArray();
    }

    /// <summary>
    /// Returns the first map value that func accepts, or default(T) if none does.
    /// </summary>
    public T Query(Func<T, bool> func)
    {
        if (dataMap == null || func == null)
        {
            return default(T);
        }
        foreach (var t in InstanceDic.dataMap.Values)
        {
            if (func(t))
            {
                return t;
            }
        }
        return default(T);
    }
}
