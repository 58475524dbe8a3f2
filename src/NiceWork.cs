/*
 * Scales a word from half size to full over scaleTime, then makes its letters hop one after
 * another. Each letter rises moveDist and falls back, each leg taking moveTime. A new letter
 * starts every moveTime / 2, so the hops overlap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NiceWork : MonoBehaviour
{
	
	public List<Transform> lt;

	public float scaleTime = 0.3f;
	public float moveTime = 0.3f;
	public float moveDist = 10;
	
	void Start()
	{
	
	}
	
	public void StartAnimation()
	{
		transform.localScale = Vector3.one * 0.5f;
		StartCoroutine(ScaleWord());
	}
	
	private IEnumerator ScaleWord()
	{
		for (float tt = 0; tt < scaleTime; tt += Time.deltaTime)
		{
			// The scale grows linearly from 0.5 to 1; halfway through scaleTime it is 0.75.
			transform.localScale = Vector3.one * 0.5f * (1 + tt / scaleTime);
			yield return new WaitForEndOfFrame();
		}
		transform.localScale = Vector3.one;
		// Each letter is started moveTime / 2 after the previous one, and the first also waits
		// that long after the scaling.
		for (int i = 0; i < lt.Count; i++)
		{
			yield return new WaitForSeconds(moveTime / 2);
			StartCoroutine(JampLetter(lt[i]));
		}
	}
	
	private IEnumerator JampLetter(Transform letter)
	{
		// The start position is captured per letter and restored exactly at the end, since the
		// loops stop short of moveTime.
		Vector3 start = letter.position;
		for (float tt = 0; tt < moveTime; tt += Time.deltaTime)
		{
			letter.transform.position = start + Vector3.up * moveDist * tt / moveTime;
			yield return new WaitForEndOfFrame();
		}
		for (float tt = 0; tt < moveTime; tt += Time.deltaTime)
		{
			letter.transform.position = start + Vector3.up * moveDist * (moveTime - tt) / moveTime;
			yield return new WaitForEndOfFrame();
		}
		letter.position = start;
	}
}
