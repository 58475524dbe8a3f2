using UnityEngine;

/// <summary>
/// Keeps the object at its starting world rotation by restoring it every frame.
/// </summary>
public class Bubble : MonoBehaviour {

	Quaternion startRotation;

	void Awake () {
		startRotation = transform.rotation;
	}

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
		// Undoes any rotation inherited from a parent or applied elsewhere.
		transform.rotation = startRotation;
	}
}
