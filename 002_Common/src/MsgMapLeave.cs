/*
 * Handles leaving a map: unknown map ids are ignored, a map that already holds its explore-end
 * message is only flagged destroyed, and any other map is removed.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgMapLeave
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgMapLeave");
        LongData msg = (LongData)data.data;
        var map = MeManager.Instance.GetMap(msg.Val);
        if (map == null)
        {
            return;
        }
        // Keeping the map registered leaves its WorldExploreEndMsg and PreRecord reachable.
        if (map.WorldExploreEndMsg != null)
        {
            map.MapDestroyed = true;
            return;
        }
        MeManager.Instance.RemoveMap(msg.Val);
    }
}
