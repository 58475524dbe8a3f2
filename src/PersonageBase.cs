using UnityEngine.Events;

/// <summary>
/// A character of the menu.
/// </summary>
public class PersonageBase : AnimSymbolBase
{
    public UnityEvent OnDestinationComplete = new UnityEvent();
}
