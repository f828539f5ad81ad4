/*
 * On Start, shows the main monster icon of the first configured stage, but only when a sprite
 * renderer is set and the stage list is not empty.
 */
using Common;
using Config;
using UnityEngine;

public class MyStageBehStage : MyComponent<StageBehStageComponent, StageBehStageComponentInfo>
{
    public SpriteRenderer myMonsterSprite;

    void Start()
    {
        if (myMonsterSprite != null && Info.StageInfoList.Count > 0)
        {
            int stageId = Info.StageInfoList[0].StageId;
            StageInfo stageInfo = ConfigManager.Instance.GetParser<StageInfoParser>().Get(stageId);
            int monsterId = Formula.GetMainMonster(stageInfo.Monsters);
            // A monster id of 0 leaves the sprite unchanged.
            if (monsterId != 0)
            {
                myMonsterSprite.sprite = ResourceManager.Instance.LoadSprite(Formula.GetMonsterIcon(monsterId));
            }
        }
    }
}
