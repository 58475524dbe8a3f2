// Stand-in for the Countly analytics SDK and its server (not rebuilt): it writes each event it would
// send to appHost.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each call here only writes a Debug.Log line, while the Countly SDK sends user details and events
/// to its server.
/// </summary>
public class CountlyManager
{
    public static readonly CountlyManager Instance = new CountlyManager();
    public string appHost;
    static string appKey;

    public static void Init(string appKey, string appVersion)
    {
        CountlyManager.appKey = appKey;
        Debug.Log("CountlyManager.Init " + appKey + " at " + Instance.appHost);
    }

    public static void UserDetails(string name, string username, string email, string organization, string phone,
        string picture, string gender, long byear, Dictionary<string, string> custom)
    {
        Debug.Log("CountlyManager.UserDetails " + name + " " + username + " " + email);
    }

    public static void Emit(string key, long count) { Emit(key, count, 0, null); }

    public static void Emit(string key, long count, double sum) { Emit(key, count, sum, null); }

    public static void Emit(string key, long count, double sum, Dictionary<string, string> segmentation)
    {
        string segments = segmentation == null ? "" : string.Join(",", segmentation.Select(p => p.Key + "=" + p.Value));
        Debug.Log(string.Format("CountlyManager.Emit {0} count={1} sum={2} segmentation={3} to {4} for {5}", key, count, sum, segments, Instance.appHost, appKey));
    }
}
