/*
 * Assigns one sorting layer and sorting order to every active MeshRenderer under this object, in
 * edit mode too. The defaults are the GUI layer and order 100.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SortOrderChanger : MonoBehaviour
{
    private MeshRenderer [] _renderers;

    [SerializeField]
    private string m_SortingLayerName = "GUI";

    [SerializeField]
    private int m_SortingOrder = 100;

    private void Start()
    {
        // Renderers are collected only here, so children added or activated after Start are not
        // included.
        refreshRenderers();
        applySorting();
    }

    private void applySorting()
    {
        if ((_renderers == null) ||
            (_renderers.Length == 0)
           )
        {
            return;
        }

        for (int i = 0; i < _renderers.Length; i++)
        {
            _renderers [i].sortingLayerName = m_SortingLayerName;
            _renderers [i].sortingOrder = m_SortingOrder;
        }
    }

    void OnEnable()
    {
        // OnEnable runs before the first Start, while the array is still null, so in practice this
        // call applies sorting only on later re-enables.
        applySorting();
    }
    
    void refreshRenderers()
    {
        _renderers = GetComponentsInChildren<MeshRenderer>();
    }
}
