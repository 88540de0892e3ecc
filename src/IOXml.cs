using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Saves and loads records as XML, one file a name (name.xml) under Application.persistentDataPath.
/// </summary>
public static class IOXml
{
    static string GetPath(string name)
    {
        return Path.Combine(Application.persistentDataPath, name + ".xml");
    }

    public static bool FileExist(string name)
    {
        return File.Exists(GetPath(name));
    }

    public static void SaveData(string name, object obj, Type type)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        XmlSerializer serializer = new XmlSerializer(type);
        using (StreamWriter writer = new StreamWriter(GetPath(name)))
        {
            serializer.Serialize(writer, obj);
        }
    }

    /// <summary>
    /// Answers null when there is no file for the name; log says whether the load is written to
    /// the console.
    /// </summary>
    public static object LoadData(string name, Type type, bool log = true)
    {
        if (!FileExist(name))
        {
            return null;
        }
        XmlSerializer serializer = new XmlSerializer(type);
        using (StreamReader reader = new StreamReader(GetPath(name)))
        {
            object obj = serializer.Deserialize(reader);
            if (log)
            {
                Debug.Log("Load " + GetPath(name));
            }
            return obj;
        }
    }
}
