/*
 * Merges the skill with the given id. On EC_Success it removes the items the server reports, and
 * the callback always gets the code.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerSkillMerge
{
    public static void DoOperation(int skillId, Action<int> callback)
    {
        var req = new IntData()
        {
            Val = skillId
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.SkillMerge, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                var rep = data as PlayerRemoveItemsResponse;
                MeManager.MainPlayer.RemoveItemByIndex(rep.Items, rep.SourceData);
            }
            callback?.Invoke(ec);
        });
    }
}
