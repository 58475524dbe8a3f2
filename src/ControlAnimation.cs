using UnityEngine;

/// <summary>
/// Shared pulse phase and strength for the TrumpetsAnimation children of this object.
/// </summary>
public class ControlAnimation : MonoBehaviour
{
    public float Coef;
    public float Variation = 0.05f;
}
