/*
 * Tag strings used to compare game objects. Each must exactly match a tag defined in the Unity
 * editor, spaces included.
 */
namespace Assets.Scripts.Constants
{
    public class Tag
    {
        public const string Symbol = "Symbol";
        public const string TracingPoint = "TracingPoint";
        public const string BonusPoint = "Bonus point";
        public const string WritingBackground = "Writing background";
        public const string SymbolButton = "Symbol button";
    }
}
