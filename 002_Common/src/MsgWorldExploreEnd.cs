/*
 * Finishes a world exploration: the player's best score for that world map is raised when beaten,
 * and the previous best and the message are stored on the map.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgWorldExploreEnd
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgWorldExploreEnd");
        var msg = (WorldExploreEndMsg)data.data;
        // Read before the update, so the map keeps the old best; e.g. record 80 and score 95 save
        // 95 and set PreRecord to 80.
        var preRecord = MeManager.MainPlayer.GetWorldMapScoreRecord(msg.WorldMapIndex);
        if (msg.Score > preRecord)
        {
            MeManager.MainPlayer.SetWorldMapScoreRecord(msg.WorldMapIndex, msg.Score);
        }
        // The score record is saved even when the map is missing.
        var map = MeManager.Instance.GetMap(msg.MapId);
        if (map == null)
        {
            LogUtils.Error(string.Format("MsgWorldExploreEnd map not exist:{0}", msg.MapId));
            return;
        }
        map.PreRecord = preRecord;
        map.WorldExploreEndMsg = msg;
    }
}
