/*
 * Copies a serialized sorting layer name and order onto this object's Renderer once, at Start, in
 * edit mode as well as at runtime.
 */
using UnityEngine;

namespace Assets.Scripts.Utils
{
    [ExecuteInEditMode]
    public class SortingLayerFix : MonoBehaviour
    {
        [SerializeField]
        private string _sortingLayerName;

        [SerializeField]
        private int _sortingOrder;

        private Renderer _renderer;

        private void Awake()
        {
            _renderer = GetComponent<Renderer>();
        }

        private void Start()
        {
           ApplySortingFix();
        }

        private void ApplySortingFix()
        {
            // If the object has no Renderer, nothing is changed.
            if (_renderer != null)
            {
                _renderer.sortingLayerName = _sortingLayerName;
                _renderer.sortingOrder = _sortingOrder;
            }
        }
    }
}
