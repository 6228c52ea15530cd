using System;
using Billing;

/// <summary>
/// In-app purchases through the store's billing.
/// </summary>
public class InappsCtrl
{
	public void PurchaseProduct(string productId, Action<bool> callback)
	{
		Store.Purchase(productId, callback);
	}

	public void RestorePurchases(Action<bool> callback)
	{
		Store.Restore(callback);
	}
}
