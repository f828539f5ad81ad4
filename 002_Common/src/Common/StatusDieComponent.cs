/*
 * Death status. Run marks the applied character as dead and raises die, kill and global die
 * events. End clears the flag again unless the character's entity is being removed.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [MessagePackObject()]
    [JsonObject(MemberSerialization.OptOut)]
    public class StatusDieComponent : StatusBaseComponent
    {
        private GameCharacterComponent GameCharacter;

        public override void Run()
        {
            // GameCharacter is kept so that End resets the same component. If Run never executed,
            // it stays null and End does nothing.
            GameCharacter = Status.ApplyEntity.GetComponent<GameCharacterComponent>();
            GameCharacter.Die = true;
            GameCharacter.Battle.FireDie(Entity.Id, Status.SourceInfo.Id);
            Container.GetEntity(Status.SourceInfo.Id)?.GetComponent<BattleComponent>().FireKill(Entity.Id, GameCharacter.Entity.Id);

            //逻辑结束后进行广播
            Container.RootEntity.GetComponent<GameComponent>().FireDie(
                Status.SourceInfo.Id, Status.SourceInfo.Faction, GameCharacter.Entity.Id, GameCharacter.Battle.Faction);
        }

        public override void End(MySerializable userData)
        {
            if (GameCharacter != null && !GameCharacter.Entity.Removing)
            {
                GameCharacter.Die = false;
            }
        }

        public override ushort GetOpCode()
        {
            return 16558;
        }
    }
}
