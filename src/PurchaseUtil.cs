/*
 * Wraps the Unibill billing API in a lazily created singleton. It maps each purchase type to a
 * store product id, starts purchases and restores, and routes Unibiller events back to callbacks
 * the caller supplies. InitUnibill must run first so the event handlers are subscribed. Only one
 * set of callbacks and one current purchase type are stored, so each new request replaces the
 * pending ones, and that stored type is what gets reported to Tracking when an event arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurchaseUtil
{
    public delegate void PurchaseCallback();

    public delegate void PurchaseCallbackError();

    public delegate void PurchaseCallbackCancel();

    public delegate void RestoreCallback();

    public delegate void RestoreCallbackError();

    public enum TYPE_PURCHASE
    {
        LEVEL_1 = 0,
        LEVEL_2 = 1,
        LEVEL_3 = 2,
        LEVEL_4 = 3,
        LEVEL_5 = 4,
        LEVEL_6 = 5,
        LEVEL_7 = 6,
        LEVEL_8 = 7,
        LEVEL_ALL = 8
    }

    /// <summary>
    /// Keys are the enum names produced by ToString, such as LEVEL_3; values are the store product
    /// ids.
    /// </summary>
    private Dictionary<string, string> Items;

    private PurchaseCallback purchaseCallback;

    private PurchaseCallbackCancel purchaseCallbackCancel;

    private PurchaseCallbackError purchaseCallbackError;

	private RestoreCallback restoreCallback;

    private RestoreCallbackError restoreCallbackError;

    private static PurchaseUtil instance;

    /// <summary>
    /// Purchase type of the most recent request. It is used only to tag Tracking events.
    /// </summary>
    private TYPE_PURCHASE _typePurchase;

    /// <summary>
    /// The constructor is public, so instances other than Instance can exist; each one fills its
    /// own item map.
    /// </summary>
    public PurchaseUtil()
    {
        this.FillItems();
    }

	public static PurchaseUtil Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new PurchaseUtil();
			}
			return instance;
		}
	}

    private void FillItems()
    {
        this.Items = new Dictionary<string, string>();
        Items.Add(TYPE_PURCHASE.LEVEL_1.ToString(), "rg.preschool.level_1");
        Items.Add(TYPE_PURCHASE.LEVEL_2.ToString(), "rg.preschool.level_2");
        Items.Add(TYPE_PURCHASE.LEVEL_3.ToString(), "rg.preschool.level_3");
        Items.Add(TYPE_PURCHASE.LEVEL_4.ToString(), "rg.preschool.level_4");
        Items.Add(TYPE_PURCHASE.LEVEL_5.ToString(), "rg.preschool.level_5");
        Items.Add(TYPE_PURCHASE.LEVEL_6.ToString(), "rg.preschool.level_6");
        Items.Add(TYPE_PURCHASE.LEVEL_7.ToString(), "rg.preschool.level_7");
        Items.Add(TYPE_PURCHASE.LEVEL_8.ToString(), "rg.preschool.level_8");
        Items.Add(TYPE_PURCHASE.LEVEL_ALL.ToString(), "rg.preschool.level_all");
    }

    public void InitUnibill()
    {
        // Handlers are attached with +=, so calling this method twice subscribes each handler
        // twice.
        Unibiller.onBillerReady += onBillerReady;
        Unibiller.onTransactionsRestored += onTransactionsRestored;
        Unibiller.onPurchaseCompleteEvent += onPurchased;
        Unibiller.onPurchaseCancelled += onCancelled;
        Unibiller.onPurchaseDeferred += onDeferred;
        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.Initialise();
    }

    public UnibillError[] getUnibillErrors()
    {
        return Unibiller.Errors;
    }

    public void restoreTransaction(TYPE_PURCHASE typePurchase, RestoreCallback callback, RestoreCallbackError callbackError = null)
    {
        this._typePurchase = typePurchase;
        this.restoreCallback = callback;
        // callbackError defaults to null; in that case a failed restore is only tracked.
        this.restoreCallbackError = callbackError;

        Unibiller.restoreTransactions();
    }

    /// <summary>
    /// The item map holds all nine enum values, so the lookup finds every defined purchase type.
    /// </summary>
    public int GetPurchaseCount(TYPE_PURCHASE _typePurchase)
    {
        return Unibiller.GetPurchaseCount(Items[_typePurchase.ToString()]);
    }

    public void Purchase(TYPE_PURCHASE typePurchase, PurchaseCallback callback, PurchaseCallbackError callbackError, PurchaseCallbackCancel cancelCallback)
    {
        this._typePurchase = typePurchase;
        this.purchaseCallback = callback;
        this.purchaseCallbackCancel = cancelCallback;
        this.purchaseCallbackError = callbackError;

        // The result arrives later, through onPurchased, onCancelled or onFailed.
        Unibiller.initiatePurchase(Items[typePurchase.ToString()]);
    }

    /// <summary>
    /// Runs the success callback if it is set, otherwise the error callback, and then clears both.
    /// Callers null one of them first to choose which one runs: onPurchased clears the error
    /// callback and onFailed clears the success one. The cancel callback is left untouched.
    /// </summary>
    private void checkCallbacks()
    {
        if (this.purchaseCallback != null)
        {
            this.purchaseCallback();
        }
        else if (this.purchaseCallbackError != null)
        {
            this.purchaseCallbackError();
        }

        this.purchaseCallback = null;
        this.purchaseCallbackError = null;
    }

    private void onBillerReady(UnibillState state)
    {
        Debug.Log("onBillerReady:" + state);
        // On any state other than a critical error, logs every item that can be bought, with its
        // title, description, currency and price.
        if (state != UnibillState.CRITICAL_ERROR)
        {
            Debug.Log("Available items:");
            foreach (PurchasableItem item in Unibiller.AllPurchasableItems)
            {
                if (item.AvailableToPurchase)
                {
                    Debug.Log(
                        string.Join(" - ",
                            new[]
					{
						item.localizedTitle,
						item.localizedDescription,
						item.isoCurrencySymbol,
						item.priceInLocalCurrency.ToString(),
						item.localizedPriceString
					}));
                }
            }
        }
    }

    private void onTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored. success = " + success);
        // Tracks the result, runs the matching restore callback, and then clears both, so a later
        // restore must pass new callbacks.
        if (success == true)
        {
            Tracking.TrackRestoreSuccessEvent(this._typePurchase);
            if (this.restoreCallback != null)
            {
                this.restoreCallback();
            }
        }
        else if (success == false)
        {
            Tracking.TrackRestoreFailedEvent(this._typePurchase);
            if (this.restoreCallbackError != null)
            {
                this.restoreCallbackError();
            }
        }
        this.restoreCallback = null;
        this.restoreCallbackError = null;
    }

    private void onPurchased(PurchaseEvent e)
    {
        Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
        Debug.Log("Receipt: " + e.Receipt);
        Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));

        Tracking.TrackPurchaseSuccessEvent(this._typePurchase);
        // Clearing the error callback makes checkCallbacks run only the success callback.
        this.purchaseCallbackError = null;
        this.checkCallbacks();
    }

    private void onCancelled(PurchasableItem item)
    {
        Debug.Log("Purchase cancelled: " + item.Id);
        Tracking.TrackPurchaseCanceledEvent(this._typePurchase);
        if (this.purchaseCallbackCancel != null)
        {
            this.purchaseCallbackCancel();
        }
        // Only the cancel callback is cleared, so the success and error callbacks from this
        // request stay stored.
        this.purchaseCallbackCancel = null;
    }

    private void onDeferred(PurchasableItem item)
    {
        // Deferred purchases are only logged. No callback runs, and the stored callbacks stay set
        // until a later complete, cancel or fail event.
        Debug.Log("Purchase deferred blud: " + item.Id);
    }

    private void onFailed(PurchasableItem item)
    {
        Debug.Log("Purchase failed: " + item.Id);
        Tracking.TrackPurchaseFailedEvent(this._typePurchase);
        // Clearing the success callback makes checkCallbacks run the error callback.
        this.purchaseCallback = null;
        this.checkCallbacks();    
    }

}
