using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu: the level list, the faces of the current profile, the extra buttons, the parents'
/// area and the unlocking of levels by purchase or by a social post.
/// </summary>
public class Menu : MonoBehaviour
{
    public enum BUTTON_ACTION
    {
        EXTRA_RATE,
        EXTRA_FACEBOOK,
        EXTRA_TWITTER,
        PARENT_AREA
    }

    public GameObject LeftSymbolPosition;
    public GameObject RightSymbolPosition;
    public GameObject LeftPersonagePosition;
    public GameObject RightPersonagePosition;

    public RectTransform levelItemsRoot;

    public RawImage faceInMainMenu;
    public RawImage faceInParentMenu;

    public GameObject parentArea;
    public GameObject socialUnlockPanel;

    private BuildSettingAsset buildSettings;

    /// <summary>
    /// The level that the open social-unlock panel unlocks.
    /// </summary>
    private int socialUnlockLevel;

    /// <summary>
    /// Restores what BtnLevelSelect and showParentAreaAhead left before the last level load, then
    /// fades out the Loader overlay that covered the load.
    /// </summary>
    void Start()
    {
        buildSettings = Resources.Load("BuildConfigAsset") as BuildSettingAsset;
        levelItemsRoot.anchoredPosition = GamePropertyManager.Instance.LevelsAnchoredPosition;
        if (GamePropertyManager.Instance.IsNeedToShowAccessMenu)
        {
            showParentAreaAhead(BUTTON_ACTION.PARENT_AREA);
        }
        showLevelLocks();

        // A profile with no stored photo keeps the faces the scene gives.
        Texture2D photo = LoaderProfileTexture.Get().getProfileTextureById(GameData.Instance.currentProfile.id.ToString());
        if (photo != null)
        {
            setTexture(faceInMainMenu, photo);
            setTexture(faceInParentMenu, photo);
        }
        Loader.Instance.HideLoading();
    }

    public void setTexture(RawImage image, Texture2D texture)
    {
        image.texture = texture;
    }

    public void OnExtraBtnRateClick(BUTTON_ACTION action)
    {
        openExtraLink(buildSettings.extraBtnRate);
    }

    /// <summary>
    /// While the social-unlock panel is open, the button posts to unlock its level instead.
    /// </summary>
    public void OnExtraBtnFacebookClick(BUTTON_ACTION action)
    {
        if (socialUnlockPanel.activeSelf)
        {
            SocialUtil.Instance.unlockFacebook(onSocialUnlocked, delegate { }, null);
        }
        else
        {
            openExtraLink(buildSettings.extraBtnFacebook);
        }
    }

    public void OnExtraBtnTwitterClick(BUTTON_ACTION action)
    {
        if (socialUnlockPanel.activeSelf)
        {
            SocialUtil.Instance.unlockTwitter(onSocialUnlocked, delegate { }, null);
        }
        else
        {
            openExtraLink(buildSettings.extraBtnTwitter);
        }
    }

    /// <summary>
    /// Opens the parents' area in front of the menu; it opens again when the menu is loaded next.
    /// </summary>
    public void showParentAreaAhead(BUTTON_ACTION action)
    {
        parentArea.SetActive(true);
        parentArea.transform.SetAsLastSibling();
        GamePropertyManager.Instance.IsNeedToShowAccessMenu = true;
    }

    /// <summary>
    /// A bought level becomes free; an error or a cancel leaves it locked.
    /// </summary>
    public void openPurchaseLevelMenu(PurchaseUtil.TYPE_PURCHASE type, int level)
    {
        PurchaseUtil.Instance.Purchase(type, () => unlockLevel(level), null, null);
    }

    public void openLevelSocialMenu(PurchaseUtil.TYPE_PURCHASE type, int level)
    {
        socialUnlockLevel = level;
        socialUnlockPanel.SetActive(true);
    }

    private void onSocialUnlocked()
    {
        unlockLevel(socialUnlockLevel);
        socialUnlockPanel.SetActive(false);
    }

    private void unlockLevel(int level)
    {
        GameData.Instance.listlockedLevelInfo[level - 1] = GameData.TYPE_LEVEL.FREE;
        GameData.Instance.Save();
        showLevelLocks();
    }

    /// <summary>
    /// A level's lock shows only while the level is still to be bought or unlocked by a post.
    /// </summary>
    private void showLevelLocks()
    {
        foreach (BtnUnlockLevel levelLock in levelItemsRoot.GetComponentsInChildren<BtnUnlockLevel>(true))
        {
            GameData.TYPE_LEVEL type = GameData.Instance.listlockedLevelInfo[levelLock.btnLevelSelect.levelNumber - 1];
            levelLock.gameObject.SetActive(type == GameData.TYPE_LEVEL.LOCKED_IAP || type == GameData.TYPE_LEVEL.LOCKED_FB_TWITTER);
        }
    }

    private void openExtraLink(EXTRA_BUTTONS kind)
    {
        switch (kind)
        {
            case EXTRA_BUTTONS.FACEBOOK:
                Application.OpenURL(buildSettings.facebookURL);
                break;
            case EXTRA_BUTTONS.MAIL:
                Application.OpenURL(buildSettings.mailURL);
                break;
            case EXTRA_BUTTONS.WEB:
                Application.OpenURL(buildSettings.webURL);
                break;
        }
    }
}
