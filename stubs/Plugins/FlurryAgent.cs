// Stand-in for the Flurry analytics SDK and its server (not rebuilt): it writes each call it would
// send.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each call here only writes a Debug.Log line, while the Flurry SDK sends sessions, events and
/// errors to the Flurry service.
/// </summary>
public class FlurryAgent
{
    public static readonly FlurryAgent Instance = new FlurryAgent();

    public void setLogEnabled(bool enabled) { Debug.Log("FlurryAgent.setLogEnabled " + enabled); }
    public void init(string apiKey) { Debug.Log("FlurryAgent.init " + apiKey); }
    public void onStartSession(string apiKey) { Debug.Log("FlurryAgent.onStartSession " + apiKey); }
    public void onEndSession() { Debug.Log("FlurryAgent.onEndSession"); }

    public void logEvent(string eventId, Dictionary<string, string> parameters, bool timed)
    {
        Debug.Log("FlurryAgent.logEvent " + eventId + " {" + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value)) + "}" + (timed ? " timed" : ""));
    }

    public void logEventEndTimed(string eventId) { Debug.Log("FlurryAgent.logEventEndTimed " + eventId); }
    public void logError(string errorId, string message) { Debug.Log("FlurryAgent.logError " + errorId + ": " + message); }
}
