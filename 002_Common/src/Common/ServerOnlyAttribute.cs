using System;

namespace Common
{
    /// <summary>
    /// 只在服务器运行的组件
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ServerOnlyAttribute : Attribute
    {
    }
}
