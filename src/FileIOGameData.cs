/*
 * Saves, loads and deletes one object of type T per file under Application.persistentDataPath,
 * using BinaryFormatter. Each method first rebuilds the full path, persistentDataPath/fileName, in
 * one shared StringBuilder. Read leaves the caller's value alone when no file exists, and Write
 * replaces any existing file.
 */
using UnityEngine;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public static class FileIOGameData<T> where T : class
{
    /// <summary>
    /// Static fields in a generic class exist once per closed type, so each T gets its own builder.
    /// Every method sets Length to 0 before reusing it.
    /// </summary>
    private static StringBuilder _sb = new StringBuilder();

    /// <summary>
    /// t is passed by ref, so a missing file keeps the caller's current value. The cast throws if
    /// the stored object is not a T.
    /// </summary>
    public static void Read(string fileName, ref T t)
    {
        _sb.Length = 0;
        _sb.AppendFormat("{0}/{1}", Application.persistentDataPath, fileName);

        string path = _sb.ToString();

        if (File.Exists(path))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(path, FileMode.Open);
            try
            {
                t = (T)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }
        }
    }

    public static void Write(string fileName, T t)
    {
        _sb.Length = 0;
        _sb.AppendFormat("{0}/{1}", Application.persistentDataPath, fileName);

        string path = _sb.ToString();

        if (File.Exists(path))
        {
            File.Delete(path);
        }

		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = File.Create (path);
        bf.Serialize(file, t);
		file.Close();
    }

    public static void Delete(string fileName)
    {
        _sb.Length = 0;
        _sb.AppendFormat("{0}/{1}", Application.persistentDataPath, fileName);

        string path = _sb.ToString();

        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }
}
