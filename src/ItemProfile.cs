/*
 * Profile card in a selection list. Clicking it marks its own frame as selected and the listed
 * other frames as unselected, makes it the current GameData profile, and copies its photo to the
 * menu's two face images. setMedals turns a medal count of up to nine into one gold medal per
 * three plus a bronze or silver for the remainder. If fewer than three medals show, it shifts the
 * medal row sideways from the position captured in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ItemProfile : MonoBehaviour {

	public Image frameOwner;
	public RawImage photoOwner;
	public Text nameText;
	public List<Image> listOtherFrames;
	public Sprite selectedSprite;
	public Sprite unSelectedSprite;
    
    public List<GameObject> listMedals;

    public RectTransform parentMedal;
    private Vector2 parentMedalPosition;

    public Color bronzeColor;
    public Color silverColor;
    public Color goldColor;

	public Menu menu;

	private int id;
	private string name ;

	public int IdProfile 
	{
		get{ return id ;}
		set{ id = value;}
	}

	public string NameProfile
	{
		get{ return name;}
		set
		{
			name = value ;
			nameText.text = name ;
		}
	}

	public void  ChooseItem()
	{
		frameOwner.sprite = selectedSprite ;
		foreach( Image frameImage in listOtherFrames )
		{
			frameImage.sprite = unSelectedSprite ;
		}

		GameData.Instance.setProfileById( id );
		// The photo texture is cast to Texture2D, so photoOwner must hold a Texture2D.
		menu.setTexture( menu.faceInMainMenu , (Texture2D) photoOwner.texture );
		menu.setTexture( menu.faceInParentMenu , (Texture2D) photoOwner.texture );
	}

	public void OnBtnItemClick()
	{
		SoundManager.PlayBtnClick ();

		ChooseItem () ;
	}
    
    public void setMedals ( int  overallMedal) 
    {
        // Hide every medal first so a smaller count than the previous call leaves no stale medals.
        foreach ( GameObject gameObj in listMedals ) 
        {
            gameObj.SetActive( false );
        }

        if ( overallMedal == 0 ) 
            return ;

        int totalMedals ;
        // Counts above nine are clamped to nine, which gives three gold medals.
        if ( overallMedal > 9 )
            totalMedals = 9 ;
        else 
            totalMedals = overallMedal ;

        // Example: 7 gives gold at slots 0 and 1, and remainder 1 makes slot 2 bronze; 5 gives
        // gold at slot 0 and silver at slot 1.
        int thirtMedalQuantity = totalMedals / 3 ;
        // Set Golden medals :
        int count ;
        for ( count = 0 ; count < thirtMedalQuantity ; count ++ ) 
        {
            listMedals[count].SetActive( true );
            listMedals[count].GetComponent<Image>().color =  goldColor ;
        }

        // The remainder is 0 to 2 for non-negative counts, so a remainder of 0 adds no extra
        // medal.
        int remainder = totalMedals - thirtMedalQuantity * 3  ;
        setSprite( thirtMedalQuantity , remainder );
        
        // Reset to the Awake position before offsetting so repeated calls do not accumulate
        // shifts.
        parentMedal.anchoredPosition = parentMedalPosition ;

        int activeMedalCount = 0 ; 
        foreach ( GameObject gameObj in listMedals ) 
        {
            if ( gameObj.activeSelf ) 
                activeMedalCount ++;
        }

        RectTransform medalRectTransform = listMedals[0].GetComponent<RectTransform>() ;
        // The first medal's x offset is used as the medal spacing.
        float sizeOfMedal = Mathf.Abs ( medalRectTransform.anchoredPosition.x ) ;

        // Shift right by spacing divided by the active count: with spacing 40, one medal moves 40
        // and two move 20. Any positive count leaves at least one medal active, so the divisor is
        // nonzero.
        if ( activeMedalCount < 3 ) 
        {
            Vector2 newParentMedalPos = new Vector2( parentMedal.anchoredPosition.x + sizeOfMedal / activeMedalCount , parentMedal.anchoredPosition.y );
            parentMedal.anchoredPosition =  newParentMedalPos ;
        }
    }

    /// <summary>
    /// Colors and shows the medal at the given slot by type: 1 bronze, 2 silver, 3 gold. Any other
    /// value leaves it hidden.
    /// </summary>
    private void setSprite ( int medalNumber , int type) 
    {
        switch ( type ) 
        {
            case 1 :
                // Bronze
                listMedals[medalNumber].SetActive( true );
                listMedals[medalNumber].GetComponent<Image>().color =  bronzeColor ;
                break ;
            case 2 : 
                // Silver
                listMedals[medalNumber].SetActive( true );
                listMedals[medalNumber].GetComponent<Image>().color =  silverColor ;
                break ;
            case 3 : 
                // Gold
                listMedals[medalNumber].SetActive( true );
                listMedals[medalNumber].GetComponent<Image>().color =  goldColor ;
                break ;
            default :
                break ;
        }
    }
    
    private void Awake()
    {
        // Baseline position that setMedals returns the row to on each call.
        parentMedalPosition = parentMedal.anchoredPosition ;
    }



	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
