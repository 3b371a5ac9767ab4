// Stand-in for the Waps Unity SDK: init does nothing; the user ID is this device's ID.
using UnityEngine;

public class WapsUnitySDK
{
	public static void init()
	{
	}

	public static string getUserID()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}
}
