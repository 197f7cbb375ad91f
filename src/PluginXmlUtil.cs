/*
 * Wraps XmlSerializer to turn XML text or streams into objects of a given type, and objects back
 * into XML text. Both read paths use reader settings that ignore DTDs and resolve no external
 * resources. TemplateDict uses Deserialize with MyList<T> to read table rows.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Xml序列化与反序列化工具
/// </summary>
public class PluginXmlUtil
{

    /// <summary>
    /// 反序列化(XML字符串转换为实体对象)
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="xml">Xml.</param>
    public static object Deserialize(Type type, string xml)
    {
        using (StringReader sr = new StringReader(xml))
        {
            XmlSerializer xmldes = new XmlSerializer(type);
            // With these settings a DOCTYPE is skipped rather than processed, and no external
            // entity or schema is fetched.
            using (XmlReader reader = XmlReader.Create(sr, CreateSafeSettings()))
            {
                return xmldes.Deserialize(reader);
            }
        }
    }

    /// <summary>
    /// 反序列化(XML字句转换实体对象)
    /// </summary>
    /// <param name="type">实体对象类型</param>
    /// <param name="stream"></param>
    /// <returns></returns>
    public static object Deserialize(Type type, Stream stream)
    {
        XmlSerializer xmlserializer = new XmlSerializer(type);
        // The reader is left open here, and the stream still belongs to the caller to close.
        XmlReader reader = XmlReader.Create(stream, CreateSafeSettings());
        return xmlserializer.Deserialize(reader);
    }

    private static XmlReaderSettings CreateSafeSettings()
    {
        XmlReaderSettings settings = new XmlReaderSettings();
        // Ignore skips DTD content instead of throwing on it.
        settings.DtdProcessing = DtdProcessing.Ignore;
        settings.XmlResolver = null;
        return settings;
    }

    /// <summary>
    /// 序列化  （对象->XML）
    /// </summary>
    /// <returns>The serializer.</returns>
    /// <param name="type">Type.</param>
    /// <param name="obj">Object.</param>
    public static string Serializer(Type type, object obj)
    {
        MemoryStream Stream = new MemoryStream();
        XmlSerializer xml = new XmlSerializer(type);
        try
        {
            //序列化对象
            xml.Serialize(Stream, obj);
        }
        catch (InvalidOperationException)
        {
            throw;
        }
        // Serializing leaves the position at the end, so the stream is rewound before the text is
        // read back.
        Stream.Position = 0;
        StreamReader sr = new StreamReader(Stream);
        string str = sr.ReadToEnd();

        sr.Dispose();
        Stream.Dispose();

        return str;
    }
}

/// <summary>
/// Gives the list a root element named Object, so table files have an Object root with one child
/// element per row, such as Property for ImageInfo.
/// </summary>
[System.Serializable]
[XmlRootAttribute("Object")]
public class MyList<T> : List<T>
{
}
