/*
 * Computes a world-space box that encloses every MeshRenderer under this object, inactive ones
 * included. It runs at Awake or whenever CalculateBounds is called, and the box is drawn as a red
 * wire cube when the object is selected. TotalBoundsScaled multiplies the stored center and size
 * component by component by this transform's local scale.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GroupedBounds : MonoBehaviour
{
    private Bounds totalBounds;
    private MeshRenderer[] childsRenderes;

    public Bounds TotalBounds
    {
        get
        {
            return totalBounds;
        }
    }

    public Bounds TotalBoundsScaled
    {
        get
        {
            // For example, center (1,2,0) and size (2,2,2) with local scale (2,1,1) give center
            // (2,2,0) and size (4,2,2).
            Bounds returnedBounds = new Bounds(new Vector3(totalBounds.center.x * transform.localScale.x, totalBounds.center.y * transform.localScale.y, totalBounds.center.z * transform.localScale.z),
                                               new Vector3(totalBounds.size.x * transform.localScale.x, totalBounds.size.y * transform.localScale.y, totalBounds.size.z * transform.localScale.z));

            return returnedBounds;
        }
    }

    private void Awake()
    {
        CalculateBounds();
    }

    private void Start()
    {
    }

    public void CalculateBounds()
    {
        // The box is reset first, so with no renderers the result is an empty box at the origin.
        totalBounds = new Bounds();
        childsRenderes = GetComponentsInChildren<MeshRenderer>(true);

        if (childsRenderes == null || childsRenderes.Length == 0)
        {
            return;
        }

        // Seeding with the first renderer's bounds keeps the default origin box out of the union.
        // Encapsulating index 0 again in the loop changes nothing.
        totalBounds = childsRenderes[0].bounds;
        for (int i = 0; i < childsRenderes.Length; i++)
        {
            totalBounds.Encapsulate(childsRenderes[i].bounds);
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(TotalBounds.center, TotalBounds.size);
    }
}
