/*
 * Shared constants: a cloud storage URI, a common account string and login platform kinds.
 */
using UnityEngine;

public class Constant
{
	//Dba uri
	public const string DBA_URI = "kiicloud://users/YOUR_DBA_USER_ID";
	public const string COMMON = "common@studio.example";
	public enum Platform
	{
		TOURIST,
		SINA,
		QQ,
		WEIXIN,
		FACEBOOK,
	};
}
