/*
 * Plain data pair of an ad icon sprite and the URL it opens.
 */
using UnityEngine;

public class AdItem 
{
    public Sprite AdIcons;
    public string AdURL;
}
