// Stand-in for the game server (not in this code): its config tables and clock. It reads the same
// Resources/Config tables as the client, through the project's ConfigManager and parsers.
using System;
using System.Threading;
using Common;
using Config;
using GFrameCore;
using GodNetClient;
using UnityEngine;

namespace GameServer
{
	public static class GameData
	{
		/// <summary>
		/// Sets up the serializer as ConsoleInitProc does, then parses both phases as
		/// ConfigInitializer does; what this process has set up already (a client in the same
		/// process) is used as it is.
		/// </summary>
		public static void Load()
		{
			JsonUtils.Init();
			if (NetMessageRegister.Instance.Serializer == null)
			{
				NetMessageRegister.Instance.SetupSerializer(new NetMessageSerializer(new AutoMPG.RootSerializer()));
			}
			if (ConfigManager.Instance != null && ConfigManager.Instance.Status == ConfigManagerStatus.Parsed)
			{
				return;
			}
			var manager = new GameObject("ConfigManager").AddComponent<ConfigManager>();
			// kept across the scene loads of a client in the same process, as the client's root keeps it
			UnityEngine.Object.DontDestroyOnLoad(manager.gameObject);
			ConfigInject.Inject();
			manager.Initialize();
			Config.ParserTypes.Register();
			Common.ParserTypes.Register();
			Run(manager, ParsePhase.Launch, ConfigManagerStatus.BeforeParsingGame);
			Run(manager, ParsePhase.Game, ConfigManagerStatus.Parsed);
			TimeManager.Instance.Init();
			// the server's clock is the time itself
			TimeManager.Instance.HandleServerTime(Now(), true);
		}

		static void Run(ConfigManager manager, ParsePhase phase, ConfigManagerStatus done)
		{
			manager.StartCoroutine(manager.Parse(phase));
			while (manager.Status != done)
			{
				EngineLoop.Step();
				Thread.Sleep(1);
			}
		}

		// milliseconds that the server's clock runs ahead of the time (a test moves it on rather than wait)
		public static long ClockOffset;

		/// <summary>
		/// Milliseconds, in TimeManager's unit.
		/// </summary>
		public static long Now()
		{
			return TimeManager.TickToTime(DateTime.UtcNow.Ticks) + ClockOffset;
		}
	}
}
