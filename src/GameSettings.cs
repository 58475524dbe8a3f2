using System.Collections.Generic;

/// <summary>
/// Fixed settings of the game: the mini games, their symbol counts and the headline texts for the
/// stars a symbol earns.
/// </summary>
public static class GameSettings
{
    public static int miniGameCount = 8;

    public static string defaultUserName = "Player";

    /// <summary>
    /// Symbols in each mini game, the first entry for mini game 1.
    /// </summary>
    public static List<int> listSymbolsInGame = new List<int> { 10, 26, 26, 26, 10, 10, 10, 10 };

    public static Dictionary<int, List<string>> dictTextForStars = new Dictionary<int, List<string>>
    {
        { 1, new List<string> { "Good" } },
        { 2, new List<string> { "Nice work" } },
        { 3, new List<string> { "Well done", "Excellent" } }
    };
}
