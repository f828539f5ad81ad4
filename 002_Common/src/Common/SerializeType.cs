namespace Common
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("mpc", "1.0.7730.16512")]
	[GFrameCore.OpCode]
	public enum SerializeType : ushort
	{
		/// <summary>
		/// 空
		/// </summary>
		None = 0,

        /// <summary>
        /// 100 封包前缀
        /// </summary>
        MySerializable = 100,

        /// <summary>
        /// 101 实体组件
        /// </summary>
        EcEntity = 101,

        /// <summary>
        /// 102 
        /// </summary>
        Team = 102,

        /// <summary>
        /// 103 
        /// </summary>
        Corporation = 103,

        /// <summary>
        /// 104 增加回合剩余数据修改
        /// </summary>
        AddRoundDataModifaction = 104,

        /// <summary>
        /// 106 战斗结束修改
        /// </summary>
        GameEndModifaction = 106,

        /// <summary>
        /// 107 移除回合剩余数据修改
        /// </summary>
        RemoveRoundDataModifaction = 107,

        /// <summary>
        /// 108 进入回合修改
        /// </summary>
        NewRoundModifaction = 108,

        /// <summary>
        /// 947 
        /// </summary>
        RoundComponent = 947,

        /// <summary>
        /// 981 
        /// </summary>
        AsMapEntity = 981,

        /// <summary>
        /// 1008 
        /// </summary>
        GameStartRequest = 1008,

        /// <summary>
        /// 1190 
        /// </summary>
        PlayerDebugChangeEquipRequest = 1190,

        /// <summary>
        /// 1265 
        /// </summary>
        DamageComponent = 1265,

        /// <summary>
        /// 1884 关卡结果-摧毁
        /// </summary>
        StageResultDestroyComponent = 1884,

        /// <summary>
        /// 2000 
        /// </summary>
        BoolData = 2000,

        /// <summary>
        /// 2001 
        /// </summary>
        IntData = 2001,

        /// <summary>
        /// 2002 
        /// </summary>
        IntDictData = 2002,

        /// <summary>
        /// 2003 
        /// </summary>
        IntList = 2003,

        /// <summary>
        /// 2004 
        /// </summary>
        StringData = 2004,

        /// <summary>
        /// 2005 
        /// </summary>
        StringArrayData = 2005,

        /// <summary>
        /// 2006 
        /// </summary>
        UIntData = 2006,

        /// <summary>
        /// 2007 
        /// </summary>
        LongData = 2007,

        /// <summary>
        /// 2008 
        /// </summary>
        LongList = 2008,

        /// <summary>
        /// 2009 
        /// </summary>
        IntBoolData = 2009,

        /// <summary>
        /// 2010 
        /// </summary>
        IntStringData = 2010,

        /// <summary>
        /// 2011 对象
        /// </summary>
        ObjData = 2011,

        /// <summary>
        /// 2012 对象列表
        /// </summary>
        ObjListData = 2012,

        /// <summary>
        /// 2013 字符串，整数列表 数据 
        /// </summary>
        StringIntListData = 2013,

        /// <summary>
        /// 2014 玩家请求
        /// </summary>
        RequestData = 2014,

        /// <summary>
        /// 2015 回复数据 
        /// </summary>
        ResponseData = 2015,

        /// <summary>
        /// 2016 消息数据 
        /// </summary>
        MessageData = 2016,

        /// <summary>
        /// 2017 
        /// </summary>
        Vector3w = 2017,

        /// <summary>
        /// 2018 
        /// </summary>
        StringSet = 2018,

        /// <summary>
        /// 2019 
        /// </summary>
        IntSet = 2019,

        /// <summary>
        /// 2020 
        /// </summary>
        Vector3List = 2020,

        /// <summary>
        /// 2100 
        /// </summary>
        LogRequest = 2100,

        /// <summary>
        /// 2261 状态组件
        /// </summary>
        StatusBaseComponent = 2261,

        /// <summary>
        /// 2300 
        /// </summary>
        PMAliveResponse = 2300,

        /// <summary>
        /// 2301 
        /// </summary>
        PMConnectRequest = 2301,

        /// <summary>
        /// 2361 游戏服-战报实体组件
        /// </summary>
        LoEntityComponent = 2361,

        /// <summary>
        /// 2489 
        /// </summary>
        PlayerDebugSpawnMonsterRequest = 2489,

        /// <summary>
        /// 2500 
        /// </summary>
        ManagerAliveData = 2500,

        /// <summary>
        /// 2501 
        /// </summary>
        BroadcastRequest = 2501,

        /// <summary>
        /// 2600 
        /// </summary>
        PCLoadOrPrepareResponse = 2600,

        /// <summary>
        /// 2601 
        /// </summary>
        PCCreateResponse = 2601,

        /// <summary>
        /// 2700 
        /// </summary>
        McPlayerOnlineResponse = 2700,

        /// <summary>
        /// 2821 
        /// </summary>
        PlayerTakeOffSkillRequest = 2821,

        /// <summary>
        /// 2847 
        /// </summary>
        FastLoginAuthInfo = 2847,

        /// <summary>
        /// 3000 
        /// </summary>
        PlayerConnectMsg = 3000,

        /// <summary>
        /// 3001 玩家传送请求
        /// </summary>
        PlayerTransferRequest = 3001,

        /// <summary>
        /// 3002 
        /// </summary>
        PlayerGameRecordMsg = 3002,

        /// <summary>
        /// 3005 
        /// </summary>
        PlayerMapStopRequest = 3005,

        /// <summary>
        /// 3008 
        /// </summary>
        PlayerSwitchMapRequest = 3008,

        /// <summary>
        /// 3009 
        /// </summary>
        PlayerGameNextRoundRequest = 3009,

        /// <summary>
        /// 3012 
        /// </summary>
        PlayerBagUpdateMsg = 3012,

        /// <summary>
        /// 3013 
        /// </summary>
        PlayerMapMoveRequest = 3013,

        /// <summary>
        /// 3014 
        /// </summary>
        PlayerChangeMapRequest = 3014,

        /// <summary>
        /// 3199 
        /// </summary>
        GridVisibilityAgentComponent = 3199,

        /// <summary>
        /// 3257 非消耗性动作修改
        /// </summary>
        NotCostActionPowerActionModifaction = 3257,

        /// <summary>
        /// 3427 道具带参数-时间
        /// </summary>
        ItemParamExpireTime = 3427,

        /// <summary>
        /// 3569 
        /// </summary>
        ComponentDbWrapper = 3569,

        /// <summary>
        /// 3673 激活世界地图
        /// </summary>
        StageResultActiveWorldMapComponent = 3673,

        /// <summary>
        /// 4000 
        /// </summary>
        GameStartMsg = 4000,

        /// <summary>
        /// 4001 战斗结果 
        /// </summary>
        GameResultMsg = 4001,

        /// <summary>
        /// 4002 战斗-回合消息 
        /// </summary>
        GameRoundMsg = 4002,

        /// <summary>
        /// 4003 
        /// </summary>
        GameCreateResponse = 4003,

        /// <summary>
        /// 4004 
        /// </summary>
        GameEnterRequest = 4004,

        /// <summary>
        /// 4005 战斗-实体移除
        /// </summary>
        GameEntityRemoveMsg = 4005,

        /// <summary>
        /// 4006 战斗-实体添加
        /// </summary>
        GameEntityAddMsg = 4006,

        /// <summary>
        /// 4007 战斗-数据统一单位发包消息
        /// </summary>
        GamePackMsg = 4007,

        /// <summary>
        /// 4257 游戏服-工作世界入口组件
        /// </summary>
        LoWorldEntryComponent = 4257,

        /// <summary>
        /// 4498 战斗回合-数据
        /// </summary>
        RoundRuntimeData = 4498,

        /// <summary>
        /// 4965 
        /// </summary>
        PlayerMopUpStageRequest = 4965,

        /// <summary>
        /// 5000 
        /// </summary>
        MapStartMsg = 5000,

        /// <summary>
        /// 5001 
        /// </summary>
        MapCreateResponse = 5001,

        /// <summary>
        /// 5002 
        /// </summary>
        MapPlayerUpdateMsg = 5002,

        /// <summary>
        /// 5003 
        /// </summary>
        MapEntityAddMsg = 5003,

        /// <summary>
        /// 5004 
        /// </summary>
        MapEntityRemoveMsg = 5004,

        /// <summary>
        /// 5005 
        /// </summary>
        MapModifactionMsg = 5005,

        /// <summary>
        /// 5024 移除探索道具修改
        /// </summary>
        ExploreItemRemoveModifaction = 5024,

        /// <summary>
        /// 5196 行动-世界探险组件
        /// </summary>
        ActionWorldAdventureComponent = 5196,

        /// <summary>
        /// 5309 行为-关卡-提交
        /// </summary>
        StageBehSubmitComponent = 5309,

        /// <summary>
        /// 5490 格子-地面组件
        /// </summary>
        GridGroundComponent = 5490,

        /// <summary>
        /// 5550 
        /// </summary>
        PlayerOpenChestRequest = 5550,

        /// <summary>
        /// 5557 
        /// </summary>
        PlayerEquipSkillRequest = 5557,

        /// <summary>
        /// 5591 
        /// </summary>
        GameMonsterInfoList = 5591,

        /// <summary>
        /// 5639 
        /// </summary>
        PlayerFastHangUpData = 5639,

        /// <summary>
        /// 5663 关卡结果-奖励组件
        /// </summary>
        StageResultAwardDynComponent = 5663,

        /// <summary>
        /// 5977 
        /// </summary>
        BattleComponent = 5977,

        /// <summary>
        /// 6401 
        /// </summary>
        PlayerEquipLevelUpResponse = 6401,

        /// <summary>
        /// 6814 
        /// </summary>
        PlayerAwardRequest = 6814,

        /// <summary>
        /// 6976 装备-代理组件
        /// </summary>
        EquipAgentComponent = 6976,

        /// <summary>
        /// 6991 道具代理组件
        /// </summary>
        ItemAgentComponent = 6991,

        /// <summary>
        /// 7299 关卡结果-随机状态
        /// </summary>
        StageResultRandomStateComponent = 7299,

        /// <summary>
        /// 7540 
        /// </summary>
        PlayerDebugMoveRequest = 7540,

        /// <summary>
        /// 8105 怪组件
        /// </summary>
        MonsterComponent = 8105,

        /// <summary>
        /// 8374 网格移动组件
        /// </summary>
        GridMoverComponent = 8374,

        /// <summary>
        /// 8704 怪兽发生器
        /// </summary>
        MonsterSpawnerComponent = 8704,

        /// <summary>
        /// 9013 ai战斗组件
        /// </summary>
        AiBattleComponent = 9013,

        /// <summary>
        /// 9850 
        /// </summary>
        TransformComponent = 9850,

        /// <summary>
        /// 10893 
        /// </summary>
        PlayerStageBattleRequest = 10893,

        /// <summary>
        /// 11402 
        /// </summary>
        Player = 11402,

        /// <summary>
        /// 12026 
        /// </summary>
        AsCookie = 12026,

        /// <summary>
        /// 12089 
        /// </summary>
        SourceInfo = 12089,

        /// <summary>
        /// 12200 
        /// </summary>
        PlayerDebugStageMopupRequest = 12200,

        /// <summary>
        /// 12412 
        /// </summary>
        PlayerWorldTransferRequest = 12412,

        /// <summary>
        /// 12718 账户数据
        /// </summary>
        AccountData = 12718,

        /// <summary>
        /// 13473 舞台发生器
        /// </summary>
        StageSpawnerComponent = 13473,

        /// <summary>
        /// 13528 
        /// </summary>
        PlayerWearEquipRequest = 13528,

        /// <summary>
        /// 14456 
        /// </summary>
        PlayerGameEndListenerData = 14456,

        /// <summary>
        /// 14531 装备-改变调试修改
        /// </summary>
        DebugChangeEquipModifaction = 14531,

        /// <summary>
        /// 15400 行动-网格移动组件
        /// </summary>
        ActionGridMoveComponent = 15400,

        /// <summary>
        /// 15451 
        /// </summary>
        LoEventComponent = 15451,

        /// <summary>
        /// 15716 战斗结束-玩家数据放置用户信息组件
        /// </summary>
        PlayerGameEndUserData = 15716,

        /// <summary>
        /// 16324 
        /// </summary>
        MapPlayerInfo = 16324,

        /// <summary>
        /// 16558 状态死亡组件
        /// </summary>
        StatusDieComponent = 16558,

        /// <summary>
        /// 17206 
        /// </summary>
        PlayerEquipLevelUpRequest = 17206,

        /// <summary>
        /// 17342 行动-基础组件
        /// </summary>
        ActionBaseComponent = 17342,

        /// <summary>
        /// 17381 角色组件
        /// </summary>
        MapCharacterComponent = 17381,

        /// <summary>
        /// 18148 
        /// </summary>
        GamePlayerInfo = 18148,

        /// <summary>
        /// 18179 行动-不消耗体力组件
        /// </summary>
        ActionNotCostActionPowerComponent = 18179,

        /// <summary>
        /// 18320 
        /// </summary>
        PlayerStartTravelRequest = 18320,

        /// <summary>
        /// 18765 关卡结束-激活
        /// </summary>
        StageResultEntryActiveComponent = 18765,

        /// <summary>
        /// 18869 
        /// </summary>
        PlayerStageSubmitRequest = 18869,

        /// <summary>
        /// 19058 
        /// </summary>
        PlayerStageStageRequest = 19058,

        /// <summary>
        /// 19265 道具带参数-技能
        /// </summary>
        ItemParamSkill = 19265,

        /// <summary>
        /// 19697 添加探索道具修改
        /// </summary>
        ExploreItemAddModifaction = 19697,

        /// <summary>
        /// 19755 探索发生器
        /// </summary>
        AreaExploreSpawnerComponent = 19755,

        /// <summary>
        /// 19800 
        /// </summary>
        LogicComponent = 19800,

        /// <summary>
        /// 19947 道具带参数-自动增加
        /// </summary>
        ItemParamAutoIncrease = 19947,

        /// <summary>
        /// 20207 穿戴装备修改
        /// </summary>
        WearEquipModifaction = 20207,

        /// <summary>
        /// 20692 
        /// </summary>
        PlayerHangUpDataUpdateMsg = 20692,

        /// <summary>
        /// 20901 
        /// </summary>
        PlayerSkillLevelUpResponse = 20901,

        /// <summary>
        /// 21321 
        /// </summary>
        PlayerMopUpStageResponse = 21321,

        /// <summary>
        /// 21640 关卡结果-自身状态修改
        /// </summary>
        StageResultSelfStateUpdateComponent = 21640,

        /// <summary>
        /// 21833 
        /// </summary>
        PlayerDebugChangeSkillRequest = 21833,

        /// <summary>
        /// 22245 
        /// </summary>
        PlayerStartStageRequest = 22245,

        /// <summary>
        /// 22677 关卡结果-添加体力组件
        /// </summary>
        StageResultAddActionPowerComponent = 22677,

        /// <summary>
        /// 22735 更新网格位置修改
        /// </summary>
        UpdateGridPosModifaction = 22735,

        /// <summary>
        /// 23408 技能数据
        /// </summary>
        SkillData = 23408,

        /// <summary>
        /// 23911 
        /// </summary>
        GameMonsterInfo = 23911,

        /// <summary>
        /// 24327 道具带参数-家具
        /// </summary>
        ItemParamFurniture = 24327,

        /// <summary>
        /// 24693 道具带参数-装备
        /// </summary>
        ItemParamEquip = 24693,

        /// <summary>
        /// 24797 
        /// </summary>
        MapComponent = 24797,

        /// <summary>
        /// 24821 
        /// </summary>
        GamePosData = 24821,

        /// <summary>
        /// 25421 从背包里删除物品
        /// </summary>
        PlayerRemoveItemsMsg = 25421,

        /// <summary>
        /// 25653 行为-基础组件
        /// </summary>
        LoBehaviourComponent = 25653,

        /// <summary>
        /// 25950 
        /// </summary>
        AAALoginResponse = 25950,

        /// <summary>
        /// 26073 行为-关卡组件
        /// </summary>
        StageBehStageComponent = 26073,

        /// <summary>
        /// 26123 实体可见性代理组件
        /// </summary>
        EntityVisibilityAgentComponent = 26123,

        /// <summary>
        /// 26154 
        /// </summary>
        EcComponent = 26154,

        /// <summary>
        /// 26334 奖励数据
        /// </summary>
        AwardData = 26334,

        /// <summary>
        /// 26414 
        /// </summary>
        AAALoginRequest = 26414,

        /// <summary>
        /// 26690 可见性-行动组件
        /// </summary>
        VisibilityActionComponent = 26690,

        /// <summary>
        /// 26880 
        /// </summary>
        PlayerGetWorldMapProgressRewardRequest = 26880,

        /// <summary>
        /// 26893 关卡-等级
        /// </summary>
        StageConLevelComponent = 26893,

        /// <summary>
        /// 27050 
        /// </summary>
        StatusComponent = 27050,

        /// <summary>
        /// 27356 游戏角色组件
        /// </summary>
        GameCharacterComponent = 27356,

        /// <summary>
        /// 27559 
        /// </summary>
        PlayerStageSubmitSimpleData = 27559,

        /// <summary>
        /// 27798 
        /// </summary>
        PlayerHomeRandomRewardMsg = 27798,

        /// <summary>
        /// 28104 
        /// </summary>
        AreaAgentComponent = 28104,

        /// <summary>
        /// 28131 
        /// </summary>
        PlayerHangUpData = 28131,

        /// <summary>
        /// 28579 移除数据错误码
        /// </summary>
        RemoveDataErrorCode = 28579,

        /// <summary>
        /// 29121 行为-出生组件
        /// </summary>
        LoBehaviourSpawnComponent = 29121,

        /// <summary>
        /// 29585 
        /// </summary>
        PlayerTaskUpdateMsg = 29585,

        /// <summary>
        /// 29615 状态属性组件
        /// </summary>
        StatusPropComponent = 29615,

        /// <summary>
        /// 29738 
        /// </summary>
        ContainerDbWraper = 29738,

        /// <summary>
        /// 29826 
        /// </summary>
        LoLevelComponent = 29826,

        /// <summary>
        /// 30110 状态自动销毁组件
        /// </summary>
        StatusAutoDestroyComponent = 30110,

        /// <summary>
        /// 30174 脱去装备修改
        /// </summary>
        TakeOffEquipModifaction = 30174,

        /// <summary>
        /// 30482 
        /// </summary>
        PlayerItemSplitRequest = 30482,

        /// <summary>
        /// 30648 关卡-状态更新修改
        /// </summary>
        StageStateUpdateModifaction = 30648,

        /// <summary>
        /// 30866 行为-摧毁组件
        /// </summary>
        LoBehaviourDestroyComponent = 30866,

        /// <summary>
        /// 30925 战斗回合-消息
        /// </summary>
        GameStepMsg = 30925,

        /// <summary>
        /// 30982 
        /// </summary>
        PlayerDebugApplySkillRequest = 30982,

        /// <summary>
        /// 31255 技能代理组件
        /// </summary>
        SkillAgentComponent = 31255,

        /// <summary>
        /// 31414 行为-状态组件
        /// </summary>
        LoEventStageStateComponent = 31414,

        /// <summary>
        /// 31821 应用调试技能修改
        /// </summary>
        DebugChangeSkillModifaction = 31821,

        /// <summary>
        /// 31892 
        /// </summary>
        StageResultChangeMapComponent = 31892,

        /// <summary>
        /// 33669 
        /// </summary>
        PlayerStageTouchRequest = 33669,

        /// <summary>
        /// 34000 碰撞组件
        /// </summary>
        HitComponent = 34000,

        /// <summary>
        /// 34288 单项奖励数据
        /// </summary>
        PlayerSingleAwardData = 34288,

        /// <summary>
        /// 34324 
        /// </summary>
        TestDb = 34324,

        /// <summary>
        /// 34607 关卡结束-体力信息
        /// </summary>
        StageResultNotCostActionPowerComponent = 34607,

        /// <summary>
        /// 34886 道具合并
        /// </summary>
        PlayerItemMergeRequest = 34886,

        /// <summary>
        /// 34989 动态奖励组件
        /// </summary>
        LoAwardDynComponent = 34989,

        /// <summary>
        /// 35044 
        /// </summary>
        LoGridTransformComponent = 35044,

        /// <summary>
        /// 35066 
        /// </summary>
        StatusHitSkillComponent = 35066,

        /// <summary>
        /// 35154 
        /// </summary>
        StageBehTouchComponent = 35154,

        /// <summary>
        /// 35324 
        /// </summary>
        BehKnockFlyComponent = 35324,

        /// <summary>
        /// 35859 游戏调试中心组件
        /// </summary>
        GameDebugCenterComponent = 35859,

        /// <summary>
        /// 35864 行动-代理组件
        /// </summary>
        ActionAgentComponent = 35864,

        /// <summary>
        /// 35961 探索世界结束
        /// </summary>
        WorldExploreEndMsg = 35961,

        /// <summary>
        /// 36175 
        /// </summary>
        PlayerTravelData = 36175,

        /// <summary>
        /// 36211 行动-探索移动组件
        /// </summary>
        ActionExploreMoveComponent = 36211,

        /// <summary>
        /// 36268 关卡结果-状态更新
        /// </summary>
        StageResultStateUpdateComponent = 36268,

        /// <summary>
        /// 36677 
        /// </summary>
        UnlockPosData = 36677,

        /// <summary>
        /// 38538 出生解锁组件
        /// </summary>
        LoSpawnUnlockComponent = 38538,

        /// <summary>
        /// 38847 角色控制器调试元素组件
        /// </summary>
        DebugCharacterControllerComponent = 38847,

        /// <summary>
        /// 38858 网格变换组件
        /// </summary>
        GridTransformComponent = 38858,

        /// <summary>
        /// 39268 世界-舞台组件
        /// </summary>
        WorldStageComponent = 39268,

        /// <summary>
        /// 40365 
        /// </summary>
        PlayerSkillLevelUpRequest = 40365,

        /// <summary>
        /// 40390 可见性-隐藏组件
        /// </summary>
        VisibilityHideComponent = 40390,

        /// <summary>
        /// 41214 等级组件
        /// </summary>
        LevelComponent = 41214,

        /// <summary>
        /// 41609 游戏战斗怪组件
        /// </summary>
        GameMonsterNormalComponent = 41609,

        /// <summary>
        /// 41660 成功-怪死亡组件
        /// </summary>
        GameSucMonsterDieComponent = 41660,

        /// <summary>
        /// 42015 
        /// </summary>
        PlayerAwardMsg = 42015,

        /// <summary>
        /// 42177 
        /// </summary>
        PlayerTakeOffEquipRequest = 42177,

        /// <summary>
        /// 42396 游戏逻辑组件
        /// </summary>
        GameLogicComponent = 42396,

        /// <summary>
        /// 42799 冒险发生器
        /// </summary>
        AdventureSpawnerComponent = 42799,

        /// <summary>
        /// 42900 属性组件
        /// </summary>
        PropComponent = 42900,

        /// <summary>
        /// 43510 
        /// </summary>
        FactionInfo = 43510,

        /// <summary>
        /// 43828 状态计数技能组件
        /// </summary>
        StatusCountSkillComponent = 43828,

        /// <summary>
        /// 43922 
        /// </summary>
        ItemParamSelectable = 43922,

        /// <summary>
        /// 44040 行动组件
        /// </summary>
        ActionComponent = 44040,

        /// <summary>
        /// 44242 状态立即销毁组件
        /// </summary>
        ImmediateDestroyComponent = 44242,

        /// <summary>
        /// 44586 关卡结果-位置
        /// </summary>
        StageResultPosVisibilityComponent = 44586,

        /// <summary>
        /// 45185 游戏失败-玩家死亡组件
        /// </summary>
        GameFailedPlayerDieComponent = 45185,

        /// <summary>
        /// 45579 
        /// </summary>
        AwardSourceData = 45579,

        /// <summary>
        /// 46120 关卡结果-生成单体组件
        /// </summary>
        StageResultSpawnSingleComponent = 46120,

        /// <summary>
        /// 46325 作用世界-舞台组件
        /// </summary>
        LoWorldStageComponent = 46325,

        /// <summary>
        /// 46979 
        /// </summary>
        PlayerAwardResponse = 46979,

        /// <summary>
        /// 47592 
        /// </summary>
        EcContainer = 47592,

        /// <summary>
        /// 47925 游戏服-工作行为状态修改组件
        /// </summary>
        LoBehaviourStateUpdateComponent = 47925,

        /// <summary>
        /// 48293 
        /// </summary>
        VisibilityGridComponent = 48293,

        /// <summary>
        /// 49353 
        /// </summary>
        PlayerEquipRefineRequest = 49353,

        /// <summary>
        /// 49509 
        /// </summary>
        PlayerEquipRefineResponse = 49509,

        /// <summary>
        /// 49619 
        /// </summary>
        AsGameEnd = 49619,

        /// <summary>
        /// 49621 玩家生成器
        /// </summary>
        PlayerSpawnerComponent = 49621,

        /// <summary>
        /// 49633 出生可见组件
        /// </summary>
        LoSpawnVisibleComponent = 49633,

        /// <summary>
        /// 49744 
        /// </summary>
        PlayerStageLandRequest = 49744,

        /// <summary>
        /// 49967 
        /// </summary>
        GameComponent = 49967,

        /// <summary>
        /// 50316 
        /// </summary>
        PlayerWorldMapUpdateData = 50316,

        /// <summary>
        /// 50410 任务数据
        /// </summary>
        TaskData = 50410,

        /// <summary>
        /// 50518 角色组件
        /// </summary>
        CharacterComponent = 50518,

        /// <summary>
        /// 51253 角色生成器
        /// </summary>
        MapCharacterSpawnerComponent = 51253,

        /// <summary>
        /// 51265 
        /// </summary>
        RoundDriverComponent = 51265,

        /// <summary>
        /// 51486 动作-运行数据
        /// </summary>
        ActionRuntimeData = 51486,

        /// <summary>
        /// 51661 关卡结果-修改hp百分比
        /// </summary>
        StageResultModifyHpPercentComponent = 51661,

        /// <summary>
        /// 52002 
        /// </summary>
        DeviceData = 52002,

        /// <summary>
        /// 52097 
        /// </summary>
        ActionPowerUpdateModifaction = 52097,

        /// <summary>
        /// 52684 
        /// </summary>
        PlayerWorldMapData = 52684,

        /// <summary>
        /// 52962 行动-技能移动组件
        /// </summary>
        ActionSkillMoveComponent = 52962,

        /// <summary>
        /// 53580 世界组件
        /// </summary>
        WorldComponent = 53580,

        /// <summary>
        /// 53783 游戏结束组件
        /// </summary>
        GameEndComponent = 53783,

        /// <summary>
        /// 54196 存活时间组件
        /// </summary>
        TimeToLiveComponent = 54196,

        /// <summary>
        /// 54315 
        /// </summary>
        AuthInfo = 54315,

        /// <summary>
        /// 54838 行为-战斗
        /// </summary>
        StageBehBattleComponent = 54838,

        /// <summary>
        /// 54916 关卡-行为-地图
        /// </summary>
        StageBehStageMaComponent = 54916,

        /// <summary>
        /// 55300 
        /// </summary>
        ItemData = 55300,

        /// <summary>
        /// 55486 激活入口修改
        /// </summary>
        EntryActiveModifaction = 55486,

        /// <summary>
        /// 55722 关卡-行为-地图固定
        /// </summary>
        StageBehStageMaFixComponent = 55722,

        /// <summary>
        /// 55757 关卡结果-奖励组件
        /// </summary>
        StageResultAwardComponent = 55757,

        /// <summary>
        /// 55939 
        /// </summary>
        PlayerMapCreateCharacterRequest = 55939,

        /// <summary>
        /// 56068 舞台生成数据
        /// </summary>
        StageSpawnData = 56068,

        /// <summary>
        /// 56114 
        /// </summary>
        ExploreHpUpdateModifaction = 56114,

        /// <summary>
        /// 56120 网格可见性更新修改
        /// </summary>
        GridVisibilityUpdateModifaction = 56120,

        /// <summary>
        /// 56967 世界-探险组件
        /// </summary>
        WorldAdventureComponent = 56967,

        /// <summary>
        /// 57140 行动-传送门
        /// </summary>
        ActionTransferComponent = 57140,

        /// <summary>
        /// 57145 可见性组件
        /// </summary>
        VisibilityComponent = 57145,

        /// <summary>
        /// 57199 世界-入口组件
        /// </summary>
        WorldEntryComponent = 57199,

        /// <summary>
        /// 57638 道具带参数
        /// </summary>
        ItemParam = 57638,

        /// <summary>
        /// 57988 
        /// </summary>
        MapGameEndRequest = 57988,

        /// <summary>
        /// 58547 被动技能代理组件
        /// </summary>
        PassiveSkillAgentComponent = 58547,

        /// <summary>
        /// 58752 位置2D用短类型
        /// </summary>
        Pos2dw = 58752,

        /// <summary>
        /// 59092 
        /// </summary>
        PlayerRemoveItemsResponse = 59092,

        /// <summary>
        /// 59120 
        /// </summary>
        LoTransformComponent = 59120,

        /// <summary>
        /// 59476 技能组件
        /// </summary>
        SkillComponent = 59476,
	}
	
}
