/*
 * On Start, shows the icon of the main monster from the first monster data entry. If the icon
 * sprite cannot be loaded, the monster list is written to the error log.
 */
using Common;
using UnityEngine;

public class MyStageBehStageMaFix : MyComponent<StageBehStageMaFixComponent, StageBehStageMaFixComponentInfo>
{
    public SpriteRenderer myMonsterSprite;

    void Start()
    {
        if (myMonsterSprite != null)
        {
            // Only the first MonsterDataList entry decides the icon.
            int monsterId = Formula.GetMainMonster(Component.MonsterDataList[0].Monsters);
            myMonsterSprite.sprite = ResourceManager.Instance.LoadSprite(Formula.GetMonsterIcon(monsterId));
            if(myMonsterSprite.sprite == null)
            {
                LogUtils.Error(string.Format("monster sprite not found, monsterId:{0} monsters:{1}", monsterId, JsonUtils.ToJson(Component.MonsterDataList[0].Monsters)));
            }
        }
    }
}
