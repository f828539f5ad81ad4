/*
 * Ranks up a skill by id. On success it removes the spent items, advances the rank locally and
 * fires the event.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerSkillRankUp
{
    public static void DoOperation(int skillId, Action callback)
    {
        var req = new IntData()
        {
            Val = skillId
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.SkillRankUp, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                var rep = data as PlayerRemoveItemsResponse;
                MeManager.MainPlayer.RemoveItemByIndex(rep.Items, rep.SourceData);

                var skillInfo = MeManager.MainPlayer.GetPlayerSkillData(skillId);
                // The new rank is computed by Formula from the cached rank rather than read from
                // the reply, so the cache must already match the server.
                skillInfo.Rank = Formula.CalcPlayerSkillNextRank(skillInfo.Rank);

                MyEventManager.FireOnSkillRankUp(MeManager.MainPlayer.GetItemById(skillId).ItemIndex);
            }
            // The callback runs in every case and gets no code.
            callback?.Invoke();
        });
    }
}
