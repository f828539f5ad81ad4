using Common;

public class OperPlayerDebugSetSkillRank
{
    /// <summary>
    /// GM: asks the server to set the player's skill rank; the reply is ignored.
    /// </summary>
    public static void DoOperation(int skillRank)
    {
        var req = new IntData()
        {
            Val = skillRank
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.DebugSetSkillRank, req, (data, ec) =>
        {
        });
    }
}
