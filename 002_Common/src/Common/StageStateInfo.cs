using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// One state of a world stage (WorldStageComponentInfo.StateInfos): its sub-states, each a
    /// behaviour and the conditions that allow it.
    /// </summary>
    [Serializable]
    public class StageStateInfo
    {
        public List<StageSubStateInfo> SubStateList;
    }

    [Serializable]
    public class StageSubStateInfo
    {
        public StageComponentRefInfo Behaviour;
        public List<StageComponentRefInfo> Conditions = new List<StageComponentRefInfo>();
    }

    /// <summary>
    /// A stage component of the entity by its type, and the index of the item inside it.
    /// </summary>
    [Serializable]
    public class StageComponentRefInfo
    {
        public StageComponentType CompType;
        public int CompIndex;
    }
}
