/*
 * Records a cleared stage for the main player by raising its count by one, then updates state by
 * the stage's configured part kind.
 */
using System.Net.WebSockets;
using Common;
using Config;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgPlayerStageComplete
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerStageComplete");
        var msg = data.data as IntData;
        // The count is read and written back before the checks below, so they see the count
        // including this clear.
        MeManager.MainPlayer.SetStageCount(msg.Val,MeManager.MainPlayer.GetStageCount(msg.Val) + 1);
        var info = ConfigManager.Instance.GetParser<StageInfoParser>().Get(msg.Val);
        var battlefieldInfo = info.PartInfo as StagePartInfoDemonBattlefield;
        // Demon battlefield stages store their layer as the player's battlefield layer.
        if(battlefieldInfo != null)
        {
            MeManager.MainPlayer.DemonBattlefieldLayer = battlefieldInfo.Layer;
        }
        // Picture stages unlock their picture in console data only on the clear that brings the
        // count to exactly 1.
        if(info.PartInfo is StagePartInfoPicture 
            && MeManager.MainPlayer.GetStageCount(msg.Val) == 1)
        {
            ConsoleDataManager.Instance.Set(ConsoleDataManager.ConsoleDataKey.UnlockPicture, msg.Val);
        }
    }
}
