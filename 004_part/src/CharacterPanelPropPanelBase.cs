/*
 * Plays the property item effects one after another. PlayEffect stops any running effects, then
 * starts each active item's effect myEffectInterval seconds apart and waits for the last one. For
 * example, three active items at 0.1 start at 0, 0.1 and 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterPanelPropPanelBase : PlayerUIBase
{
    public List<PlayerPropItem> myPropItems;
    public float myEffectInterval = 0.1f;

    public IEnumerator PlayEffect()
    {
        StopEffect();
        Coroutine cor = null;
        foreach (var propItem in myPropItems)
        {
            if (propItem.gameObject.activeSelf)
            {
                cor = StartCoroutine(propItem.PlayEffect());
                yield return new WaitForSeconds(myEffectInterval);
            }
        }

        if (cor != null)
        {
            // Waiting on the last coroutine lets a caller yield on PlayEffect until the whole
            // cascade has ended.
            yield return cor;
        }
    }

    public void StopEffect()
    {
        foreach (var propItem in myPropItems)
        {
            if (propItem.gameObject.activeSelf)
            {
                propItem.StopEffect();
            }
        }
    }
}
