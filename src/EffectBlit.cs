/*
 * Flashes a tk2dSprite by fading its colour from white to clear, then reversing direction at 0.1,
 * 0.2 and 0.3 seconds, giving three quick swings.
 */
using UnityEngine;


public class EffectBlit : MonoBehaviour
{
    Color startColor = Color.white;
    Color endColor = Color.clear;
    float duration = 0.1f;

    bool goback = false;
    float t = 0f;

    public EffectBlit()
    {
    }


    void Start()
    {
        Invoke("Inverse",0.1f);
        Invoke("Inverse", 0.2f);
        Invoke("Inverse", 0.3f);
    }

    void Update()
    {
        if (!goback)
        {
            GetComponent<tk2dSprite>().color = Color.Lerp(startColor, endColor, t);
        }
        else
        {
            GetComponent<tk2dSprite>().color = Color.Lerp(endColor, startColor, t);
        }

        if (t < 1f)
        {
            // Each lerp takes about 0.1 seconds; t may pass 1 by one step, which Color.Lerp
            // clamps.
            t += Time.deltaTime / duration;
        }       

    }

    void Inverse()
    {
        goback = !goback;
        t = 0f;
    }
}
