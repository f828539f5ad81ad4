/*
 * Writes the current stage's name into a localized text once the game is initialised.
 */
using Common;

public class GameCurrentStageText : GameUIBase
{
    public MultiLanguageText myText;

    protected override void Init()
    {
        base.Init();
        myText.Format(Formula.GetStageName(MeManager.MainGame.StageId));
    }
}
