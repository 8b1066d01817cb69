// Stand-in for the in-app billing plugin (UM_InAppPurchaseManager, AndroidInAppPurchaseManager):
// it connects, every purchase answers unpaid, nothing is owned at start and no price is known.
// Only a test's call to TestApproveNextPurchase() lets the next purchase succeed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_BillingConnectionResult
{
    public bool isSuccess;
    public string message;
}

public class UM_InAppProduct
{
    public string id;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager : SA.Common.Pattern.Singleton<UM_InAppPurchaseManager>
{
    bool connected = false;
    bool approveNext = false;
    HashSet<string> purchased = new HashSet<string>();

    public event Action<UM_PurchaseResult> OnPurchaseFinished;
    public event Action<UM_BillingConnectionResult> OnServiceConnected;

    public static UM_InAppPurchaseManager Client
    {
        get { return Instance; }
    }

    public bool IsConnected
    {
        get { return connected; }
    }

    public void Connect()
    {
        connected = true;
        Debug.Log("Billing: connected");
        UM_BillingConnectionResult result = new UM_BillingConnectionResult();
        result.isSuccess = true;
        result.message = "Connected";
        if (OnServiceConnected != null)
        {
            OnServiceConnected(result);
        }
    }

    public bool IsProductPurchased(string id)
    {
        bool owned = purchased.Contains(id);
        Debug.Log("Billing: is " + id + " purchased? " + (owned ? "yes" : "no"));
        return owned;
    }

    public void Purchase(string id)
    {
        // A purchase reports unpaid unless TestApproveNextPurchase ran just before it, and it goes
        // ahead even without a connection; no store payment screen opens.
        bool success = approveNext;
        approveNext = false;
        if (success)
        {
            purchased.Add(id);
        }
        Debug.Log("Billing: purchase " + id + (connected ? "" : " (not connected)") + ": " + (success ? "paid (approved by test)" : "unpaid"));
        UM_PurchaseResult result = new UM_PurchaseResult();
        result.isSuccess = success;
        result.product = new UM_InAppProduct();
        result.product.id = id;
        if (OnPurchaseFinished != null)
        {
            OnPurchaseFinished(result);
        }
    }

    public void TestApproveNextPurchase()
    {
        approveNext = true;
        Debug.Log("Billing: the next purchase will be approved (test hook)");
    }
}

public class GoogleProductTemplate
{
    public string SKU;
    public string LocalizedPrice = "";
}

public class AndroidInventory
{
    public GoogleProductTemplate GetProductDetails(string id)
    {
        Debug.Log("Billing: no price known for " + id);
        GoogleProductTemplate product = new GoogleProductTemplate();
        // LocalizedPrice stays empty, because no store supplies a price for the SKU.
        product.SKU = id;
        return product;
    }
}

public class AndroidInAppPurchaseManager : SA.Common.Pattern.Singleton<AndroidInAppPurchaseManager>
{
    AndroidInventory inventory = new AndroidInventory();

    public static AndroidInAppPurchaseManager Client
    {
        get { return Instance; }
    }

    public AndroidInventory Inventory
    {
        get { return inventory; }
    }

    public void Purchase(string sku)
    {
        Debug.Log("Billing: Android purchase " + sku);
        UM_InAppPurchaseManager.Client.Purchase(sku);
    }
}
