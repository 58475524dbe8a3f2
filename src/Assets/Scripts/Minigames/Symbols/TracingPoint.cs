/*
 * Gives a tracing point a serialized index and a single-touch flag, and lets points be sorted by
 * that index.
 */
using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
	public class TracingPoint : MonoBehaviour
	{
		[SerializeField]
		private int _index = 0;
		public int Index
		{
			get
			{
				return _index;
			}
		}

		[SerializeField]
		private bool _isSingleTouch = false;
		public bool IsSingleTouch
		{
			get
			{
				return _isSingleTouch;
			}
		}


		/// <summary>
		/// Ascending index, so a point with Index 0 sorts before one with Index 1.
		/// </summary>
		public static int ComparisonByIndex( TracingPoint point1, TracingPoint point2 )
		{
			return point1.Index.CompareTo( point2.Index );
		}
	}
}
