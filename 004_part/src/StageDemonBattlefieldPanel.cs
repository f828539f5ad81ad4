/*
 * Each time the panel is enabled it waits one frame, then sizes the looping scroll list to the
 * highest layer. It then scrolls so the player's current layer comes first. Example: layer 5
 * refills from cell 4, which shows layer entry 5.
 */
using Common;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 魔界战场MainPanel
/// </summary>
public class StageDemonBattlefieldPanel : PlayerUIBase
{
    public LoopHorizontalScrollRect myScrollRect;

    private void OnEnable()
    {
        StartCoroutine(DelayInit());
    }

    private IEnumerator DelayInit()
    {
        yield return null;

        StagePartInfoDemonBattlefieldParser parser = Config.ConfigManager.Instance.GetParser<StagePartInfoDemonBattlefieldParser>();
        myScrollRect.totalCount = parser.MaxStageDemonBattlefieldLayer;
        myScrollRect.RefillCells(Mathf.Clamp(MeManager.MainPlayer.DemonBattlefieldLayer - 1, 0, parser.MaxStageDemonBattlefieldLayer), false);

    }
}
