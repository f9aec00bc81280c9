using UnityEngine;

// UI of the campaign board: the board UIManager under the campaign's name, plus the two calls
// only the campaign and rogue boards make.
public class UIManagerCAMPAIGN : UIManager {

	public static new UIManagerCAMPAIGN Instance
	{
		get { return UIManager.Instance as UIManagerCAMPAIGN; }
	}

	// A campaign map is won without moving the puzzle's or the RPG's progress.
	public new void WinLevel()
	{
		WinBoard(-1);
	}

	/// <summary>
	/// Called once a fight round is resolved: the player's bars and the mob card are redrawn with
	/// the new values.
	/// </summary>
	public void UpdateCombatBar()
	{
		UpdateLifeBar();
		UpdateManaBar();
		UpdateMobStats();
	}

	/// <summary>
	/// Fills the end panel, which the board activates just before, with the figures of the run.
	/// </summary>
	public void ShowEndDetails()
	{
		GameObject details = GameObject.Find("EndDetails");
		if (details != null)
		{
			tk2dTextMesh txt = details.GetComponent<tk2dTextMesh>();
			txt.text = GlobalData.PLAYER_NAME + "\nLEVEL : " + GlobalData.PLAYER_LEVEL + "\nGOLD : " + GlobalData.PLAYER_GOLD
				+ "\nMOBS KILLED : " + System.Linq.Enumerable.Sum(GlobalData.statMobKilled) + "\nDAMAGES DONE : " + GlobalData.statTotalDamages
				+ "\nDAMAGES TAKEN : " + GlobalData.statTotalReceive + "\nSPELLS : " + System.Linq.Enumerable.Sum(GlobalData.statSpells)
				+ "\nWALLS : " + GlobalData.statTotalWalls;
			txt.Commit();
		}
		AudioController.Play("Click");
	}
}
