/*
 * Row of skill icons for one entity. Init destroys the old icons, drops the old listeners and
 * builds one GameSkillIcon per skill slot. A null entity leaves the row empty. Skill apply and end
 * events move a highlight and scale the active icon. Skill update events refresh an icon in place
 * or append one at the end.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillListUI : MonoBehaviour
{
    public GameObject myIconPrefab;
    public Transform myIconSlot;
    public GameObject myCurSkillObj;

    public Vector3 myCurSkillScale = new Vector3(1.1f, 1.1f, 1.1f);

    private MySkillAgent mySkillAgent;
    private List<GameSkillIcon> myIconList = new List<GameSkillIcon>();
    /// <summary>
    /// -1 until the first skill is applied.
    /// </summary>
    private int myCurIndex = -1;

    public void Init(MyEntity entity)
    {
        foreach (var icon in myIconList)
        {
            Destroy(icon.gameObject);
        }
        myIconList.Clear();

        // Must run before mySkillAgent is replaced; otherwise handlers stay attached to the
        // previous agent.
        ClearListener();

        if (entity == null)
        {
            return;
        }

        mySkillAgent = entity.GetComponent<MySkillAgent>();
        for (int i = 0; i < mySkillAgent.Component.SkillDatas.Count; i++)
        {
            AddIcon(entity, i);
        }
        mySkillAgent.OnSkillApply += MySkillAgent_OnSkillApply;
        mySkillAgent.OnSkillEnd += MySkillAgent_OnSkillEnd;
        mySkillAgent.Component.OnSkillUpdated += Component_OnSkillUpdated;
    }

    void AddIcon(MyEntity entity, int index)
    {
        var newGo = UIUtils.Instantiate(myIconPrefab, myIconSlot, false);
        newGo.SetActive(true);
        GameSkillIcon newIcon = newGo.GetComponent<GameSkillIcon>();
        newIcon.Init(entity, index);
        myIconList.Add(newIcon);
    }

    private void OnDestroy()
    {
        ClearListener();
    }

    private void ClearListener()
    {
        if (mySkillAgent != null)
        {
            mySkillAgent.OnSkillApply -= MySkillAgent_OnSkillApply;
            mySkillAgent.OnSkillEnd -= MySkillAgent_OnSkillEnd;
            mySkillAgent.Component.OnSkillUpdated -= Component_OnSkillUpdated;
        }
    }

    private void MySkillAgent_OnSkillApply(MySkill skill)
    {
        myCurIndex = skill.Component.SkillIndex;
        myCurSkillObj.SetActive(true);
        // Assumes SkillIndex is within myIconList; apply does not check bounds, unlike end.
        myCurSkillObj.transform.position = myIconList[myCurIndex].transform.position;

        myIconList[myCurIndex].transform.localScale = myCurSkillScale;
    }

    private void MySkillAgent_OnSkillEnd(MySkill skill)
    {
        // An end for a skill that is not the highlighted one leaves the highlight alone.
        if(myCurIndex == skill.Component.SkillIndex)
        {
            myCurSkillObj.SetActive(false);
            if (myCurIndex < myIconList.Count)
            {
                myIconList[myCurIndex].transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// A known index re-runs Init on its icon, which first clears that icon's listeners. The next
    /// free index appends an icon. Any larger index would leave a gap, so it is logged and ignored.
    /// </summary>
    private void Component_OnSkillUpdated(int skillIndex)
    {
        if(skillIndex < myIconList.Count)
        {
            myIconList[skillIndex].Init(mySkillAgent.myEntity, skillIndex);
        }
        else if(skillIndex == myIconList.Count)
        {
            AddIcon(mySkillAgent.myEntity, skillIndex);
        }
        else
        {
            LogUtils.Error(string.Format("skillIndex error:{0} iconCount:{1}", skillIndex, myIconList.Count));
        }
    }
}
