/*
 * Four positions numbered implicitly, Left 0 through Below 3; default is Left.
 */
namespace Common
{
    public enum UIRelPosType
    {
        Left,

        Right,

        Above,

        Below,
    }
}
