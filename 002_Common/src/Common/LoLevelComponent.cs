/*
 * Lo component whose info holds a level value and an Absolute flag. It adds nothing beyond its
 * opcode.
 */
using System;
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class LoLevelComponentInfo : EcComponentInfo
    {
        [Tooltip("")]
        public bool Absolute;
        public float Level;
    }

    [MessagePackObject()]
    public class LoLevelComponent : LoBaseComponent<LoLevelComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 29826;
        }
    }
}
