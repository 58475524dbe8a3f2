using UnityEngine;

/// <summary>
/// Digit that crosses the menu using only the base movement.
/// </summary>
public class DigitSymbols : AnimSymbolBase
{
    // Use this for initialization
    void Start()
    {
        base.Start();

    }

    // Update is called once per frame
    void Update()
    {

    }
}
