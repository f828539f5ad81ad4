using Common;

public class OperPlayerDebugMove
{
    /// <summary>
    /// GM: moves an entity of the debug game to a cell; the reply is ignored.
    /// </summary>
    public static void DoOperation(int entityId, Pos2d pos)
    {
        var req = new PlayerDebugMoveRequest()
        {
            EntityId = entityId,
            Pos = pos
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.DebugMove, req, (data, ec) =>
        {
        });
    }
}
