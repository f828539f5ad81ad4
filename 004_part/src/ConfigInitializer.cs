/*
 * Runs one-time startup of configuration data in a coroutine launched from Start. When a
 * ConfigManager exists in the scene and has not yet parsed, it injects config, initializes the
 * manager, registers parser types, parses the Launch phase and then the Game phase, and finally
 * initializes the game's singleton managers. The elapsed milliseconds of each stage are logged.
 * ParseConfigFinished tells listeners when this work is over.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Common;
using Config;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class ConfigInitializer : MonoBehaviour
{
    public event Action ParseConfigFinished;

    private void Start() {
        StartCoroutine(ParseConfig());
    }

    IEnumerator ParseConfig() {
        var configManager = FindObjectOfType<ConfigManager>();
        // The whole block is skipped when no ConfigManager is found or it is already Parsed, so a
        // second initializer does not re-run injection and parsing.
        if (configManager != null && configManager.Status != ConfigManagerStatus.Parsed) {
            var sw = new Stopwatch();
            sw.Start();

            Config.ConfigInject.Inject();
            configManager.Initialize();

            Config.ParserTypes.Register();
            Common.ParserTypes.Register();
            sw.Stop();
            Debug.LogFormat("初始化ConfigManager，耗时{0}ms", (long)sw.Elapsed.TotalMilliseconds);

            sw.Reset();
            sw.Start();
            // Yielding on the nested coroutine suspends until the Launch phase finishes, so Game
            // parsing never starts before it.
            yield return StartCoroutine(ConfigManager.Instance.Parse(Config.ParsePhase.Launch));
            sw.Stop();
            Debug.LogFormat("Launch阶段配置表解析完成，耗时{0}ms", (long)sw.Elapsed.TotalMilliseconds);

            sw.Reset();
            sw.Start();
            yield return StartCoroutine(ConfigManager.Instance.Parse(Config.ParsePhase.Game));
            sw.Stop();
            Debug.LogFormat("Game阶段配置表解析完成，耗时{0}ms", (long)sw.Elapsed.TotalMilliseconds);

            sw.Reset();
            sw.Start();
            InitManagers();
            sw.Stop();
            Debug.LogFormat("Managers初始化完成，耗时{0}ms", (long)sw.Elapsed.TotalMilliseconds);
        }
        // Raised on every path, including when parsing was skipped, so listeners are not left
        // waiting.
        ParseConfigFinished?.Invoke();
    }

    /// <summary>
    /// ComponentTypeManager is initialized before MyComponentTypeManager because the latter looks
    /// up component types through the former while building its map.
    /// </summary>
    void InitManagers() {
        TimeManager.Instance.Init();
        LogUtils.Info("TimeManager Inited");

        LanguageManager.Instance.Init();
        LogUtils.Info("LanguageManager Inited");

        VersionManager.Instance.Init();
        LogUtils.Info("VersionManager Inited");

        ItemManager.Instance.Init();
        LogUtils.Info("ItemManager Inited");

        ComponentTypeManager.Instance.Init();
        LogUtils.Info("ComponentTypeManager Inited");

        MyComponentTypeManager.Instance.Init();
        LogUtils.Info("MyComonentTypeManager Inited");

        LineNavigationManager.Instance.Init();
        LogUtils.Info("LineNavigationManager Inited");

        ItemGetManager.Instance.Init();
        LogUtils.Info("ItemGetManager Inited");

        DataRangersSdk.Instance.Init();
        LogUtils.Info("DataRangersSdk Inited");
    }
}
