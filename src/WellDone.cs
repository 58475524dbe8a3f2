/*
 * Animates a word by scaling itself from half size to full over scaleTime and then snapshotting
 * its letters' positions and rotations. After delayTime it pushes each letter away from the word's
 * centre while tilting it, then eases the letters back over moveTime and restores the snapshot
 * exactly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WellDone : MonoBehaviour
{
	public List<Transform> lt;

	public float scaleTime = 0.3f;
	public float delayTime = 0.1f;
	public float moveTime = 0.3f;
	public float moveDist = 0.2f;
	public float angle = 1f;
	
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
			transform.localScale = Vector3.one * 0.5f * (1 + tt / scaleTime);
			yield return new WaitForEndOfFrame();
		}
		transform.localScale = Vector3.one;
		// The snapshot is taken after scaling, so the offsets are measured at full size.
		List<Vector3> ltV = new List<Vector3>();
		List<Quaternion> ltQ = new List<Quaternion>();
		for (int i = 0; i < lt.Count; i++)
		{
			ltV.Add(lt[i].position);
			ltQ.Add(lt[i].rotation);
		}
		yield return new WaitForSeconds(delayTime);
		
		for (float tt = 0; tt < moveTime; tt += Time.deltaTime)
		{
			for (int i = 0; i < lt.Count; i++)
			{
				// The offset is proportional to distance from the centre: with moveDist 0.2, a
				// letter 1 unit right of centre ends 1.2 units away. Letters right of centre get a
				// negative z angle and those on the left a positive one, scaled by angle per unit
				// of distance.
				lt[i].position = ltV[i] + (ltV[i] - this.transform.position) * moveDist * tt / moveTime;
				lt[i].rotation = ltQ[i] * Quaternion.Euler(0, 0, (this.transform.position - ltV[i]).x * angle * tt / moveTime);
			}
			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForSeconds(delayTime);

		for (float tt = 0; tt < moveTime; tt += Time.deltaTime)
		{
			for (int i = 0; i < lt.Count; i++)
			{
				lt[i].position = ltV[i] + (ltV[i] - this.transform.position) * moveDist * (moveTime - tt) / moveTime;
				lt[i].rotation = ltQ[i] * Quaternion.Euler(0, 0, (this.transform.position - ltV[i]).x * angle * (moveTime - tt) / moveTime);
			}
			yield return new WaitForEndOfFrame();
		}
		// Exact restore, because the easing loop stops short of moveTime.
		for (int i = 0; i < lt.Count; i++)
		{
			lt[i].position = ltV[i];
			lt[i].rotation = ltQ[i];
		}
	}
}
