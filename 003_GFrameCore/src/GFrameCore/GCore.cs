/*
 * Holds one shared constant, INNER_SERVICE_COUNT, equal to four.
 */
namespace GFrameCore
{
    public class GCore
    {
        public const int INNER_SERVICE_COUNT = 4;
    }
}
