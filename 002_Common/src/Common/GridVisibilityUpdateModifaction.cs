/*
 * Modification carrying a batch of cell visibility changes, applied one by one to the
 * GridVisibilityAgentComponent of the map entity.
 */
using MessagePack;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 网格可见性更新，作用于带GridVisibilityAgentComponent的地图实体
    /// </summary>
    [MessagePackObject]
    public class GridVisibilityUpdateModifaction : EcModifaction
    {
        [Key(1)]
        public Dictionary<Pos2d, PosVisibility> PosVisibilityDict = new Dictionary<Pos2d, PosVisibility>();

        protected override void RunImpl(EcEntity entity)
        {
            var comp = entity.GetComponent<GridVisibilityAgentComponent>();
            if (comp == null)
            {
                LogUtils.Error($"GridVisibilityUpdateModifaction entity without GridVisibilityAgentComponent, classId:{entity.ClassId}");
                return;
            }
            // Each entry goes through SetPosVisibility, so one event fires for each cell that
            // actually changes, unchanged cells are skipped, and the dictionary's enumeration
            // order sets the order of events.
            foreach (var pair in PosVisibilityDict)
            {
                comp.SetPosVisibility(pair.Key, pair.Value);
            }
        }

        public override ushort GetOpCode()
        {
            return 56120;
        }
    }
}
