// Stand-in for the Unibill billing plug-in and its store (billing is not rebuilt). It answers unpaid:
// a purchase fails, a restore fails and nothing is owned, unless a test's own call to AnswerInTest
// makes it pay or cancel. Items are known by the ids the game asks for.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public enum UnibillError { }

public class PurchasableItem
{
    public string Id { get; private set; }
    public string name { get { return Id; } }
    public bool AvailableToPurchase { get { return true; } }
    public string localizedTitle { get { return Id; } }
    public string localizedDescription { get { return Id; } }
    /// <summary>
    /// The currency symbol, price and price string are fixed here as empty or zero, where Unibill
    /// fills them from the store's product data.
    /// </summary>
    public string isoCurrencySymbol { get { return ""; } }
    public decimal priceInLocalCurrency { get { return 0m; } }
    public string localizedPriceString { get { return ""; } }
    public PurchasableItem(string id) { Id = id; }
}

public class PurchaseEvent
{
    public PurchasableItem PurchasedItem { get; private set; }
    public string Receipt { get; private set; }

    public PurchaseEvent(PurchasableItem item, string receipt)
    {
        PurchasedItem = item;
        Receipt = receipt;
    }
}

public static class Unibiller
{
    public enum StandInAnswer { Unpaid, Pay, Cancel }

    static StandInAnswer answer = StandInAnswer.Unpaid;
    static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();
    static readonly Dictionary<string, int> owned = new Dictionary<string, int>();

    public static event Action<UnibillState> onBillerReady;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
    public static event Action<PurchasableItem> onPurchaseCancelled;
    public static event Action<PurchasableItem> onPurchaseDeferred;
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<bool> onTransactionsRestored;

    public static UnibillError[] Errors { get { return new UnibillError[0]; } }
    public static PurchasableItem[] AllPurchasableItems { get { return items.Values.ToArray(); } }

    /// <summary>For tests only: how the store answers from now on. Unpaid clears what was owned.</summary>
    public static void AnswerInTest(StandInAnswer storeAnswer)
    {
        answer = storeAnswer;
        if (storeAnswer == StandInAnswer.Unpaid) owned.Clear();
    }

    public static void Initialise()
    {
        Debug.Log("Unibiller.Initialise");
        // Readiness is reported at once with SUCCESS, inside this call, while Unibill reports it
        // only after the store has answered.
        if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
    }

    public static PurchasableItem GetPurchasableItemById(string id)
    {
        if (!items.ContainsKey(id)) items[id] = new PurchasableItem(id);
        return items[id];
    }

    public static void initiatePurchase(string purchasableId)
    {
        PurchasableItem item = GetPurchasableItemById(purchasableId);
        Debug.Log("Unibiller.initiatePurchase " + purchasableId + ": " + answer);
        if (answer == StandInAnswer.Pay)
        {
            owned[purchasableId] = GetPurchaseCount(purchasableId) + 1;
            if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent(item, "receipt " + purchasableId));
        }
        else if (answer == StandInAnswer.Cancel)
        {
            if (onPurchaseCancelled != null) onPurchaseCancelled(item);
        }
        else if (onPurchaseFailed != null) onPurchaseFailed(item);
    }

    public static int GetPurchaseCount(string purchasableId)
    {
        int count;
        owned.TryGetValue(purchasableId, out count);
        return count;
    }

    public static int GetPurchaseCount(PurchasableItem item) { return GetPurchaseCount(item.Id); }

    /// <summary>Gives back each owned item, then reports whether the store could be reached.</summary>
    public static void restoreTransactions()
    {
        Debug.Log("Unibiller.restoreTransactions: " + answer);
        if (answer == StandInAnswer.Pay && onPurchaseCompleteEvent != null)
            foreach (string id in owned.Keys.ToList()) onPurchaseCompleteEvent(new PurchaseEvent(GetPurchasableItemById(id), "receipt " + id));
        if (onTransactionsRestored != null) onTransactionsRestored(answer == StandInAnswer.Pay);
    }
}
