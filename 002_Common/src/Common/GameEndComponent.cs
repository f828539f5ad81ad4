/*
 * Records the end of a game and announces it. DoEnd sets IsGameEnd and WinFaction before raising
 * OnGameEnd, so handlers see the final state. The game id passed to handlers is the container's
 * Id.
 */
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    [MessagePackObject(false)]
    public class GameEndComponent : GameLogicComponent
    {
        public delegate void GameEndDel(long gameId, int winFaction);
        public event GameEndDel OnGameEnd;

        [Key(0)]
        public bool IsGameEnd;

        /// <summary>
        /// Stays -1 until DoEnd sets a winner.
        /// </summary>
        [Key(1)]
        public int WinFaction = -1;

        public void DoEnd(int winFaction)
        {
            IsGameEnd = true;
            WinFaction = winFaction;

            if(OnGameEnd != null)
                OnGameEnd(Container.Id, winFaction);
        }

        public override ushort GetOpCode()
        {
            return 53783;
        }
    }
}
