/// <summary>
/// Holds string key names as constants, each equal to its own field name.
/// </summary>
public class PlayerDataKey
{
    public const string NoticePanelRedDotItem = "NoticePanelRedDotItem";
    public const string BattleSpeed = "BattleSpeed";
}
