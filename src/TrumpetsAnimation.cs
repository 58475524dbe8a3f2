/*
 * Squash-and-stretch pulse. Starting stretched in x and squeezed in y by Variation, the scale
 * lerps to the opposite shape and back, each half driven by Coef going from 0 to 1. The first half
 * starts at a random Coef, or at Coef and Variation copied from a ControlAnimation on the parent.
 * Update runs the pulse only after StartAnimation, which also resets child SkeletonAnimations.
 */
using UnityEngine;

public class TrumpetsAnimation : MonoBehaviour
{
	bool mouseOver;
	public float Coef;
	private Vector3 initScale;
	private Vector3 startScale;
	private Vector3 endScale;
	private bool start;
	private bool increase = true;
	public float speedHide = 1.0f;
	public float Variation = 0.05f;
	
	void initAnimation()
	{
		Transform parentTran = gameObject.transform.parent;
		
		// The integer Range excludes 100, so the first half starts somewhere between 0.00 and
		// 0.99.
		Coef = UnityEngine.Random.Range(0, 100) / 100f;
		if (parentTran != null)
		{
			ControlAnimation contr = parentTran.gameObject.GetComponent<ControlAnimation>();
			if (contr != null)
			{
				Coef = contr.Coef;
				Variation = contr.Variation;
			}
		}
		initScale = transform.localScale;
		// With Variation 0.05 and initial scale (1, 1, 1), the start scale is (1.05, 0.95, 1) and
		// the end scale is (0.95, 1.05, 1).
		startScale = new Vector3(initScale.x * (1.0f + Variation), initScale.y * (1.0f - Variation), initScale.z);
		endScale = new Vector3(initScale.x * (1.0f - Variation), initScale.y * (1.0f + Variation), initScale.z);
		transform.localScale = startScale;
	}
	
	void Start()
	{
		initAnimation();
	}
	
	public void StartAnimation()
	{
		start = true;
		var anims = gameObject.GetComponentsInChildren<SkeletonAnimation>();
		foreach (var a in anims) a.Reset();
	}
	
	public void StopAnimation()
	{
		start = false;
		transform.localScale = new Vector3(1, 1, 1);
	}
	
	void Update()
	{
		if (start)
		{
			PerformAnimationStep();
		}
	}
	
	void PerformAnimationStep()
	{
		if (increase)
		{
			if (Coef < 1)
			{
				// Coef rises by 1.5 per second, so a half starting at 0 takes about 0.67 s.
				// Clamping to 1 makes the equality check below exact.
				Coef += Time.deltaTime * 1.5f / 1.0f;
				if (Coef >= 1)
				{
					Coef = 1;
				}
				transform.localScale = Vector3.Lerp(startScale, endScale, Coef);
				if (Coef == 1)
				{
					increase = false;
					Coef = 0;
				}
			}
		}
		else
		{
			if (Coef < 1)
			{
				Coef += Time.deltaTime * 1.5f / 1.0f;
				if (Coef >= 1)
				{
					Coef = 1;
				}
				transform.localScale = Vector3.Lerp(endScale, startScale, Coef);
				if (Coef == 1)
				{
					increase = true;
					Coef = 0;
				}
			}
		}
	}
	
	void OnDestroy()
	{
		// Restores the scale recorded when the animation was initialised.
		gameObject.transform.localScale = initScale;
	}
}
