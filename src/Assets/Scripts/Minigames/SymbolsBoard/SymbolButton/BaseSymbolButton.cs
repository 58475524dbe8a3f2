/*
 * Base class for a clickable symbol button. It holds a serialized symbol id, finds its board among
 * its parents on Awake (throwing if there is none), and caches its Collider2D. Enable and Disable
 * toggle that collider, which is what the board's raycast hits, so a disabled button cannot be
 * clicked.
 */
using Assets.Scripts.Minigames.SymbolsBoard;
using UnityEngine;

namespace Assets.Scripts.Minigames.SymbolsBoard.SymbolButton
{
	public abstract class BaseSymbolButton : MonoBehaviour
	{
		[SerializeField]
		protected string _symbolId;
		public string SymbolId
		{
			get
			{
				return _symbolId;
			}
		}

		[SerializeField]
		protected GameObject _isLock = null;

		protected ISymbolsBoard _symbolsBoard;
		protected Collider2D _collider;


		// -------------------------------------

		protected virtual void Awake()
		{
			// GetComponentInParent also checks this object, and throws rather than leaving a null
			// board.
			_symbolsBoard = gameObject.GetComponentInParent<BaseSymbolsBoard>();
			if ( _symbolsBoard == null )
			{
				throw new System.Exception( "Symbols board was not found for button " + name );
			}

			_collider = gameObject.GetComponent<Collider2D>();
		}


		// -------------------------------------

		public abstract void Reset();
		public abstract void SetAlpha( float a );

		public virtual void Enable()
		{
			_collider.enabled = true;
		}

		public virtual void Disable()
		{
			_collider.enabled = false;
		}
	}
}
