/*
 * Shows a home furniture piece as repaired or unrepaired and opens the right dialog when touched.
 * Owning at least one item whose id equals ClassId counts as repaired. Refresh runs at Start and
 * whenever a repaired event names this ClassId. The click path picks a level-up dialog, a
 * configured window, or a repair dialog.
 */
using Common;
using Config;
using Config.Parser;

/// <summary>
/// Inspector attribute carrying a display label for the field it marks.
/// </summary>
public class RenameAttribute : UnityEngine.PropertyAttribute
{
    public string NewName { get; private set; }

    public RenameAttribute(string name) {
         NewName = name;
     }
}

public class HomeFurniture : UnityEngine.MonoBehaviour, ITouchable
{
    public int ClassId;
    public string myWindowName;
    public FurnitureInfo myFurnitureInfo;
    
    [Rename("已修复状态")]public UnityEngine.GameObject myRepairedObj;
    [Rename("未修复状态")]public UnityEngine.GameObject myUnrepairedObj;

    protected CSLeaker __leaker;

    private void Awake() {
        // ClassId is also the key into the furniture config table.
        myFurnitureInfo = ConfigManager.Instance.GetParser<FurnitureInfoParser>().Get(ClassId);
        AwardManager.Instance.RegisterHandler(HandleReward);
        MyEventManager.OnFurnitureRepaired += MyEventManager_OnHomeFurnitureRepaired;
        __leaker = CSLeaker.Create(this);
    }

    private void MyEventManager_OnHomeFurnitureRepaired(int id) {
        if (id!=ClassId) {
            return;
        }
        Refresh();
    }

    private void Start() {
        Refresh();
    }

    void OnDestroy() {
        // AwardManager may already be torn down when this object is destroyed, so the handler is
        // removed only while it still exists.
        if(AwardManager.Instance!=null) {
             AwardManager.Instance.RemoveHandler(HandleReward);
        }
        MyEventManager.OnFurnitureRepaired -= MyEventManager_OnHomeFurnitureRepaired;
    }

    /// <summary>
    /// Returns true for RepairFurniture awards and false for all other sources, without opening any
    /// window.
    /// </summary>
    bool HandleReward(PlayerAwardMsg msg) {
        if (msg.SourceData.SourceOperate != SourceOperate.RepairFurniture) {
            return false;
        }
        return true;
    }

    void Refresh() {
        var has = MeManager.MainPlayer.HasItem(ClassId, 1);
        myRepairedObj.SetActive(has);
        myUnrepairedObj.SetActive(!has);
    }

    private void OnClick() {
        if (MeManager.MainPlayer.HasItem(ClassId, 1)) {
            if (myFurnitureInfo.CanLevelUp) {
                var dlg = WindowManager.Instance.Popup(WindowName.FURNITURE_DIALOG).GetComponent<FurnitureDialog>();
                dlg.Init(ClassId);
            }
            else if(!string.IsNullOrEmpty(myWindowName)) {
                if (WindowManager.Instance != null) {
                    WindowManager.Instance.Popup(myWindowName);
                }
            }
        }
        else {
            WindowManager.Instance.Popup(WindowName.FURNITURE_REPAIR_DIALOG).GetComponent<FurnitureRepaireDialog>().Init(ClassId);
        }
    }
}
