/*
 * Sorting layer names as constants; each must match a layer configured in Unity.
 */
namespace Assets.Scripts.Constants
{
    public class SortingLayer
    {
        public const string Symbol = "Symbol";
        public const string WritingBoard = "Writing board";
        public const string SymbolsBoard = "Symbols board";
    }
}
