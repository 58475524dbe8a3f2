/// <summary>
/// What an extra menu button opens in this build: nothing, or the facebookURL, mailURL or webURL of
/// BuildSettingAsset.
/// </summary>
public enum EXTRA_BUTTONS
{
    NONE,
    FACEBOOK,
    MAIL,
    WEB
}
