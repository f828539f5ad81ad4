using UnityEngine;
using System.Collections.Generic;
#if ODIN_INSPECTOR
using Sirenix.OdinInspector;
#endif

public partial class MyPlayableTester : MonoBehaviour
{
    public float mySpeed=1f;
    public MyPlayable myPrefab;
    public GameObject mySource;
    public GameObject myTarget;

    void OnEnable()
    {
        MyPlayableUtility.PlayPlayable(myPrefab.gameObject, mySource, myTarget,mySpeed,(MySkill)null,(Dictionary<string, object>)null);
    }
}
