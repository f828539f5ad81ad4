/*
 * Shows one skill's icon and its remaining cooldown in rounds. Init reads the skill data and
 * subscribes to the entity's round component and to the root entity's round driver. Either event
 * recomputes the cooldown. Init clears previous listeners first, so SkillListUI can call it again
 * on the same icon.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class GameSkillIcon : MonoBehaviour
{
    public Image myIcon;
    public MyEntity myEntity { get; set; }
    public int mySkillIndex { get; set; }
    public SkillData mySkillData { get; set; }

    public GameObject myCdObj;
    public Text myCdText;

    private MyRound myRoundComp;
    private MyRoundDriver myRoundDriver;

    public void Init(MyEntity entity, int skillIndex)
    {
        ClearListener();

        myEntity = entity;
        mySkillIndex = skillIndex;
        var skillAgent = entity.GetComponent<MySkillAgent>();
        // The skill data is taken once here; updated skills need another Init call.
        mySkillData = skillAgent.Component.GetSkillData(skillIndex);

        myRoundComp = entity.GetComponent<MyRound>();
        myRoundComp.Component.OnRoundUpdated += MyRoundComp_OnRoundUpdated;

        myRoundDriver = entity.myContainer.myRootEntity.GetComponent<MyRoundDriver>();
        myRoundDriver.OnRoundUpdate += Component_OnRoundUpdate;

        myIcon.sprite = ResourceManager.Instance.LoadSprite(Formula.GetEcEntityIcon(mySkillData.SkillClassId));
        UpdateCd();
    }

    private void OnDestroy()
    {
        ClearListener();
    }

    private void ClearListener()
    {
        if(myRoundComp != null)
        {
            myRoundComp.Component.OnRoundUpdated -= MyRoundComp_OnRoundUpdated;
        }
        if(myRoundDriver != null)
        {
            myRoundDriver.OnRoundUpdate -= Component_OnRoundUpdate;
        }
    }

    /// <summary>
    /// Remaining rounds are the cooldown minus the rounds since LastRound, plus 1. With a cooldown
    /// of 3 and a last use in round 5, round 6 shows 3, round 8 shows 1 and round 9 hides the
    /// counter.
    /// </summary>
    public void UpdateCd()
    {
        int useRound = myRoundComp.Component.Round - mySkillData.LastRound;
        int leaveRound = BattleFormula.SkillCD(mySkillData.Props) - useRound + 1;
        if(leaveRound > 0)
        {
            myCdObj.SetActive(true);
            myCdText.text = leaveRound.ToString();
        }
        else
        {
            myCdObj.SetActive(false);
        }
    }

    private void MyRoundComp_OnRoundUpdated(RoundComponent roundComp)
    {
        UpdateCd();
    }

    private void Component_OnRoundUpdate()
    {
        UpdateCd();
    }
}
