/*
 * Asks the server to end travel with no payload. On EC_Success it calls EndTravel on the main
 * player, and it always hands the code to the callback if one is given.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerEndTravel
{
    public static void DoOperation(Action<int> callback)
    {
        MyNetwork.Instance.PlayerRPC(PacketId_Player.EndTravel, null, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                MeManager.MainPlayer.EndTravel();
            }
            callback?.Invoke(ec);
        });
    }
}
