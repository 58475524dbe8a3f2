/*
 * Holds a candy's target position for the thank-you screen and starts the fly animation of the
 * ButterflyControl found on this object or its children in Awake.
 */
using UnityEngine;

public class ThankCandyPosition : MonoBehaviour
{
	ButterflyControl bc;
	Vector3 position = Vector3.zero;

	public Vector3 CandyPosition {
		get { 
			return position;
		}
		set {
			position = value;
		}
	}
	
	void Awake()
	{
		bc = GetComponentInChildren<ButterflyControl>();
	}
	
	public void StartAmination()
	{
		bc.DoFly();
	}
	
}
