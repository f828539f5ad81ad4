/*
 * One dialog line from a CSV table, keyed by dialog id and then by its order within that dialog.
 */
using Config;
using Config.Parser;

namespace Common
{
    [ConfigAttribute("Config/dialog.csv", typeof(DoubleKeyCsvParser<,,>), ParsePhase.PlayerInitialize)]
    public class DialogInfo : IConfig
    {
        [CsvKey]
        public int Id;
        
        [ExtraCsvKey]
        public int Order;
        
        [CsvColumn]
        public string Text;
    }
}
