// Stand-in for the game server (not in this code): its accounts and their players, kept in memory
// while the server runs. A new player is built from the config tables.
using System;
using System.Collections.Generic;
using Common;
using Config;

namespace GameServer
{
	/// <summary>
	/// One account's player and its login state.
	/// </summary>
	public class PlayerState
	{
		public Player Player;
		// the handle that the client sends its player requests with (PlayerConnectMsg.Handle)
		public int Handle;
		// given by the last AAA login, checked by player-manager connect
		public int Cookie;
		// the connection that the player is linked to, null while offline
		public Connection Connection;
	}

	public class Accounts
	{
		// the first player id and player handle given out
		const long FIRST_PLAYER_ID = 10001;
		const int FIRST_PLAYER_HANDLE = 1001;

		// reward_config.csv row that lists a new player's items
		public const int NEW_PLAYER_REWARD = 1;

		private Dictionary<string, long> myAccounts = new Dictionary<string, long>();
		private Dictionary<long, PlayerState> myPlayers = new Dictionary<long, PlayerState>();
		private Random myRandom = new Random();

		// the accounts whose players are GM (Player.Gm): the server's setting, nothing else makes one
		public HashSet<string> GmAccounts = new HashSet<string>();

		/// <summary>
		/// The account's player, built on its first login.
		/// </summary>
		public PlayerState Login(string account, out bool isNew)
		{
			long id;
			isNew = !myAccounts.TryGetValue(account, out id);
			if (isNew)
			{
				id = FIRST_PLAYER_ID + myPlayers.Count;
				myAccounts.Add(account, id);
				myPlayers.Add(id, new PlayerState()
				{
					Player = NewPlayer(id),
					Handle = FIRST_PLAYER_HANDLE + myPlayers.Count,
				});
			}
			var state = myPlayers[id];
			state.Player.Gm = GmAccounts.Contains(account);
			state.Cookie = myRandom.Next(1, int.MaxValue);
			return state;
		}

		public PlayerState Get(long playerId)
		{
			PlayerState state;
			myPlayers.TryGetValue(playerId, out state);
			return state;
		}

		/// <summary>
		/// Level 1, realm and profession as Player starts them, at home, with the items that
		/// reward_config.csv row 1 lists (Server.GiveItems).
		/// </summary>
		public static Player NewPlayer(long id)
		{
			var player = new Player();
			player.Id = id;
			player.HangUpData.HangUpType = HangUpType.Home;
			player.HangUpData.HangUpStartTime = GameData.Now();
			player.LastOnlineTime = GameData.Now();
			player.LastHomeRandomRewardRefreshTime = GameData.Now();
			Server.GiveItems(player, ConfigManager.Instance.GetParser<RewardConfigInfoParser>().Get(NEW_PLAYER_REWARD).Reward, SourceOperate.PlayerInit);
			// the first world map of map_world.csv is open to explore from the start, and the player hangs up on it
			var firstMap = ConfigManager.Instance.GetParser<WorldMapInfoParser>().SortedInfo[0].Index;
			player.ActiveWorldMap(firstMap);
			player.HangUpData.HangUpMapIndex = firstMap;
			// the realm's events keep the level in step, as on the client
			player.ClientInit();
			return player;
		}
	}
}
