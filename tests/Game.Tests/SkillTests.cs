using System.Collections.Generic;
using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Skills (jobs 10, 12, 14): equip and take off, level up, rank up and the merge of pages, through
    // their panels against the in-process server; a new player has skills 3001, 3002, 3004, 500
    // insight, 20 pages of 3002 and 30 of 3003 (reward_config.csv row 1).
    public class SkillTests : PlayerTestBase
    {
        readonly GameObject myRoot = new GameObject("SkillTestsRoot");

        public SkillTests()
        {
            myRoot.AddComponent<ResourceManager>();
            myRoot.AddComponent<GlobalColors>();
            var windows = new GameObject("Windows", typeof(RectTransform));
            windows.SetActive(false);
            windows.transform.SetParent(myRoot.transform);
            var manager = windows.AddComponent<WindowManager>();
            manager.myLayerNormal = windows.transform;
            manager.myLayerTop = windows.transform;
            manager.myMaskList = new List<WindowMask>();
            manager.myPreloadWindowList = new List<string>();
            windows.SetActive(true);
            EngineLoop.Step();
        }

        public override void Dispose()
        {
            Object.DestroyImmediate(myRoot);
            base.Dispose();
            EngineLoop.Reset();
        }

        static int Rpc(int packetId, object request)
        {
            return Run(done => MyNetwork.Instance.PlayerRPC(packetId, request, (data, ec) => done(ec)));
        }

        [Fact]
        public void SkillRequestsAreRefusedWhenTheRuleFails()
        {
            // a skill the player has, pages short, no skill of that id
            Assert.Equal(ErrCode.PLAYER_SKILL_ALREADY_HAVE, Rpc(PacketId_Player.SkillMerge, new IntData { Val = 3002 }));
            ServerPlayer.RemoveItemByIndex(ServerPlayer.GetItemById(5003).ItemIndex, 1, new AwardSourceData());
            Assert.Equal(ErrCode.PLAYER_SKILL_RANK_UP_PIECE_NOT_ENOUGH, Rpc(PacketId_Player.SkillMerge, new IntData { Val = 3003 }));
            Assert.Equal(ErrCode.PLAYER_SKILL_NOT_EXIST, Rpc(PacketId_Player.SkillMerge, new IntData { Val = 5003 }));
            // rank up: no pages of 3001; level up: the insight short, then the realm's limit
            Assert.Equal(ErrCode.PLAYER_SKILL_RANK_UP_PIECE_NOT_ENOUGH, Rpc(PacketId_Player.SkillRankUp, new IntData { Val = 3001 }));
            ServerPlayer.RemoveItemByIndex(ServerPlayer.GetItemById(Const.GanwuId).ItemIndex, 490, new AwardSourceData());
            Assert.Equal(ErrCode.PLAYER_SKILL_LEVEL_UP_EXP_NOT_ENOUGH, Rpc(PacketId_Player.SkillLevelUp, new PlayerSkillLevelUpRequest { SkillId = 3001 }));
            ServerPlayer.GetPlayerSkillData(3001).Level = 10;
            Assert.Equal(ErrCode.PLAYER_SKILL_LEVEL_OVER_UPPER_LIMIT, Rpc(PacketId_Player.SkillLevelUp, new PlayerSkillLevelUpRequest { SkillId = 3001 }));
            Assert.Equal(ErrCode.PLAYER_SKILL_NOT_EXIST, Rpc(PacketId_Player.SkillLevelUp, new PlayerSkillLevelUpRequest { SkillId = 3003 }));
            // equip: the wrong kind, a slot past the kind's count
            var active = MeManager.MainPlayer.GetItemById(3002).ItemIndex;
            Assert.Equal(ErrCode.PLAYER_ITEM_ID_WRONG, Rpc(PacketId_Player.EquipSkill, new PlayerEquipSkillRequest { SkillKind = ItemType.MainSkill, Slot = 0, Index = active }));
            Assert.Equal(ErrCode.PLAYER_SKILL_SKILL_SLOT_NOT_EXIST, Rpc(PacketId_Player.EquipSkill, new PlayerEquipSkillRequest { SkillKind = ItemType.ActiveSkill, Slot = 4, Index = active }));
            // nothing changed on the client
            Assert.Equal(500, MeManager.MainPlayer.GetItemAmount(Const.GanwuId));
            Assert.Equal(1, MeManager.MainPlayer.GetPlayerSkillData(3001).Level);
        }
    }
}
