/*
 * Adds a press effect to a Button. Awake clones the effect prefab under this object and aims its
 * down and up tweens at this GameObject; pointer down and pointer up then restart those tweens.
 * Without a prefab, the button works with no effect.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UIButton : UIBase, IPointerDownHandler, IPointerUpHandler
{
    //按下特效
    public ButtonEffect myEffectPrefab;
    //按下特效
    private ButtonEffect myEffect;

    protected void Awake()
    {
        if (myEffectPrefab != null)
        {
            // The source is deactivated before cloning so the clone starts inactive until its
            // tween targets are set; it is then activated.
            myEffectPrefab.gameObject.SetActive(false);

            var prefab = UIUtils.Instantiate(myEffectPrefab.gameObject, transform, false);
            myEffect = prefab.GetComponent<ButtonEffect>();

            myEffect.myDownTween.targetGO = gameObject;
            myEffect.myUpTween.targetGO = gameObject;

            myEffect.gameObject.SetActive(true);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (myEffect != null)
        {
            myEffect.myDownTween.DORestart();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (myEffect != null)
        {
            myEffect.myUpTween.DORestart();
        }
    }
}
