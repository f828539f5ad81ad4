/*
 * Two values stored as integers: Male is 0, Female is 1.
 */
namespace Common
{
    public enum Sex
    {
        Male = 0,

        Female = 1,
    }
}
