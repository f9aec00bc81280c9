/*
 * Lets the player type panel text, checks it when Submit is pressed, and stores the cleaned,
 * wrapped result in the shared GlobalData.panelContent array. Start prefills the field from
 * EditorManager.infoPanel or shows a prompt. Update runs PanelValidate once per press, and the
 * WaitForKeyUp coroutine blocks repeats until the button is released. Rejected or empty input
 * shows a red message and plays a sound instead of saving.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class InputText : MonoBehaviour
{
    public tk2dUITextInput txtInputPanel;
    public tk2dTextMesh txtInfoPanel;
    public tk2dTextMesh txtInfo;
    bool cantHitKey;
    string description;
    string descript = EditorManager.infoPanel;

    public bool IsContainSpecialCharacters(string stringToCheck)
    {
        // The class is negated, so any character outside the listed set is a match; newline and
        // carriage return are in the set and pass.
        Regex item = new Regex("[^A-Za-z0-9 '-.!,#(){}%&?*_:=+\n+\r]");
        return item.IsMatch(stringToCheck);
    }

    // Use this for initialization
    void Start ()
	{
        GlobalData.questionAsk = true;
        txtInputPanel.Text = string.Empty;
        cantHitKey = false;
        // An empty infoPanel means there is no existing text, so the prompt is shown instead of
        // prefilling the field.
        if (EditorManager.infoPanel == string.Empty)
        {
            txtInfo.color = Color.white;
            txtInfo.text = "Enter your text.";
            txtInfo.Commit();
        }
        else
        {
            txtInfo.color = Color.white;
            txtInputPanel.Text = EditorManager.infoPanel;
            txtInfo.text = EditorManager.infoPanel;
            txtInfo.Commit();
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (Input.GetButton("Submit"))
	    {
	        // GetButton stays true on every frame the button is held, so without this flag one
	        // press would validate many times.
	        if (!cantHitKey)
	        {
	            PanelValidate();
	            StartCoroutine(WaitForKeyUp("Submit"));
	        }
	    }
	}

    private void PanelValidate() {
        string panelText = txtInputPanel.Text;
        if (IsContainSpecialCharacters(panelText)) {
            txtInfo.color = Color.red;
            txtInfo.text = "No special characters\nallowed";
            txtInfo.Commit();
            AudioController.Play("NotGood");
        }
        else if (panelText == string.Empty) {
            txtInfo.color = Color.red;
            txtInfo.text = "Empty panel";
            txtInfo.Commit();
            AudioController.Play("NotGood");
        }
        else {
            // "$" matches at the end of the text and appends a space, and line breaks then become
            // spaces, so "Hi\nthere" is "Hi there " before it is wrapped at width 22 and trimmed.
            panelText = Regex.Replace(panelText, @"$", " ");
            panelText = Regex.Replace(panelText, @"\r\n?|\n", " ");
            panelText = GlobalData.WordWrap(panelText, 22);
            panelText = panelText.Trim();
            // Slots are one-based: a modified panel uses detectedLevel and clears the flag,
            // otherwise typeSelected picks the slot, so typeSelected 3 writes panelContent[2].
            if (EditorManager.panelModif) {
                GlobalData.panelContent[EditorManager.detectedLevel - 1] = panelText;
                EditorManager.panelModif = false;
            }    
            else {
                GlobalData.panelContent[EditorManager.typeSelected - 1] = panelText;
            }
        }
    }

    IEnumerator WaitForKeyUp(string hitkey)
    {
        // The flag stays set from the first frame of a press until the frame GetButtonUp reports
        // the release.
        cantHitKey = true;
        do
        {
            yield return null;
        } while (!Input.GetButtonUp(hitkey));
        cantHitKey = false;
        
    }
}
