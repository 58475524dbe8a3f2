/*
 * Per-build settings asset, which AdManager and Tracking load at runtime from Resources as
 * BuildConfigAsset. It holds prefabs, service keys, share texts and per-minigame level data edited
 * in the Unity inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildSettingAsset : ScriptableObject
{
    public GameObject background;
    public GameObject backgroundAccess;
    public GameObject personage;
    public GameObject personageAccessMenu;
    public GameObject personagePosition;
    public GameObject symbolsPosition;

    public Texture2D icon;

    public string countly_app_host;
    public string countly_key_android;
    public string countly_key_iOS;

    /// <summary>
    /// AdManager shows one interstitial each time this many screens finish.
    /// </summary>
    public int countScreen;

    public EXTRA_BUTTONS extraBtnRate;
    public EXTRA_BUTTONS extraBtnFacebook;
    public EXTRA_BUTTONS extraBtnTwitter;

    public string facebookURL = string.Empty;
    public string mailURL = string.Empty;
    public string webURL = string.Empty;

    public string polljoy_key = string.Empty;

    public string admob_id = string.Empty;
    /// <summary>
    /// AdManager passes this id as both arguments of its ad plugin's Init.
    /// </summary>
    public string admob_id_android = string.Empty;

    public string appIdFB = string.Empty;

    public string fbLink = string.Empty;
    public string fbLinkName = string.Empty;
    public string fbLinkCaption = string.Empty;
    public string fbLinkDescription = string.Empty;

    public string twitterApiKeyAndroid = string.Empty;
    public string twitterApiSecretAndroid = string.Empty;
    public string twitterLink = string.Empty;

    public string twitterMessage = string.Empty;

    public BUILD buildType;

    public List<Sprite> listLevelSprite = new List<Sprite>();

    public List<GameObject> listSymbols = new List<GameObject>(); //Символи 

    public List<GameData.TYPE_LEVEL> listLockedLevelInfo = new List<GameData.TYPE_LEVEL>();

    /// <summary>
    /// Sizes both lists to one entry per minigame, each set to FREE with no sprite, so that index
    /// lookups by minigame stay in range for a new asset. Saved asset data replaces these entries
    /// when the asset loads.
    /// </summary>
    public BuildSettingAsset()
    {
        for (int i = 0; i < GameSettings.miniGameCount; i++)
        {
            listLockedLevelInfo.Add(GameData.TYPE_LEVEL.FREE);
            listLevelSprite.Add(null);
        }
    }

}
