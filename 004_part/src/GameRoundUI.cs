/*
 * Turn-order bar. It keeps one icon per round entry sorted by NextTime and spreads the icons along
 * the slot from its bottom edge to its top. Start builds icons for the existing entries and
 * subscribes to the round driver's insert and remove events. Each event updates myIconList and
 * repositions every icon. The first icon in the list is drawn larger.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameRoundUI : MonoBehaviour
{
    public GameObject myIconPrefab;
    public RectTransform myIconSlot;
    /// <summary>
    /// Minimum gap as a fraction of myTotalTime; 0.05 with a total of 10 gives 0.5.
    /// </summary>
    [Tooltip("两个图标的最小距离占总距离的比例")]
    public float myMinDist = 0.05f;
    public float myFirstScale = 1.5f;

    public List<GameRoundCharacterIcon> myIconList = new List<GameRoundCharacterIcon>();

    Vector3 myStartPos;
    Vector3 myEndPos;
    /// <summary>
    /// Largest round interval among the entries present at Start; used as the minimum span of the
    /// bar.
    /// </summary>
    float myTotalTime;

    void Start()
    {
        myStartPos = new Vector3(0, myIconSlot.rect.yMin, 0);
        myEndPos = new Vector3(0, myIconSlot.rect.yMax, 0);

        foreach(var data in MeManager.MainGame.RoundDriver.DataList)
        {
            var icon = InstanceIcon(data);
            // Each new icon becomes the first sibling, so list order is reversed in the hierarchy,
            // matching InsertIcon.
            icon.transform.SetAsFirstSibling();
            myIconList.Add(icon);
            float time = icon.myData.RoundComponent.CalcRoundInterval();
            if(time > myTotalTime)
            {
                myTotalTime = time;
            }
        }
        UpdateAllIconPos();

        MeManager.MainGame.RoundDriver.OnDataInsert += RoundDriver_OnDataInsert;
        MeManager.MainGame.RoundDriver.OnDataRemove += RoundDriver_OnDataRemove;
    }

    private void OnDestroy()
    {
        if (MeManager.MainGame != null)
        {
            MeManager.MainGame.RoundDriver.OnDataInsert -= RoundDriver_OnDataInsert;
            MeManager.MainGame.RoundDriver.OnDataRemove -= RoundDriver_OnDataRemove;
        }
    }

    private void RoundDriver_OnDataRemove(int entityId)
    {
        // Removes only the first icon with this entity id. Positions are recomputed even if none
        // matched.
        for (int i = 0; i < myIconList.Count; i++)
        {
            var icon = myIconList[i];
            if(icon.myData.EntityId == entityId)
            {
                Destroy(icon.gameObject);
                myIconList.RemoveAt(i);
                break;
            }
        }
        UpdateAllIconPos();
    }

    GameRoundCharacterIcon InstanceIcon(RoundRuntimeData data)
    {
        GameObject newIcon = Instantiate(myIconPrefab, myIconSlot);
        newIcon.SetActive(true);
        GameRoundCharacterIcon icon = newIcon.GetComponent<GameRoundCharacterIcon>();
        icon.Init(data);
        return icon;
    }

    private void RoundDriver_OnDataInsert(RoundRuntimeData data)
    {
        var icon = InstanceIcon(data);
        InsertIcon(icon, data.NextTime);
    }

    /// <summary>
    /// Inserts before the first icon with a later NextTime, so ties go after existing icons;
    /// otherwise it appends.
    /// </summary>
    void InsertIcon(GameRoundCharacterIcon icon, float time)
    {
        int index = -1;
        for (int i = 0; i < myIconList.Count; i++)
        {
            if(myIconList[i].myData.NextTime > icon.myData.NextTime)
            {
                index = i;
                myIconList.Insert(i, icon);
                break;
            }
        }
        if(index == -1)
        {
            index = myIconList.Count;
            myIconList.Add(icon);
        }
        // The sibling order is the reverse of the list. With 3 icons, index 0 gets sibling 2 and
        // is drawn last.
        icon.transform.SetSiblingIndex(myIconList.Count - index - 1);
        UpdateAllIconPos();
    }

    void UpdateAllIconPos()
    {
        if (myIconList.Count == 0)
        {
            return;
        }

        // Positions are cumulative gaps from the first icon, each gap at least minInterval,
        // divided by max(last position, myTotalTime). For example, with total 10 and NextTimes 1,
        // 1.2 and 4, the gaps are 0.5 (raised from 0.2) and 2.8, the positions are 0, 0.5 and 3.3,
        // and the fractions are 0, 0.05 and 0.33.
        float minInterval = myTotalTime * myMinDist;

        List<float> minPosList = new List<float>();
        minPosList.Add(0);
        float total = 0f;
        for (int i = 1; i < myIconList.Count; i++)
        {
            var icon = myIconList[i];
            var preIcon = myIconList[i - 1];
            float interval = icon.myData.NextTime - preIcon.myData.NextTime;
            if (interval < minInterval)
            {
                interval = minInterval;
            }
            total += interval;
            minPosList.Add(total);
        }

        // The minimum span keeps a few close icons from stretching across the whole bar.
        float time = Mathf.Max(minPosList[minPosList.Count - 1], myTotalTime);

        for(int i = 0; i < myIconList.Count; i++)
        {
            var icon = myIconList[i];
            icon.transform.localPosition = Vector3.Lerp(myStartPos, myEndPos, (minPosList[i]) / time);
            if(i == 0)
            {
                icon.transform.localScale = Vector3.one * myFirstScale;
            }
            else
            {
                icon.transform.localScale = Vector3.one;
            }
        }
    }
}
