using UnityEngine;

/// <summary>
/// Values handed from one level to the next: the menu's scroll offset, the level being played and
/// whether the parents' area opens on return to the menu.
/// </summary>
public class GamePropertyManager
{
    private static GamePropertyManager instance;

    public static GamePropertyManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GamePropertyManager();
            }
            return instance;
        }
    }

    public Vector2 LevelsAnchoredPosition { get; set; }

    public int PlayedLevel { get; set; }

    public bool IsNeedToShowAccessMenu { get; set; }
}
