using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The player's data: the profiles with their mini-game progress, which profile plays, and the lock
/// table of the levels. Saved as JSON under Application.persistentDataPath and read back at the next
/// start; the first start makes one profile and takes the lock table from BuildConfigAsset.
/// </summary>
public class GameData
{
    public enum TYPE_LEVEL
    {
        FREE = 0,
        LOCKED_IAP,
        LOCKED_FB_TWITTER,
        DEMO_FB_TWITTER_SYMBOLS
    }

    public List<UserProfile> listProfiles = new List<UserProfile>();

    public List<TYPE_LEVEL> listlockedLevelInfo = new List<TYPE_LEVEL>();

    [JsonProperty]
    private int currentProfileId;

    [JsonIgnore]
    public UserProfile currentProfile;

    private static GameData instance;

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "GameData.json"); }
    }

    public static GameData Instance
    {
        get
        {
            if (instance == null)
            {
                if (File.Exists(FilePath))
                {
                    instance = JsonConvert.DeserializeObject<GameData>(File.ReadAllText(FilePath));
                }
                else
                {
                    instance = new GameData();
                    BuildSettingAsset config = Resources.Load("BuildConfigAsset") as BuildSettingAsset;
                    instance.listlockedLevelInfo = new List<TYPE_LEVEL>(config.listLockedLevelInfo);
                    UserProfile profile = new UserProfile();
                    profile.CreateProfile();
                    instance.listProfiles.Add(profile);
                    instance.currentProfile = profile;
                }
            }
            return instance;
        }
    }

    [OnDeserialized]
    private void OnLoaded(StreamingContext context)
    {
        currentProfile = listProfiles.Find(p => p.id == currentProfileId);
    }

    /// <summary>
    /// Makes the profile with this id current, creating it with that id the first time.
    /// </summary>
    public void setProfileById(int id)
    {
        UserProfile profile = listProfiles.Find(p => p.id == id);
        if (profile == null)
        {
            profile = new UserProfile();
            profile.CreateProfile();
            profile.id = id;
            listProfiles.Add(profile);
        }
        currentProfile = profile;
        Save();
    }

    public void Save()
    {
        currentProfileId = currentProfile.id;
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonConvert.SerializeObject(this, Formatting.Indented));
    }
}
