using UnityEngine;

/// <summary>
/// Zooms the icon it is added to, for the second before the icon is destroyed.
/// </summary>
public class ZoomIcon : MonoBehaviour
{
    float timer;
    Vector3 startScale;

    void Start()
    {
        startScale = transform.localScale;
    }

    void Update()
    {
        if (timer < 1f)
        {
            timer += Time.deltaTime;
            transform.localScale = startScale * (1f + 0.5f * Mathf.Min(timer, 1f));
        }
    }
}
