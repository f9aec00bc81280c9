using UnityEngine;

/// <summary>
/// Shrinks the object it is added to (a killed mob) to nothing over one second.
/// </summary>
public class ZoomIcon1 : MonoBehaviour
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
            transform.localScale = startScale * (1f - Mathf.Min(timer, 1f));
        }
    }
}
