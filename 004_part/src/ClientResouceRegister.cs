/*
 * Gives the Common resource loader three readers that choose their source by mode. While playing,
 * they load a TextAsset from Resources by the path with its extension removed. Otherwise they read
 * the file from disk. Each reader returns null when nothing is found.
 */
using Common;
using System.IO;
using UnityEngine;

public class ClientResouceRegister
{
    public static void Register()
    {
        ResourceUtils.Register(LoadText, LoadLines, GetFileStream);
    }

    public static string LoadText(string fileName)
    {
        if (Application.isPlaying)
        {
            // Resources paths omit the extension, so "cfg/item.json" is looked up as "cfg/item".
            var text = Resources.Load<TextAsset>(fileName.Replace(Path.GetExtension(fileName), ""));
            if (text != null)
            {
                return text.text;
            }
            return null;
        }
        else
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            return File.ReadAllText(fileName);
        }
    }

    public static string[] LoadLines(string fileName)
    {
        if (Application.isPlaying)
        {
            var text = Resources.Load<TextAsset>(fileName.Replace(Path.GetExtension(fileName), ""));
            if (text == null)
            {
                return null;
            }
            // Splits on both CRLF and LF and drops empty entries, so blank lines vanish here,
            // while ReadAllLines in editor mode keeps them.
            return text.text
                .Split(new string[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        }
        else
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            return File.ReadAllLines(fileName);
        }
    }

    public static Stream GetFileStream(string fileName)
    {
        if (Application.isPlaying)
        {
            var text = Resources.Load<TextAsset>(fileName.Replace(Path.GetExtension(fileName), ""));
            if (text == null)
            {
                return null;
            }
            // The stream wraps the asset's raw bytes in memory, and the caller owns and disposes
            // it.
            return new MemoryStream(text.bytes);
        }
        else
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            // The file is opened for reading and writing, and the returned stream is the caller's
            // to dispose.
            return new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite);
        }
    }
}
