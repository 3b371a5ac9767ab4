// Stand-in for the Alipay order check at game.lanveza.example (CheckOrder.php), in process: no order is ever
// paid, so it answers "-1".
using System;
using UnityEngine;

internal static class AlipayOrderServer
{
	internal static string Answer(Uri uri, WWWForm form)
	{
		if (uri.AbsolutePath == "/CheckOrder.php")
			return "-1";
		return null;
	}
}
