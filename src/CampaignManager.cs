using UnityEngine;

// World map of a campaign, opened by the board's ToMap: it shows the campaign's title and the map
// the hero is on, and goes back to the board at the point ToMap saved.
public class CampaignManager : MonoBehaviour {

	public tk2dTextMesh TxtTitle;
	public tk2dTextMesh TxtPosition;

	void Start () {
		TxtTitle.text = GlobalData.campaignTitle;
		TxtTitle.Commit();
		TxtPosition.text = "MAP " + GlobalData.campaignPosi + " / " + GlobalData.campaignLenght;
		TxtPosition.Commit();
	}

	void GoOn () {
		AudioController.Play("Click");
		// ToMap left loadbackCampaign set: the board reads its save point back.
		Application.LoadLevel("DungeonBoardCampaign");
	}
}
