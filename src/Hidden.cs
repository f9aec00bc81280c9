/*
 * Holds a game object with its integer grid coordinates, all three set through the constructor.
 */
using UnityEngine;



public class Hidden : MonoBehaviour
{
    public Hidden(GameObject objM, int locXM, int locYM)
    {
        obj = objM;
        locX = locXM;
        locY = locYM;
    }

    public GameObject obj { get; set; }
    public int locX { get; set; }
    public int locY { get; set; }
}
