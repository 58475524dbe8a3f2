/*
 * Asset that stores ad sprites and ad URLs as two independent lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdSettings : ScriptableObject {

    public List<Sprite> sprites = new List<Sprite>();
    public List<string> urls = new List<string>();
}
