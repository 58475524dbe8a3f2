using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu.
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

    public void setTexture(RawImage image, Texture2D texture)
    {
    }

    public void OnExtraBtnRateClick(BUTTON_ACTION action)
    {
    }

    public void OnExtraBtnFacebookClick(BUTTON_ACTION action)
    {
    }

    public void OnExtraBtnTwitterClick(BUTTON_ACTION action)
    {
    }

    public void showParentAreaAhead(BUTTON_ACTION action)
    {
    }

    public void openPurchaseLevelMenu(PurchaseUtil.TYPE_PURCHASE type, int level)
    {
    }

    public void openLevelSocialMenu(PurchaseUtil.TYPE_PURCHASE type, int level)
    {
    }
}
