/*
 * Holds the name of the root object that carries bonus points, as one mutable static string.
 */
namespace Assets.Scripts.Constants
{
    public class GameObjectName
    {
        public static string OnSymbolBonusPointsRoot = "Bonus points";
    }
}
