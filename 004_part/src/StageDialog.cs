/*
 * Fills a stage dialog's shared name, icon and description, then hands the stage to every StageUI
 * component on the same GameObject. That is how each specialised panel receives its data. Each
 * shared field is optional and skipped when unassigned.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class StageDialog : MonoBehaviour
{
    public Text myStageName;
    public Transform myIconSlot;
    public Text myStageDesc;
    public void Init(MyWorldStage stage)
    {
        if (myStageName != null)
        {
            myStageName.text = Formula.GetEcEntityName(stage.myEntity.ClassId);
        }
        if (myIconSlot != null)
        {

            // Clears the slot first so a reopened dialog does not stack icons.
            UIUtils.DestroyChildren(myIconSlot);
            UIUtils.Instantiate(stage.myIconPrefab, myIconSlot, false);
        }
        if (myStageDesc != null)
        {
            myStageDesc.text = Formula.GetEcEntityDesc(stage.myEntity.ClassId);
        }
        foreach (var ui in GetComponents<StageUI>())
        {
            ui.Init(stage);
        }
    }
}
