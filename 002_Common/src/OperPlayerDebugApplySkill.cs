using Common;

public class OperPlayerDebugApplySkill
{
    /// <summary>
    /// GM: the entity casts one of its skills at a cell of the debug game; the reply is ignored.
    /// </summary>
    public static void DoOperation(int entityId, int skillIndex, Pos2d targetPos)
    {
        var req = new PlayerDebugApplySkillRequest()
        {
            EntityId = entityId,
            SkillIndex = skillIndex,
            TargetPos = targetPos
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.DebugApplySkill, req, (data, ec) =>
        {
        });
    }
}
