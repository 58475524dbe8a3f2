/*
 * A lazily created singleton that reads share links and texts from a BuildSettingAsset in
 * Resources. It posts them to Twitter or Facebook through SocialShare and reports the outcome to
 * the success or error callback the caller passed. A successful Facebook post also starts
 * FBUtil.GetMyProfile before the success callback runs.
 */
using UnityEngine;

public class SocialUtil
{
    public delegate void UnlockFbTwitterCallback();

    public delegate void UnlockFbTwitterCallbackError();

    public delegate void UnlockFbTwitterCallbackCancel();

    private string fbLink = string.Empty;

    private string fbLinkName = string.Empty;

    private string fbLinkCaption = string.Empty;

    private string fbLinkDescription = string.Empty;

    private string twitterLink = string.Empty;

    private string twitterMessage = string.Empty;

    private UnlockFbTwitterCallback unlockFbTwitterCallback;

    private UnlockFbTwitterCallbackCancel unlockFbTwitterCallbackCancel;

    private UnlockFbTwitterCallbackError unlockFbTwitterCallbackError;

    private static SocialUtil instance;

    private SocialUtil()
    {
        // The asset is loaded by the name BuildConfigAsset, and the cast with as gives null if the
        // loaded asset is of another type.
        BuildSettingAsset settings = Resources.Load("BuildConfigAsset") as BuildSettingAsset;
        this.fbLink = settings.fbLink;
        this.fbLinkName = settings.fbLinkName;
        this.fbLinkCaption = settings.fbLinkCaption;
        this.fbLinkDescription = settings.fbLinkDescription;
        this.twitterLink = settings.twitterLink;
        this.twitterMessage = settings.twitterMessage;
    }

    public static SocialUtil Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SocialUtil();
            }
            return instance;
        }
    }

    public void unlockTwitter(UnlockFbTwitterCallback successCallback, UnlockFbTwitterCallbackError errorCallback, UnlockFbTwitterCallbackCancel cancelCallback)
    {
        this.unlockFbTwitterCallback = successCallback;
        unlockFbTwitterCallbackCancel = cancelCallback;
        unlockFbTwitterCallbackError = errorCallback;
        // The completion delegate captures the method parameters, not the stored fields, so each
        // post reports to the callbacks it was given even if another post starts first.
        SocialShare.PostToTwitter(this.twitterLink, this.twitterMessage, delegate(bool success)
        {
            if (success)
            {
                successCallback();
            }
            else
            {
                errorCallback();
            }
        });
    }

    public void unlockFacebook(UnlockFbTwitterCallback successCallback, UnlockFbTwitterCallbackError errorCallback, UnlockFbTwitterCallbackCancel cancelCallback)
    {
        this.unlockFbTwitterCallback = successCallback;
        unlockFbTwitterCallbackCancel = cancelCallback;
        unlockFbTwitterCallbackError = errorCallback;
        // Facebook takes a link, name, caption and description, while Twitter takes only a link
        // and a message.
        SocialShare.PostToFacebook(this.fbLink, this.fbLinkName, this.fbLinkCaption, this.fbLinkDescription, delegate(bool success)
        {
            if (success)
            {
                // The profile request is started before successCallback runs.
                FBUtil.GetMyProfile();
                successCallback();
            }
            else
            {
                errorCallback();
            }
        });
    }

}
