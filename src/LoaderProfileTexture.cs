/*
 * Keeps profile photo textures in memory, keyed by the profile id as text. The cache is filled on
 * the first Get from UnityCameraCapture's stored textures for the profiles in GameData. Callers
 * then read, replace, add or remove entries by id. Ids are compared as strings, so callers must
 * pass the same form that int.ToString produces.
 */
using UnityEngine;
using System.Collections.Generic;
using SelteRio;

// Loads all the stored profile textures once, so there is no need to load them again later.

public class LoaderProfileTexture 
{
	private static LoaderProfileTexture instance;
	public List<LoadedTextureInfo> listProfileTexture;

	private LoaderProfileTexture()
	{
		loadAllProfileTextures();
	}

	public static LoaderProfileTexture Get()
	{
		if (instance == null)
			instance = new LoaderProfileTexture ();
		return instance;
	}

	private void loadAllProfileTextures()
	{
		// Profiles without a stored texture get no entry, so lookups for them return null.
		listProfileTexture = new List<LoadedTextureInfo> ();

		foreach (UserProfile current in GameData.Instance.listProfiles) 
		{ 
			Texture2D curTexture = UnityCameraCapture.GetStoredTextureById (current.id.ToString());
			if (curTexture != null) 
			{
				LoadedTextureInfo profileEntry = new LoadedTextureInfo (current.id.ToString (), curTexture);
				listProfileTexture.Add (profileEntry);
			}
		} 
	}

	public void deleteTextureFromListById (string id)
	{
		int index = 0;

		foreach (LoadedTextureInfo profile in listProfileTexture) 
		{
			if (profile.id == id) 
			{
				// Breaking right after RemoveAt stops the foreach from continuing over a changed
				// list, which would throw. Only the first matching entry goes, and an unknown id
				// does nothing.
				listProfileTexture [index].texture = null;
				listProfileTexture.RemoveAt (index);
				break;
			}
			index++;
		}
	}

	public void updateTextureInList (string id, Texture2D newTexture)
	{
		int index = findPositionTextureInList (id);

		// Replaces the texture in place when the id exists and appends otherwise, so this method
		// never adds a second entry for an id.
		if (index >= 0)
			listProfileTexture [index].texture = newTexture;
		else 
		{
			LoadedTextureInfo profileEntry = new LoadedTextureInfo (id, newTexture);
			listProfileTexture.Add (profileEntry);
		}
	}

	private int findPositionTextureInList (string id)
	{
		// Stays -1 when no entry has the id.
		int index = -1;
		int counter = 0;

		foreach (LoadedTextureInfo profile in listProfileTexture) 
		{
			if (profile.id == id) 
			{
				index = counter;
				break;
			}
			counter++;
		}
		return index;
	}
	public Texture2D getProfileTextureById ( string id)
	{
		Texture2D returnTexture = null;

		foreach (LoadedTextureInfo profile in listProfileTexture) 
		{
			if (profile.id == id) 
			{
				returnTexture = profile.texture;
				break;
			}
		}

		// Null when no entry has the id or its texture was cleared.
		return returnTexture;
	}
}

/// <summary>
/// Mutable pair of a profile id string and its texture.
/// </summary>
public class LoadedTextureInfo 
{
	public string id;
	public Texture2D texture;

	public LoadedTextureInfo( string id, Texture2D texture)
	{
		this.id = id;
		this.texture = texture;
	}
}
