// Stand-in for the game server (not in this code): a stage's battle. The game is built from the
// stage tables (stage.csv, stage_entry.csv, stage_monster*.csv) and the EC entity configs with
// Common's component classes, and run on that container by a plain rule, as the server's own
// battle logic is not in this code: the actor first in the round driver's order casts its first
// ready skill (SkillAgentComponent.FindUsableSkills) on the nearest living enemy, each hit of the
// skill dealing BattleFormula.Damage from the skill's and the target's props, until one side is
// dead or the round limit is reached. Each turn is one round: the steps that the client replays
// (GamePlayManager), each applied to the server's container as the client applies it.
using System.Collections.Generic;
using Common;
using Config;

namespace GameServer
{
	public class GameBattle
	{
		// the player's side when stage_entry.csv names none for the stage
		public const int PLAYER_FACTION = 1;

		public EcContainer Container;
		public StageInfo Stage;
		public int Faction = PLAYER_FACTION;
		public bool Started;

		private int myNextId;
		// the steps of the round being run and the time (seconds after the round's start) of the next
		private List<GameStepMsg> mySteps;
		private float myTime;

		public EcEntity Root { get { return Container.RootEntity; } }

		public bool Win { get { return Root.GetComponent<GameEndComponent>().WinFaction == Faction; } }

		/// <summary>
		/// The stage's game (its GameId names the container): the root entity, the player's
		/// character with the player's battle props, level, worn equipment and equipped skills
		/// (then the skills of its config) at the player side's first entry, the stage's monsters at the stage's level
		/// plus their own, each with the skills of its config; started, with each character in the
		/// round driver at its round interval.
		/// </summary>
		public static GameBattle Create(Player player, StageInfo stage, long gameId)
		{
			var battle = new GameBattle() { Stage = stage };
			battle.Container = new EcContainer() { ClassId = stage.GameId, Id = gameId };
			battle.Container.Info = ContainerManager.Instance.GetInfo(stage.GameId);
			var root = battle.Add(battle.Container.Info.RootEntityClassId);
			root.GetComponent<GameComponent>().StageId = stage.Id;

			var me = battle.Add(root.GetComponent<PlayerSpawnerComponent>().Info.CharacterClassId);
			me.GetComponent<CharacterComponent>().Init(player.Id, player.Name, player.Profession, player.Icon, player.Jingjie);
			me.GetComponent<LevelComponent>().Init(player.Level);
			me.GetComponent<PropComponent>().Init(player.CalcBattleProps(), ElementType.None);
			var equips = new Dictionary<EquipPos, ItemData>();
			foreach (var pair in player.Equips)
			{
				equips[pair.Key] = player.GetItem(pair.Value);
			}
			me.GetComponent<EquipAgentComponent>().Init(equips);
			var entry = stage.FactionInfoList != null && stage.FactionInfoList.Count > 0 ? stage.FactionInfoList[0] : null;
			if (entry != null)
			{
				battle.Faction = entry.Faction;
				Place(me, entry.Faction, entry.EntryPosList[0], entry.EntryDirList[0]);
			}
			else
			{
				Place(me, battle.Faction, Pos2d.Zero, Direction.Right);
			}
			var skills = me.GetComponent<SkillAgentComponent>();
			var skillParser = ConfigManager.Instance.GetParser<SkillInfoParser>();
			foreach (var item in player.GetSkillItems())
			{
				var info = skillParser.Get(item.Id);
				if (info != null && info.EcEntityId > 0)
				{
					skills.EquipSkill(skills.SkillDatas.Count, info.EcEntityId, item.GetParam<ItemParamSkill>());
				}
			}
			AddConfigSkills(me);

			foreach (var monsterInfo in stage.Monsters ?? new List<GameMonsterInfo>())
			{
				var monster = battle.Add(monsterInfo.Id);
				monster.GetComponent<LevelComponent>().Init(stage.Level + monsterInfo.LevelAdd);
				Place(monster, monsterInfo.Faction, monsterInfo.Pos, monsterInfo.Rot);
				AddConfigSkills(monster);
			}

			battle.Container.Start();
			var driver = root.GetComponent<RoundDriverComponent>();
			foreach (var battleComp in root.GetComponent<GameComponent>().BattleList)
			{
				float interval = battleComp.GetComponent<RoundComponent>().CalcRoundInterval();
				driver.InsertData(new RoundRuntimeData() { EntityId = battleComp.Entity.Id, NextTime = interval });
			}
			return battle;
		}

		static void Place(EcEntity entity, int faction, Pos2d pos, Direction dir)
		{
			entity.GetComponent<BattleComponent>().Faction = faction;
			// the fields, as the setters would enter a ground that the entity is not on yet
			entity.GridTransform._Pos = pos;
			entity.GridTransform._Direction = dir;
		}

		static void AddConfigSkills(EcEntity entity)
		{
			var skills = entity.GetComponent<SkillAgentComponent>();
			foreach (var data in skills.Info.SkillDatas)
			{
				skills.EquipSkill(skills.SkillDatas.Count, data.SkillClassId, data.Param);
			}
		}

		/// <summary>
		/// A new entity of the config, with the container's next id, not yet in the container.
		/// </summary>
		public EcEntity Create(int classId)
		{
			var entity = EntityManager.Instance.InstantiateEntity(classId);
			entity.Id = ++myNextId;
			return entity;
		}

		EcEntity Add(int classId)
		{
			var entity = Create(classId);
			entity.Container = Container;
			Container.EntityDict.Add(entity.Id, entity);
			return entity;
		}

		/// <summary>
		/// Runs the rounds until the game ends (GameEndComponent), the last round ending it when
		/// maxRound rounds have gone with both sides alive (no side wins).
		/// </summary>
		public List<GameRoundMsg> Run(int maxRound)
		{
			Started = true;
			var rounds = new List<GameRoundMsg>();
			var driver = Root.GetComponent<RoundDriverComponent>();
			var end = Root.GetComponent<GameEndComponent>();
			while (!end.IsGameEnd)
			{
				mySteps = new List<GameStepMsg>();
				myTime = 0;
				if (driver.Round >= maxRound || driver.CurData == null)
				{
					Modify(new GameEndModifaction() { EntityId = Root.Id, WinFaction = 0 });
				}
				else
				{
					Turn(driver);
				}
				rounds.Add(new GameRoundMsg() { StepList = mySteps });
			}
			return rounds;
		}

		/// <summary>
		/// One round made of what the action does outside the turns (a GM's move or cast in a debug
		/// game): its steps, each applied here as it is recorded.
		/// </summary>
		public GameRoundMsg Round(System.Action action)
		{
			mySteps = new List<GameStepMsg>();
			myTime = 0;
			action();
			return new GameRoundMsg() { StepList = mySteps };
		}

		/// <summary>
		/// The time of the next steps, in seconds after the round's start.
		/// </summary>
		public void Wait(float time)
		{
			myTime = time;
		}

		void Turn(RoundDriverComponent driver)
		{
			var data = driver.CurData;
			var actor = Container.GetEntity(data.EntityId);
			var round = actor.GetComponent<RoundComponent>();
			Modify(new RemoveRoundDataModifaction() { EntityId = Root.Id, RoundEntityId = actor.Id });
			Modify(new NewRoundModifaction() { EntityId = actor.Id, EntityRound = round.Round + 1, GlobalRound = driver.Round + 1 });
			var usable = actor.GetComponent<SkillAgentComponent>().FindUsableSkills();
			var target = Nearest(actor);
			if (usable.Count > 0 && target != null)
			{
				Cast(actor, usable[0], target);
			}
			var next = new RoundRuntimeData() { EntityId = actor.Id, PreTime = data.NextTime, NextTime = data.NextTime + round.CalcRoundInterval() };
			Modify(new AddRoundDataModifaction() { EntityId = Root.Id, Data = next });
			CheckEnd();
		}

		/// <summary>
		/// The living character of another side nearest to the actor (grid distance), or null.
		/// </summary>
		EcEntity Nearest(EcEntity actor)
		{
			var faction = actor.GetComponent<BattleComponent>().Faction;
			EcEntity nearest = null;
			int best = int.MaxValue;
			foreach (var battleComp in Root.GetComponent<GameComponent>().BattleList)
			{
				int dist = Pos2d.Distance(actor.GridTransform.Pos, battleComp.GridTransform.Pos);
				if (battleComp.Faction != faction && battleComp.Hp > 0 && dist < best)
				{
					nearest = battleComp.Entity;
					best = dist;
				}
			}
			return nearest;
		}

		/// <summary>
		/// The skill entity, then at each hit's delay the hit and its damage entity (the damage
		/// applies itself: DamageComponent.Run), a dead target leaving the round driver (and the
		/// game if its config says so); at the skill's duration the three entities go.
		/// </summary>
		public void Cast(EcEntity actor, int skillIndex, EcEntity target)
		{
			var skillData = actor.GetComponent<SkillAgentComponent>().GetSkillData(skillIndex);
			var source = new SourceInfo(actor.GetComponent<BattleComponent>(), skillData.Param);
			var skill = Create(skillData.SkillClassId);
			var skillComp = skill.GetComponent<SkillComponent>();
			skillComp.SourceInfo = source;
			skillComp.TargetId = target.Id;
			skillComp.TargetPos = target.GridTransform.Pos;
			skillComp.SkillIndex = skillIndex;
			skill.GridTransform._Pos = actor.GridTransform.Pos;
			skill.GridTransform._Direction = Pos2d.LookDirection(actor.GridTransform.Pos, target.GridTransform.Pos);
			AddEntity(skill);

			var removes = new List<int>();
			var targetBattle = target.GetComponent<BattleComponent>();
			var hitList = skillComp.Info.HitList;
			for (int i = 0; i < hitList.Count && targetBattle.Hp > 0; i++)
			{
				myTime = hitList[i].Delay;
				var hit = Create(hitList[i].ClassId);
				var hitComp = hit.GetComponent<HitComponent>();
				hitComp.SkillId = skill.Id;
				hitComp.HitIndex = i;
				AddEntity(hit);

				var damage = Create(hitComp.Info.DamageId);
				var damageComp = damage.GetComponent<DamageComponent>();
				bool crit, block;
				damageComp.DamageValue = BattleFormula.Damage(skillData.Props, skillComp.Info.ElementType, targetBattle.PropComponent.FinalProps,
					targetBattle.PropComponent.ElementType, hitComp.Info.DamageProp, out crit, out block);
				damageComp.SourceInfo = source;
				damageComp.SkillId = skill.Id;
				damageComp.HitId = hit.Id;
				damageComp.TargetId = target.Id;
				damageComp.Crit = crit;
				damageComp.Block = block;
				damageComp.Pos = target.GridTransform.Pos;
				AddEntity(damage);
				removes.Add(damage.Id);
				removes.Add(hit.Id);
			}
			if (targetBattle.Hp == 0)
			{
				Modify(new RemoveRoundDataModifaction() { EntityId = Root.Id, RoundEntityId = target.Id });
				if (target.GetComponent<GameCharacterComponent>().Info.DestroyOnDie)
				{
					RemoveEntity(target.Id);
				}
			}
			myTime = System.Math.Max(myTime, skillComp.Info.Duration);
			removes.Add(skill.Id);
			foreach (var id in removes)
			{
				RemoveEntity(id);
			}
		}

		/// <summary>
		/// The game ends when the player's side has no one alive or it is the only side alive.
		/// </summary>
		void CheckEnd()
		{
			var alive = new HashSet<int>();
			foreach (var battleComp in Root.GetComponent<GameComponent>().BattleList)
			{
				if (battleComp.Hp > 0)
				{
					alive.Add(battleComp.Faction);
				}
			}
			if (!alive.Contains(Faction) || alive.Count == 1)
			{
				// the one side alive wins (none when no one is)
				int win = 0;
				foreach (var faction in alive)
				{
					win = faction;
				}
				Modify(new GameEndModifaction() { EntityId = Root.Id, WinFaction = win });
			}
		}

		/// <summary>
		/// A step as sent (serialized before the server applies it), then applied here.
		/// </summary>
		void Step(int msgType, MySerializable msg)
		{
			mySteps.Add(new GameStepMsg() { Time = myTime, MsgType = msgType, Data = SerializeUtils.SerializeSafe(msg) });
		}

		public void Modify(EcModifaction modifaction)
		{
			Step(MsgType.GAME_MODIFACTION_RUN, modifaction);
			Container.RunModifaction(modifaction);
		}

		public void AddEntity(EcEntity entity)
		{
			Step(MsgType.GAME_ENTITY_ADD, new GameEntityAddMsg() { Entity = entity });
			Container.AddEntity(entity);
		}

		public void RemoveEntity(int id)
		{
			Step(MsgType.GAME_ENTITY_REMOVE, new GameEntityRemoveMsg() { EntityId = id });
			Container.RemoveEntityImmediate(id);
		}
	}
}
