// Stand-in for NGUI's NGUIDebug (replaces NGUI): on-screen debug lines go to the log.
using UnityEngine;

public static class NGUIDebug
{
	public static void Log (string text)
	{
		Debug.Log(text);
	}
}
