/*
 * Shows the player character's action power as a slider and "current/max" text. Start hides the
 * content when there is no own character. Init subscribes to action power and property updates,
 * and both events refresh the display through UpdateVal.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class MeActionPowerUI : MapMeCharacterUIBase
{
    public GameObject myContent;
    public Slider mySlider;
    public Text myCountText;
    private MapCharacterComponent myCharacter;
    private PropComponent myProp;
    protected override void Start()
    {
        base.Start();
        if (MapRoot.Instance.myMeCharacter == null)
        {
            myContent.SetActive(false);
        }
    }
    protected override void Init()
    {
        myContent.SetActive(true);
        myCharacter = MapRoot.Instance.myMeCharacter.Component;
        myCharacter.OnActionPowerUpdate += Component_OnActionPowerUpdate;
        myProp = MapRoot.Instance.myMeCharacter.GetComponent<MyProp>().Component;
        myProp.OnPropUpdated += Component_OnPropUpdated;
        UpdateVal();
    }
    /// <summary>
    /// Either reference can be null if Init never ran, so each unsubscribe is guarded.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (myProp != null)
        {
            myProp.OnPropUpdated -= Component_OnPropUpdated;
        }
        if (myCharacter != null)
        {
            myCharacter.OnActionPowerUpdate -= Component_OnActionPowerUpdate;
        }
    }
    private void Component_OnPropUpdated(PropComponent comp)
    {
        UpdateVal();
    }
    private void Component_OnActionPowerUpdate(MapCharacterComponent character, int actionPower)
    {
        UpdateVal();
    }
    /// <summary>
    /// The maximum comes from the ActionPower property and the current value from the character, so
    /// the text reads, for example, "37/100".
    /// </summary>
    private void UpdateVal()
    {
        var max = (int)myProp.GetProp(PropType.ActionPower);
        var val = myCharacter.ActionPower;
        mySlider.maxValue = max;
        mySlider.value = val;
        myCountText.text = $"{val}/{max}";
    }
}
