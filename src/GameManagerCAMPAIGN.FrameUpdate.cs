/*
 * Each frame handles taps, opens the main menu on Cancel when no question or click or key lock is
 * active, and while rolling spins four dice and pins them to other dice positions.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
    public void Update()
    {
        On_SimpleTap();
        if (!GlobalData.questionAsk && !cantClick)
            if (!cantHitKey)
                if (Input.GetButton("Cancel"))
                {
                    AudioController.Play("SubClick");
                    MainMenu();
                    StartCoroutine(WaitForKeyUp("Cancel"));
                }
        if (isRolling == true)
        {
            for (int i = 0; i < 4; i++)
            {


                // Random.value lies in 0 to 1, so each axis turns at most 720 degrees per second.
                dice[i].transform.Rotate(new Vector3(Random.value * 360, Random.value * 360, Random.value * 360) * Time.deltaTime * 2);
                // Dice 0 to 3 follow dice 5 to 8, so the array needs at least nine entries.
                dice[i].transform.position = dice[i + 5].transform.position;

            }
        }

    }
}
