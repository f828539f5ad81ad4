/*
 * Base for hand-written readers that build a dictionary of rows keyed by K. The dummy subtype
 * throws when used and only tells KeyCsvParser to use CsvHelper instead.
 */
using System;
using System.Collections.Generic;

namespace Config.Parser
{
    public sealed class DummyKeyCsvDeserializer<T, K> : KeyCsvDeserializer<T, K> where T : IConfig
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

    public abstract class KeyCsvDeserializer<T, K> : CsvDeserializerBase<Dictionary<K, T>> where T : IConfig
    {
        protected Dictionary<K, T> result = new Dictionary<K, T>();

        public override Dictionary<K, T> Result => result;
    }
}
