// Stand-in for the social plug-ins (Facebook and Twitter posting and sign-in; the services are not
// rebuilt): each call is written, and a post is answered as sent.
using System;
using UnityEngine;

public static class SocialShare
{
    public static void PostToTwitter(string link, string message, Action<bool> callback)
    {
        Debug.Log("SocialShare.PostToTwitter " + message + " " + link);
        callback(true);
    }

    public static void PostToFacebook(string link, string linkName, string linkCaption, string linkDescription, Action<bool> callback)
    {
        Debug.Log("SocialShare.PostToFacebook " + link + " " + linkName + " " + linkCaption + " " + linkDescription);
        callback(true);
    }
}

public static class FBUtil
{
    public static void GetMyProfile() { Debug.Log("FBUtil.GetMyProfile"); }
}

public class TwitterSNS
{
    static TwitterSNS instance;
    bool loggedIn;

    public static TwitterSNS Instance()
    {
        if (instance == null) instance = new TwitterSNS();
        return instance;
    }

    public void PostMessage(string message) { Debug.Log("TwitterSNS.PostMessage " + message); }
    public void PostMessage(string message, string link) { Debug.Log("TwitterSNS.PostMessage " + message + " " + link); }
    public void PostScreenShot(string description) { Debug.Log("TwitterSNS.PostScreenShot " + description); }
    public void PostImage(byte[] image, string description) { Debug.Log("TwitterSNS.PostImage " + image.Length + " bytes " + description); }
    public void FollowUser(string screenName) { Debug.Log("TwitterSNS.FollowUser " + screenName); }

    public void Login()
    {
        loggedIn = true;
        Debug.Log("TwitterSNS.Login");
    }

    public void Logout()
    {
        loggedIn = false;
        Debug.Log("TwitterSNS.Logout");
    }

    public bool IsUserLoggedIn() { return loggedIn; }
}
