/*
 * Levels up a skill by its item id. On success it applies the server's new level and fires the
 * event keyed by the skill's item index.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerSkillLevelUp
{
    public static void DoOperation(int skillId, Action callback)
    {
        var req = new PlayerSkillLevelUpRequest()
        {
            SkillId = skillId
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.SkillLevelUp, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                var rep = data as PlayerSkillLevelUpResponse;
                // A level-up may cost nothing, so a null RemoveItems is skipped while the level is
                // still stored.
                if (rep.RemoveItems != null)
                {
                    MeManager.MainPlayer.RemoveItemByIndex(rep.RemoveItems.Items, rep.RemoveItems.SourceData);
                }

                var item = MeManager.MainPlayer.GetItemById(skillId);
                var param = item.GetParam<ItemParamSkill>();
                param.Level = rep.Level;

                MyEventManager.FireOnSkillLevelUp(item.ItemIndex);

                // The callback runs only on success and gets no code.
                callback?.Invoke();
            }
        });
    }
}
