/*
 * Numeric type tags, set by hand in blocks: the 100s, 2000 through 2700, 3000, 4000, 5000 and
 * 6000.
 */
namespace Common
{
	public enum LegacySerializeType
	{
		None = 0,

		/// <summary>
		/// Members after an explicit value count up from it, so EcEntity is 101 and
		/// AreaUnlockModifaction is 109.
		/// </summary>
		MySerializable = 100,
		EcEntity,
		Team,
		Corporation,
		AddRoundDataModifaction,
		RoundDriveModifaction,
		GameEndModifaction,
		RemoveRoundDataModifaction,
		NewRoundModifaction,
		AreaUnlockModifaction,

		/// <summary>
		/// This block runs from BoolData at 2000 to Vector3List at 2020.
		/// </summary>
		BoolData = 2000,
		IntData,
		IntDictData,
		IntList,
		StringData,
		StringArrayData,
		UIntData,
		LongData,
		LongList,
		IntBoolData,
		IntStringData,
		ObjData,
		ObjListData,
		StringIntListData,
		RequestData,
		ResponseData,
		MessageData,
		Vector3w,
		StringSet,
		IntSet,
		Vector3List,

		LogRequest = 2100,

		AAAPMAliveRequest = 2200,

		PMAliveResponse = 2300,
		PMConnectRequest,

		ManagerAliveData = 2500,
		BroadcastRequest,

		PCLoadOrPrepareResponse = 2600,
		PCCreateResponse,

		McPlayerOnlineResponse = 2700,

		/// <summary>
		/// PlayerConnectMsg is 3000 and PlayerChangeMapRequest is 3014; a member added at the end
		/// of a block takes the next number, while one inserted in the middle shifts every member
		/// after it.
		/// </summary>
		PlayerConnectMsg = 3000,
		PlayerTransferRequest,
		PlayerGameRecordMsg,
		PlayerAwardRequest,
		PlayerAwardRequestList,
		PlayerMapStopRequest,
		PlayerWorldExploreRequest,
		PlayerWorldFlyRequest,
		PlayerSwitchMapRequest,
		PlayerGameNextRoundRequest,
		PlayerStageSubmitRequest,
		PlayerHomeFurnitureEditRequest,
		PlayerBagUpdateMsg,
		PlayerMapMoveRequest,
		PlayerChangeMapRequest,

		GameStartMsg = 4000,
		GameResultMsg,
		GameRoundMsg,
		GameCreateResponse,
		GameEnterRequest,
		GameEntityRemoveMsg,
		GameEntityAddMsg,
		GamePackMsg,

		MapStartMsg = 5000,
		MapCreateResponse,
		MapPlayerUpdateMsg,
		MapEntityAddMsg,
		MapEntityRemoveMsg,
		MapModifactionMsg,
		WorldExploreMsg,

		DCAchievement = 6000,
	}
}
