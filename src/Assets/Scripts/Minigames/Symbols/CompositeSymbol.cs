/*
 * Treats its child Symbol components as one symbol. View and colour calls go to every child, while
 * tracing calls go to the current child, which is the first one not done. So the children are
 * traced in the order GetComponentsInChildren returns them, and the whole is done once no child is
 * left undone.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
	/// <summary>
	/// A symbol made of the Symbols under it, traced one after another: the current child is the
	/// first one not done.
	/// </summary>
	public class CompositeSymbol : BaseSymbol
	{
		private List<Symbol> _symbols;

		private Symbol CurrentSymbol
		{
			get
			{
				// The search runs again on each call, so it moves on as soon as a child's last
				// part succeeds. It gives null once all children are done or when there are none.
				return _symbols.Find( x => !x.IsDone() );
			}
		}

		private void Awake()
		{
			// Collected once, and only children active at Awake are included. Children added later
			// are not part of the symbol.
			_symbols = new List<Symbol>( GetComponentsInChildren<Symbol>() );
		}

		public override void ResetSymbol()
		{
			_symbols.ForEach( x => x.ResetSymbol() );
		}

		public override void ShowView()
		{
			_symbols.ForEach( x => x.ShowView() );
		}

		public override void HideView()
		{
			_symbols.ForEach( x => x.HideView() );
		}

		public override void SetBordersView()
		{
			_symbols.ForEach( x => x.SetBordersView() );
		}

		public override void SetFillView()
		{
			_symbols.ForEach( x => x.SetFillView() );
		}

		/// <summary>
		/// With false only the current child's parts are shown.
		/// </summary>
		public override void ShowTracingParts( bool forAllSymbols = true )
		{
			if ( forAllSymbols )
			{
				_symbols.ForEach( x => x.ShowTracingParts() );
			}
			else
			{
				Symbol current = CurrentSymbol;

				if ( current != null )
				{
					current.ShowTracingParts();
				}
			}
		}

		public override void HideTracingParts()
		{
			_symbols.ForEach( x => x.HideTracingParts() );
		}

		public override bool IsDone()
		{
			return CurrentSymbol == null;
		}

		public override TracingPart GetCurrentTracingPart()
		{
			Symbol current = CurrentSymbol;
			return current == null ? null : current.GetCurrentTracingPart();
		}

		public override void SetCurrentPartSucceeded()
		{
			Symbol current = CurrentSymbol;

			if ( current != null )
			{
				current.SetCurrentPartSucceeded();
			}
		}

		public override TracingPart GetLastSucceededPart()
		{
			// The search runs from the last child back. With child A done and child B having one
			// part succeeded, it gives B's part.
			for ( int i = _symbols.Count - 1; i >= 0; --i )
			{
				TracingPart part = _symbols[ i ].GetLastSucceededPart();

				if ( part != null )
				{
					return part;
				}
			}

			return null;
		}

		public override void SetTracingPartColors( Color baseColor, Color lightColor )
		{
			_symbols.ForEach( x => x.SetTracingPartColors( baseColor, lightColor ) );
		}

		public override void SetAlpha( float a )
		{
			_symbols.ForEach( x => x.SetAlpha( a ) );
			// The composite's own static sprites fade along with the children.
			SetStaticAlpha( a );
		}
	}
}
