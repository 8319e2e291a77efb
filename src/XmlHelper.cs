using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the tables under Resources/Data: each child of the root element is a row whose attributes
/// are named after the public fields of the template's type. Results land in alList.
/// </summary>
public class XmlHelper
{
    private static XmlHelper instance;

    // Each load replaces the list, so a list taken by a pool stays intact during the next load.
    public List<object> alList = new List<object>();

    public static XmlHelper GetInstance()
    {
        if (instance == null)
        {
            instance = new XmlHelper();
        }
        return instance;
    }

    public IEnumerator getContentsByFiledName(object template, string path)
    {
        List<object> list = new List<object>();
        foreach (XmlElement row in ReadRows(path))
        {
            list.Add(NewRow(template.GetType(), row));
        }
        alList = list;
        yield break;
    }

    /// <summary>
    /// Fills both obj's type and relObj's type from each row, then hands the related object to the
    /// row object through its method named methodName.
    /// </summary>
    public IEnumerator getRelationContents(object obj, object relObj, string methodName, string path)
    {
        List<object> list = new List<object>();
        MethodInfo method = obj.GetType().GetMethod(methodName, new Type[] { relObj.GetType() });
        foreach (XmlElement row in ReadRows(path))
        {
            object item = NewRow(obj.GetType(), row);
            object rel = NewRow(relObj.GetType(), row);
            if (method != null)
            {
                method.Invoke(item, new object[] { rel });
            }
            list.Add(item);
        }
        alList = list;
        yield break;
    }

    private static List<XmlElement> ReadRows(string path)
    {
        List<XmlElement> rows = new List<XmlElement>();
        TextAsset asset = ResManager.LoadExist(path, typeof(TextAsset)) as TextAsset;
        if (asset == null)
        {
            Debug.LogWarning("XmlHelper: no table " + path);
            return rows;
        }
        XmlDocument doc = new XmlDocument();
        try
        {
            doc.LoadXml(asset.text);
        }
        catch (XmlException e)
        {
            Debug.LogError("XmlHelper: bad table " + path + ": " + e.Message);
            return rows;
        }
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            if (node is XmlElement)
            {
                rows.Add((XmlElement)node);
            }
        }
        return rows;
    }

    private static object NewRow(Type type, XmlElement row)
    {
        object obj = Activator.CreateInstance(type);
        foreach (XmlAttribute attr in row.Attributes)
        {
            FieldInfo field = type.GetField(attr.Name, BindingFlags.Public | BindingFlags.Instance);
            if (field != null)
            {
                field.SetValue(obj, Parse(attr.Value, field.FieldType));
                continue;
            }
            PropertyInfo prop = type.GetProperty(attr.Name, BindingFlags.Public | BindingFlags.Instance);
            if (prop != null && prop.CanWrite)
            {
                prop.SetValue(obj, Parse(attr.Value, prop.PropertyType), null);
            }
        }
        return obj;
    }

    public static object Parse(string value, Type type)
    {
        if (type == typeof(string))
        {
            return value;
        }
        value = value.Trim();
        if (type.IsEnum)
        {
            return Enum.Parse(type, value, true);
        }
        if (type == typeof(bool))
        {
            return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
        if (value.Length == 0)
        {
            return Activator.CreateInstance(type);
        }
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }
}
