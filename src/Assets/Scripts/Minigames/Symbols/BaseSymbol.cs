/*
 * Base of a traceable symbol: subclasses hold the tracing parts and their progress, and a
 * controller drives a symbol through reset, showing parts and succeeding the current part until
 * IsDone, then the fill view. Only the id and the fading of the static sprites are kept here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
	/// <summary>
	/// A symbol that a child traces.
	/// </summary>
	public abstract class BaseSymbol : MonoBehaviour
	{
		[SerializeField]
		private string _id;
		public string Id
		{
			get { return _id; }
		}

		/// <summary>
		/// The symbol's other sprites, which only fade with it.
		/// </summary>
		[SerializeField]
		private List<SpriteRenderer> _staticSprites = new List<SpriteRenderer>();

		protected List<Transform> _bonusPoints = new List<Transform>();

		/// <summary>
		/// Only the alpha of each static sprite changes; its RGB stays.
		/// </summary>
		public void SetStaticAlpha( float a )
		{
			foreach ( SpriteRenderer r in _staticSprites )
			{
				// Color is a struct, so a copy is changed and assigned back, since setting
				// r.color.a directly does not compile.
				Color color = r.color;
				color.a = a;
				r.color = color;
			}
		}

		public abstract void ResetSymbol();
		public abstract void ShowView();
		public abstract void HideView();
		public abstract void SetBordersView();
		public abstract void SetFillView();
		public abstract void ShowTracingParts( bool forAllSymbols = true );
		public abstract void HideTracingParts();
		public abstract bool IsDone();
		public abstract TracingPart GetCurrentTracingPart();
		public abstract void SetCurrentPartSucceeded();
		public abstract TracingPart GetLastSucceededPart();
		public abstract void SetTracingPartColors( Color baseColor, Color lightColor );
		public abstract void SetAlpha( float a );
	}
}
