/*
 * Enumerations for combat: monster formation slots, kinds of action, how an action is scheduled,
 * and which side a hit targets.
 */
namespace Common
{
    public enum MonsterArrayType
    {
        None, // 单一怪物时使用
        NearWeak, // 近排弱
        NearStrong, // 近排强
        MediumWeak, //中排弱
        MediumStrong, // 中排强
        FarWeak, // 远排弱
        FarStrong, // 远排强
    }

    public enum ActionType
    {
        None,
        Move,
        Skill,
        Die,
        Damage,
        Cure,
        SkillMove,
        Knockback,
        /// <summary>
        /// From Status onward the values are set by hand, 50 to 54 and then 100 to 102, so nothing
        /// is named between Knockback at 7 and 50.
        /// </summary>
        Status = 50,
        Restrict = 51,
        Stun = 52,
        Silent = 53,
        Confusion = 54,

        Explore = 100,
        NotCostActionPower = 101,
        WorldAdventure = 102     //大世界冒险战斗
    }

    public enum ActionBehaviour
    {
        Paral,
        Immediate,
        Discard,
    }

    public enum HitTargetType
    {
        Me,
        Enemy,
        Friend,
        FriendNotMe,
        All,
        /// <summary>
        /// None is declared last with value 5, so a default HitTargetType is Me, not None.
        /// </summary>
        None
    }
}
