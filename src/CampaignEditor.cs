using UnityEngine;

/// <summary>
/// Campaign editor controller, reached by the campaign file dialogs only through its statics.
/// </summary>
public class CampaignEditor : MonoBehaviour
{
    public static bool reloadCanvas = false;
    public static bool questionAsk = false;

    /// <summary>
    /// Closes the named dialog (for example "HoldSave") and frees the input again.
    /// </summary>
    public static void CancelMenu(string menuname)
    {
        AudioController.Play("SubClick");
        GlobalData.questionAsk = false;
        questionAsk = false;

        GameObject quest = GameObject.Find(menuname);
        Destroy(quest);
    }
}
