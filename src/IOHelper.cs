using System;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// The save files: one object per file, as JSON, in Application.persistentDataPath.
/// </summary>
public class IOHelper
{
    private static string PathOf(string file)
    {
        return Path.Combine(Application.persistentDataPath, file);
    }

    public static bool IsFileExists(string file)
    {
        return File.Exists(PathOf(file));
    }

    /// <summary>
    /// Replaces the file with the object's public fields.
    /// </summary>
    public static void SetData(string file, object data)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(PathOf(file), JsonMapper.ToJson(data));
    }

    /// <summary>
    /// Reads the file back as an object of the given type; throws when the file is missing or is
    /// not such an object.
    /// </summary>
    public static object GetData(string file, Type type)
    {
        return JsonMapper.ToObject(File.ReadAllText(PathOf(file)), type);
    }

    public static void DeleteFile(string file)
    {
        if (IsFileExists(file))
        {
            File.Delete(PathOf(file));
        }
    }
}
