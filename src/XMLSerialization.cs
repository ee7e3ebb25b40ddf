using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// Loads the data tables from Resources/Xml/&lt;name&gt;.xml: one element per row under the root,
/// each row made through the row class's (XmlAttributeCollection) constructor.
/// </summary>
public class XMLSerialization
{
    /// <summary>Rows keyed by their first attribute; a repeated key throws.</summary>
    public Dictionary<int, T> GetXmlInfoDic<T>(string _name) where T : XMLDataBase
    {
        Dictionary<int, T> dic = new Dictionary<int, T>();
        foreach (XmlElement row in GetRows(_name))
        {
            dic.Add(int.Parse(row.Attributes[0].Value), Create<T>(_name, row));
        }
        return dic;
    }

    /// <summary>Rows in file order.</summary>
    public List<T> GetXmlInfoList<T>(string _name) where T : XMLDataBase
    {
        List<T> list = new List<T>();
        foreach (XmlElement row in GetRows(_name))
        {
            list.Add(Create<T>(_name, row));
        }
        return list;
    }

    private static List<XmlElement> GetRows(string _name)
    {
        TextAsset asset = Resources.Load<TextAsset>("Xml/" + _name);
        if (asset == null)
        {
            throw new InvalidOperationException("data table not found: Xml/" + _name);
        }
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(asset.text);
        List<XmlElement> rows = new List<XmlElement>();
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            if (node is XmlElement element)
            {
                rows.Add(element);
            }
        }
        return rows;
    }

    private static T Create<T>(string _name, XmlElement _row) where T : XMLDataBase
    {
        try
        {
            return (T)Activator.CreateInstance(typeof(T), _row.Attributes);
        }
        catch (TargetInvocationException e)
        {
            throw new FormatException("bad row in Xml/" + _name + ": " + _row.OuterXml, e.InnerException);
        }
    }
}
