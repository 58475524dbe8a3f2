using UnityEngine;

/// <summary>
/// Letter that crosses the menu using only the base movement.
/// </summary>
public class LetterSymbols : AnimSymbolBase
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
