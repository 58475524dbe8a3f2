/*
 * Gathers the BaseSymbol components on its direct children in Awake, hides all of them in Start
 * except Symbols that belong to a composite, looks symbols up by Id, and parks a symbol back under
 * an inactive root at the world origin.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
	public class SymbolsManager : MonoBehaviour
	{
		[SerializeField]
		private UnityEngine.Transform _unactiveSymbolsRoot = null;

		private List<BaseSymbol> _symbols;


		public int TotalSymbols
		{
			get
			{
				return _symbols.Count;
			}
		}


		private void Awake()
		{
			_symbols = new List<BaseSymbol>();

			// Only direct children are scanned; a child without a BaseSymbol is logged and
			// skipped.
			foreach ( Transform child in transform )
			{
				var symbol = child.GetComponent<BaseSymbol>();

				if ( symbol == null )
				{
					Debug.LogWarning( "Child doesn't have Symbol component: " + child.name );
				}
				else
				{
					_symbols.Add( symbol );
				}
			}
		}


		private void Start()
		{
			foreach ( BaseSymbol symbol in _symbols )
			{
				// Symbols inside a CompositeSymbol stay active here; everything else starts
				// hidden.
				if ( symbol is Symbol && ( symbol as Symbol ).IsPartOfCompositeSymbol )
				{
					continue;
				}

				symbol.gameObject.SetActive( false );
			}
		}


		public BaseSymbol GetSymbol( string symbolId )
		{
			// Case-sensitive match on Id; returns null with a warning when nothing matches.
			var symbol = _symbols.Find( x => ( x.Id == symbolId ) );

			if ( symbol == null )
			{
				Debug.LogWarning( "Symbol was not found: " + symbolId );
			}

			return symbol;
		}


		public void PutSymbolToRoot( BaseSymbol symbol )
		{
			symbol.gameObject.SetActive( false );

			// Falls back to this manager's transform when no inactive root is assigned; the symbol
			// stays in _symbols either way, so GetSymbol still finds it after being moved.
			if ( _unactiveSymbolsRoot != null )
			{
				symbol.transform.SetParent( _unactiveSymbolsRoot );
			}
			else
			{
				symbol.transform.SetParent( transform );
			}

			symbol.transform.position = Vector2.zero;
		}


		public void PutSymbolToRoot( string symbolId )
		{
			BaseSymbol symbol = GetSymbol( symbolId );

			if ( symbol == null )
			{
				return;
			}

			PutSymbolToRoot( symbol );
		}
	}
}
