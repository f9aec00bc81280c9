using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManagerROGUE : UIManager {

    public static new UIManagerROGUE Instance { get { return UIManager.Instance as UIManagerROGUE; } }

    // Set once the hero's death has ended the run, so the end panel opens only once.
    private bool runEnded;

    // Name entry of a new rogue run: the typed name becomes the run's name, the entry panel closes.
    public void OkName()
    {
        GameManagerROGUE gm = GameManagerROGUE.Instance;
        if (gm.MyNameInput.Text != "")
            GlobalData.RogueName = gm.MyNameInput.Text;
        gm.NameAtStart.SetActive(false);
        gm.fondNoirTotal.SetActive(false);
    }

    // A death ends the run: once the death sequence has played, the dead panel shows the run (its
    // button goes on to the Hall of Fame).
    void Update()
    {
        if (GlobalData.PLAYER_LIFE <= 0 && !runEnded)
        {
            runEnded = true;
            Invoke("EndRun", 4f);
        }
    }

    // The puzzle's death menu (restart, main menu, save point) is not offered: the dead panel alone
    // ends the run.
    protected override IEnumerator TetedeMort()
    {
        yield break;
    }

    void EndRun()
    {
        GameManagerROGUE.cantRun = true;
        GameManagerROGUE.Instance.deadRogue.SetActive(true);
        ShowEndDetails();
    }

    // End of the run: a summary of the run on the dead panel, and the run's entry in the Hall of Fame.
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
        RecordRun();
    }

    // Writes the run as a Hall of Fame entry in the fields HallManager reads (class-sex-level-dungeon-
    // total-killedBy-variant-family-zone-name-...), ranked by total among at most 15, and marks it.
    void RecordRun()
    {
        int[] k = GlobalData.statMobKilled;
        int[] s = GlobalData.statSpells;
        int total = k[0] * 10 + k[1] * 20 + k[2] * 30 + k[3] * 20 + k[4] * 40 + k[5] * 50 + (k[6] + k[7]) * 30 + k[8] * 100 + k[9] * 100
            + s[0] * 30 + s[1] * 50 + s[2] * 75 + GlobalData.statTotalWalls * 10 + GlobalData.statTotalDamages - GlobalData.statTotalReceive;
        if (total < 0)
            total = 0;
        bool completed = GlobalData.RogueCompleted || GlobalData.PLAYER_LIFE > 0;
        bool bene1 = GlobalData.religionChosen == 2 ? GlobalData.deity2Bene1 : GlobalData.deity1Bene1;
        bool bene2 = GlobalData.religionChosen == 2 ? GlobalData.deity2Bene2 : GlobalData.deity1Bene2;
        string name = GlobalData.RogueName.Replace("-", " ");
        if (name == "")
            name = "Guest";

        List<string> f = new List<string>();
        f.Add(GlobalData.PLAYER_CLASS);
        f.Add(GlobalData.PLAYER_GENDER);
        f.Add("" + GlobalData.PLAYER_LEVEL);
        f.Add("" + (GlobalData.actualRogueLevel + 1));
        f.Add("" + total);
        f.Add("" + (completed ? 0 : GlobalData.KillType));
        f.Add("" + Mathf.Clamp(GlobalData.MOB_RANK, 1, 3));
        f.Add("" + Mathf.Clamp(GlobalData.MOB_TYPE, 0, 9));
        f.Add("" + Mathf.Clamp(GlobalData.MOB_ZONE, 1, 4));
        f.Add(name);
        f.Add("" + GlobalData.RogueBonusAttack);
        f.Add("" + GlobalData.RogueBonusDefense);
        f.Add("" + GlobalData.TotalBonusDef);
        f.Add(GlobalData.buyItem1 ? "1" : "0");
        f.Add(GlobalData.buyItem2 ? "1" : "0");
        f.Add(GlobalData.buyItem3 ? "1" : "0");
        f.Add(GlobalData.inReligion ? "1" : "0");
        f.Add(bene1 ? "1" : "0");
        f.Add(bene2 ? "1" : "0");
        f.Add("" + Mathf.Clamp(GlobalData.DUNGEON_MINIZONE, 1, 5));
        f.Add("" + GlobalData.actualRogueLevel);
        for (int i = 0; i < 10; i++)
            f.Add("" + (i == 7 ? 0 : (i == 6 ? k[6] + k[7] : k[i])));
        f.Add("" + s[0]);
        f.Add("" + s[1]);
        f.Add("" + s[2]);
        f.Add("" + GlobalData.statTotalWalls);
        f.Add("" + GlobalData.statTotalDamages);
        f.Add("" + GlobalData.statTotalReceive);
        f.Add("" + Mathf.Clamp(GlobalData.PLAYER_CLASSNUM, 0, 4));
        f.Add("" + (GlobalData.religionChosen == 2 ? 2 : 1));
        f.Add(completed ? "1" : "0");
        for (int i = 0; i < 5; i++)
            f.Add(GlobalData.reachSpecialROGUE[i] ? "1" : "0");
        f.Add("999");
        f.Add("999");
        f.Add("999");

        List<string> scores = GlobalData.VOID ? GlobalData.ListScoreVoid : GlobalData.ListScoreClassic;
        int rank = 0;
        while (rank < scores.Count && int.Parse(scores[rank].Split('-')[4]) >= total)
            rank++;
        GlobalData.RogueToMark = rank < 15;
        if (rank < 15)
        {
            scores.Insert(rank, string.Join("-", f.ToArray()));
            GlobalData.RogueMark = rank + 1;
        }
        while (scores.Count > 15)
            scores.RemoveAt(15);
        SaveLevel.SavePlayerPrefs();
    }

    // After a fight round: life bar and monster stats shown beside the dice.
    public void UpdateCombatBar()
    {
        UpdateLifeBar();
        UpdateMobStats();
    }
}
