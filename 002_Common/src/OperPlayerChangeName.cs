/*
 * Asks the server to rename the player. MainPlayer.Name is updated only when EC_Success comes
 * back, and the callback gets every code.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerChangeName
{
    public static void DoOperation(string name, Action<int> callback)
    {
        var req = new StringData()
        {
            Val = name
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.ChangeName, req, (data, ec) =>
        {
            // On failure the cached name stays as it was, but the callback below still runs with
            // the error code.
            if (ec == ErrCode.EC_Success)
            {
                MeManager.MainPlayer.Name = name;
            }
            if (callback != null)
            {
                callback(ec);
            }
        });
    }
}
