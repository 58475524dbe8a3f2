/*
 * Routes a menu button click to the Menu after playing the click sound. The rate, Facebook and
 * Twitter extra actions go to their own handlers, and every other action goes to
 * showParentAreaAhead.
 */
using UnityEngine;

public class BtnAction : MonoBehaviour {

	public Menu menu ;
    public Menu.BUTTON_ACTION buttonAction ;
    public void OnButtonClick() 
    {
        SoundManager.PlayBtnClick ();
        if ( buttonAction == Menu.BUTTON_ACTION.EXTRA_RATE ) 
        {
            menu.OnExtraBtnRateClick( buttonAction ) ;
        }
        else if ( buttonAction == Menu.BUTTON_ACTION.EXTRA_FACEBOOK ) 
        {
            menu.OnExtraBtnFacebookClick( buttonAction ) ;
        }
        else if ( buttonAction == Menu.BUTTON_ACTION.EXTRA_TWITTER ) 
        {
            menu.OnExtraBtnTwitterClick( buttonAction ) ;
        }
        else 
        {
            menu.showParentAreaAhead( buttonAction ) ; 
        }
    }
}
