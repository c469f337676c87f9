/*
 * Saves player progress as XML to a fixed file, progress.xml, inside
 * Application.persistentDataPath, and reads it back. Save creates the folder if needed and
 * replaces any earlier file; Load opens the file without checking, so it throws when SaveExists
 * would return false.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads and writes the save file under Application.persistentDataPath.
/// </summary>
public static class Serializer {

    private static string SavePath() {
        return System.IO.Path.Combine(Application.persistentDataPath, "progress.xml");
    }

    public static bool SaveExists() {
        return File.Exists(SavePath());
    }

    public static void Save(PlayerProgressData data) {
        Directory.CreateDirectory(Application.persistentDataPath);
        using (var stream = File.Create(SavePath())) {
            new XmlSerializer(typeof(PlayerProgressData)).Serialize(stream, data);
        }
    }

    public static PlayerProgressData Load() {
        using (var stream = File.OpenRead(SavePath())) {
            return (PlayerProgressData)new XmlSerializer(typeof(PlayerProgressData)).Deserialize(stream);
        }
    }
}
