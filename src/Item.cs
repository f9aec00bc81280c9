using UnityEngine;



/// <summary>
/// Holds a board item's game object together with its grid coordinates.
/// </summary>
public class Item : MonoBehaviour
{
    public Item(GameObject objM, int locXM, int locYM)
    {
        obj = objM;
        locX = locXM;
        locY = locYM;
    }

    public GameObject obj { get; set; }
    public int locX { get; set; }
    public int locY { get; set; }
}
