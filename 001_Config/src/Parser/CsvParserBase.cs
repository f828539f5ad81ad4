/*
 * Base types for hand-written CSV readers. A subclass implements Initialize for the header names
 * and Process for a row's cells, and exposes what it built through Result. Deserialize passes the
 * text and the instance itself to CsvHelper.
 */
using System;
using System.Collections.Generic;

namespace Config.Parser
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class CsvColumnAttribute : Attribute
    {
    }

    /// <summary>
    /// Throws on use. CsvParser checks for this type and bypasses it.
    /// </summary>
    public sealed class DummyCsvDeserializer<T> : CsvDeserializer<T> where T : IConfig
    {
        public override void Initialize(string[] columnNames)
        {
            throw new NotSupportedException();
        }

        public override void Process(string[] columns)
        {
            throw new NotSupportedException();
        }
    }

    public abstract class CsvDeserializer<T> : CsvDeserializerBase<T[]> where T : IConfig
    {
        protected List<T> result = new List<T>();

        /// <summary>
        /// Copies the collected rows into a new array on every access.
        /// </summary>
        public override T[] Result => result.ToArray();
    }

    public abstract class CsvDeserializerBase<T> : IConfigDeserializer<T>
    {
        public abstract T Result { get; }

        public abstract void Initialize(string[] columnNames);

        public abstract void Process(string[] columns);

        public void Deserialize(object data)
        {
            Helper.CsvHelper.Deserialize<T>((string)data, this);
        }
    }
}
