/*
 * Shows the icons of active statuses in a fixed set of renderers, in start order. Statuses without
 * a sprite are ignored. Any beyond the renderer count are kept and appear once earlier ones end.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 状态效果
/// </summary>
public class StatusGrid : MonoBehaviour
{
    public List<SpriteRenderer> myRenderers;

    List<MyStatus> myStatusList = new List<MyStatus>();

    public void StatusStart(MyStatus status)
    {
        if (status.mySprite == null)
        { return; }

        myStatusList.Add(status);

        UpdateSprite();
    }


    public void StatusEnd(MyStatus status)
    {
        if (status.mySprite == null)
        { return; }

        // List.Remove drops only the first match, so a status started twice needs two ends.
        myStatusList.Remove(status);

        UpdateSprite();
    }

    /// <summary>
    /// Slot i shows the i-th status; for example, 3 renderers and 2 statuses activate slots 0 and 1
    /// and hide slot 2.
    /// </summary>
    void UpdateSprite()
    {
        for (int i = 0; i < myRenderers.Count; i++)
        {
            if (i < myStatusList.Count)
            {
                myRenderers[i].sprite = myStatusList[i].mySprite;
                myRenderers[i].gameObject.SetActive(true);
            }
            else
            {
                myRenderers[i].gameObject.SetActive(false);
            }
        }
    }
}
