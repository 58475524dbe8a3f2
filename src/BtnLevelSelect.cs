/*
 * Starts a minigame when its level tile is clicked. Only after the loading overlay has fully faded
 * in does it record the level, keep the scroll position and load the scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BtnLevelSelect : MonoBehaviour, IPointerClickHandler
{
    public Menu menu;
    public int levelNumber;

    public void OnPointerClick(PointerEventData eventData)
    {
		SoundManager.PlayBtnClick ();

		// ShowLoading ignores the request while the overlay is busy or already shown, and then
		// this callback never runs and no scene loads.
		Loader.Instance.ShowLoading(() => {
			Tracking.TrackEvent("click_mg_" + levelNumber.ToString()) ;

			GamePropertyManager.Instance.LevelsAnchoredPosition = menu.levelItemsRoot.anchoredPosition;
			Debug.Log ("Click level number " + levelNumber);

			GamePropertyManager.Instance.PlayedLevel = levelNumber;
			GamePropertyManager.Instance.IsNeedToShowAccessMenu = false;
			// The scene name is Minigame plus the number, so level 3 loads Minigame3.
			Application.LoadLevel (string.Format("Minigame{0}", levelNumber));
		});
    }
}
