/*
 * Reads a file as text, as lines or as a stream through three replaceable hooks, and each one
 * falls back to a plain file-system reader when its hook is null. Register sets all three at once,
 * so passing null for one of them restores its default reader. The hooks are public static fields,
 * shared by the whole process.
 */
using System.IO;

namespace Common
{
    public class ResourceUtils
    {
        public delegate string LoadTextDel(string file);

        public delegate string[] LoadLinesDel(string file);

        public delegate Stream GetFileStreamDel(string file);

        public static LoadTextDel OnLoadText;
        public static LoadLinesDel OnLoadLines;
        public static GetFileStreamDel OnGetFileStream;

        public static void Register(
            LoadTextDel loadTextMethod,
            LoadLinesDel loadLinesMethod,
            GetFileStreamDel getFileStreamMethod)
        {
            OnLoadText = loadTextMethod;
            OnLoadLines = loadLinesMethod;
            OnGetFileStream = getFileStreamMethod;
        }

        public static string LoadText(string fileName)
        {
            if (OnLoadText != null)
            {
                return OnLoadText.Invoke(fileName);
            }

            return LoadTextDef(fileName);
        }

        public static string LoadTextDef(string fileName)
        {
            // The default readers return null for a missing file instead of throwing, so callers
            // must check the result for null.
            if (!File.Exists(fileName))
                return null;
            return File.ReadAllText(fileName);
        }


        public static string[] LoadLines(string fileName)
        {
            if (OnLoadLines != null)
            {
                return OnLoadLines.Invoke(fileName);
            }

            return LoadLinesDef(fileName);
        }

        public static string[] LoadLinesDef(string fileName)
        {
            if (!File.Exists(fileName))
                return null;
            return File.ReadAllLines(fileName);
        }



        public static Stream GetFileStream(string fileName)
        {
            if (OnGetFileStream != null)
            {
                return OnGetFileStream.Invoke(fileName);
            }

            return GetFileStreamDef(fileName);
        }

        public static Stream GetFileStreamDef(string fileName)
        {
            if (!File.Exists(fileName))
                return null;
            // The stream is opened for both reading and writing; the caller owns it and must
            // dispose it.
            return new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite);
        }
    }
}
