/*
 * Asks the server to create a character at an entry of an explore map. There is no per-call
 * callback; success is broadcast through the static event.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;

public class OperPlayerExploreCreateCharacter
{
    /// <summary>
    /// Shared by every caller and raised only on EC_Success, after the cost items in the reply have
    /// been removed.
    /// </summary>
    public static event Action OnSuccess;

    public static void DoOperation(long mapId, int entryIndex)
    {
        var req = new PlayerMapCreateCharacterRequest()
        {
            MapId = mapId,
            EntryIndex = entryIndex
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.ExploreCreateCharacter, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                var rep = data as PlayerRemoveItemsResponse;
                MeManager.MainPlayer.RemoveItemByIndex(rep.Items, rep.SourceData);

                OnSuccess?.Invoke();
            }
        });
    }
}
