using Common;

/// <summary>
/// 显示新物品标记的界面，ItemNewMarkManager更新新物品时依次调用
/// </summary>
public interface IItemNewMark
{
    //开始更新
    void BeforeNewItemUpdate();
    //每个新物品，index是物品在背包里的序号
    void OnNewItemUpdate(int index, ItemInfo info);
    //更新结束
    void AfterNewItemUpdate();
}
