/// <summary>
/// Returns a new integer on each call from a shared static counter; the first call returns 2.
/// </summary>
public class UiUniqueID
{
    static int NextID = 1;

    public static int QueryUniqueID()
    {
        ++NextID;

        return NextID;
    }
}
