/*
 * Handles a click on a locked level by reading the lock type for the linked level. It opens the
 * purchase menu or the social-unlock menu, and any other lock type does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BtnUnlockLevel : MonoBehaviour,IPointerClickHandler
{
	public BtnLevelSelect btnLevelSelect;

	public void OnPointerClick(PointerEventData eventData)
	{
		SoundManager.PlayBtnClick ();

		// Levels count from 1 and the lock list from 0, so level 1 reads index 0; the same offset
		// is cast to the purchase enum.
		GameData.TYPE_LEVEL type = GameData.Instance.listlockedLevelInfo [btnLevelSelect.levelNumber-1];
		PurchaseUtil.TYPE_PURCHASE typeLevel = (PurchaseUtil.TYPE_PURCHASE)(btnLevelSelect.levelNumber - 1);
		if (type == GameData.TYPE_LEVEL.LOCKED_IAP) 
		{
			btnLevelSelect.menu.openPurchaseLevelMenu(typeLevel,btnLevelSelect.levelNumber);

		}
		else if(type == GameData.TYPE_LEVEL.LOCKED_FB_TWITTER)
		{
			 btnLevelSelect.menu.openLevelSocialMenu(typeLevel,btnLevelSelect.levelNumber);

		}
	}

}
