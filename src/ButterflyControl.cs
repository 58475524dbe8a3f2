using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A butterfly of the thank-you screen: its sprites take the letter's colours, and its Animation
/// is its flight.
/// </summary>
public class ButterflyControl : MonoBehaviour
{
    public SpriteRenderer body;
    public List<SpriteRenderer> wings;

    public void Paint(Color bodyColor, Color wingsColor)
    {
        body.color = bodyColor;
        foreach (SpriteRenderer wing in wings)
        {
            wing.color = wingsColor;
        }
    }

    public void DoFly()
    {
        GetComponent<Animation>().Play();
    }
}
