/*
 * Keeps one DataGame for the app. It is loaded lazily from an XML file under Unity's persistent
 * data path on the first getInstance call, and saveData writes it back whole. When the file is
 * absent, the DataGame defaults stay. One XmlSerializer, built once, serves both the load and the
 * save.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class Preference
{
    private static Preference instance;
    private static readonly XmlSerializer serializer = new XmlSerializer(typeof(DataGame));
    public DataGame dataGame = new DataGame();

    public static Preference getInstance()
    {
        if (instance == null)
        {
            instance = new Preference();
            if (File.Exists(path()))
            {
                using (FileStream stream = File.OpenRead(path()))
                {
                    instance.dataGame = (DataGame)serializer.Deserialize(stream);
                }
            }
        }
        return instance;
    }

    static string path()
    {
        return Path.Combine(Application.persistentDataPath, "preference.xml");
    }

    public void saveData()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        // File.Create truncates an existing file, so each save replaces the whole document instead
        // of appending to it.
        using (FileStream stream = File.Create(path()))
        {
            serializer.Serialize(stream, dataGame);
        }
    }
}
