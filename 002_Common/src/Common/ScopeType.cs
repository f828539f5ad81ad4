/*
 * Separates a single target (0) from a range effect (implicitly 1).
 */
using Common;
using System;

namespace Common
{
    public enum ScopeType
    {
        Single = 0, //单体 

        Range,      //范围
    }
}
