/*
 * Each frame, handles taps, opens the main menu on Cancel when input is allowed, and while dice
 * roll spins the first four dice.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public partial class GameManagerROGUE : MonoBehaviour
{
    public void Update()
    {

        On_SimpleTap();
        if (!GlobalData.questionAsk && !cantClick && !cantHitKey && Input.GetButton("Cancel"))
        {
            AudioController.Play("SubClick");
            MainMenu();
            StartCoroutine(WaitForKeyUp("Cancel"));
        }
        if(isRolling)
        {
            for (int i = 0; i < 4; i++)
            {
                // Each axis gets a fresh random rate of up to 720 degrees per second (360 times
                // 2), scaled by the frame time.
                dice[i].transform.Rotate(new Vector3(Random.value * 360, Random.value * 360, Random.value * 360) * Time.deltaTime * 2);
                // Index i + 5 reaches 8, so dice needs at least nine entries.
                dice[i].transform.position = dice[i + 5].transform.position;
            }
        }
    }
}
