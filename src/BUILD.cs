/// <summary>
/// The platform a build targets.
/// </summary>
public enum BUILD
{
    ANDROID,
    IOS
}
