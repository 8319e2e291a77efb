using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads and writes XML-serialized tables, from a file or from a TextAsset under Resources.
/// </summary>
public class XMLReaderWriter
{
    public static bool CheckExists(string path)
    {
        return File.Exists(path);
    }

    /// <summary>
    /// Returns null when the file is missing or isn't of the given type.
    /// </summary>
    public static object Load(string path, Type type)
    {
        if (!File.Exists(path))
        {
            return null;
        }
        using (FileStream stream = File.OpenRead(path))
        {
            return Deserialize(stream, type);
        }
    }

    public static object LoadResource(string path, Type type)
    {
        TextAsset asset = Resources.Load(path) as TextAsset;
        if (asset == null)
        {
            return null;
        }
        using (MemoryStream stream = new MemoryStream(asset.bytes))
        {
            return Deserialize(stream, type);
        }
    }

    static object Deserialize(Stream stream, Type type)
    {
        try
        {
            return new XmlSerializer(type).Deserialize(stream);
        }
        catch (InvalidOperationException e)
        {
            Debug.LogError("XML read failed: " + e.Message);
            return null;
        }
    }
}
