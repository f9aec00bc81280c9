using UnityEngine;
using System.Collections;

public class UIManagerROGUE : UIManager {

    public static new UIManagerROGUE Instance { get { return UIManager.Instance as UIManagerROGUE; } }

    // Name entry of a new rogue run: the typed name becomes the run's name, the entry panel closes.
    public void OkName()
    {
        GameManagerROGUE gm = GameManagerROGUE.Instance;
        if (gm.MyNameInput.Text != "")
            GlobalData.RogueName = gm.MyNameInput.Text;
        gm.NameAtStart.SetActive(false);
        gm.fondNoirTotal.SetActive(false);
    }

    // End of the run: a summary of the run on the dead panel.
    public void ShowEndDetails()
    {
        int killed = 0;
        for (int i = 0; i < GlobalData.statMobKilled.Length; i++)
            killed += GlobalData.statMobKilled[i];
        tk2dTextMesh endTxt = GameObject.Find("TextDeadRogue").GetComponent<tk2dTextMesh>();
        endTxt.text = GlobalData.RogueName + "  Lvl " + GlobalData.PLAYER_LEVEL + "\nMonsters killed " + killed
            + "\nDamages dealt " + GlobalData.statTotalDamages + "\nDamages received " + GlobalData.statTotalReceive
            + "\nWalls broken " + GlobalData.statTotalWalls;
        endTxt.Commit();
    }

    // After a fight round: life bar and monster stats shown beside the dice.
    public void UpdateCombatBar()
    {
        UpdateLifeBar();
        UpdateMobStats();
    }
}
