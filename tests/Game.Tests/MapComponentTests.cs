/*
 * Loads game data from the repository's Resources, then checks two things. First, entities
 * instantiated by class id through EntityManager come with their configured components. Second,
 * map messages fed to the client's static Msg handlers change the map's container. Each message is
 * serialized and read back first, so a handler gets the same object graph the network would
 * deliver. MsgMapStart registers map MapId in MeManager, and Dispose removes it so later tests
 * start without it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common;
using GFrameCore;
using GodNetClient;
using GodNetClient.NetCore;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Map entities built from Resources/Config/EC, and a map's pushes applied through the Msg handlers.
    public class MapComponentTests : IDisposable
    {
        /// <summary>
        /// The one map id used both for the start message's container and for the ContainerId of
        /// every later message.
        /// </summary>
        const long MapId = 77;

        public MapComponentTests()
        {
            Resources.RootPath = Path.Combine(PlayerTestBase.RepoRoot, "Resources");
            GameServer.GameData.Load();
        }

        public void Dispose()
        {
            MeManager.Instance.RemoveMap(MapId);
        }

        static EcEntity Entity(int classId, int id)
        {
            // The entity is built from its class id's config. Id is then set because the
            // container's GetEntity looks entities up by it.
            var entity = EntityManager.Instance.InstantiateEntity(classId);
            entity.Id = id;
            return entity;
        }

        // as the client gets it: serialized by the server, read back by the root serializer
        static NetMessage Received(MySerializable msg)
        {
            // ToArray gives the deserializer an array of its own to read from.
            var bytes = NetMessageRegister.Instance.Serialize(0, msg).ToArray();
            return new NetMessage { data = NetMessageRegister.Instance.Deserialize(0, new ArraySegment<byte>(bytes)) };
        }

        [Fact]
        public void AnEntityFromItsJsonConfigHasItsComponentsBoundToTheConfiguredInfos()
        {
            var prefab = EntityManager.Instance.GetPrefab(10000);
            var map = EntityManager.Instance.InstantiateEntity(10000);

            Assert.NotSame(prefab, map);
            Assert.Same(prefab.GetComponent<MapComponent>()._Info, map.GetComponent<MapComponent>()._Info);
            Assert.Equal(MapType.World, map.GetComponent<MapComponent>().Info.MapType);
            Assert.Equal(0, map.GetComponent<WorldComponent>().WorldMapIndex);
            var areas = map.GetComponent<AreaAgentComponent>();
            // For class 10000, grid (0,0) is area 0, (4,0) is area 1, and (8,0) gives -1.
            Assert.Equal(0, areas.GridToArea(new Pos2d(0, 0)));
            Assert.Equal(1, areas.GridToArea(new Pos2d(4, 0)));
            Assert.Equal(-1, areas.GridToArea(new Pos2d(8, 0)));
            Assert.Equal(ActionType.NotCostActionPower, EntityManager.Instance.InstantiateEntity(22002).GetComponent<ActionComponent>().ActionType);
        }

        [Fact]
        public void AMapsEntitiesActionsAndModifactionsReachItsContainer()
        {
            var container = new EcContainer { ClassId = 100, Id = MapId };
            // Entity 1 (class 10000) is the map and entity 2 (class 22100) is the character whose
            // agent and events are watched below.
            MsgMapStart.OnMessage(Received(new MapStartMsg { Container = container, EntityList = new List<EcEntity> { Entity(10000, 1), Entity(22100, 2) } }));
            var map = MeManager.Instance.GetMap(MapId);
            var character = map.Container.GetEntity(2);
            var agent = character.GetComponent<ActionAgentComponent>();
            var powers = new List<int>();
            ActionComponent started = null;
            // Both handlers are attached before any message, so every power update and action
            // start is recorded.
            character.GetComponent<MapCharacterComponent>().OnActionPowerUpdate += (c, power) => powers.Add(power);
            agent.OnActionStart += (a, action) => started = action;

            MsgMapEntityAdd.OnMessage(Received(new MapEntityAddMsg { ContainerId = MapId, Entity = Entity(22100, 3) }));
            Assert.NotNull(map.Container.GetEntity(3));

            // an action goes to its applier's agent, which adds it to the container
            var free = Entity(22002, 4);
            // ApplyId 2 names the character as the applier, so adding entity 4 starts an action on
            // character 2's agent.
            free.GetComponent<ActionComponent>().ApplyId = 2;
            MsgMapEntityAdd.OnMessage(Received(new MapEntityAddMsg { ContainerId = MapId, Entity = free }));
            Assert.Equal(4, started.Entity.Id);
            Assert.Same(started.Entity, map.Container.GetEntity(4));
            // FindAction returns the action entity's id, 4. Explore is absent because no such
            // action was added.
            Assert.Equal(4, agent.FindAction(ActionType.NotCostActionPower));
            Assert.False(agent.HasActionType(ActionType.Explore));

            MsgMapModifactionRun.OnMessage(Received(new MapModifactionMsg { ContainerId = MapId, Modifaction = new ActionPowerUpdateModifaction { EntityId = 2, ActionPower = 30 } }));
            // The same power of 30 is sent twice, but the event is raised only once: the unchanged
            // value adds no entry to powers.
            MsgMapModifactionRun.OnMessage(Received(new MapModifactionMsg { ContainerId = MapId, Modifaction = new ActionPowerUpdateModifaction { EntityId = 2, ActionPower = 30 } }));
            Assert.Equal(new[] { 30 }, powers);
            Assert.Equal(30, character.GetComponent<MapCharacterComponent>().ActionPower);

            MsgMapEntityRemove.OnMessage(Received(new MapEntityRemoveMsg { ContainerId = MapId, EntityId = 4 }));
            Assert.Null(map.Container.GetEntity(4));
            // Removing entity 4 also takes its action off the agent, so FindAction falls back to
            // -1.
            Assert.Equal(-1, agent.FindAction(ActionType.NotCostActionPower));
        }
    }
}
