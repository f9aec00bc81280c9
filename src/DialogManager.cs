using UnityEngine;

// Story screen between the maps of a campaign, opened by the board's ToNextLevel: it shows the
// dialogue that leads to the next map, or the closing one after the last map, then goes on to
// that map or, at the end, to the Hall of Fame.
public class DialogManager : MonoBehaviour {

	public tk2dTextMesh TxtTitle;
	public tk2dTextMesh TxtDialog;

	void Start () {
		TxtTitle.text = GlobalData.campaignTitle;
		TxtTitle.Commit();
		TxtDialog.text = GlobalData.campaignPosi < GlobalData.campaignLenght ? GlobalData.campaignDialogs[GlobalData.campaignPosi] : GlobalData.campaignDialogs[10];
		TxtDialog.Commit();
	}

	void GoOn () {
		AudioController.Play("Click");
		if (GlobalData.campaignPosi < GlobalData.campaignLenght)
		{
			GameManagerCAMPAIGN.NextMap();
			Application.LoadLevel("DungeonBoardCampaign");
		}
		else
		{
			// The campaign is over: the next one starts new, as the board's GoNext leaves it.
			GlobalData.newCampaignGame = true;
			GlobalData.nextCampaignLevel = false;
			GlobalData.loadbackCampaign = false;
			GlobalData.questionAsk = false;
			Application.LoadLevel("HallOfFame");
		}
	}
}
