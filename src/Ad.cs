/*
 * Holds one ad banner's image, destination URL and id, each set through its setters. A click plays
 * the button sound, records a tracking event named from the id, then opens the URL.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ad : MonoBehaviour 
{

    public Image image;
    private string AdURL = "https://play.google.com" ;
    private string srcPicture = "Ad_2" ;

    private string adId = "0" ;

    // Use this for initialization
    void Start () 
    {
    }

    public void setId( string id )
    {
        adId = id ;
    }

    public void setURL ( string url ) 
    {
        AdURL = url ;
    }

    public void setImage ( Sprite sprite ) 
    {
        image.sprite = sprite ;
    }

    // Update is called once per frame
    void Update () 
    {
    }

    public void btnAdClick()
    {
		SoundManager.PlayBtnClick ();

        // With the default id the event name is click_ad_0.
        string trackStr = "click_ad_" + adId;
        Tracking.TrackEvent ( trackStr );
        Application.OpenURL( AdURL );
    }
}
