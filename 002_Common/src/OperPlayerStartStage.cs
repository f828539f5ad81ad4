/*
 * Starts a stage by id and logs the request and the response. Items in the reply are removed from
 * the main player before the optional callback gets the code.
 */
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerStartStage
{
    public static void DoOperation(int stageId, Callback callback = null)
    {
        LogUtils.Info("OperPlayerStartStage:" + stageId);
        var req = new PlayerStartStageRequest();
        req.StageId = stageId;

        MyNetwork.Instance.PlayerRPC(PacketId_Player.StartStage, req, (data, ec) =>
        {
            LogUtils.Info(string.Format("OperPlayerStartStage response, {0}", ec));
            // Removal depends only on whether the payload is this type, not on ec. Any other
            // payload skips removal, but the callback still runs.
            var rep = data as PlayerRemoveItemsResponse;

            if (rep != null)
            {
                MeManager.MainPlayer.RemoveItemByIndex(rep.Items, rep.SourceData);
            }
            if (callback != null)
            {
                callback(ec);
            }
        });
    }

    public delegate void Callback(int errCode);
}
