/*
 * Severity levels ordered from Debug at 0 up to Fatal at 4.
 */
using UnityEngine;

namespace Common
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
    }
}
