/*
 * Turns CSV text into objects of T, one- or two-key dictionaries of them, raw string rows, or
 * calls on a row-by-row deserializer. Every entry point walks the text with one index. The first
 * line that is neither blank nor a # comment supplies the column titles. Each later line is split
 * into one reused values array whose length must equal the title count. DeserializeInternal binds
 * the titles to members of T and picks one parser per column, sending composite types to
 * JsonHelper. Scan failures are rethrown wrapped with the line number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Config.Parser;

namespace Config.Helper {
    /// <summary>
    /// 纯代码CSV解析
    /// 注意：
    /// 1. 不是C#.NET标准CSV语法
    /// 2. 不能解析\r\n的转义换行符
    /// </summary>
    public static class CsvHelper {
        /// <summary>
        /// Rows come back in file order; an empty or title-only text gives an empty array.
        /// </summary>
        public static T[] Deserialize<T>(string csv) {
            var result = DeserializeInternal<T>(csv);
            return result.ToArray();
        }

        /// <summary>
        /// Looks up keyName first as a property, then as a field. The boxed key is cast straight to
        /// K, so K must be exactly the member's type: an int member needs K = int, not long. A
        /// repeated key makes Dictionary.Add throw, and because the map is built outside the parse
        /// try block, that error carries no line number.
        /// </summary>
        public static Dictionary<K, T> Deserialize<T, K>(string csv, string keyName) {
            var keyProperty = typeof(T).GetProperty(keyName);
            FieldInfo keyField = null;
            if (keyProperty == null) {
                keyField = typeof(T).GetField(keyName);
            }
            if(keyProperty == null && keyField == null) {
                throw new Exception(string.Format("类型{0}不存在成员：{1}", typeof(T), keyName));
            }
            var result = DeserializeInternal<T>(csv);
            var map = new Dictionary<K, T>();
            foreach(var row in result) {
                object key = keyProperty != null ? keyProperty.GetValue(row) : keyField.GetValue(row);
                // A null key can only come from a reference or nullable member, such as a string
                // column left empty, because empty cells leave the member at its default.
                if (key == null) {
                    throw new Exception(string.Format("键值列{0}不能为空", keyName));
                }
                map.Add((K)key, row);
            }
            return map;
        }

        /// <summary>
        /// Groups rows by the key0Name member, then indexes each group by key1Name; both members
        /// resolve as in the single-key overload, and every (key0, key1) pair must be unique or
        /// map1.Add throws.
        /// </summary>
        public static Dictionary<K0, Dictionary<K1, T>> Deserialize<T, K0, K1>(string csv, string key0Name, string key1Name) {
            var keyProperty = typeof(T).GetProperty(key0Name);
            FieldInfo keyField = null;
            if (keyProperty == null) {
                keyField = typeof(T).GetField(key0Name);
            }
            if (keyProperty == null && keyField == null) {
                throw new Exception(string.Format("类型{0}不存在成员：{1}", typeof(T), key0Name));
            }

            var key1Property = typeof(T).GetProperty(key1Name);
            FieldInfo key1Field = null;
            if (key1Property == null) {
                key1Field = typeof(T).GetField(key1Name);
            }
            if (key1Property == null && key1Field == null) {
                throw new Exception(string.Format("类型{0}不存在成员：{1}", typeof(T), key1Name));
            }

            var result = DeserializeInternal<T>(csv);
            var map = new Dictionary<K0, Dictionary<K1, T>>();
            foreach (var row in result) {
                object key = keyProperty != null ? keyProperty.GetValue(row) : keyField.GetValue(row);
                if (key == null) {
                    throw new Exception(string.Format("键值列{0}不能为空", key0Name));
                }

                object key1 = key1Property != null ? key1Property.GetValue(row) : key1Field.GetValue(row);
                if (key1 == null) {
                    throw new Exception(string.Format("键值列{0}不能为空", key1Name));
                }

                Dictionary<K1, T> map1;
                // An inner dictionary is created the first time a key0 value appears, so rows
                // (1,a), (1,b), (2,a) give two outer entries holding two rows and one row.
                if (!map.TryGetValue((K0)key, out map1)) {
                    map1 = new Dictionary<K1, T>();
                    map.Add((K0)key, map1);
                }

                map1.Add((K1)key1, row);
            }
            return map;
        }

        /// <summary>
        /// Hands back the titles through keys and each data row as its own array; when the text has
        /// no title line, keys is null and the result is empty.
        /// </summary>
        public static string[][] Deserialize(string csv, out string[] keys) {
            var currentRow = 0;
            try {
                var rows = new List<string[]>();
                bool hasTitle = false;
                string[] titles = null;
                string[] values = null;

                int currentIndex = 0;
                // Each pass consumes exactly one physical line, skipped lines included, so
                // currentRow is the 1-based number of the line being read when an error is
                // wrapped.
                while (currentIndex < csv.Length) {
                    ++currentRow;
                    /* 处理标题 */
                    if (hasTitle == false) {
                        var line = GetNextLine(csv, ref currentIndex);
                        // Lines that are empty or start with #, with or without an opening quote,
                        // are passed over until the title line is found.
                        if (line.Length == 0 || line.StartsWith("#") || line.StartsWith("\"#")) {
                            continue;
                        }
                        // The title line is split on every comma, quoted or not, unlike data
                        // lines; its column count fixes the size of values and the cell count
                        // every row must have.
                        var splits = line.Split(',');
                        if (splits.Length == 0) {
                            continue;
                        }
                        hasTitle = true;
                        titles = new string[splits.Length];
                        values = new string[splits.Length];

                        for (int i = 0; i < splits.Length; i++) {
                            var title = splits[i];
                            if (title.StartsWith("\"") && title.EndsWith("\"")) {
                                title = title.Substring(1, title.Length - 2);
                            }
                            // A blank title, e.g. the third one produced by the trailing comma in
                            // Id,Name, aborts the whole parse.
                            if (string.IsNullOrEmpty(title)) {
                                throw new Exception("CSV的列名不能为空");
                            }
                            titles[i] = title;
                        }
                    }
                    else if (GetNextLineAndSplit(csv, ref currentIndex, values)) {
                        // values is refilled by the next row, so each row is copied out before
                        // being stored.
                        var row = new string[titles.Length];
                        for (int i = 0; i < titles.Length; i++) {
                            row[i] = values[i];
                        }
                        rows.Add(row);
                    }
                }

                keys = titles;
                return rows.ToArray();
            }
            catch(Exception e) {
                throw new Exception(string.Format("解析第{0}行失败", currentRow), e);
            }
        }

        /// <summary>
        /// Streams rows into deserializer instead of collecting them: Initialize is called once
        /// with the titles, then Process once per data row.
        /// </summary>
        public static void Deserialize<T>(string csv, CsvDeserializerBase<T> deserializer) {
            var currentRow = 0;
            try {
                bool hasTitle = false;
                string[] titles = null;
                string[] values = null;

                int currentIndex = 0;
                while (currentIndex < csv.Length) {
                    ++currentRow;
                    /* 处理标题 */
                    if (hasTitle == false) {
                        var line = GetNextLine(csv, ref currentIndex);
                        if (line.Length == 0 || line.StartsWith("#") || line.StartsWith("\"#")) {
                            continue;
                        }
                        var splits = line.Split(',');
                        if (splits.Length == 0) {
                            continue;
                        }
                        hasTitle = true;
                        titles = new string[splits.Length];
                        values = new string[splits.Length];

                        for(int i = 0; i < splits.Length; i++) {
                            var title = splits[i];
                            if (title.StartsWith("\"") && title.EndsWith("\"")) {
                                title = title.Substring(1, title.Length - 2);
                            }
                            if (string.IsNullOrEmpty(title)) {
                                throw new Exception("CSV的列名不能为空");
                            }
                            titles[i] = title;
                        }
                        deserializer.Initialize(titles);
                    }
                    else if (GetNextLineAndSplit(csv, ref currentIndex, values)) {
                        // The same values array is passed for every row and overwritten on the
                        // next one, so Process must copy anything it keeps.
                        deserializer.Process(values);
                    }
                }
            }
            catch (Exception e) {
                throw new Exception(string.Format("解析第{0}行失败", currentRow), e);
            }
        }

        /// <summary>
        /// Builds one T per data row through reflection; Activator.CreateInstance needs T to be a
        /// struct or to have a public parameterless constructor.
        /// </summary>
        private static List<T> DeserializeInternal<T>(string csv) {
            int currentRow = 0;
            try {
                var rows = new List<T>();
                bool hasTitle = false;
                string[] titles = null;
                string[] values = null;
                PropertyInfo[] propertyInfos = null;
                FieldInfo[] fieldInfos = null;
                Type[] valueTypes = null;
                Func<Type, string, object>[] parsers = null;
                int currentIndex = 0;
                while (currentIndex < csv.Length) {
                    ++currentRow;
                    /* 处理标题 */
                    if (hasTitle == false) {
                        var line = GetNextLine(csv, ref currentIndex);
                        if (line.Length == 0 || line.StartsWith("#") || line.StartsWith("\"#")) {
                            continue;
                        }
                        var splits = line.Split(',');
                        if (splits.Length == 0) {
                            continue;
                        }

                        hasTitle = true;
                        titles = new string[splits.Length];
                        values = new string[splits.Length];

                        propertyInfos = new PropertyInfo[splits.Length];
                        fieldInfos = new FieldInfo[splits.Length];
                        valueTypes = new Type[splits.Length];
                        for (int i = 0; i < splits.Length; i++) {
                            var title = splits[i];
                            if (title.StartsWith("\"") && title.EndsWith("\"")) {
                                title = title.Substring(1, title.Length - 2);
                            }
                            if (string.IsNullOrEmpty(title)) {
                                throw new Exception("CSV的列名不能为空");
                            }
                            titles[i] = title;
                            // When both lookups succeed, the row loop below writes through the
                            // property.
                            var propInfo = typeof(T).GetProperty(title);
                            var fieldInfo = typeof(T).GetField(title);
                            propertyInfos[i] = propInfo;
                            fieldInfos[i] = fieldInfo;
                            // An unmatched column only logs a warning; its type stays null, so it
                            // gets no parser and the row loop skips it.
                            if (propInfo == null && fieldInfo == null) {
                                Log.Warn("配置表中的列未匹配类{0}的成员{1}", typeof(T), title);
                            }
                            else {
                                valueTypes[i] = propInfo != null ? propInfo.PropertyType : fieldInfo.FieldType;
                            }
                        }
                        parsers = CreateTypeParser(valueTypes);
                    }
                    else if (GetNextLineAndSplit(csv, ref currentIndex, values)) {
                        // Members whose cell is empty keep whatever value the constructor gave
                        // them.
                        var row = Activator.CreateInstance(typeof(T));
                        for (int i = 0; i < titles.Length; i++) {
                            PropertyInfo propertyInfo = propertyInfos[i];
                            FieldInfo fieldInfo;
                            if (propertyInfo != null) {
                                // An empty cell never reaches the parser, and a null result such
                                // as JSON null also leaves the member untouched.
                                object value = string.IsNullOrEmpty(values[i]) ? null : parsers[i](valueTypes[i], values[i]);
                                if (value != null) {
                                    propertyInfo.SetValue(row, value);
                                }
                            }
                            else {
                                fieldInfo = fieldInfos[i];
                                if(fieldInfo != null) {
                                    object value = string.IsNullOrEmpty(values[i]) ? null : parsers[i](valueTypes[i], values[i]);
                                    if (value != null) {
                                        fieldInfo.SetValue(row, value);
                                    }
                                }
                            }
                        }
                        rows.Add((T)row);
                    }
                }

                return rows;
            }
            catch(Exception e) {
                throw new Exception(string.Format("解析第{0}行失败", currentRow), e);
            }
        }

        /// <summary>
        /// Returns the text from index up to, but not including, the next line break, and moves
        /// index past that break; on a,b\r\nc from 0 it returns a,b and sets index to 5.
        /// </summary>
        private static string GetNextLine(string text, ref int index) {
            var start = index;
            var end = GetNextLine(text, start, out index);
            return text.Substring(start, end - start);
        }

        /// <summary>
        /// Returns where the line starting at start ends and reports through next where the
        /// following line begins, treating \r\n, a lone \r or a lone \n as one break.
        /// </summary>
        private static int GetNextLine(string text, int start, out int next) {
            for (int i = start; i < text.Length; i++) {
                char current = text[i];
                if (current == '\r') {
                    if (i + 1 < text.Length && text[i + 1] == '\n') {
                        next = i + 2;
                    }
                    else {
                        next = i + 1;
                    }
                    return i;
                }
                if (current == '\n') {
                    next = i + 1;
                    return i;
                }
            }
            // With no break left, the line end and next are both the text length, which stops the
            // callers' loops.
            next = text.Length;
            return next;
        }

        /// <summary>
        /// One parser slot per column; a null type, from an unmatched title, leaves its slot null.
        /// </summary>
        private static Func<Type, string, object>[] CreateTypeParser(Type[] types) {
            var parsers = new Func<Type, string, object>[types.Length];
            for(int i = 0; i < types.Length; i++) {
                var type = types[i];
                if (type == null) {
                    continue;
                }
                parsers[i] = CreateTypeParser(type);
            }
            return parsers;
        }

        /// <summary>
        /// The order of tests matters: string must be matched before IsClass and DateTime before
        /// IsStruct, or both would be read as JSON.
        /// </summary>
        internal static Func<Type, string, object> CreateTypeParser(Type type) {
            if (type == typeof(string)) {
                return ParseString;
            }
            else if (type.IsEnum) {
                return ParseEnum;
            }
            else if (type == typeof(DateTime)) {
                return ParseDateTime;
            }
            else if (type.IsArray || type.IsGenericType || type.IsClass || IsStruct(type)) {
                return ParseComplex;
            }
            else if (type == typeof(Int32)) {
                return (t, s) => Int32.Parse(s);
            }
            else if (type == typeof(float)) {
                // float.Parse uses the invariant culture's decimal separator.
                return (t, s) => float.Parse(s, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(bool)) {
                // bool.Parse accepts true or false in any letter case, so a cell holding 1 fails.
                return (t, s) => bool.Parse(s);
            }
            else {
                // Convert.ChangeType uses the current culture, so a double such as 1.5 depends on
                // the machine's decimal separator, unlike the float case.
                return ParsePrimitive;
            }
        }

        /// <summary>
        /// Only the two-character sequence backslash-n becomes a newline; other backslashes and
        /// doubled quotes stay as written.
        /// </summary>
        public static object ParseString(Type type, string str) {
            return str.Replace("\\n", "\n");
        }

        /// <summary>
        /// Enum.Parse here is case-sensitive and also accepts numeric values or comma-joined flag
        /// names.
        /// </summary>
        public static object ParseEnum(Type type, string str) {
            return Enum.Parse(type, str);
        }

        public static object ParseDateTime(Type type, string str) {
            return DateTime.Parse(str);
        }

        /// <summary>
        /// Collapses CSV quote doubling before JSON parsing, so the cell {""x"":1} becomes {"x":1}.
        /// </summary>
        public static object ParseComplex(Type type, string str) {
            str = str.Replace("\"\"", "\"");
            return JsonHelper.FromJson(str, type);
        }

        public static object ParsePrimitive(Type type, string str) {
            return Convert.ChangeType(str, type);
        }

        /// <summary>
        /// Chooses a parser per call for use outside the row loop: it returns null for an empty
        /// cell and, unlike CreateTypeParser, sends int, float and bool through ParsePrimitive and
        /// so through the current culture.
        /// </summary>
        public static object ParseType(Type type, string str) {
            if (string.IsNullOrEmpty(str)) {
                return null;
            }
            else if (type == typeof(string)) {
                return CsvHelper.ParseString(type, str);
            }
            else if (type.IsEnum) {
                return CsvHelper.ParseEnum(type, str);
            }
            else if (type == typeof(DateTime)) {
                return CsvHelper.ParseDateTime(type, str);
            }
            else if (type.IsArray || type.IsGenericType || type.IsClass || IsStruct(type)) {
                return CsvHelper.ParseComplex(type, str);
            }
            return CsvHelper.ParsePrimitive(type, str);
        }

        private static bool GetNextLineAndSplit(string text, ref int index, string[] columns) {
            if (IgnoreBlankOrComment(text, ref index)) {
                return false;
            }

            int columnNumber = columns.Length;
            bool inString = false;
            var lastColumnIndex = index;
            int currentColumn = 0;
            for (int i = index; i < text.Length; i++) {
                char current = text[i];
                switch (current) {
                    // A doubled quote flips the state twice, so it leaves the cell open and stays
                    // in the text.
                    case '\"':
                        inString = !inString;
                        break;
                    case ',':
                        if (inString) {
                            continue;
                        }
                        columns[currentColumn] = GetString(text, lastColumnIndex, i);
                        currentColumn++;
                        lastColumnIndex = i + 1;

                        // A comma that would open a column beyond the title count throws at once,
                        // e.g. a fourth cell under three titles.
                        if (currentColumn == columnNumber) {
                            throw new Exception("列数不匹配");
                        }
                        break;
                    // A line break ends the row even inside quotes; the open quoted cell is then
                    // not stored, so the count check below throws.
                    case '\n':
                        if (!inString) {
                            columns[currentColumn] = GetString(text, lastColumnIndex, i);
                            currentColumn++;
                        }
                        index = i + 1;
                        if (currentColumn < columnNumber) {
                            throw new Exception("列数不匹配");
                        }
                        return true;
                    case '\r':
                        if (!inString) {
                            columns[currentColumn] = GetString(text, lastColumnIndex, i);
                            currentColumn++;
                        }
                        if (i + 1 < text.Length && text[i + 1] == '\n') {
                            index = i + 2;
                        }
                        else {
                            index = i + 1;
                        }
                        if (currentColumn < columnNumber) {
                            throw new Exception("列数不匹配");
                        }
                        return true;
                }
            }
            // Text ending without a break closes the last cell here and parks index at the end.
            if (!inString) {
                columns[currentColumn] = GetString(text, lastColumnIndex, text.Length);
                currentColumn++;
            }
            index = text.Length;
            if (currentColumn < columnNumber) {
                throw new Exception("列数不匹配");
            }
            return true;
        }

        /// <summary>
        /// Skips one line if it is blank or starts with # or "#, moving index past its break. index
        /// must lie inside the text, which the callers' loop conditions ensure. A line holding only
        /// spaces is treated as data.
        /// </summary>
        private static bool IgnoreBlankOrComment(string text, ref int index) {
            var currIndex = index;
            var ignored = false;
            var current = text[currIndex];
            switch (current) {
                case '\r':
                    if (currIndex + 1 < text.Length && text[currIndex + 1] == '\n') {
                        index += 2;
                    }
                    else {
                        index += 1;
                    }
                    ignored = true;
                    break;
                case '\n':
                    index += 1;
                    ignored = true;
                    break;
                case '#':
                    GetNextLine(text, currIndex + 1, out index);
                    ignored = true;
                    break;
                // A quote not followed by # opens an ordinary quoted first cell and leaves index
                // unchanged.
                case '\"':
                    if (currIndex + 1 < text.Length && text[currIndex + 1] == '#') {
                        GetNextLine(text, currIndex + 2, out index);
                        ignored = true;
                    }
                    break;
            }
            return ignored;
        }

        /// <summary>
        /// Returns text from start up to end, dropping one surrounding pair of quotes when both
        /// ends are quotes; an empty range, as between two commas, gives an empty string.
        /// </summary>
        private static string GetString(string text, int start, int end) {
            if (end > start) {
                if (text[start] == '\"' && text[end - 1] == '\"') {
                    start++; 
                    end--;
                }
                return text.Substring(start, end - start);
            }
            return string.Empty;
        }

        /// <summary>
        /// True for value types that are neither primitive nor enum, e.g. DateTime, decimal, int?
        /// and user structs.
        /// </summary>
        private static bool IsStruct(Type source) {
            return source.IsValueType && !source.IsPrimitive && !source.IsEnum;
        }
    }
}
