/*
 * A lazy singleton that forwards analytics calls to CountlyManager. init must run first. Every
 * logEvent overload emits a count of one, optionally with a sum and a single key-value segment.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using UnityEngine;

public class CountlyAgent
{
    private static CountlyAgent _instance;

    public CountlyAgent()
    {
        
    }

    public static CountlyAgent Instance
    {
        get
        {
            if (_instance == null) _instance = new CountlyAgent();
            return _instance;
        }
    }

    public void init(string key, string app_host)
    {
        // The host is set before Init so that the session starts against it.
        CountlyManager.Instance.appHost = app_host;
        CountlyManager.Init(key, null);
    }

    public void setUserDetails(String name, String userName, String email, String organization, String phone, String picture, String gender, long birthdayYear, Dictionary<string, string> custom = null)
    {
        CountlyManager.UserDetails(name, userName, email, organization, phone, picture, gender, birthdayYear, custom);
    }

    public void logEvent(String eventId)
    {
        CountlyManager.Emit(eventId, 1);
    }

    public void logEvent(String eventId, double sum)
    {
        CountlyManager.Emit(eventId, 1, sum);
    }

    public void logEvent(String eventId, double sum, String key, String value)
    {
        // Builds a segmentation dictionary with one entry; a null key would throw here.
        CountlyManager.Emit(eventId, 1, sum, new Dictionary<string, string> { { key, value } });
    }
}
