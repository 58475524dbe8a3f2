using UnityEngine;

/// <summary>
/// A butterfly of the thank-you screen.
/// </summary>
public class ButterflyControl : MonoBehaviour
{
    public void Paint(Color bodyColor, Color wingsColor)
    {
    }

    public void DoFly()
    {
    }
}
