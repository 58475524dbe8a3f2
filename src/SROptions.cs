using UnityEngine;

/// <summary>
/// Contains options that can overriden at runtime.
/// </summary>
public class SROptions
{
    /// <summary>
    /// Single shared instance; nothing in this class reassigns it.
    /// </summary>
    private static SROptions _current = new SROptions();

    public static SROptions Current
    {
        get { return _current; }
    }
}
