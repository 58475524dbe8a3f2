/*
 * Sweeps the _Scroll value of its Image material from -1 up past 1.5 at Speed per second, then
 * pauses WaitBetween seconds and starts again. With Speed 1, one sweep takes 2.5 s.
 */
using UnityEngine;

public class WinStarsFlash : MonoBehaviour {

	[SerializeField]
	private float Speed = 1f;
	[SerializeField]
	private float WaitBetween = 3f;
	private Material mat;
	private float current;
	private float wait;
	// Use this for initialization
	void Start () {
		mat = GetComponent<UnityEngine.UI.Image>().material;
		current = -1f;
		wait = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		// While waiting, _Scroll is left at its last value; current was already reset to -1 when
		// the wait began.
		if (wait > 0f){
			wait -= Time.deltaTime;
			return;
		}
		current += Time.deltaTime * Speed;
		mat.SetFloat("_Scroll", current);
		if (current > 1.5f){
			current = -1f;
			wait = WaitBetween;
		}
	}
}
