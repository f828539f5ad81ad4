namespace PetaPoco
{
    /// <summary>
    /// 数据库记录的标记接口
    /// </summary>
    public interface IPoco
    {
    }
}
