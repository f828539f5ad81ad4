/*
 * Shared enumerations for items, languages, directions, difficulty, terrain, map visibility,
 * player state, equipment slots and achievements; most take implicit values in declaration order.
 */
namespace Common
	{
	public enum ItemGetType
	{
		ItemMerge,
		Stage,
		Gacha,
		StageSecretArea,
		WorldExplore
	}

	public enum ItemParamType
	{
		None,
		ExpireTime,
		SelectableItem,
		Skill
	}

	public enum ItemType
	{
		None,
		Money = 1,
		Prop = 50,
		/// <summary>
		/// Skill kinds count up from 100: PassiveSkill is 101, MainSkill 102, and so on through
		/// Other.
		/// </summary>
		ActiveSkill = 100,
		PassiveSkill,
		MainSkill,
		Furniture,
		TupoDan,
		Material,
		WuxingSpirit,
		Plant,
		MonsterProduct,
		Mission,
		RandomReward,
		ActiveSkillPiece,
		PassiveSkillPiece,
		MainSkillPiece,
		Sword,
		Bell,
		Pot,
		Jade,
		StrengthenMat,
		ComplexMat,
		Chest,
		HomeFurnitureMat,
		Food,
		Other,
	}

	public enum PropCatalog
	{
		Base,
		Addition,
		Hide,
		Skill,
		World,
		Home
	}

	public enum LanguageType
	{
		zh_CN,
		en_US,
		zh_TW
	}

	public enum Direction
	{
		Up,
		Down,
		Left,
		Right
	}

	public enum Difficulty
	{
		/// <summary>
		/// Values follow declaration order, so Brainless_2 is 0 and Hell is 7.
		/// </summary>
		Brainless_2,
		Brainless_1,
		Brainless,
		Easy,
		Normal,
		Hard,
		Nightmare,
		Hell
	}

	public enum GroundType
	{
		None,
		Wall,
		Block,
		Water,
		Tree,
		Hill
	}

	public enum MapVisibilityType
	{
		UnlockedVisible, // 探索过的地区显示
		InSightVisible, // 视野内显示
	}

	public enum PlayerStatus
	{
		Home, // 家园
		Travel, // 游历
		Explore, // 大世界探索
		Assist, // 协助
	}

	public enum PosVisibility
	{
		InSight,
		Unlock,
		Lock,
	}

	public enum PlayerViewPart
	{
		None,
		Body,
		Face,
		Hair,
		Weapon,
		Defence,
	}

	public enum EquipPos
	{
		/// <summary>
		/// No member is 0, so default(EquipPos) names no slot; Bell, Pot and Jade are 11 to 13, and
		/// Face and Hair are 21 and 22.
		/// </summary>
		Skin = 1,
		Weapon = 10, Bell, Pot, Jade,
		Body = 20, Face, Hair,
	}

	public enum AchievementState
	{
		Processing,
		Completed,
		Received,
	}

	public enum AchievementType
	{
		Main,
		Side,
		Daily
	}
	}
