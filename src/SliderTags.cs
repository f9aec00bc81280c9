using UnityEngine;

/// <summary>
/// Slides the tag panel along its local x towards moveTo (set by SearchOnlineMenu.ShowTags).
/// </summary>
public class SliderTags : MonoBehaviour
{
    public float moveTo = -90f;
    public float speed = 400f;

    void Update()
    {
        Vector3 pos = transform.localPosition;
        if (pos.x != moveTo)
        {
            pos.x = Mathf.MoveTowards(pos.x, moveTo, speed * Time.deltaTime);
            transform.localPosition = pos;
        }
    }
}
