/*
 * Base for stage dialog panels; StageDialog calls Init on each one it finds.
 */
using UnityEngine;

public class StageUI : MonoBehaviour
{
    public virtual void Init(MyWorldStage stage)
    {
    }
}
