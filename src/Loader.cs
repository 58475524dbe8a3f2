/*
 * Full-screen fade overlay kept across scene loads as one lazily created instance. ShowLoading
 * fades a colored image and the loading text in to opaque, then runs its callback. HideLoading
 * fades them out, disables the canvas, then runs its callback. isBusy rejects requests while a
 * fade runs, and isShown accepts show only when hidden and hide only when shown. A call in the
 * wrong state is dropped silently and its callback never runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Loader : MonoBehaviour
{

	public GameObject canvas;
	public RawImage imageAlpha;
	public GameObject objAlpha;
	public GameObject objLoading;

	public float speedTransition = 1.0f;
	public Color baseTone = new Color (0.0f, 0.0f, 0.0f, 1.0f);

	private bool isBusy = false;
	private static GameObject LoaderScreen;
	private static GameObject loader;
	private static GameObject LoaderScreenPrefab;

	public delegate void ShowLoadingDelegate () ;
	public delegate void HideLoadingDelegate () ;

	public static Loader  Instance
	{
		get
		{
			
			// The first access loads the Loader prefab from Resources, instantiates it and keeps
			// it through scene changes; later accesses return that same instance.
			if (instance == null) 
			{
				
				LoaderScreenPrefab = Resources.Load("Loader", typeof(GameObject))as GameObject;
				if(LoaderScreen == null)
				{
					LoaderScreen = (GameObject)GameObject.Instantiate(LoaderScreenPrefab);
					instance = LoaderScreen.GetComponent<Loader>();
					DontDestroyOnLoad(LoaderScreen);
				}

			}
			return instance;
		}
	}

	private static Loader instance;
	private bool isShown = false;

	

    private void setLoadingImage() 
    {
    }

	public void ShowLoading(ShowLoadingDelegate showLoadingDelegate = null)
	{
		
		if(!isBusy && !isShown)
		{
            setLoadingImage();
			StartCoroutine(AnimateLoading( showLoadingDelegate));
		}
	}

	public void HideLoading(HideLoadingDelegate hideLoadingDelegate = null )
	{
		if(!isBusy &&isShown)
		{
			
			StartCoroutine(AfterLevelLoaded( hideLoadingDelegate));
		}
    }

	IEnumerator AnimateLoading (ShowLoadingDelegate showLoadingDelegate = null)

	{
	
		isBusy = true;
		canvas.SetActive (true);
		objAlpha.SetActive (true); 
		imageAlpha.color = baseTone;

		float alpha = 0.0f;


		CanvasGroup loadTextCg = objLoading.GetComponent<CanvasGroup> ();

		float t = 0;

		// t grows by frame time times speedTransition, so speed 1 fades in about one second and
		// speed 2 in about half a second.
		while (t <= 1.0f) 
		{
			
			Color newColor = baseTone;
			newColor.a = Mathf.Lerp( alpha, 1f, t);

			imageAlpha.color = newColor;
			// The loading text fades only if objLoading has a CanvasGroup; otherwise only the
			// image fades.
			if (loadTextCg) 
			{
				loadTextCg.alpha = newColor.a;
			}

			yield return new WaitForEndOfFrame ();
			t +=  Time.deltaTime * speedTransition;

		}

		// Sync the color alpha with the destination alpha
		// This is needed in case animationscale is not equal to 1 and the 
		// while look for t is interrupted
		Color endNewColor = baseTone;
		endNewColor.a = Mathf.Lerp( alpha, 1f, 1f) ;
		imageAlpha.color = endNewColor;
		if (loadTextCg) 
		{
			loadTextCg.alpha = endNewColor.a;
		}

		yield return new WaitForEndOfFrame ();
		// The flags change only after the last frame, so show or hide calls made during the fade
		// are ignored. The callback runs with the overlay fully opaque.
		isBusy = false;
        isShown = true;
		if ( showLoadingDelegate != null ) 
		{
			showLoadingDelegate ();
		}
	}

	IEnumerator AfterLevelLoaded (HideLoadingDelegate hideLoadingDelegate = null )
	{
		
		isBusy = true;
		canvas.SetActive (true);
		objAlpha.SetActive (true);
		imageAlpha.color = baseTone;

		// This is baseTone's alpha, just assigned, so the fade runs from its opacity (1 by
		// default) down to 0.
		float alpha = imageAlpha.color.a;
		CanvasGroup loadTextCg = objLoading.GetComponent<CanvasGroup> ();

		float t = 0;

		while (t <= 1.0f) 
		{

			Color newColor = baseTone;
			newColor.a = Mathf.Lerp( alpha, 0f, t);
			imageAlpha.color = newColor;

			if (loadTextCg) 
			{
				loadTextCg.alpha = newColor.a;
			}

			yield return new WaitForEndOfFrame ();
			t +=  Time.deltaTime * speedTransition;
		}

		// Sync the color alpha with the destination alpha
		Color endNewColor = baseTone;
		endNewColor.a = Mathf.Lerp( alpha, 0f, 1f);
		imageAlpha.color = endNewColor;

		if (loadTextCg) 
		{
			loadTextCg.alpha = endNewColor.a;
		}

		yield return new WaitForEndOfFrame ();
		// The canvas is switched off only after the fade-out finishes, so the overlay stays
		// visible until fully transparent.
		canvas.SetActive (false);

		isBusy = false;
		isShown = false;

		if ( hideLoadingDelegate != null ) 
		{
			hideLoadingDelegate();
		}
	}
}
