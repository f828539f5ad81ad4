using Common;

public class OperPlayerDebugSetEquipLevel
{
    /// <summary>
    /// GM: asks the server to set the player's equipment level; the reply is ignored.
    /// </summary>
    public static void DoOperation(int equipLevel)
    {
        var req = new IntData()
        {
            Val = equipLevel
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.DebugSetEquipLevel, req, (data, ec) =>
        {
        });
    }
}
