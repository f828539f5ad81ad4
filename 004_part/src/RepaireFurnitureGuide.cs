/*
 * Guides claiming the repair-material rewards and repairing three furniture pieces. The coroutine
 * walks the reward ids and then the furniture ids, highlighting the matching entry of myTransfroms
 * for each one still pending and waiting until it is done; separately, while registered, any
 * repair dialog for a listed furniture piece that reaches the top gets its repair button
 * highlighted.
 */
using Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 引导修理家具和领取修理家具奖励
/// </summary>
public class RepaireFurnitureGuide : GuideEventBase
{
    public List<int> myGuideFixedRewardId = new List<int>
    {
        Const.GetRepairMaterialFixedRewardId, Const.GetRepairMaterialSecondFixedRewardId,
        Const.GetRepairMaterialThirdFixedRewardId, 
    };
    public List<int> myGuideFurnitureId = new List<int>
    {
        Const.BedId, Const.FlowerStandId, Const.CabinetId
    };
    public int myPrepareDialogId = 1;
    /// <summary>
    /// Indexed by position across both lists, reward entries first and then furniture, so it needs
    /// one entry per reward id plus one per furniture id.
    /// </summary>
    public List<RectTransform> myTransfroms;

    public override void RegisterGuide()
    {
        base.RegisterGuide();
        WindowManager.Instance.OnWindowChanged += Instance_OnWindowChanged;
    }

    public override void UnregisterGuide()
    {
        base.UnregisterGuide();
        // The null check keeps this from throwing when no WindowManager instance exists, such as
        // when OnDestroy calls it.
        if(WindowManager.Instance != null)
        {
            WindowManager.Instance.OnWindowChanged -= Instance_OnWindowChanged;
        }
    }

    /// <summary>
    /// Offered while any listed reward is claimable or any listed furniture piece is missing.
    /// </summary>
    public override bool NeedGuide()
    {
        foreach(var fixedId in myGuideFixedRewardId)
        {
            if(MeManager.MainPlayer.CanGetFixedReward(fixedId))
            {
                return true;
            }
        }
        foreach(var furnitureId in myGuideFurnitureId)
        {
            if(!MeManager.MainPlayer.HasItem(furnitureId))
            {
                return true;
            }
        }

        return false;
    }

    private void Instance_OnWindowChanged()
    {
        FurnitureRepaireDialog myDialog = WindowManager.Instance.GetTopWindow()?.GetComponent<FurnitureRepaireDialog>();
        if(myDialog == null)
        {
            return;
        }

        if(myGuideFurnitureId.Contains(myDialog.FurnitureId))
        {
            //弹出的对话框是修理对话框
            GuideMask.Instance.Play(myDialog.myRepaireBtn.GetComponent<RectTransform>());
        }

    }

    public override void Run()
    {
        base.StartCoroutine(Guide());

    }

    private IEnumerator Guide()
    {
        var dialog1 = WindowManager.Instance.Popup(WindowName.TALK_DIALOG).GetComponent<TalkDialog>();
        dialog1.Init(myPrepareDialogId);
        yield return new WaitUntil(() => dialog1.TalkFinish);

        //先提示领取奖励
        int index = 0;
        foreach(int fixedId in myGuideFixedRewardId)
        {
            if(MeManager.MainPlayer.CanGetFixedReward(fixedId))
            {
                GuideMask.Instance.Play(myTransfroms[index]);
            }
            // The index advances even for a skipped entry so later entries keep their positions;
            // for example, with the first reward already claimed, the second reward still uses
            // entry 1.
            index++;
            yield return new WaitWhile(() => MeManager.MainPlayer.CanGetFixedReward(fixedId));
        }

        //提示使用修理材料维修设备
        foreach(int furnitureId in myGuideFurnitureId)
        {
            if(!MeManager.MainPlayer.HasItem(furnitureId))
            {
                GuideMask.Instance.Play(myTransfroms[index]);
            }
            index++;
            yield return new WaitUntil(() => MeManager.MainPlayer.HasItem(furnitureId));
        }

        GuideMask.Instance.Close();
        NotifyGuideFinish();
    }
}
