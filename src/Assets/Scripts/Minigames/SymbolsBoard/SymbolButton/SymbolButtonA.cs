/*
 * Defines a symbol button whose colored part bobs up and down over a shadow that shrinks as the
 * colored part rises. Awake records each child renderer's base alpha plus the button's scale and
 * world position, and hides the done checkmark. Animate starts the bounce, Update advances it each
 * frame while it runs, and Reset stops it and restores position, scale, shadow, alpha and
 * checkmark. SetAlpha scales each renderer's recorded base alpha, so translucent parts keep their
 * relative transparency.
 */
using System.Collections.Generic;
using Assets.Scripts.Minigames.SymbolsBoard.SymbolButton;
using Goodies.ExtensionMethods;
using UnityEngine;

namespace Assets.Scripts.Minigames.SymbolsBoard.SymbolButton
{
	public class SymbolButtonA : BaseSymbolButton
	{
		[SerializeField]
		private Transform _coloredTransform;
		[SerializeField]
		private Transform _shadowTransform;
		[SerializeField]
		private List<SpriteRenderer> _spritesToColor;

		[SerializeField]
		private GameObject _isDoneCheckmark;

		// --------------------------

		[System.Serializable]
		public class AnimationData
		{
			[SerializeField]
			private float _amplitude = 2;
			public float Amplitude
			{
				get
				{
					return _amplitude;
				}
				set
				{
					_amplitude = value;
				}
			}

			[SerializeField]
			private float _amplitudeTime = 1.0f;
			public float AmplitudeTime
			{
				get
				{
					return _amplitudeTime;
				}
				set
				{
					_amplitudeTime = value;
				}
			}

			[SerializeField]
			private float _amplitudeForShadowScale0 = 10;
			public float AmplitudeForShadowScale0
			{
				get
				{
					return _amplitudeForShadowScale0;
				}
				set
				{
					_amplitudeForShadowScale0 = value;
				}
			}
		}

		// --------------------------

		private Vector3 _baseScale;
		private Vector3 _basePos;

		private List<SpriteRenderer> _allRenderers = new List<SpriteRenderer>();
		/// <summary>
		/// Base alpha per renderer, taken at Awake; SetAlpha multiplies these values rather than
		/// overwriting them.
		/// </summary>
		private Dictionary<SpriteRenderer, float> _baseAlphas = new Dictionary<SpriteRenderer, float>();

		/// <summary>
		/// Reset puts the shadow back at this offset, so a value given to SetShadowOffset survives
		/// later resets.
		/// </summary>
		private Vector2 _shadowOffset = new Vector2( 0.5f, -0.5f );

		// --------------------------

		private bool _isAnimating;
		private AnimationData _animData;
		private float _animDelta;
		/// <summary>
		/// Local offset of the colored part from rest; UpdateAnimation keeps y between 0 and
		/// Amplitude.
		/// </summary>
		private Vector2 _currColoredPos;
		private int _moveDirection;
		private float _currShadowScale;

		// -------------------------------------

		public bool IsDone { get; private set; }

		// --------------------------

		protected override void Awake()
		{
			base.Awake();

			_allRenderers = new List<SpriteRenderer>( GetComponentsInChildren<SpriteRenderer>() );
			foreach ( SpriteRenderer r in _allRenderers )
			{
				_baseAlphas.Add( r, r.color.a );
			}

			_baseScale = transform.localScale;
			// World position, not local, so Reset moves the button back to where it was in world
			// space at Awake.
			_basePos = transform.position;

			_isDoneCheckmark.SetActive( false );
		}

		private void Update()
		{
			if ( _isAnimating )
			{
				UpdateAnimation();
			}
		}


		public override void Reset()
		{
			transform.localScale = _baseScale;
			transform.position = _basePos;

			_isAnimating = false;

			_currColoredPos = Vector2.zero;
			_coloredTransform.localPosition = _currColoredPos;
			_shadowTransform.localPosition = _shadowOffset;
			// Shadow returns to full size, matching a colored part at rest.
			_shadowTransform.SetXYScale( 1f, 1f );

			SetAlpha( 1f );

			_isDoneCheckmark.SetActive( false );
		}

		public override void SetAlpha( float a )
		{
			Color color;

			foreach ( SpriteRenderer r in _allRenderers )
			{
				color = r.color;

				if ( _baseAlphas.ContainsKey( r ) )
				{
					// With a base alpha of 0.6 and a of 0.5, the renderer gets 0.3.
					color.a = _baseAlphas[ r ] * a;
				}
				else
				{
					// Fallback for a renderer missing from the dictionary: alpha is set to a
					// directly.
					color.a = a;
				}

				r.color = color;
			}
		}


		public void SetDone()
		{
			IsDone = true;
			_isDoneCheckmark.SetActive( true );
		}

		public void SetLock( bool locked )
		{
			IsDone = locked;
			_isLock.SetActive( locked );
		}


		public void SetAnimationData( AnimationData animationData )
		{
			_animData = animationData;
		}

		public void SetShadowOffset( Vector2 offset )
		{
			_shadowOffset = offset;
			_shadowTransform.localPosition = _shadowOffset;
		}

		public void Animate()
		{
			// Speed is Amplitude per AmplitudeTime, so one leg takes AmplitudeTime; with the
			// defaults 2 and 1.0 it moves 2 units per second, and a full up-and-down cycle takes 2
			// seconds. SetAnimationData must have been called first.
			_animDelta = _animData.Amplitude / _animData.AmplitudeTime;
			// Animate always starts by moving up from the current offset; it does not reset the
			// offset to zero.
			_moveDirection = 1;
			_isAnimating = true;
		}

		public void SetColor( Color c )
		{
			foreach ( SpriteRenderer r in _spritesToColor )
			{
				r.color = c;
			}
		}

		private void UpdateAnimation()
		{
			_currColoredPos.y += _moveDirection * _animDelta * Time.deltaTime;

			// Clamps at the top and at rest and reverses direction; overshoot from a long frame is
			// discarded, not carried into the next leg.
			if ( _moveDirection > 0 && _currColoredPos.y >= _animData.Amplitude )
			{
				_currColoredPos.y = _animData.Amplitude;
				_moveDirection = -1;
			}
			else if ( _moveDirection < 0 && _currColoredPos.y <= 0 )
			{
				_currColoredPos.y = 0;
				_moveDirection = 1;
			}

			_coloredTransform.localPosition = _currColoredPos;

			// Shadow scale falls linearly with height: with AmplitudeForShadowScale0 of 10 and y
			// of 2, scale is 1 − 2/10 = 0.8; it would reach 0 only at y = 10.
			_currShadowScale = 1f - _currColoredPos.y/ _animData.AmplitudeForShadowScale0;
			_shadowTransform.SetXYScale( _currShadowScale, _currShadowScale );
		}
	}
}
