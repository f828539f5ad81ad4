/*
 * Task states numbered 0 to 4; a default value reads as Processing.
 */
namespace Common
{
    public enum TaskState
    {
        Processing = 0,

        Completed,

        Received,

        Expired,

        Removed,
    }
}
