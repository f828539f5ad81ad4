/*
 * A table parser over state_mutex.csv pairing ActionBehaviour with ActionType.
 */
using Config;
using Config.Parser;
using System.Linq;

namespace Common
{
    [BivariateTableConfig("Config/state_mutex.csv", "from", ParsePhase.PostParse)]
    public class StateMutexParser : BivariateTableParser<ActionBehaviour, ActionType>
    {

    }
}
