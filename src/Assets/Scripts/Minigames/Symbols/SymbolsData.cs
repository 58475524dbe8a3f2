/*
 * Holds a list of entries, each keyed by a symbol id string and carrying a sprite, a display name
 * and a vectorized prefab. Every public lookup goes through GetItemData and returns null when no
 * entry matches the id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
	public class SymbolsData : ScriptableObject
	{
		[SerializeField]
		private List<ItemData> _items = null;


		public Sprite GetImageForSymbol( string symbolId, bool ignoreCase = true )
		{
			// With ignoreCase true by default, "A" and "a" find the same entry.
			ItemData itemData = GetItemData( symbolId, ignoreCase );

			if ( itemData == null )
			{
				return null;
			}

			return itemData.Sprite;
		}


		public GameObject GetVectorized( string symboldId, bool ignoreCase = true )
		{
			ItemData itemData = GetItemData( symboldId, ignoreCase );

			if ( itemData == null )
			{
				return null;
			}

			return itemData.VectorizedImage;
		}


		public string GetSymbolName( string symbolId, bool ignoreCase = true )
		{
			ItemData itemData = GetItemData( symbolId, ignoreCase );

			if ( itemData == null )
			{
				return null;
			}

			return itemData.SymbolName;
		}


		private ItemData GetItemData( string symbolId, bool ignoreCase )
		{
			if ( ignoreCase )
			{
				// Both sides are lowered with the current culture before comparing; Find returns
				// the first match, so if two entries differ only in case the one listed earlier
				// wins.
				return _items.Find( x => ( x.SymbolId.ToLower() == symbolId.ToLower() ) );
			}
			else
			{
				// Exact, case-sensitive match; the first matching entry is returned.
				return _items.Find( x => ( x.SymbolId == symbolId ) );
			}
		}


		// -----------------------------------------------------------------------------
		// Internal classes
		// -----------------------------------------------------------------------------

		[Serializable]
		private class ItemData
		{
			[SerializeField]
			private string _symbolId = string.Empty;
			public string SymbolId
			{
				get
				{
					return _symbolId;
				}
			}

			[SerializeField]
			private Sprite _image = null;
			public Sprite Sprite
			{
				get
				{
					return _image;
				}
			}

			[SerializeField]
			private string _symbolName = null;
			public string SymbolName
			{
				get
				{
					return _symbolName;
				}
			}

			[SerializeField]
			private GameObject _vectorizedImage = null;
			public GameObject VectorizedImage
			{
				get
				{
					return _vectorizedImage;
				}
			}
		}
	}
}
