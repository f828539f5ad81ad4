using Common;

public class OperPlayerDebugSetSkillLevel
{
    /// <summary>
    /// GM: asks the server to set the player's skill level; the reply is ignored.
    /// </summary>
    public static void DoOperation(int skillLevel)
    {
        var req = new IntData()
        {
            Val = skillLevel
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.DebugSetSkillLevel, req, (data, ec) =>
        {
        });
    }
}
