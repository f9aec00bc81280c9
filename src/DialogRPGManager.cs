using UnityEngine;

// Story screen before a campaign's first board: it shows the opening dialogue PrepareCampaign
// left in GlobalData, then goes on to the campaign's board.
public class DialogRPGManager : MonoBehaviour {

	public tk2dTextMesh TxtTitle;
	public tk2dTextMesh TxtDialog;

	void Start () {
		TxtTitle.text = GlobalData.campaignTitle;
		TxtTitle.Commit();
		TxtDialog.text = GlobalData.campaignDialogs[0];
		TxtDialog.Commit();
	}

	void GoOn () {
		AudioController.Play("Click");
		// The board reads these flags: a new campaign starts from its first map.
		GlobalData.newCampaignGame = true;
		GlobalData.nextCampaignLevel = false;
		GlobalData.loadbackCampaign = false;
		Application.LoadLevel("DungeonBoardCampaign");
	}
}
