// Stand-in for the DataRangers analytics SDK as ConfigInitializer starts it: nothing is sent.
public class DataRangersSdk
{
	public static DataRangersSdk Instance { get; } = new DataRangersSdk();

	public void Init()
	{
	}
}
