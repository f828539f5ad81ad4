/*
 * Holds the two DOTween animations a button plays on press and on release.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 按钮按下和抬起的动画，UIButton把它复制到按钮下并把动画的目标设成按钮
/// </summary>
public class ButtonEffect : MonoBehaviour
{
    public DOTweenAnimation myDownTween;
    public DOTweenAnimation myUpTween;
}
