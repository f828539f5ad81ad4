/*
 * Places the given stages that have RepeatMopUp set into the key-point slots in order, skipping
 * the others so the filled slots stay packed together.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

public class PicturePanelChapter : MonoBehaviour
{
    public List<GameObject> myKeyPoints;

    protected CSLeaker __leaker;

    private void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(List<StagePartInfoPicture> stages)
    {
        int count = 0;
        for (int i = 0; i < stages.Count; i++)
        {
            // 配置为 0 的不显示
            if (stages[i].Info.RepeatMopUp)
            {
                // count moves forward only for shown stages. Example: flags true, false, true fill
                // slots 0 and 1.
                myKeyPoints[count++].GetComponent<PicturePanelItem>().Init(stages[i]);
            }
        }
    }
}
