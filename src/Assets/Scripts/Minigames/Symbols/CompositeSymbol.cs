using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
	/// <summary>
	/// A symbol made of the Symbols under it.
	/// </summary>
	public class CompositeSymbol : BaseSymbol
	{
		public override void ResetSymbol() { }
		public override void ShowView() { }
		public override void HideView() { }
		public override void SetBordersView() { }
		public override void SetFillView() { }
		public override void ShowTracingParts( bool forAllSymbols = true ) { }
		public override void HideTracingParts() { }
		public override bool IsDone() { return true; }
		public override TracingPart GetCurrentTracingPart() { return null; }
		public override void SetCurrentPartSucceeded() { }
		public override TracingPart GetLastSucceededPart() { return null; }
		public override void SetTracingPartColors( Color baseColor, Color lightColor ) { }
		public override void SetAlpha( float a ) { }
	}
}
