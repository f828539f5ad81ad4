/// <summary>
/// Connection states, valued in order from NoneLink at 0 through Success at 9.
/// </summary>
public enum ConnectStatus
{
    NoneLink,
    LinkAAA,
    AAALinked,
    Login,
    LoginComplete,
    LinkPlayer,
    PlayerLinked,
    ConnectPlayer,
    ReConnectPlayer,
    Success,
}
