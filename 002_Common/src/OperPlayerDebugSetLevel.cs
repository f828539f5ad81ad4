using Common;

public class OperPlayerDebugSetLevel
{
    /// <summary>
    /// GM: asks the server to set the player's level; the reply is ignored.
    /// </summary>
    public static void DoOperation(int level)
    {
        var req = new IntData()
        {
            Val = level
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.DebugSetLevel, req, (data, ec) =>
        {
        });
    }
}
