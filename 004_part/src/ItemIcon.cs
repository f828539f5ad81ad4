/*
 * Base icon for an item. Init loads the sprite from config, attaches an optional effect prefab
 * scaled to the icon, sets the quality frame and the red dot, and wires a click popup when
 * myClickPopupInfoDialog is set. Setter methods return this, so they can be chained after Init.
 * Subclasses override Init, InitQualityImage and InitRedDot to add their own parts.
 */
using Common;
using System;
using UnityEngine;
using UnityEngine.UI;
using Config;

public class ItemIcon : MonoBehaviour
{
    public Transform myContent;
    public Image myBgImage;
    public Image myQualityImage;
    public Image myIcon;
    public GameObject myCountObj;
    public Text myCountText;
    public GameObject myRedDot;

    public bool myClickPopupInfoDialog;

    /// <summary>
    /// Set by every Init path.
    /// </summary>
    public ItemInfo myInfo { get; set; }
    /// <summary>
    /// Only the ItemData overload sets this, so SetBottomCount(), SetBottomRequireCount(int) and
    /// SetBottomSubmitCount need that overload to have run first.
    /// </summary>
    public ItemData myItemData { get; set; }

    protected bool ShowRedDot;

    protected CSLeaker __leaker;

    protected virtual void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public virtual ItemIcon Init(int classId, bool showRedDot = true)
    {
        var info = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(classId);
        return Init(info, showRedDot);
    }

    public virtual ItemIcon Init(ItemInfo info, bool showRedDot = true)
    {
        // Removes the effect from a previous Init, so a reused icon does not keep the old item's
        // effect.
        if (myIconEffect != null)
        {
            Destroy(myIconEffect);
        }
        
        myInfo = info;
        ShowRedDot = showRedDot;
        if (myIcon != null)
        {
            myIcon.sprite = ResourceManager.Instance.LoadSprite(info.Icon);

            if (!string.IsNullOrEmpty(info.IconEffect))
            {
                // The scale maps texture size to rect size; for example, a 100-wide rect over a
                // 50-wide texture gives 2.
                var xScale = myIcon.rectTransform.rect.width / myIcon.sprite.textureRect.width;
                var yScale = myIcon.rectTransform.rect.height / myIcon.sprite.textureRect.height;

                // With preserveAspect, both axes take the smaller factor, so 2 and 1.5 both become
                // 1.5.
                if (myIcon.preserveAspect)
                {
                    if (xScale < yScale)
                        yScale = xScale;
                    else
                        xScale = yScale;
                }

                // Loaded asynchronously. The callback stores the instance in myIconEffect, and the
                // next Init destroys it from there.
                UIUtils.InstantiateAsync(info.IconEffect, myIcon.transform, (GameObject go) =>
                {
                    myIconEffect = go;
                    myIconEffect.transform.localScale = new Vector3(xScale, yScale, 1);
                });
            }
        }
            
        InitQualityImage();
        InitRedDot(ShowRedDot);

        // This prefab flag makes the icon clickable without callers chaining
        // SetClickPopupInfoDialog.
        if (myClickPopupInfoDialog)
        {
            SetClickPopupInfoDialog();
        }

        return this;
    }

    public virtual ItemIcon Init(ItemData data, bool showRedDot = true)
    {
        myItemData = data;
        return Init(data.Info, showRedDot);
    }

    public virtual void InitQualityImage()
    {
        InitQualityImage(myInfo.Rank);
    }

    public virtual void InitQualityImage(int rank)
    {
        if (myQualityImage == null)
        {
            return;
        }

        myQualityImage.sprite = GlobalQualityImage.Instance.GetImage(rank);
    }

    public virtual void InitRedDot(bool active)
    {
        if (myRedDot != null)
        {
            myRedDot.SetActive(active);
        }
    }

    public ItemIcon SetBottomText(string str)
    {
        myCountText.text = str;
        return this;
    }

    public ItemIcon SetBottomCount()
    {
        SetBottomCount(myItemData.Count);
        return this;
    }

    public ItemIcon SetBottomCount(int count)
    {
        SetBottomText(count.ToString());
        return this;
    }

    public ItemIcon SetBottomRequireCount(int requireCount)
    {
        SetBottomRequireCount(myItemData.Count, requireCount);
        return this;
    }

    public ItemIcon SetBottomRequireCount(int curCount,int requireCount)
    {
        // A short count is wrapped in the palette red; for example, 3 of 5 gives a red 3 followed
        // by /5, while 5 of 5 is plain 5/5.
        if(curCount < requireCount)
        {
            SetBottomText(string.Format("{0}/{1}", GlobalColors.WrapColor(curCount.ToString(), GlobalColors.Instance.Red), requireCount));
        }
        else
        {
            SetBottomText(string.Format("{0}/{1}", curCount, requireCount));
        }
        
        return this;
    }

    public ItemIcon SetBottomSubmitCount(int submitCount)
    {
        // Shows the submitted count over the owned count taken from myItemData.
        SetBottomText(string.Format("{0}/{1}", submitCount, myItemData.Count));
        return this;
    }

    public ItemIcon SetScale(float scale)
    {
        myContent.localScale = new Vector3(scale, scale, scale);
        return this;
    }

    private GameObject myIconEffect;

    protected virtual void OnDestroy()
    {
    }

    public ItemIcon SetClickPopupInfoDialog()
    {
        var button = this.GetOrAddComponent<Button>();
        // Listeners are cleared first, so this method and SetClickListener replace each other's
        // handler instead of stacking handlers.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            var dialog = WindowManager.Instance.Popup(WindowName.ITEM_INFO_DIALOG).GetComponent<ItemInfoDialog>();
            // myInfo is read at click time, so a later Init changes which item the dialog opens.
            dialog.Init(myInfo.ClassId);
        });
        return this;
    }

    public void SetClickListener(Action<ItemIcon> handler)
    {
        var button = this.GetOrAddComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            handler(this);
        });
    }

    [ContextMenu("设置父节点的缩放")]
    public void SetParentScale()
    {
        var selfRect = transform.parent.GetComponent<RectTransform>();
        var thisRect = GetComponent<RectTransform>();
        // The parent's scale becomes the parent's width over this object's width; for example, 200
        // over 100 gives 2.
        selfRect.localScale = Vector3.one * selfRect.rect.width / thisRect.rect.width;
    }
}
