/*
 * Stage kinds numbered implicitly from 0, so a default value is None.
 */
namespace Common
{
    public enum StageType
    {
        None,

        Main,

        SecretArea,

        DemonBattlefield,
    }
}
