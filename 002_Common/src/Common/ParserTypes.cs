/*
 * Hands the config system its full set of table parser types. It reads the ConfigManager singleton
 * once, then registers each parser type through a generic call, one call per type. No state is
 * kept here, so the effect of registering, and of calling Register more than once, depends on
 * ConfigManager.
 */
using Config;

namespace Common
{
/// <summary>
/// Static and without fields, so startup code calls Register directly without creating an instance.
/// </summary>
public static class ParserTypes
{
	/// <summary>
	/// Registers every config table parser with ConfigManager; a parser left out of this list is
	/// never loaded.
	/// </summary>
	public static void Register()
	{
	// The singleton is read once into a local, so every registration below targets that same
	// instance.
	ConfigManager configManager = ConfigManager.Instance;
		// Entries run alphabetically by type name, which makes a duplicated or absent parser easy
		// to spot when scanning the list; keep new entries in that order.
		configManager.RegisterType<AchievementInfoParser>();
		configManager.RegisterType<ChestInfoParser>();
		configManager.RegisterType<ContainerInfoParser>();
		configManager.RegisterType<DialogInfoParser>();
		configManager.RegisterType<EcEntityWrapperCatalogParser>();
		configManager.RegisterType<EcEntityWrapperParser>();
		configManager.RegisterType<EquipInfoParser>();
		configManager.RegisterType<EquipLevelMatInfoParser>();
		configManager.RegisterType<EquipRefineInfoParser>();
		configManager.RegisterType<EquipTypeInfoParser>();
		configManager.RegisterType<EquipUpgradeInfoParser>();
		configManager.RegisterType<EquipUpgradeMatInfoParser>();
		configManager.RegisterType<FixedRewardInfoParser>();
		configManager.RegisterType<FunctionLimitInfoParser>();
		configManager.RegisterType<FurnitureInfoParser>();
		configManager.RegisterType<HomeFurnitureLevelUpInfoParser>();
		configManager.RegisterType<ItemGetInfoParser>();
		configManager.RegisterType<ItemInfoParser>();
		configManager.RegisterType<ItemMergeInfoParser>();
		configManager.RegisterType<ItemSplitInfoParser>();
		configManager.RegisterType<LevelExpParser>();
		configManager.RegisterType<LevelNumberParser>();
		configManager.RegisterType<LevelPropParser>();
		configManager.RegisterType<LevelPropSingleParser>();
		configManager.RegisterType<LocalTimeOffsetParser>();
		configManager.RegisterType<MapAdventureSpawnerInfoParser>();
		configManager.RegisterType<MapAreaSpawnerInfoParser>();
		configManager.RegisterType<MapInfoParser>();
		configManager.RegisterType<MapWorldEntityInfoParser>();
		// Type names are used exactly as the parser classes are declared, since the generic
		// argument must match a real parser class.
		configManager.RegisterType<PlayerJingjieInfoParser>();
		configManager.RegisterType<ProfessionInfoParser>();
		configManager.RegisterType<PropCfgInfoParser>();
		configManager.RegisterType<RandomRewardInfoParser>();
		configManager.RegisterType<RewardConfigInfoParser>();
		configManager.RegisterType<RewardRuleInfoParser>();
		configManager.RegisterType<RewardRuleLevelInfoParser>();
		configManager.RegisterType<SkillInfoParser>();
		configManager.RegisterType<SkillRankInfoParser>();
		configManager.RegisterType<StageEntryInfoParser>();
		configManager.RegisterType<StageInfoParser>();
		configManager.RegisterType<StageMonsterArrayConditionInfoParser>();
		configManager.RegisterType<StageMonsterArrayInfoParser>();
		configManager.RegisterType<StageMonsterArrayMonsterInfoParser>();
		configManager.RegisterType<StagePartInfoDemonBattlefieldParser>();
		configManager.RegisterType<StagePartInfoPictureParser>();
		configManager.RegisterType<StagePartInfoSecretAreaParser>();
		configManager.RegisterType<StagerMonsterInfoParser>();
		configManager.RegisterType<StateMutexParser>();
		configManager.RegisterType<TaskInfoParser>();
		configManager.RegisterType<WorldMapHangUpInfoParser>();
		// This is the last of 51 registrations. A new config table needs one more RegisterType
		// call with its parser type somewhere in this list.
		configManager.RegisterType<WorldMapInfoParser>();
	}
}
}
