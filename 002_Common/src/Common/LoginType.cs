/*
 * Login type names as lowercase string constants, copied into any assembly that compiles against
 * them.
 */
namespace Common
{
    public class LoginType
    {
        public const string FAST = "fast";
        public const string WEIXIN = "weixin";
        public const string PHONE = "phone";
        public const string EDITOR_TEST = "editor_test";
        public const string QQ = "qq";
    }
}
