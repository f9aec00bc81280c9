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
			// The next map, loaded as the board's ToNextLevel loads it when no dialogue comes first.
			GlobalData.campaignPosi++;
			GlobalData.dungeonLayersTXT = GlobalData.campaignLevels[GlobalData.campaignPosi - 1];
			GlobalData.levelToLoad = "CampaignMap" + GlobalData.campaignPosi;
			LoadLevelo.LoadGameLevelToPrefs(GlobalData.levelToLoad);
			LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
			SaveLevel.SavePointCampaign();
			GameManagerCAMPAIGN.PrepReload();
			GlobalData.newCampaignGame = false;
			GlobalData.nextCampaignLevel = true;
			GlobalData.loadbackCampaign = false;
			GlobalData.questionAsk = false;
			GlobalData.moveState = false;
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
