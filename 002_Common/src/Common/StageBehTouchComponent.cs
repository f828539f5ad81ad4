/*
 * Touch behaviour: each configured index has a StageBehTouchInfo with two localisation keys, one
 * for the description and one for the button text, and the component carries the list.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageBehTouchInfo : StageBehInfo
    {
        /// <summary>
        /// 功能描述的多语言key，空时用实体默认的功能描述
        /// </summary>
        public string Desc;
        /// <summary>
        /// 按钮文字的多语言key
        /// </summary>
        public string BtnText;
    }

    [Serializable]
    public class StageBehTouchComponentInfo : StageBehaviourComponentInfo
    {
        public List<StageBehTouchInfo> TouchInfoList = new List<StageBehTouchInfo>();

        public override StageBehInfo GetStageBehInfo(int index)
        {
            // An index outside 0..Count-1 returns null instead of throwing, so callers must handle
            // a missing entry.
            if (index < 0 || index >= TouchInfoList.Count)
                return null;
            return TouchInfoList[index];
        }
    }

    /// <summary>
    /// 行为-碰触
    /// </summary>
    [MessagePackObject()]
    public class StageBehTouchComponent : EcComponent<StageBehTouchComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 35154;
        }
    }
}
