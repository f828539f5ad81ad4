/*
 * Sends a connect request carrying the player id, cookie and version to the player manager RPC
 * channel. It logs the returned error code and passes it to the optional callback without changing
 * any local state.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPMConnect
{
    public static void DoOperation(long playerId, int cookie, string version, Callback callback = null)
    {
        LogUtils.Info("OperPMConnect");

        var req = new PMConnectRequest();
        req.PlayerId = playerId;
        req.Cookie = cookie;
        req.Version = version;

        MyNetwork.Instance.PlayerManagerRpc(PM_PacketId.Connect, req, (data, ec) =>
        {
            LogUtils.Info(string.Format("OperPMConnect response, {0}", ec));

            if (callback != null)
            {
                callback(ec);
            }
        });
    }

    public delegate void Callback(int errCode);
}
