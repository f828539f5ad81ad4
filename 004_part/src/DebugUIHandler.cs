/*
 * On Awake, shows the listed UI objects when the main player has the Gm flag and hides them
 * otherwise.
 */
using System.Collections.Generic;
using UnityEngine;


public class DebugUIHandler : MonoBehaviour
{
    public List<GameObject> myUiList;


    void Awake()
    {
        foreach (var ui in myUiList)
        {
            ui.SetActive(MeManager.MainPlayer.Gm);
        }
    }

}
