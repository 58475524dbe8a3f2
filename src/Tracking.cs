/*
 * A static wrapper that sends analytics events through FlurryAgent, using a key read from the
 * BuildConfigAsset resource. InitTraking loads the key and initializes the agent. StartTraking
 * opens the session and sets the shared works flag, and StopTracking ends it. Nearly every Track
 * method returns silently while works is false. Most methods build an event name from a minigame
 * number, a symbol or a purchase type, then log it with an empty parameter dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

using Assets.Scripts.Database.Objects;

public class Tracking
{

    public Tracking()
    {
 
    }
    /// <summary>
    /// initKeys fills this from the config's countly_key_android field, and it is passed to both
    /// init and onStartSession.
    /// </summary>
    private static string FLURRY_API = string.Empty;

    private static Tracking instance;

    public static Tracking Instance
    {
        get
        {
            if (instance == null) instance = new Tracking();
            return instance;
        }
    }

    /// <summary>
    /// Reloads the config asset on every InitTraking call, even when a session is already running.
    /// </summary>
    static void initKeys()
    {
        BuildSettingAsset config = Resources.Load("BuildConfigAsset") as BuildSettingAsset;
        FLURRY_API = config.countly_key_android;
    }

    /// <summary>
    /// The shared session flag. It is true only between StartTraking and StopTracking, and every
    /// logging method except TrackError checks it.
    /// </summary>
    private static bool works = false;

    /// <summary>
    /// Must run before StartTraking, which uses the key loaded here. Once a session is running,
    /// only the key reload happens.
    /// </summary>
    public static void InitTraking()
    {
        initKeys();
        if (!works)
        {
            FlurryAgent.Instance.setLogEnabled(true);
            FlurryAgent.Instance.init(FLURRY_API);
        }
    }

    public static void StartTraking()
    {
        // Repeated calls while a session is open do nothing, so the session is opened only once.
        if (!works)
        {
            FlurryAgent.Instance.onStartSession(FLURRY_API);
            works = true;
            Debug.Log("FlurryAgent.Instance.onStartSession(FLURRY_API)");
        }
    }
    

    /// <summary>
    /// After this, StartTraking can open a new session. InitTraking is not needed again because the
    /// key stays loaded.
    /// </summary>
    public static void StopTracking()
    {
        if (!works) return;
        FlurryAgent.Instance.onEndSession();
        works = false;
    }

    /// <summary>
    /// Passing true logs a timed event; calling FinishTimedEvent with the same name ends it.
    /// </summary>
    public static void StartTimedEvent(string eventName)
    {
        if (!works) return;
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, true);
    }

    public static void FinishTimedEvent(string eventName)
    {
        if (!works) return;
        FlurryAgent.Instance.logEventEndTimed(eventName);
    }

    /// <summary>
    /// With won set to true and the default prefix, the event is game_finish_won; otherwise it is
    /// game_finish_lose.
    /// </summary>
    public static void TrackGameFinish(bool won, string prefix = "game_finish_")
    {
        if (!works) return;
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(prefix + (won ? "won" : "lose"), dict, false);
    }

    /// <summary>
    /// Callers may leave out the parameters; an empty dictionary is then sent in their place.
    /// </summary>
    public static void TrackEvent(string eventName, Dictionary<string, string> dict = null)
    {
        if (!works) return;
        if (dict == null) dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }

    /// <summary>
    /// Sends exactly one parameter. param becomes the dictionary key, so it must not be null.
    /// </summary>
    public static void TrackEventOneParam(string eventName, string param, string paramVal)
    {
        if (!works) return;
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add(param, paramVal);
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }

    /// <summary>
    /// Unlike the other methods, this one does not check works, so it reaches FlurryAgent even
    /// before a session starts.
    /// </summary>
    public static void TrackError(string errorName, string errorDesc)
    {
        FlurryAgent.Instance.logError(errorName, errorDesc);
    }

    #region mg1, mg2, mg3 eents
    /// <summary>
    /// For minigameId 2 and symbolId A, the event name is mg2_play_A.
    /// </summary>
    public static void TrackPlaySymbolEvent(int minigameId, string symbolId)
    {
        if (!works) return;
        string eventName = string.Format("mg{0}_play_{1}",
            minigameId, symbolId);
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }

    /// <summary>
    /// Formats mg{n}_main_menu from the raw minigame number.
    /// </summary>
    public static void TrackClickMainMenuFromGameEvent(int minigameId)
    {
        if (!works) return;
        string eventName = string.Format("mg{0}_main_menu",
            minigameId);
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);

    }

    public static void TrackClickRefreshButtonEvent(int minigameId)
    {
        if (!works) return;
        string eventName = string.Format("mg{0}_refresh_button",
            minigameId);
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);

    }

    public static void TrackClickBackButtonFromSymbolEvent(int minigameId)
    {
        if (!works) return;
        string eventName = string.Empty;

        // Each minigame has its own fixed event name here instead of a formatted one. An id that
        // matches no case leaves eventName empty, and that empty name is still logged.
        switch (minigameId)
        {
            case (int)Game.GameNumber.MiniGame1: eventName = "mg1_123_button"; break;
            case (int)Game.GameNumber.MiniGame2: eventName = "mg2_trace_home"; break;
            case (int)Game.GameNumber.MiniGame3: eventName = "mg3_trace_home"; break;
            case (int)Game.GameNumber.MiniGame4: eventName = "mg4_trace_home"; break;
            case (int)Game.GameNumber.MiniGame5: eventName = "mg5_star_button"; break;
            case (int)Game.GameNumber.MiniGame6: eventName = "mg6_123_button"; break;
            case (int)Game.GameNumber.MiniGame7: eventName = "mg7_star_button"; break;
            case (int)Game.GameNumber.MiniGame8: eventName = "mg8_123_button"; break;
        }

        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }

    public static void TrackClickNextButtonEvent(int minigameId)
    {
        if (!works) return;
        string eventName = string.Empty;
        // The MiniGame2 id gets a fixed letter event. Any other id is formatted, so 3 gives
        // mg3_next_trace.
        if (minigameId == (int)Game.GameNumber.MiniGame2)
        {
            eventName = "mg2_next_letter";
        }
        else
        {
            eventName = string.Format("mg{0}_next_trace",
            minigameId);
        }
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }

    public static void TrackClickPrevButtonEvent(int minigameId)
    {
        if (!works) return;
        string eventName = string.Empty;
        // Same split as TrackClickNextButtonEvent, with prev in place of next.
        if (minigameId == (int)Game.GameNumber.MiniGame2)
        {
            eventName = "mg2_prev_letter";
        }
        else
        {
            eventName = string.Format("mg{0}_prev_trace",
            minigameId);
        }
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }

    /// <summary>
    /// symbol is inserted as given, so minigame 1 with symbol B gives mg1_success_B.
    /// </summary>
    public static void TrackSuccessCompleteSymbolEvent(int minigameId, string symbol)
    {
        if (!works) return;
        string eventName = string.Format("mg{0}_success_{1}",
            minigameId, symbol);
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }

    /// <summary>
    /// The event name is mg{n}_help_button, for example mg5_help_button when minigameId is 5.
    /// </summary>
    public static void TrackClickHelpButtonEvent(int minigameId)
    {
        if (!works) return;
        string eventName = string.Format("mg{0}_help_button",
            minigameId);
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }

    /// <summary>
    /// Takes no minigame parameter; the mg2 prefix is fixed in the name.
    /// </summary>
    public static void TrackDoneSymbolInGame2Event(string symbolId)
    {
        if (!works) return;
        string eventName = string.Format("mg2_done_{0}",
            symbolId);
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }


    /// <summary>
    /// Logged as mg{n}_done_refresh, for example mg4_done_refresh when minigameId is 4.
    /// </summary>
    public static void TrackDoneRefreshEvent(int minigameId)
    {
        if (!works) return;
        string eventName = string.Format("mg{0}_done_refresh",
            minigameId);
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }

    /// <summary>
    /// The counterpart of TrackDoneRefreshEvent, logged as mg{n}_done_next.
    /// </summary>
    public static void TrackDoneNextEvent(int minigameId)
    {
        if (!works) return;
        string eventName = string.Format("mg{0}_done_next",
            minigameId);
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }

    #endregion

    #region unlimitedPasswork && RemoveAds inApp Purchase events

    /// <summary>
    /// The name of the purchase type's enum member goes into the middle of
    /// ub_purchase_{name}_success. The failed and canceled variants below follow the same pattern.
    /// </summary>
    public static void TrackPurchaseSuccessEvent(PurchaseUtil.TYPE_PURCHASE typePurchase)
    {
        if (!works) return;
        string eventName = string.Format("ub_purchase_{0}_success",
            typePurchase.ToString());
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }

    public static void TrackPurchaseFailedEvent(PurchaseUtil.TYPE_PURCHASE typePurchase)
    {
        if (!works) return;
        string eventName = string.Format("ub_purchase_{0}_failed",
            typePurchase.ToString());
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }

    public static void TrackPurchaseCanceledEvent(PurchaseUtil.TYPE_PURCHASE typePurchase)
    {
        if (!works) return;
        string eventName = string.Format("ub_purchase_{0}_canceled",
            typePurchase.ToString());
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }

    /// <summary>
    /// Restore events use the ub_restore_ prefix with the same insertion of the enum name.
    /// </summary>
    public static void TrackRestoreSuccessEvent(PurchaseUtil.TYPE_PURCHASE typePurchase)
    {
        if (!works) return;
        string eventName = string.Format("ub_restore_{0}_success",
            typePurchase.ToString());
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }

    public static void TrackRestoreFailedEvent(PurchaseUtil.TYPE_PURCHASE typePurchase)
    {
        if (!works) return;
        string eventName = string.Format("ub_restore_{0}_failed",
            typePurchase.ToString());
        Dictionary<string, string> dict = new Dictionary<string, string>();
        FlurryAgent.Instance.logEvent(eventName, dict, false);
    }
    #endregion
}
