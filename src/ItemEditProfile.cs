/*
 * Editable row for one profile's name. Setting NameProfile fills the input field, and each text
 * change or end of edit writes the field's text back into the matching GameData profile and saves
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemEditProfile : MonoBehaviour 
{
    private int id;
    private string name;
    public InputField nameText;
	public RawImage imagePhoto;

    public Menu menu ;

    public int IdProfile 
    {
        get { return id; }
        set 
        {
            id = value;
            Debug.Log("Edit item with id = " + id);
        }
    }

    public string NameProfile 
    {
        get { return name; }
        set 
        {
            name = value;
            nameText.text = name;
        }
    }

    private void saveTextName() 
    {
        // The Find result is used directly, so IdProfile must match an existing profile before any
        // edit event fires.
        GameData.Instance.listProfiles.Find(p => p.id == IdProfile).name = nameText.text;
        GameData.Instance.Save();
    }

    public void OnSelect() 
    {
        SoundManager.PlayBtnClick ();
    }

    public void OnTextValueChange() 
    {
        // This runs on each keystroke, so GameData is saved once per character typed.
        saveTextName();
    }

    public void onTextEndEdit() 
    {
        saveTextName();
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
