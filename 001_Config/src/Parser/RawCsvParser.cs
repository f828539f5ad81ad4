/*
 * Reads a CSV text file named by a RawCsvConfigAttribute on the subclass and turns it into an
 * object. Initialize finds the attribute, and the RawParser base uses its path and load phases to
 * queue the load. ParseFile splits the text with CsvHelper, hands the column names and rows to the
 * subclass's ProcessCsv, runs PostParse and then ends parsing on the request.
 */
using System;
using Config.Helper;

namespace Config.Parser {
    /// <summary>
    /// Marks a RawCsvParser subclass with its file path and load phases; the default None is
    /// picked by Parse(Game).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class RawCsvConfigAttribute : Attribute {
        public string Path { get; private set; }

        public ParsePhase LoadPhases { get; private set; }
        
        public RawCsvConfigAttribute(string path, ParsePhase loadPhases = ParsePhase.None) {
            Path = path;
            LoadPhases = loadPhases;
        }
    }
    
    public abstract class RawCsvParser : RawParser {
        protected RawCsvConfigAttribute configAttr;

        protected override ParsePhase ParsePhase => configAttr.LoadPhases;

        protected override bool IsBinary => false;

        protected override string Path => configAttr.Path;
        
        protected RawCsvParser() {
        }

        public override void Initialize(ConfigManager manager) {
            base.Initialize(manager);
            
            // Passing true includes attributes inherited from base classes; only the first one
            // found is used.
            var attrs = GetType().GetCustomAttributes(typeof(RawCsvConfigAttribute), true);
            if (attrs.Length >= 1) {
                configAttr = (RawCsvConfigAttribute) attrs[0];
            }

            // Must run before Parse, because ParsePhase and Path read configAttr and would throw
            // NullReferenceException if it were null.
            if (configAttr == null) {
                throw new Exception("类型没有添加RawCsvConfigAttribute: " + GetType());
            }
        }

        protected override void ParseFile(ConfigRequestBase request, object data) {
            // Read the csv from the raw data
            string[] columnNames;
            // Each inner array is one row; columnNames is filled through the out parameter.
            string[][] config = CsvHelper.Deserialize((string) data, out columnNames);

            // Parse to object
            object configObj = ProcessCsv(columnNames, config);

            // 调用生成完毕
            PostParse(configObj);
            
            // 通知内核反序列化结束
            request.EndParsing(configObj);
        }
        
        // 处理Csv数据
        protected abstract object ProcessCsv(string[] columnNames, string[][] config);
    }
}
