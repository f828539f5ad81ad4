using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Common;
using Config;
using GFrameCore;
using GodNetClient;
using MessagePack;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CommonWireTests
    {
        // the protocol classes that Common's Oper*/Msg* files, Player and the hand-written formatters use
        static readonly Type[] WireTypes =
        {
            typeof(LongData), typeof(PMConnectRequest), typeof(PlayerStartStageRequest), typeof(PlayerDebugStageMopupRequest),
            typeof(PlayerEquipLevelUpRequest), typeof(PlayerEquipRefineRequest), typeof(PlayerEquipSkillRequest),
            typeof(PlayerMapCreateCharacterRequest), typeof(PlayerMapMoveRequest), typeof(PlayerMapStopRequest),
            typeof(PlayerGameNextRoundRequest), typeof(PlayerGetWorldMapProgressRewardRequest), typeof(PlayerItemMergeRequest),
            typeof(PlayerItemSplitRequest), typeof(PlayerMopUpStageRequest), typeof(PlayerOpenChestRequest),
            typeof(PlayerSkillLevelUpRequest), typeof(PlayerStageBattleRequest), typeof(PlayerStageStageRequest),
            typeof(PlayerStageTouchRequest), typeof(PlayerStartTravelRequest), typeof(PlayerTakeOffEquipRequest),
            typeof(PlayerTakeOffSkillRequest), typeof(PlayerWearEquipRequest), typeof(PlayerWorldTransferRequest),
            typeof(PlayerChangeMapRequest), typeof(PlayerAwardRequest), typeof(PlayerSingleAwardData),
            typeof(PlayerRemoveItemsResponse), typeof(PlayerEquipLevelUpResponse), typeof(PlayerEquipRefineResponse),
            typeof(PlayerSkillLevelUpResponse), typeof(PlayerMopUpStageResponse), typeof(PlayerAwardResponse),
            typeof(PlayerConnectMsg), typeof(PlayerAwardMsg), typeof(PlayerRemoveItemsMsg), typeof(PlayerBagUpdateMsg),
            typeof(PlayerGameRecordMsg), typeof(GameStartMsg), typeof(GameEntityAddMsg), typeof(GameEntityRemoveMsg),
            typeof(GamePackMsg), typeof(GameRoundMsg), typeof(GameStepMsg), typeof(GameResultMsg), typeof(MapStartMsg),
            typeof(MapEntityAddMsg), typeof(MapEntityRemoveMsg), typeof(MapModifactionMsg), typeof(PlayerHangUpDataUpdateMsg),
            typeof(PlayerHomeRandomRewardMsg), typeof(PlayerTaskUpdateMsg), typeof(PlayerWorldMapData),
            typeof(PlayerWorldMapUpdateData), typeof(WorldExploreEndMsg), typeof(RemoveDataErrorCode), typeof(AwardSourceData),
            typeof(AsGameEnd), typeof(AsMapEntity), typeof(TaskData), typeof(PlayerHangUpData), typeof(PlayerTravelData),
            typeof(PlayerFastHangUpData), typeof(PlayerGameEndUserData), typeof(Player),
        };

        [Fact]
        public void WireClassesRoundTripThroughTheRootSerializer()
        {
            TestSerializer.Ensure();
            foreach (var type in WireTypes)
            {
                var msg = (MySerializable)Fill(type, 0);
                Assert.True(Enum.IsDefined(typeof(SerializeType), type.Name), type.Name);
                Assert.Equal((ushort)Enum.Parse<SerializeType>(type.Name), msg.GetOpCode());
                var bytes = NetMessageRegister.Instance.Serialize(0, msg).ToArray();
                var back = NetMessageRegister.Instance.Deserialize(0, new ArraySegment<byte>(bytes));
                Assert.IsType(type, back);
                // every field was set to a non-default value, so a field lost or mistyped on the way changes the bytes
                Assert.True(bytes.SequenceEqual(NetMessageRegister.Instance.Serialize(0, back).ToArray()), type.Name);
            }
        }

        // a value for every keyed member, none of them a default; a field of a base type gets a subclass
        static object Fill(Type type, int depth)
        {
            if (type == typeof(int)) return 70000 + depth;
            if (type == typeof(long)) return 1L << 40;
            if (type == typeof(float)) return 1.5f;
            if (type == typeof(bool)) return true;
            if (type == typeof(string)) return "s";
            if (type == typeof(byte[])) return new byte[] { 1, 2 };
            if (type.IsEnum) return Enum.GetValues(type).GetValue(1);
            if (type == typeof(Vector3)) return new Vector3(1, 2, 3);
            if (type == typeof(Pos2d)) return new Pos2d(3, 4);
            if (type == typeof(AwardSourceData) && depth > 0) type = typeof(AsGameEnd);
            if (type == typeof(MySerializable)) type = typeof(RemoveDataErrorCode);
            if (type == typeof(EcComponent)) type = typeof(ImmediateDestroyComponent);
            if (type == typeof(EcModifaction)) type = typeof(NewRoundModifaction);
            if (type.IsAbstract) return null;
            if (typeof(IEnumerable).IsAssignableFrom(type))
            {
                var args = type.GetGenericArguments();
                var col = Activator.CreateInstance(type);
                if (args.Length == 2) ((IDictionary)col).Add(Fill(args[0], depth + 1), Fill(args[1], depth + 1));
                else type.GetMethod("Add").Invoke(col, new[] { Fill(args[0], depth + 1) });
                return col;
            }
            var obj = Activator.CreateInstance(type);
            if (depth > 2) return obj;
            foreach (var m in type.GetMembers(BindingFlags.Public | BindingFlags.Instance).Where(m => m.IsDefined(typeof(KeyAttribute))))
            {
                if (m is FieldInfo f) f.SetValue(obj, Fill(f.FieldType, depth + 1));
                else if (m is PropertyInfo p && p.CanWrite) p.SetValue(obj, Fill(p.PropertyType, depth + 1));
            }
            return obj;
        }

        [Fact]
        public void ParserTypesRegisterEveryParserTheCodeAsksFor()
        {
            var go = new GameObject("ConfigManager");
            try
            {
                var manager = go.AddComponent<ConfigManager>();
                ConfigInject.Inject();
                manager.Initialize();
                Config.ParserTypes.Register();
                Common.ParserTypes.Register();

                var root = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root);
                var asked = Directory.GetFiles(root, "*.cs", SearchOption.AllDirectories)
                    .Where(f => Regex.IsMatch(f, @"[\\/]00[1-4]_\w+[\\/]src[\\/]"))
                    .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"GetParser<(?:\w+\.)*(\w+)>").Select(m => m.Groups[1].Value))
                    .Where(n => n != "T").Distinct().ToList();
                Assert.Contains("ItemInfoParser", asked);
                var types = typeof(ConfigManager).Assembly.GetTypes().ToLookup(t => t.Name);
                foreach (var name in asked)
                {
                    Assert.True(manager.GetParser(types[name].Single()) != null, name);
                }
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(go);
            }
        }
    }
}
