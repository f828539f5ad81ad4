using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 秘境挑战列表的一层，显示层数
/// </summary>
public class StageSecretAreaListPanelItem : MonoBehaviour
{
    public Text myText;

    public void Init(StagePartInfoSecretArea info, StageSecretAreaListPanel panel)
    {
        myText.text = info.StageLevel.ToString();
    }
}
