// Stand-in for the Google Play billing plugin (IAP, IAPProduct): a store whose products the host or a test
// gives (none by default) and whose purchases stay unpaid unless a test marks the next one paid.
// Every answer comes on a later frame through Host.Later.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPProduct
{
	public string productId;
	public string title;
	public string price;
	public string description;
	public string currencyCode;
}

public static class IAP
{
	// Host side: the store's products, and the products whose next purchase a test marked paid.
	public static List<IAPProduct> Products = new List<IAPProduct>();
	static readonly HashSet<string> _paidNext = new HashSet<string>();

	public static void MarkNextPurchasePaid(string productId)
	{
		_paidNext.Add(productId);
	}

	public static void init(string androidPublicKey)
	{
	}

	// Answers the store's products among those asked for; with none, null (no product data).
	public static void requestProductData(string[] nonConsumableProductIds, string[] consumableProductIds, Action<List<IAPProduct>> completionHandler)
	{
		Host.Later(() =>
		{
			List<IAPProduct> found = Products.FindAll(p => Array.IndexOf(nonConsumableProductIds, p.productId) >= 0 || Array.IndexOf(consumableProductIds, p.productId) >= 0);
			completionHandler(found.Count > 0 ? found : null);
		});
	}

	public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
	{
		Host.Later(() =>
		{
			if (_paidNext.Remove(productId))
				completionHandler(true, null);
			else
				completionHandler(false, "purchase not paid");
		});
	}
}
