/*
 * Applies a world-map update for one map index: stage states and entry flags are updated first,
 * then unlocked positions are added and locked positions removed.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgPlayerWorldMapDataUpdate
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerWorldMapDataUpdate");
        var msg = data.data as PlayerWorldMapUpdateData;
        MeManager.MainPlayer.UpdateWorldMapData(msg.MapIndex,msg.StageStateDict,msg.EntryActiveDict);
        MeManager.MainPlayer.AddWorldMapUnlockPos(msg.MapIndex, msg.UnlockPosSet);
        MeManager.MainPlayer.RemoveWorldMapUnlockPos(msg.MapIndex, msg.LockPosSet);
    }

}
