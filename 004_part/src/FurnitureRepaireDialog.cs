/*
 * Shows an unrepaired furniture item with its name, description, unrepaired image and repair cost,
 * and sends a repair request. Init must run first: it stores the id and the FurnitureInfo whose
 * RepairCost feeds both the cost icons and the button's material check.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;
using Config;

public class FurnitureRepaireDialog : PlayerUIBase 
{
    public Text myName;
    public Text myDesc;
    public Transform myImageSlot;
    public Transform myCostSlot;
    public Button myRepaireBtn;

    FurnitureInfo Info;
    public int FurnitureId { get; private set; }

    private void Awake()
    {
        myRepaireBtn.onClick.AddListener(onRepaireBtnClick);
        __leaker = CSLeaker.Create(this);
    }

    public void Init(int furnitureId)
    {
        FurnitureId = furnitureId;
        myName.text = Formula.GetUnrepairFurnitureName(furnitureId);
        myDesc.text = Formula.GetUnrepairFurnitureDesc(furnitureId);
        Info = ConfigManager.Instance.GetParser<FurnitureInfoParser>().Get(furnitureId);
        UIUtils.DestroyChildren(myImageSlot);
        var prefab = ResourceManager.Instance.LoadPrefab(string.Format("Furniture/{0}_unrepair", furnitureId));
        var go = UIUtils.Instantiate(prefab, myImageSlot, false);
        UIUtils.DestroyChildren(myCostSlot);
        
        // Each cost icon shows owned against required count. The counts are read once in Init and
        // are not updated while the dialog stays open.
        foreach (var kv in Info.RepairCost)
        {
            int ownedCount = MeManager.MainPlayer.GetItemAmount(kv.Key);
            ItemIconManager.Instance.Instantiate(kv.Key, myCostSlot)
                .SetBottomRequireCount(ownedCount, kv.Value)
                .SetClickPopupInfoDialog();
        }
    }
    private void onRepaireBtnClick()
    {
        if (!MeManager.MainPlayer.HasItems(Info.RepairCost))
        {
            BroadcastManager.Instance.SystemMsg("材料不足");
            return;
        }
        // On success the dialog closes itself; on failure it stays open and shows no message.
        OperPlayerRepairFurniture.DoOperation(FurnitureId, ec =>
        {
            if(ec != ErrCode.EC_Success)
            {
                return;
            }
            WindowManager.Instance.Close(gameObject);
        });
    }
}
