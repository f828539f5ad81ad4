using UnityEngine;

/// <summary>
/// 秘境挑战列表的详情面板
/// </summary>
public class StageSecretAreaListPanelDetailPanel : MonoBehaviour
{
}
