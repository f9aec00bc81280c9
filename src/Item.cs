using UnityEngine;



/// <summary>
/// A board item: a game object with its grid coordinates, held the same way as Hidden.
/// </summary>
public class Item : Hidden
{
    public Item(GameObject objM, int locXM, int locYM) : base(objM, locXM, locYM)
    {
    }
}
