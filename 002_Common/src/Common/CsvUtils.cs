using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Config.Helper;

namespace Common
{
    /// <summary>
    /// Reads a CSV table (through ResourceUtils, parsed by Config's CsvHelper) as rows of
    /// column name to cell. A cell that reads as an int is an int, any other cell a string; an empty
    /// cell is left out of its row.
    /// </summary>
    public static class CsvUtils
    {
        /// <summary>
        /// Paths are given as ResourceUtils' loaders take them: under the resources, with the
        /// extension.
        /// </summary>
        public static string WrapCsvPath(string path)
        {
            return path;
        }

        /// <summary>
        /// Rows by the cell of column keyCol, converted to T. A repeated key throws.
        /// </summary>
        public static Dictionary<T, Dictionary<string, object>> OpenCSV<T>(string path, string keyCol)
        {
            var result = new Dictionary<T, Dictionary<string, object>>();
            string[] keys;
            var rows = Read(path, out keys);
            var keyIndex = Array.IndexOf(keys, keyCol);
            if (keyIndex < 0)
            {
                throw new Exception(string.Format("CSV {0} has no column {1}", path, keyCol));
            }
            foreach (var row in rows)
            {
                var key = (T)Convert.ChangeType(row[keyIndex], typeof(T), CultureInfo.InvariantCulture);
                result.Add(key, ToDict(keys, row));
            }
            return result;
        }

        /// <summary>
        /// Rows in file order.
        /// </summary>
        public static List<Dictionary<string, object>> OpenCSVList(string path)
        {
            var result = new List<Dictionary<string, object>>();
            string[] keys;
            foreach (var row in Read(path, out keys))
            {
                result.Add(ToDict(keys, row));
            }
            return result;
        }

        private static string[][] Read(string path, out string[] keys)
        {
            var text = ResourceUtils.LoadText(WrapCsvPath(path));
            if (text == null)
            {
                throw new FileNotFoundException("CSV not found", path);
            }
            var rows = CsvHelper.Deserialize(text, out keys);
            if (keys == null)
            {
                keys = new string[0];
            }
            return rows;
        }

        private static Dictionary<string, object> ToDict(string[] keys, string[] row)
        {
            var dict = new Dictionary<string, object>();
            for (int i = 0; i < keys.Length; i++)
            {
                var cell = row[i];
                if (string.IsNullOrEmpty(cell))
                {
                    continue;
                }
                int v;
                if (int.TryParse(cell, NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                {
                    dict[keys[i]] = v;
                }
                else
                {
                    dict[keys[i]] = cell;
                }
            }
            return dict;
        }
    }
}
