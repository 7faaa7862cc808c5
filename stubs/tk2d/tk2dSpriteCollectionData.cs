// Stand-in for 2D Toolkit's sprite collection: the atlas is reduced to its list of sprite names.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public string[] spriteNames;

    // The sprite id is the name's index in the collection; -1 when it has no such sprite.
    public int GetSpriteIdByName(string name)
    {
        return Array.IndexOf(spriteNames, name);
    }
}
