/*
 * Asks the server to set the player's icon to the given string. MainPlayer.Icon is updated only
 * when EC_Success comes back, and the callback gets every code.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerChangeIcon
{
    public static void DoOperation(string icon, Action<int> callback)
    {
        var req = new StringData()
        {
            Val = icon
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.ChangeIcon, req, (data, ec) =>
        {
            // On failure the cached icon stays as it was, but the callback below still runs with
            // the error code.
            if (ec == ErrCode.EC_Success)
            {
                MeManager.MainPlayer.Icon = icon;
            }
            if (callback != null)
            {
                callback(ec);
            }
        });
    }
}
