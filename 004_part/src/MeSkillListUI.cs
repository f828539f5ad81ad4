/*
 * Rebuilds the skill list for the player's entity whenever the player's character changes.
 */
using Common;

public class MeSkillListUI : MeCharacterUIBase
{
    public SkillListUI mySkillListUI;

    protected override void HandleMeCharacterUpdate()
    {
        mySkillListUI.Init(GameRoot.Instance.myMeCharacter.myEntity);
    }
}
