/*
 * Runs a thank-you animation in which every ThankCandyPosition in the scene is gathered into a jar
 * and then flown out to its own position. InitCandies records each candy's current position as its
 * target, moves it into the jar and paints the letter butterflies. FlyAll launches the candies in
 * random order: the first tempPos.Count go via an enlarged stop at a temporary transform, and the
 * rest fly straight home. Each flight increments a shared landed counter, and the flight that
 * brings it to the total stops the jar animation and raises OnComplete after delayOnComplete.
 */
using System;
    using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using Assets.Scripts.Minigames.Symbols;

public class ThankYouScreen : MonoBehaviour
{
	
	public GameObject jar;
	/// <summary>
	/// Temporary waypoints, where the i-th launched candy uses tempPos[i] while i is below the
	/// count. One-way flights still receive tempPos[0], so the list must not be empty whenever any
	/// candy exists.
	/// </summary>
	public List<Transform> tempPos;
	public List<LetterColorConfig> letterColorConfigs;

	private Vector3 jarPosition;

	private readonly UnityEvent _onComplete = new UnityEvent();
	public UnityEvent OnComplete
	{
		get { return _onComplete; }
	}

	/// <summary>
	/// Every active ThankCandyPosition in the loaded scenes, not only children of this screen.
	/// </summary>
	private ThankCandyPosition[] masCandy;
	/// <summary>
	/// Fixed at init; the flight that makes landedCount equal it runs the completion step.
	/// </summary>
	private int candyCount;
	private int landedCount;
	
	public float speedFlyCandy = 7;
	public float offset = 2;
	public float maxRangeBetweenFlyCandy = 0.1f;
	public float flyTime = 2;
	public float flyAmp = 4;
	public float delayOnComplete = 2;
	
	/// <summary>
	/// Candies not yet launched; FlyAll removes each one as it starts.
	/// </summary>
	private List<ThankCandyPosition> listCandy;
	
	private void InitCandies()
    {
		landedCount = 0;
		jarPosition = jar.transform.position;
		masCandy = FindObjectsOfType<ThankCandyPosition>();
		candyCount = masCandy.Length;
		listCandy = new List<ThankCandyPosition>();
		foreach (ThankCandyPosition candy in masCandy)
		{
			// The position is stored before the candy is moved into the jar, because that position
			// is its landing target.
			candy.CandyPosition = candy.transform.position;
			candy.transform.position = jarPosition;
			listCandy.Add(candy);
		}
		PaintLetters();
	}

	private void PaintLetters()
	{
		foreach (var item in letterColorConfigs)
		{
			// Inactive butterflies are included, so hidden letters are painted too.
			var butList = item.letterGo.GetComponentsInChildren<ButterflyControl>(true);
			foreach (var but in butList)
			{
				but.Paint(item.bodyColor, item.wingsColor);
			}
		}
	}
	
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	public void startShowing()
	{
		gameObject.SetActive(true);
		InitCandies();
		StartCoroutine(FlyAll());
	}

	private IEnumerator FlyAll()
	{
		int count = listCandy.Count;
		for (int i = 0; i < count; i++)
		{
			// The picked candy is removed below, so each candy is launched exactly once.
			int indexRandom = UnityEngine.Random.Range(0, listCandy.Count);
			listCandy[indexRandom].StartAmination();
			if (i < tempPos.Count)
				StartCoroutine(FlyCandyCurve(listCandy[indexRandom], false, tempPos[i]));
			else {
				StartCoroutine(FlyCandyCurve(listCandy[indexRandom], true, tempPos[0]));
			}
			listCandy.RemoveAt(indexRandom);
			// A random pause between 0 and maxRangeBetweenFlyCandy seconds, for example up to 0.1
			// s, before the next launch.
			yield return new WaitForSeconds(UnityEngine.Random.Range(0, maxRangeBetweenFlyCandy));
		}
	}
	
	private IEnumerator FlyCandyCurve(ThankCandyPosition candyObject, bool oneWay, Transform tempTransform)
	{
		Vector3 startPosition = candyObject.gameObject.transform.position;
		Vector3 landedPosition = candyObject.CandyPosition;
		Vector3 finishPosition = landedPosition;
		if (!oneWay)
		{
			finishPosition = tempTransform.position;
		}
		
		for (float tt = 0; tt < flyTime; tt += Time.deltaTime)
		{
			Vector3 newPosition = startPosition + (finishPosition - startPosition) * (tt / flyTime);
			// Over one flight the angle makes two full circles. The radius grows as flyAmp × t /
			// flyTime up to half-way and then shrinks back to 0, so with flyAmp 4 the widest loop
			// has radius 2 at mid-flight.
			double xx = Math.Cos(4 * Math.PI * tt / flyTime);
			double yy = Math.Sin(4 * Math.PI * tt / flyTime);
			if (tt / flyTime < 0.5f)
			{
				xx = xx * flyAmp * (tt / flyTime);
				yy = yy * flyAmp * (tt / flyTime);
			}
			else
			{
				xx = xx * flyAmp * (1 - tt / flyTime);
				yy = yy * flyAmp * (1 - tt / flyTime);
			}
			newPosition += new Vector3((float)xx, (float)yy, 0);
			// Two full turns over the flight, reset to identity on arrival.
			Quaternion newRotation = Quaternion.Euler(new Vector3(0, 0, 720.0f * tt / flyTime));
			Vector3 newScale = Vector3.one;
			if (!oneWay)
			{
				// Two-way candies grow from 1 to 2 on the way out and shrink back on the return
				// leg.
				newScale *= (1 + tt / flyTime);
			}
			
			candyObject.gameObject.transform.position = newPosition;
			candyObject.gameObject.transform.rotation = newRotation;
			candyObject.gameObject.transform.localScale = newScale;
			
			yield return new WaitForEndOfFrame();
		}
		candyObject.gameObject.transform.position = finishPosition;
		candyObject.gameObject.transform.rotation = Quaternion.identity;
		if (!oneWay)
		{
			// The wait at the waypoint is flyTime + maxRangeBetweenFlyCandy × (65 − tempPos.Count)
			// / 2. For example, with 2, 0.1 and 15 waypoints it is 2 + 0.1 × 50 / 2 = 4.5 s. A
			// count above 65 makes the second term negative.
			yield return new WaitForSeconds(flyTime + maxRangeBetweenFlyCandy * (65-tempPos.Count) / 2);
			startPosition = finishPosition;
			finishPosition = landedPosition;
			for (float tt = 0; tt < flyTime; tt += Time.deltaTime)
			{
				Vector3 newPosition = startPosition + (finishPosition - startPosition) * (tt / flyTime);
				double xx = Math.Cos(4 * Math.PI * tt / flyTime);
				double yy = Math.Sin(4 * Math.PI * tt / flyTime);
				if (tt / flyTime < 0.5f)
				{
					xx = xx * flyAmp * (tt / flyTime);
					yy = yy * flyAmp * (tt / flyTime);
				}
				else
				{
					xx = xx * flyAmp * (1 - tt / flyTime);
					yy = yy * flyAmp * (1 - tt / flyTime);
				}
				newPosition += new Vector3((float)xx, (float)yy, 0);
				Quaternion newRotation = Quaternion.Euler(new Vector3(0, 0, 720.0f * tt / flyTime));
				Vector3 newScale = Vector3.one;
				newScale *= (2 - tt / flyTime);
				
				candyObject.gameObject.transform.position = newPosition;
				candyObject.gameObject.transform.rotation = newRotation;
				candyObject.gameObject.transform.localScale = newScale;
				
				yield return new WaitForEndOfFrame();
			}
			candyObject.gameObject.transform.position = finishPosition;
			candyObject.gameObject.transform.rotation = Quaternion.identity;
			// The scale is restored to exactly 1 because the loop stops just short of the end
			// value.
			candyObject.gameObject.transform.localScale = Vector3.one;
		}
		// Coroutines run one at a time on the main thread, so only one flight sees the count reach
		// candyCount.
		landedCount++;
		if (landedCount == candyCount)
		{
			Debug.Log("All are Landed");
			// The jar needs an Animation component here, and its rotation is reset after stopping
			// it.
			jar.GetComponent<Animation>().Stop();
			jar.transform.rotation = Quaternion.identity;
			yield return new WaitForSeconds(delayOnComplete);
			OnComplete.Invoke();
		}
	}

	/// <summary>
	/// Inspector pairing of a letter object with the colors passed to each ButterflyControl under
	/// it.
	/// </summary>
	[Serializable]
	public class LetterColorConfig
	{
		public GameObject letterGo;

		public Color bodyColor;

		public Color wingsColor;
	}
}
