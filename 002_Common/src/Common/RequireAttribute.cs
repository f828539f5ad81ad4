/*
 * Attached to a component class to name a component type it depends on; AllowMultiple lets one
 * class carry several.
 */
using System;

namespace Common
{
    /// <summary>
    /// 组件依赖的其他组件类型
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireAttribute : Attribute
    {
        public Type Type;

        public RequireAttribute(Type type)
        {
            Type = type;
        }
    }
}
