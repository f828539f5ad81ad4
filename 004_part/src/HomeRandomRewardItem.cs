/*
 * Shows and claims the random reward held in one home slot, which Init sets.
 */
using Common;
using Config;
using Config.Parser;

public class HomeRandomRewardItem : UnityEngine.MonoBehaviour,ITouchable
{
    public UnityEngine.SpriteRenderer myImage;

    private int Slot;

    protected CSLeaker __leaker;

    void Awake() {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(int slot) {
        Slot = slot;
        Refresh();
    }

    public void Refresh() {
        // An empty slot hides the icon; otherwise the reward's first element is used as an item id
        // to find the icon in item config.
        var has = MeManager.MainPlayer.HomeRandomRewards.TryGetValue(Slot,out var reward);
        if (!has) {
            myImage.gameObject.SetActive(false);
        }
        else {
            myImage.gameObject.SetActive(true);
            var itemInfo = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(reward.Item1);
            myImage.sprite = ResourceManager.Instance.LoadSprite(itemInfo.Icon);
        }
    }

    private void OnClick() {
        // A nonzero error code shows the localized error text and leaves the display unchanged;
        // success refreshes the slot.
        OperPlayerGetHomeRandomReward.DoOperation(Slot, (int ec) => {
            
            if (ec != 0) {
                MessageDialog.Popup(LanguageManager.Instance.GetErrText(ec), null);
                return;
            }
            Refresh();
        });
    }
}
