/*
 * Mirrors the parent map character's HP percent on a 0 to 1 sprite slider, updating on every
 * OnHpUpdate event.
 */
using UnityEngine;
using static Common.MapCharacterComponent;

public class MapCharacterHp : MonoBehaviour
{
    public SpriteSlider mySlider;
    MyMapCharacter mapCharacter;
    // Start is called before the first frame update
    void Start()
    {
        mySlider.MinValue = 0;
        mySlider.MaxValue = 1;
        mapCharacter = GetComponentInParent<MyMapCharacter>();
        mapCharacter.Component.OnHpUpdate += Component_OnHpUpdate;
        // Pushes the current value once, so the slider is right before the first change event
        // arrives.
        Component_OnHpUpdate(mapCharacter.Component, mapCharacter.Component.HpPercent);
    }

    void OnDestroy()
    {
        if (mapCharacter != null)
        {
            mapCharacter.Component.OnHpUpdate -= Component_OnHpUpdate;
        }
    }

    private void Component_OnHpUpdate(Common.MapCharacterComponent character, float hpPercent)
    {
        mySlider.Value = hpPercent;
    }
}
