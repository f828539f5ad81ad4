/*
 * Shows the listed objects only once Init runs; Start hides them if Init has not run by then.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldCharacterUIParent : MapMeCharacterUIBase
{
    public List<GameObject> myGoList;
    protected override void Start()
    {
        base.Start();

        if (!myInited)
        {
            foreach (var go in myGoList)
            {
                go.SetActive(false);
            }
        }
    }
    protected override void Init()
    {
        foreach (var go in myGoList)
        {
            go.SetActive(true);
        }
    }
}
