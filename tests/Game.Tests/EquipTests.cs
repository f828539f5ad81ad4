using System.Collections.Generic;
using Common;
using Xunit;

namespace Game.Tests
{
    // Jobs 9 and 11: wear and take off equipment; level up, refine and upgrade it (reward_config
    // row 1: two swords 1001, a bell 1002, ten level stones 1101, four upgrade stones 1201).
    public class EquipTests : PlayerTestBase
    {
        static int Request(int packetId, object request)
        {
            return Run(done => MyNetwork.Instance.PlayerRPC(packetId, request, (data, ec) => done(ec)));
        }

        static int Sword(int n = 0) => MeManager.MainPlayer.FindItemsById(1001)[n];

        [Fact]
        public void WearRefusesAPieceOfAnotherPosition()
        {
            var bell = MeManager.MainPlayer.FindItemsById(1002)[0];
            var ec = Request(PacketId_Player.WearEquip, new PlayerWearEquipRequest { EquipPos = EquipPos.Weapon, Index = bell });
            Assert.Equal(ErrCode.PLAYER_EQUIPT_TYPE_POS_ERROR, ec);
            Assert.Empty(ServerPlayer.Equips);
        }

        [Fact]
        public void LevelUpRefusesTooLittleExpOtherItemsAndTheLevelLimit()
        {
            var stones = MeManager.MainPlayer.FindItemsById(1101)[0];
            var sword = Sword();
            Assert.Equal(ErrCode.PLAYER_EQUIP_LEVEL_UP_MATERIAL_NOT_ENOUGH, Request(PacketId_Player.EquipLevelUp,
                new PlayerEquipLevelUpRequest { EquipIndex = sword, Materials = new Dictionary<int, int>() }));
            Assert.Equal(ErrCode.PLAYER_EQUIP_LEVEL_UP_MATERIAL_NOT_ENOUGH, Request(PacketId_Player.EquipLevelUp,
                new PlayerEquipLevelUpRequest { EquipIndex = sword, Materials = new Dictionary<int, int> { [stones] = 11 } }));
            Assert.Equal(ErrCode.PLAYER_ITEM_ID_WRONG, Request(PacketId_Player.EquipLevelUp,
                new PlayerEquipLevelUpRequest { EquipIndex = sword, Materials = new Dictionary<int, int> { [Sword(1)] = 1 } }));
            // equip_upgrade.csv: upgrade level 1 stops at level 3
            ServerPlayer.GetItem(sword).GetParam<ItemParamEquip>().Level = 3;
            Assert.Equal(ErrCode.PLAYER_EQUIP_LEVEL_OVER_UPPER_LIMIT, Request(PacketId_Player.EquipLevelUp,
                new PlayerEquipLevelUpRequest { EquipIndex = sword, Materials = new Dictionary<int, int> { [stones] = 1 } }));
            Assert.Equal(10, ServerPlayer.GetItem(stones).Count);
        }

        [Fact]
        public void RefineTakesOnlyOtherCopiesUpToTheRanksLimit()
        {
            var bell = MeManager.MainPlayer.FindItemsById(1002)[0];
            var refine = new PlayerEquipRefineRequest { EquipIndex = Sword(), MaterialsIndex = new List<int> { bell } };
            Assert.Equal(ErrCode.PLAYER_EQUIP_REFINE_MATERIAL_ERROR, Request(PacketId_Player.EquipRefine, refine));
            refine.MaterialsIndex = new List<int> { Sword() };
            Assert.Equal(ErrCode.PLAYER_EQUIP_REFINE_MATERIAL_ERROR, Request(PacketId_Player.EquipRefine, refine));
            // rank 3 allows three refines (Formula.PlayerEquipMaxRefineTimesList)
            ServerPlayer.GetItem(Sword()).GetParam<ItemParamEquip>().RefineLevel[0] = 4;
            refine.MaterialsIndex = new List<int> { Sword(1) };
            Assert.Equal(ErrCode.PLAYER_EQUIP_REFINE_OVER_UPPER_LIMIT, Request(PacketId_Player.EquipRefine, refine));
            Assert.Equal(1, ServerPlayer.GetItem(Sword(1)).Count);
        }

        [Fact]
        public void UpgradeWantsTheLevelLimitTheRealmAndTheMaterials()
        {
            var sword = new IntData { Val = Sword() };
            Assert.Equal(ErrCode.PLAYER_EQUIP_LEVEL_NOT_ENOUGH, Request(PacketId_Player.EquipUpgrade, sword));
            var param = ServerPlayer.GetItem(Sword()).GetParam<ItemParamEquip>();
            param.Level = 3;
            Assert.Equal(ErrCode.PLAYER_JINGJIE_NOT_ENOUGH, Request(PacketId_Player.EquipUpgrade, sword));
            ServerPlayer.Jingjie = Jingjie.Lianqi2;
            param.UpgradeLevel = 2;
            param.Level = 20;
            // the third upgrade level wants five upgrade stones, a new player has four
            Assert.Equal(ErrCode.PLAYER_ITEM_NOT_ENOUGH, Request(PacketId_Player.EquipUpgrade, sword));
            Assert.Equal(2, param.UpgradeLevel);
        }
    }
}
