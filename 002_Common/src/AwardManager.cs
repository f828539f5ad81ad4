/*
 * Each award is first applied to the main player, then offered to the registered handlers in
 * registration order until one returns true. If no handler claims it, the message waits in
 * MsgList. RegisterHandler replays these waiting messages to each new handler, so a handler that
 * registers late still receives awards that arrived earlier.
 */
using Common;
using System.Collections.Generic;

// 收到的奖励的提示和处理
public class AwardManager
{
    public static AwardManager Instance = new AwardManager();

    // 针对不同的场景，相应地处理自己那边的数据对象
    public delegate bool AwardDel(PlayerAwardMsg msg);
    public List<AwardDel> AwardHandlerList = new List<AwardDel>();

    public List<PlayerAwardMsg> MsgList = new List<PlayerAwardMsg>();

    // 奖励应该加在人身上，UI来这里只是用来处理UI提示，包括但不限于飘字、粒子效果、音效

    public void Award(PlayerAwardMsg msg)
    {
        MeManager.MainPlayer.Award(msg.DataList, msg.SourceData);
        foreach (AwardDel del in AwardHandlerList)
        {
            if (del(msg))
            {
                return;
            }
        }
        MsgList.Add(msg);
    }

    public void RegisterHandler(AwardDel handler)
    {
        AwardHandlerList.Add(handler);
        for (int i = 0; i < MsgList.Count; i++)
        {
            if (handler(MsgList[i]))
            {
                MsgList.RemoveAt(i);
                // Stepping i back after RemoveAt keeps the message that shifted into slot i from
                // being skipped.
                i--;
            }
        }
    }

    public void RemoveHandler(AwardDel handler)
    {
        AwardHandlerList.Remove(handler);
    }
}
