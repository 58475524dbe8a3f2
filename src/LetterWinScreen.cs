/*
 * Plays the win sequence after a symbol is finished. It reads the stars earned for the last played
 * symbol, shows the matching word object, then runs a mix of sound, text animation, confetti and
 * trumpets chosen by the star count. After that the stars fill and scale, and a random button
 * keeps shaking until the player picks restart or next. startShowing resets every visual through
 * InitScreen before starting ShowAll, and both button handlers end the button loop and forward the
 * click through their UnityEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using Assets.Scripts.Minigames.Profile;
using System.Collections;
using System.Xml.Serialization;
using System;

public class LetterWinScreen : MonoBehaviour
{

	/// <summary>
	/// Word objects indexed by star count minus one; ShowAll hides them all and then shows only the
	/// one for the current count.
	/// </summary>
	public List<GameObject> Word;
	/// <summary>
	/// Star animations; the first countStar entries play, and every wait uses the clip lengths of
	/// the first entry only.
	/// </summary>
	public List<Animation> listStarAnimation;
	public List<Animation> listBtnAnimation;

	public RectTransform trumpetLeft;
	public RectTransform trumpetRight;

	public GameObject Particles;

	public TrumpetsAnimation trumpetsAnimation;

	/// <summary>
	/// Pause added after each ButtonShift clip before the next random button shakes.
	/// </summary>
	public float timeIntervalMovingButton = 5f;
	public float timeWaitBeforeScaleStar = 0.3f;
	public float timeWaitConfetti = 2f;
	public float timeWaitTrumpetAnimation = 2f;
	public float speedRotateTrumpet = 10f;
	public float speedHideTrumpet = 15f;

	/// <summary>
	/// Keeps the ShowButtons loop running. InitScreen and both button handlers clear it, so the
	/// loop ends after its current wait.
	/// </summary>
	private bool canPlayBtnAnim;
	private int _minigameId;

	/// <summary>
	/// The trumpets turn from 0 to this many degrees, the left one positive on z and the right one
	/// mirrored.
	/// </summary>
	private float rotateAngle = 90;
	/// <summary>
	/// Each star's first child starts at zero scale, so it is invisible until a star animation
	/// changes it.
	/// </summary>
	private Vector3 initScaleForFullStar = new Vector3(0, 0, 0);

	private UnityEvent _onRestartButtonClick = new UnityEvent();
	public UnityEvent OnRestartButtonClick
	{
		get { return _onRestartButtonClick; }
	}

	private UnityEvent _onNextButtonClick = new UnityEvent();
	public UnityEvent OnNextButtonClick
	{
		get { return _onNextButtonClick; }
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	/// <summary>
	/// The object is activated before anything else because coroutines can only start on an active
	/// object.
	/// </summary>
	public void startShowing(int minigameId, string symbolId)
	{
		_minigameId = minigameId;
		gameObject.SetActive(true);
		InitScreen();
		StartCoroutine(ShowAll(minigameId, symbolId));
	}

	public void OnBtnRestartClick()
	{
		SoundManager.StopEverythingVoice();
		Tracking.TrackDoneRefreshEvent(_minigameId);
		// Ends the ShowButtons loop at its next check before the listeners react.
		canPlayBtnAnim = false;
		_onRestartButtonClick.Invoke();
	}

	public void OnBtnNextLetterClick()
	{
		SoundManager.StopEverythingVoice();
		Tracking.TrackDoneNextEvent(_minigameId);
		canPlayBtnAnim = false;
		_onNextButtonClick.Invoke();
	}

	private void InitScreen()
		    {
		canPlayBtnAnim = false;

		Particles.SetActive(false);

		trumpetLeft.eulerAngles = new Vector3(0, 0, 0);
		trumpetRight.eulerAngles = new Vector3(0, 0, 0);
		// Resets star fills, trumpets and button heights so a repeated showing starts from the
		// same state.
		foreach (Animation anim in listStarAnimation)
			anim.transform.GetChild(0).localScale = initScaleForFullStar;
		foreach (Animation anim in listBtnAnimation)
		{
			var rt = anim.GetComponent<RectTransform>();
			// Only the vertical offset is reset; each button keeps its horizontal position.
			rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, 0);
		}
	}

	private IEnumerator ShowTrampets()
	{
		float curAngle = 0;
		while (curAngle < rotateAngle)
		{
			// Each frame adds rotateAngle × speedRotateTrumpet × deltaTime. With 90, 10 and 0.02 s
			// frames that is 18 degrees per frame, so 5 frames reach 90. The Min clamp makes the
			// last step land exactly on rotateAngle, which ends the loop.
			curAngle = Mathf.Min(curAngle + rotateAngle * speedRotateTrumpet * Time.deltaTime, rotateAngle);
			trumpetLeft.eulerAngles = new Vector3(0, 0, curAngle);
			trumpetRight.eulerAngles = new Vector3(0, 0, -curAngle);
			yield return null;
		}
	}

	private IEnumerator HideTrampets()
	{
		yield return null;
	}

	private IEnumerator ShowAll(int minigameId, string symbolId)
	{
		// A count of 0 or below makes Word[countStar - 1] throw. A count above 3 shows that word
		// and goes straight to the buttons.
		var countStar = GameProfile.Instance.GetStarsOfLastPlayedSymbol(minigameId, symbolId);
		List<String> listText = GameSettings.dictTextForStars[countStar];
		int index = UnityEngine.Random.Range(0, listText.Count);
		// выключаем аниматор для заставки с трубачами, вдруг он был включен
		trumpetsAnimation.gameObject.SetActive(false);
		for (int i = 0; i < Word.Count; i++)
		{
			Word[i].SetActive(false);
		}
		Word[countStar - 1].SetActive(true);
		// One star: sound, text, then stars. Two stars add confetti and a timeWaitConfetti pause.
		// Three stars add the trumpets.
		if (countStar == 1)
		{
			SoundManager.StopEverythingVoice();
			SoundManager.PlaySound("cg_5");
			yield return StartCoroutine(ShowText());
			yield return StartCoroutine(ShowStars(countStar));
		}
		else if (countStar == 2)
		{
			SoundManager.StopEverythingVoice();
			SoundManager.PlaySound("cg_6");

			yield return StartCoroutine(ShowText());
			Particles.SetActive(true);
			ParticleSystem[] prt = Particles.GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem element in prt)
			{
				element.Play();
			}
			yield return new WaitForSeconds(timeWaitConfetti);
			yield return StartCoroutine(ShowStars(countStar));
		}
		else if (countStar == 3)
		{
			SoundManager.StopEverythingVoice();
			SoundManager.PlaySound("cg_2");
			// The text animation is started without waiting here, so it runs alongside the trumpet
			// rotation.
			StartCoroutine(ShowText());

			yield return StartCoroutine(ShowTrampets());
			Particles.SetActive(true);
			ParticleSystem[] prt = Particles.GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem element in prt)
			{
				element.Play();
			}
			// The trumpets object is activated only after the rotation ends, so its pulsing starts
			// once the trumpets are raised.
			trumpetsAnimation.gameObject.SetActive(true);
			trumpetsAnimation.StartAnimation();
			yield return new WaitForSeconds(timeWaitTrumpetAnimation);
			yield return StartCoroutine(ShowStars(countStar));
		}
		yield return StartCoroutine(ShowButtons());
	}

	private IEnumerator ShowText()
	{
		// Calls StartAnimation on the components in this hierarchy that define it, such as the
		// word animators. The fixed 1 s wait does not depend on how long they run.
		gameObject.BroadcastMessage("StartAnimation");
		yield return new WaitForSeconds(1);
	}

	private IEnumerator ShowStars(int countStar)
	{
		// A countStar larger than listStarAnimation.Count makes the loops below throw.
		Animation anim = listStarAnimation[0];
		float lengthAnimation = anim["FullStar"].length;
		for (int i = 0; i < countStar; i++)
		{
			listStarAnimation[i].Play("FullStar");
		}
		yield return new WaitForSeconds(lengthAnimation + timeWaitBeforeScaleStar);

		anim = listStarAnimation[0];
		lengthAnimation = anim["ScaleStar"].length;
		for (int i = 0; i < countStar; i++)
		{
			listStarAnimation[i].Play("ScaleStar");
		}
		yield return new WaitForSeconds(lengthAnimation);
	}

	private IEnumerator ShowButtons()
	{
		canPlayBtnAnim = true;
		Animation anim = listBtnAnimation[0];
		// The wait uses the first button's clip length for every button.
		float lengthAnimation = anim["ButtonShift"].length;
		int maxRangeBtn = listBtnAnimation.Count;
		int index = 0;
		while (canPlayBtnAnim)
		{
			// The integer Range excludes its maximum, so any index from 0 to Count - 1 can be
			// picked, and the same button may repeat.
			index = UnityEngine.Random.Range(0, maxRangeBtn);
			listBtnAnimation[index].Play("ButtonShift");
			yield return new WaitForSeconds(lengthAnimation + timeIntervalMovingButton);
		}
	}
}
