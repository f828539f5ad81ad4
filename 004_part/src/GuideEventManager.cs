/*
 * Collects the guide components under this object and runs them one at a time: each is checked
 * with NeedGuide when reached, and a needed one is registered, run and waited on until its
 * OnFinished fires. The free camera is disabled for the whole sequence.
 */
using Config;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 维护和执行引导事件
/// </summary>
public class GuideEventManager : MonoBehaviour
{
    public static GuideEventManager Instance;
    
    /// <summary>
    /// Position in myGuideList; it is never reset, so each guide is considered at most once and a
    /// later StartGuide resumes after the last one checked.
    /// </summary>
    private int Index;
    private bool GuideFinish;

    private List<GuideEventBase> myGuideList = new List<GuideEventBase>();

    private void Awake()
    {
        Instance = this;
        foreach(var item in GetComponentsInChildren<GuideEventBase>())
        {
            myGuideList.Add(item);
        }
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// 启动引导
    /// </summary>
    public void StartGuide()
    {
        // GM players get no guide.
        if(MeManager.MainPlayer.Gm)
        {
            return;
        }
        StartCoroutine(StartGuideImpl());
    }

    private System.Collections.IEnumerator StartGuideImpl()
    {
        if(FreeCameraController.Instance != null)
        {
            FreeCameraController.Instance.enabled = false;
        }

        while(Index < myGuideList.Count)
        {
            GuideEventBase guide = myGuideList[Index++];
            if(guide.NeedGuide())
            {
                GuideFinish = false;
                guide.OnFinished.AddListener(OnGuideFinished);
                guide.RegisterGuide();
                guide.Run();
                yield return new WaitUntil(() => GuideFinish);
            }
        }

        if(FreeCameraController.Instance != null)
        {
            FreeCameraController.Instance.enabled = true;
        }

    }

    private void OnGuideFinished(GuideEventBase guide)
    {
        guide.UnregisterGuide();
        GuideFinish = true;
    }
}
