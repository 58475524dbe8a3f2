/*
 * Represents one traceable symbol made of tracing parts that the player completes in turn. On
 * Awake it caches its renderer, scale and alpha, collects and sorts its child tracing points and
 * parts, records whether it sits under a CompositeSymbol, and gathers tagged bonus-point
 * transforms. Progress moves through the parts in ascending priority: the current part is the
 * first one not yet succeeded, SetCurrentPartSucceeded marks it and records it, and the symbol is
 * done once no unsucceeded part is left. ResetSymbol restores scale and full alpha and clears
 * every part's progress.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Constants;


namespace Assets.Scripts.Minigames.Symbols
{
	public class Symbol : BaseSymbol
	{
		[SerializeField]
		private UnityEngine.Sprite _bordersViewSprite;
		[SerializeField]
		private UnityEngine.Sprite _fillViewSprite;

		/// <summary>
		/// Parts in the order they succeeded, so GetLastSucceededPart can return the most recent
		/// one; ResetSymbol clears it.
		/// </summary>
		private readonly List<TracingPart> _succeededParts = new List<TracingPart>();

		// -------------------------------------

		private SpriteRenderer _renderer;
		private List<TracingPoint> _tracingPoints;
		private List<TracingPart> _tracingParts;
		private Vector3 _baseScale;
		/// <summary>
		/// Renderer alpha captured at Awake; SetAlpha multiplies it, so SetAlpha(0.5) on a base
		/// alpha of 0.8 gives 0.4.
		/// </summary>
		private float _baseAlpha;

		// -------------------------------------
		public bool IsPartOfCompositeSymbol { get; private set; }

		// -------------------------------------

		private void Awake()
		{
			_renderer = GetComponent<SpriteRenderer>();

			_baseScale = transform.localScale;
			_baseAlpha = _renderer.color.a;

			_tracingPoints = new List<TracingPoint>( GetComponentsInChildren<TracingPoint>() );
			_tracingPoints.Sort( TracingPoint.ComparisonByIndex );

			_tracingParts = new List<TracingPart>( GetComponentsInChildren<TracingPart>() );
			// Ascending Priority, so the Find in GetCurrentTracingPart returns the unsucceeded
			// part with the smallest priority value; List.Sort is not stable, so parts with equal
			// priority have no guaranteed order.
			_tracingParts.Sort( TracingPart.ComparisonByPriority );
			
			// GetComponentInParent also checks this object itself; SymbolsManager reads the
			// resulting flag in Start to leave such symbols active.
			if ( GetComponentInParent<CompositeSymbol>() != null )
			{
				IsPartOfCompositeSymbol = true;
			}

			Transform bonusPointsRoot = transform.FindChild( GameObjectName.OnSymbolBonusPointsRoot );
			if ( bonusPointsRoot != null )
			{
				foreach ( Transform t in bonusPointsRoot )
				{
					// Only children tagged exactly Tag.BonusPoint are collected; other children of
					// the root are ignored.
					if ( t.tag == Tag.BonusPoint )
					{
						_bonusPoints.Add( t );
					}
				}
			}
		}

		public override void ResetSymbol()
		{
			transform.localScale = _baseScale;
			// SetAlpha(1f) restores the base alpha and also sets every part and its markers to
			// alpha 1.
			SetAlpha( 1f );

			foreach ( TracingPart part in _tracingParts )
			{
				part.ResetTracingPart();
				part.SetAlpha( 1f );
			}

			_succeededParts.Clear();
		}

		public override void ShowView()
		{
			_renderer.enabled = true;
		}

		public override void HideView()
		{
			_renderer.enabled = false;
		}

		public override void SetBordersView()
		{
			_renderer.sprite = _bordersViewSprite;
		}

		public override void SetFillView()
		{
			_renderer.sprite = _fillViewSprite;
		}

		public override void ShowTracingParts( bool forAllSymbols = true )
		{
			foreach ( TracingPart part in _tracingParts )
			{
				part.ShowDots();
			}
		}

		public override void HideTracingParts()
		{
			foreach ( TracingPart part in _tracingParts )
			{
				part.HideDots();
				part.HideEndings();
			}
		}

		public override bool IsDone()
		{
			// Done when no part remains unsucceeded, so a symbol with no tracing parts counts as
			// done at once.
			return GetCurrentTracingPart() == null;
		}

		public override TracingPart GetCurrentTracingPart()
		{
			return _tracingParts.Find( x => !x.IsSucceeded );
		}

		public override void SetCurrentPartSucceeded()
		{
			// Does nothing once every part has succeeded, so extra calls add no duplicates to
			// _succeededParts.
			TracingPart currPart = GetCurrentTracingPart();
			if ( currPart != null )
			{
				_succeededParts.Add( currPart );
				currPart.IsSucceeded = true;
			}
		}

		public override TracingPart GetLastSucceededPart()
		{
			if ( _succeededParts.Count == 0 )
			{
				return null;
			}

			return _succeededParts[ _succeededParts.Count - 1 ];
		}

		public override void SetTracingPartColors( Color baseColor, Color lightColor )
		{
			foreach ( TracingPart part in _tracingParts )
			{
				part.BaseColor = baseColor;
				part.LightColor = lightColor;
			}
		}

		public override void SetAlpha( float a )
		{
			Color color = _renderer.color;
			color.a = _baseAlpha * a;
			_renderer.color = color;

			foreach ( TracingPart part in _tracingParts )
			{
				// Parts get the raw factor, not one scaled by a base alpha, so their alpha becomes
				// exactly a.
				part.SetAlpha( a );
			}

			SetStaticAlpha( a );
		}
	}
}
