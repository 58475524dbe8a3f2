/*
 * Represents one stroke of a symbol. Its SpriteRenderer draws the stroke's dots, and optional
 * child markers named "Start" and "End" are found on Awake. It keeps a success flag, a priority
 * used for ordering, and an expected sequence of point indices that MatchesOrder checks. LightDots
 * switches the dots between the base and light colors, and setting either color reapplies the
 * current lit state so the change shows at once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
	public class TracingPart : MonoBehaviour
	{
		/// <summary>
		/// Expected sequence of point indices for this stroke, compared element by element in
		/// MatchesOrder.
		/// </summary>
		[SerializeField]
		private int[] _order = null;
		public int[] Order
		{
			get
			{
				return _order;
			}
		}

		[SerializeField]
		private int _priority = 1;
		public int Priority
		{
			get
			{
				return _priority;
			}
		}

		/// <summary>
		/// Serialized, but Awake calls ResetTracingPart, so any value set in the inspector is
		/// cleared when play starts.
		/// </summary>
		[SerializeField]
		private bool _isSucceeded = false;
		public bool IsSucceeded
		{
			get
			{
				return _isSucceeded;
			}
			set
			{
				_isSucceeded = value;
			}
		}

		[SerializeField]
		private Color _baseColor;
		[SerializeField]
		private Color _lightColor;

		// ---------------------------

		private SpriteRenderer _renderer;

		private GameObject _startMark;
		public GameObject StartMark
		{
			get
			{
				return _startMark;
			}
		}

		private GameObject _endMark;
		public GameObject EndMark
		{
			get
			{
				return _endMark;
			}
		}

		private SpriteRenderer _startMarkRenderer;
		private SpriteRenderer _endMarkRenderer;

		/// <summary>
		/// Remembers the lit state so the color setters can reapply the right color.
		/// </summary>
		private bool _lightDots = false;

		// ---------------------------

		public Color BaseColor
		{
			get
			{
				return _baseColor;
			}
			set
			{
				_baseColor = value;
				LightDots( _lightDots );
			}
		}
		public Color LightColor
		{
			get
			{
				return _lightColor;
			}
			set
			{
				_lightColor = value;
				LightDots( _lightDots );
			}
		}

		// ---------------------------

		private void Awake()
		{
			_renderer = GetComponent<SpriteRenderer>();
			_renderer.color = _baseColor;

			if ( _startMark == null )
			{
				// FindChild looks only at direct children with that exact name; the marker's
				// renderer may sit on the marker or on any of its children.
				var t = transform.FindChild( "Start" );

				if ( t != null )
				{
					_startMark = t.gameObject;
					_startMarkRenderer = _startMark.GetComponentInChildren<SpriteRenderer>();
				}
			}

			if ( _endMark == null )
			{
				var t = transform.FindChild( "End" );

				if ( t != null )
				{
					_endMark = t.gameObject;
					_endMarkRenderer = _endMark.GetComponentInChildren<SpriteRenderer>();
				}
			}

			// Each part starts unlit, not succeeded, with its dots and both markers hidden.
			ResetTracingPart();
		}


		public static int ComparisonByPriority( TracingPart part1, TracingPart part2 )
		{
			// Ascending priority; Symbol sorts its parts with this.
			return part1.Priority.CompareTo( part2.Priority );
		}


		public void ResetTracingPart()
		{
			IsSucceeded = false;
			LightDots( false );
			HideDots();
			HideEndings();
		}


		public void ShowDots()
		{
			_renderer.enabled = true;
		}

		public void HideDots()
		{
			_renderer.enabled = false;
		}

		public void LightDots( bool flag )
		{
			_lightDots = flag;

			if ( _lightDots )
			{
				_renderer.color = _lightColor;
			}
			else
			{
				_renderer.color = _baseColor;
			}
		}

		public void ShowEndings()
		{
			if ( _startMark != null )
			{
				_startMark.SetActive( true );
			}

			if ( _endMark != null )
			{
				_endMark.SetActive( true );
			}
		}

		public void HideEndings()
		{
			if ( _startMark != null )
			{
				_startMark.SetActive( false );
			}

			if ( _endMark != null )
			{
				_endMark.SetActive( false );
			}
		}

		public void SetAtStart( Transform obj )
		{
			if ( _startMark != null )
			{
				obj.position = _startMark.transform.position;
			}
		}

		public void SetAtEnd( Transform obj )
		{
			if ( _endMark != null )
			{
				obj.position = _endMark.transform.position;
			}
		}

		public bool MatchesOrder( List<int> order )
		{
			// Length must match exactly, then each position in turn: with _order {2, 3, 4}, the
			// list [2, 3, 4] matches, but [2, 3] and [2, 4, 3] do not.
			if ( order.Count != _order.Length )
			{
				return false;
			}

			for ( int i = 0; i < order.Count; ++i )
			{
				if ( _order[ i ] != order[ i ] )
				{
					return false;
				}
			}

			return true;
		}

		public void SetAlpha( float a )
		{
			// Alpha is set absolutely, not scaled from a base; a later LightDots call replaces the
			// whole color, including its alpha, with the base or light color.
			Color color = _renderer.color;
			color.a = a;
			_renderer.color = color;

			if ( _startMarkRenderer != null )
			{
				color = _startMarkRenderer.color;
				color.a = a;
				_startMarkRenderer.color = color;
			}

			if ( _endMarkRenderer != null )
			{
				color = _endMarkRenderer.color;
				color.a = a;
				_endMarkRenderer.color = color;
			}
		}
	}
}
