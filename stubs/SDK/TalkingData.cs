// Stand-in for the TalkingData game analytics SDK (TalkingDataGA, TDGAAccount, TDGAVirtualCurrency, TDGAItem):
// it sends nothing and records each call it is told, as one line in TalkingDataGA.Records and in the log.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TalkingDataGA
{
	// Host side: every call told so far, e.g. "OnPurchase BuySnow 1 50".
	public static readonly List<string> Records = new List<string>();

	internal static void Record(string line)
	{
		Records.Add(line);
		Debug.Log("TalkingData: " + line);
	}

	public static void OnStart(string appId, string channelId)
	{
		Record("OnStart " + appId + " " + channelId);
	}

	public static void OnEnd()
	{
		Record("OnEnd");
	}

	public static string GetDeviceId()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}
}

public class TDGAAccount
{
	readonly string _accountId;

	TDGAAccount(string accountId)
	{
		_accountId = accountId;
	}

	public static TDGAAccount SetAccount(string accountId)
	{
		TalkingDataGA.Record("SetAccount " + accountId);
		return new TDGAAccount(accountId);
	}

	// The account types are the game's own enum.
	public void SetAccountType(Enum type)
	{
		TalkingDataGA.Record("SetAccountType " + _accountId + " " + type);
	}
}

public static class TDGAVirtualCurrency
{
	public static void OnReward(double virtualCurrencyAmount, string reason)
	{
		TalkingDataGA.Record("OnReward " + virtualCurrencyAmount + " " + reason);
	}

	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		TalkingDataGA.Record("OnChargeRequest " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + virtualCurrencyAmount + " " + paymentType);
	}

	public static void OnChargeSuccess(string orderId)
	{
		TalkingDataGA.Record("OnChargeSuccess " + orderId);
	}
}

public static class TDGAItem
{
	public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
	{
		TalkingDataGA.Record("OnPurchase " + item + " " + itemNumber + " " + priceInVirtualCurrency);
	}
}
