using UnityEngine;

/// <summary>
/// Applies a fixed sorting order to the Canvas on the same GameObject when it starts.
/// </summary>
public class OrderInSortingLayer : MonoBehaviour
{

    public int orderLayer;

    // Use this for initialization
    void Start()
    {
        // Needs a Canvas on this GameObject, otherwise the next line throws.
        Canvas mycanvas = gameObject.GetComponent<Canvas>();
        mycanvas.sortingOrder = orderLayer;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
