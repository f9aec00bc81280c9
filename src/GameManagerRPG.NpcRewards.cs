/*
 * Runs the NPC encounter dialogs and their rewards, plus two smaller jobs: restoring health bars
 * on damaged monsters and unpacking a campaign before the dialog scene loads. Each FillUpNpcN
 * splits a '#'-separated content string into the dialog's texts and stores the reward codes in
 * ContentRewardXNpcN fields. When the player picks a choice, RewardsNPCN reads those stored
 * fields, so the matching FillUpNpcN must have run first. RewardsNPCN then clears or replaces the
 * object in the grid cell at npcx/npcy and passes the reward code to TestReward. TestReward places
 * the new object in both objectsLayer and LevelData.dataObjectsLayer. CancelNPC closes a dialog
 * without any reward, and GlobalData.questionAsk is set while a dialog is open and cleared when it
 * closes.
 */
using UnityEngine;
using System;
using GarroviaGames;
using DG.Tweening;
using UnityEngine.UI;

public partial class GameManagerRPG : MonoBehaviour
{
    #region SMB_Code
    /// <summary>
    /// Restores each monster's saved life and health bar from LevelData.dataFullLife. A value of -1
    /// at the monster's cell means it has no saved damage, and that monster is skipped.
    /// </summary>
    private void InitDamagedMobBar()
    {
        int maxHP;
        tk2dSprite scale;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (LevelData.dataFullLife[listMonsters[i].locX, listMonsters[i].locY] != -1)
            {
                listMonsters[i].mobLife = LevelData.dataFullLife[listMonsters[i].locX, listMonsters[i].locY];
                maxHP = LevelData.mobHP[listMonsters[i].mobType, listMonsters[i].mobLevel - 1];
                // Each rank above 1 adds 10% of base HP. For example, base 50 at rank 3 gives 50 +
                // 50*20/100 = 60, and rank 1 leaves the base unchanged.
                maxHP = Mathf.RoundToInt((maxHP) + ((maxHP) * ((listMonsters[i].mobRank - 1) * 10f) / 100f));
                listMonsters[i].mobBar.SetActive(true);
                scale = listMonsters[i].mobBar.transform.GetComponent<tk2dSprite>();
                // Only the Y scale shows the health fraction, as a percentage, and the *1f forces
                // float division. For example, life 30 of max 60 gives a Y scale of 50.
                scale.scale = new Vector3(100, (listMonsters[i].mobLife * 1f / (maxHP * 1f)) * 100, 100);
            }
        }
    }
    /// <summary>
    /// powernum is 1-based because it indexes numberShowSpell at powernum - 1, so 0 or less is out
    /// of range. ResetPower runs before activePower is overwritten.
    /// </summary>
    public void ShowNewPower(int powernum)
    {
        ResetPower();
        GlobalData.activePower = powernum;
        SpellButton.GetComponent<tk2dSprite>().color = Color.white;
        SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
        AudioController.Play("CastSpell");
    }
    /// <summary>
    /// The shop flag is set before CallInv, so it is already set when the inventory call runs.
    /// </summary>
    private void GoIdentify()
    {
        idAtShop = true;
        CallInv();
    }
    /// <summary>
    /// Same pattern as GoIdentify, but with the temple uncurse flag.
    /// </summary>
    private void BuyUncurse()
    {
        UncurseAtTemple = true;
        CallInv();
    }
    /// <summary>
    /// values[2] is a 1-based index into npc1Content. Index 5 of the split string, which the field
    /// comment leaves out, names a material under Resources "Materials/". The string needs at least
    /// six fields, or the indexing throws.
    /// </summary>
    private void FillUpNpc1(int x, int y)
    {
        string currentTXT = GlobalData.npc1Content[values[2] - 1];
        GlobalData.questionAsk = true;
        // Both reward buttons are shown first and hidden afterwards only if their fields are
        // undefined. This resets the state left by a previous dialog.
        Reward1Npc1.SetActive(true);
        Reward2Npc1.SetActive(true);
        char[] cut = new char[] { '#' };
        string[] splitTxT = currentTXT.Split(cut[0]); //0 is QuestionTXT; 1 is Reward1Txt; 2 is Reward1Content; 3 is Reward2Txt; and 4 is Reward2Content.

        TextNpc1.text = splitTxT[0];
        TextReward1Npc1.text = splitTxT[1];
        TextReward2Npc1.text = splitTxT[3];
        ContentReward1Npc1 = splitTxT[2];
        ContentReward2Npc1 = splitTxT[4];
        PersoFace[0].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + splitTxT[5]) as Material;

        //Cancel Display in case of undefined content
        if (splitTxT[1] == string.Empty & splitTxT[2] == "EMPTY-0")
        {
            // A button is hidden only when its label is empty and its content is exactly
            // "EMPTY-0". For example, "Help?#Gold#ITEM-3#Nothing#EMPTY-0#Face1" keeps button 2
            // visible because its label "Nothing" is not empty.
            Reward1Npc1.SetActive(false);
        }
        if (splitTxT[3] == string.Empty & splitTxT[4] == "EMPTY-0")
        {
            Reward2Npc1.SetActive(false);
        }
    }
    /// <summary>
    /// Same layout and rules as FillUpNpc1, with npc2Content and the second face slot. The material
    /// is set after the visibility checks here, which does not change the result.
    /// </summary>
    private void FillUpNpc2(int x, int y)
    {
        string currentTXT = GlobalData.npc2Content[values[2] - 1];
        GlobalData.questionAsk = true;
        Reward1Npc2.SetActive(true);
        Reward2Npc2.SetActive(true);
        char[] cut = new char[] { '#' };
        string[] splitTxT = currentTXT.Split(cut[0]); //0 is QuestionTXT; 1 is Reward1Txt; 2 is Reward1Content; 3 is Reward2Txt; and 4 is Reward2Content.

        TextNpc2.text = splitTxT[0];
        TextReward1Npc2.text = splitTxT[1];
        TextReward2Npc2.text = splitTxT[3];
        ContentReward1Npc2 = splitTxT[2];
        ContentReward2Npc2 = splitTxT[4];
        //Cancel Display in case of undefined content
        if (splitTxT[1] == string.Empty & splitTxT[2] == "EMPTY-0")
        {
            Reward1Npc2.SetActive(false);
        }
        if (splitTxT[3] == string.Empty & splitTxT[4] == "EMPTY-0")
        {
            Reward2Npc2.SetActive(false);
        }
        PersoFace[1].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + splitTxT[5]) as Material;
    }
    /// <summary>
    /// This dialog adds a price ("ask") per choice, so it needs eight fields. Index 7 is the face
    /// material. RewardsNPC3 later parses the ask texts as integers.
    /// </summary>
    private void FillUpNpc3(int x, int y)
    {
        string currentTXT = GlobalData.npc3Content[values[2] - 1];
        GlobalData.questionAsk = true;
        Reward1Npc3.SetActive(true);
        Reward2Npc3.SetActive(true);
        ask1NPC3.SetActive(true);
        ask2NPC3.SetActive(true);
        char[] cut = new char[] { '#' };
        string[] splitTxT = currentTXT.Split(cut[0]); //0 is QuestionTXT; 1 is Reward1Txt; 2 is Ask1Txt; 3 is Reward1Content; 4 is Reward2Txt; 5 is Ask2Txt; and 6 is Reward2Content;

        TextNpc3.text = splitTxT[0];
        TextReward1Npc3.text = splitTxT[1];
        TextReward2Npc3.text = splitTxT[4];
        TextAsk1Npc3.text = splitTxT[2];
        TextAsk2Npc3.text = splitTxT[5];
        ContentReward1Npc3 = splitTxT[3];
        ContentReward2Npc3 = splitTxT[6];
        //Cancel Display in case of undefined content
        if (splitTxT[2] == "0")
        {
            ask1NPC3.SetActive(false);
        }
        if (splitTxT[5] == "0")
        {
            ask2NPC3.SetActive(false);
        }
        // A reward button is hidden when its ask is "0" or empty, its label is empty and its
        // content is "EMPTY-0".
        if ((splitTxT[2] == "0" || splitTxT[2] == string.Empty) & splitTxT[1] == string.Empty & splitTxT[3] == "EMPTY-0")
        {
            Reward1Npc3.SetActive(false);
        }
        if ((splitTxT[5] == "0" || splitTxT[5] == string.Empty) & splitTxT[4] == string.Empty & splitTxT[6] == "EMPTY-0")
        {
            Reward2Npc3.SetActive(false);
        }
        PersoFace[2].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + splitTxT[7]) as Material;
    }
    /// <summary>
    /// Same eight-field layout as FillUpNpc3, but with stricter hiding rules below. RewardsNPC4
    /// spends these asks as piety instead of gold.
    /// </summary>
    private void FillUpNpc4(int x, int y)
    {
        string currentTXT = GlobalData.npc4Content[values[2] - 1];
        GlobalData.questionAsk = true;
        Reward1Npc4.SetActive(true);
        Reward2Npc4.SetActive(true);
        ask1NPC4.SetActive(true);
        ask2NPC4.SetActive(true);
        char[] cut = new char[] { '#' };
        string[] splitTxT = currentTXT.Split(cut[0]); //0 is QuestionTXT; 1 is Reward1Txt; 2 is Ask1Txt; 3 is Reward1Content; 4 is Reward2Txt; 5 is Ask2Txt; and 6 is Reward2Content;

        TextNpc4.text = splitTxT[0];
        TextReward1Npc4.text = splitTxT[1];
        TextReward2Npc4.text = splitTxT[4];
        TextAsk1Npc4.text = splitTxT[2];
        TextAsk2Npc4.text = splitTxT[5];
        ContentReward1Npc4 = splitTxT[3];
        ContentReward2Npc4 = splitTxT[6];
        //Cancel Display in case of undefined content
        if (splitTxT[2] == "0")
        {
            ask1NPC4.SetActive(false);
        }
        if (splitTxT[5] == "0")
        {
            ask2NPC4.SetActive(false);
        }
        // Unlike FillUpNpc3, an empty ask does not count here: the button is hidden only when the
        // ask is exactly "0".
        if (splitTxT[2] == "0" & splitTxT[1] == string.Empty & splitTxT[3] == "EMPTY-0")
        {
            Reward1Npc4.SetActive(false);
        }
        if (splitTxT[5] == "0" & splitTxT[4] == string.Empty & splitTxT[6] == "EMPTY-0")
        {
            Reward2Npc4.SetActive(false);
        }
        PersoFace[3].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + splitTxT[7]) as Material;
    }
    /// <summary>
    /// Fields 2 and 5 hold monster levels instead of prices. Field 7 is used both as the monster
    /// name and as the face material name.
    /// </summary>
    private void FillUpNpc5(int x, int y)
    {
        string currentTXT = GlobalData.npc5Content[values[2] - 1];
        GlobalData.questionAsk = true;
        Reward1Npc5.SetActive(true);
        Reward2Npc5.SetActive(true);
        char[] cut = new char[] { '#' };
        string[] splitTxT = currentTXT.Split(cut[0]); //0 is QuestionTXT; 1 is Reward1Txt; 2 is LevelMonster1; 3 is Reward1Content; 4 is Reward2Txt; 5 is LevelMonster2; 6 is Reward2Content; 7 is MonsterName;

        TextNpc5.text = splitTxT[0];
        TextReward1Npc5.text = splitTxT[1];
        TextReward2Npc5.text = splitTxT[4];
        npc5Level1 = splitTxT[2];
        npc5Level2 = splitTxT[5];
        npc5Name = splitTxT[7];
        ContentReward1Npc5 = splitTxT[3];
        ContentReward2Npc5 = splitTxT[6];

        // A button is hidden when its level is "0", its label is empty and its content is
        // "EMPTY-0".
        if (splitTxT[2] == "0" & splitTxT[1] == string.Empty & splitTxT[3] == "EMPTY-0")
        {
            Reward1Npc5.SetActive(false);
        }
        if (splitTxT[5] == "0" & splitTxT[4] == string.Empty & splitTxT[6] == "EMPTY-0")
        {
            Reward2Npc5.SetActive(false);
        }
        PersoFace[4].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + splitTxT[7]) as Material;
    }
    /// <summary>
    /// Closes dialog numi (1 to 5) without any reward and restores UIHOLD and EQUIPEHOLD. Any other
    /// numi still clears questionAsk, plays the click and restores those panels, but hides no
    /// dialog.
    /// </summary>
    private void CancelNPC(int numi)
    {
        GlobalData.questionAsk = false;
        switch (numi)
        {
            case 1:
                Npc1.SetActive(false);
                Npc1TXT.SetActive(false);
                break;
            case 2:
                Npc2.SetActive(false);
                Npc2TXT.SetActive(false);
                break;
            case 3:
                Npc3.SetActive(false);
                Npc3TXT.SetActive(false);
                break;
            case 4:
                Npc4.SetActive(false);
                Npc4TXT.SetActive(false);
                break;
            case 5:
                Npc5.SetActive(false);
                Npc5TXT.SetActive(false);
                break;
        }
        AudioController.Play("SubClick");
        UIHOLD.SetActive(true);
        EQUIPEHOLD.SetActive(true);

    }
    /// <summary>
    /// Puts the stored reward object back into the grid cell at npcx/npcy.
    /// </summary>
    private void ReplaceReward()
    {
        objectsLayer[npcx, npcy] = reward;
    }
    /// <summary>
    /// numi 1 selects reward 1, and any other value selects reward 2. The object in the NPC's cell
    /// is detached, animated and destroyed after one second.
    /// </summary>
    private void RewardsNPC1(int numi)
    {
        GlobalData.questionAsk = false;
        Npc1.SetActive(false);
        Npc1TXT.SetActive(false);
        UIHOLD.SetActive(true);
        EQUIPEHOLD.SetActive(true);
        GameObject rewardCopy = objectsLayer[npcx, npcy];
        // The cell is cleared before TestReward, so the only thing that refills it is a newly
        // placed reward object.
        objectsLayer[npcx, npcy] = null;
        ZoomIcon aux = rewardCopy.AddComponent<ZoomIcon>();
        rewardCopy.transform.position = new Vector3(rewardCopy.transform.position.x, rewardCopy.transform.position.y, -5);
        world.MarkPosition(new Point3D(npcx, npcy, 0), false);
        // Marks the cell's saved data as emptied. TestReward overwrites this entry when it places
        // an item, scroll or potion.
        LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1";

        if (numi == 1)
        {
            if (ContentReward1Npc1 != "EMPTY-0")
            {
                AudioController.Play("Benediction");
                // rewardCopy is still alive here because Destroy is delayed. TestReward reads its
                // position to place the new object.
                TestReward(ContentReward1Npc1, rewardCopy);
            }
            else
            {
                AudioController.Play("Debuff");
            }
        }
        else
        {
            if (ContentReward2Npc1 != "EMPTY-0")
            {
                AudioController.Play("Benediction");
                TestReward(ContentReward2Npc1, rewardCopy);
            }
            else
            {
                AudioController.Play("Debuff");
            }
        }

        // The one-second delay leaves time for the ZoomIcon effect on the detached object.
        Destroy(rewardCopy, 1);


    }
    /// <summary>
    /// Same flow as RewardsNPC1. Destroy is scheduled before TestReward, but because the delay is
    /// one second, rewardCopy's position can still be read.
    /// </summary>
    private void RewardsNPC2(int numi)
    {
        GlobalData.questionAsk = false;
        Npc2.SetActive(false);
        Npc2TXT.SetActive(false);
        UIHOLD.SetActive(true);
        EQUIPEHOLD.SetActive(true);

        GameObject rewardCopy = objectsLayer[npcx, npcy];
        ZoomIcon aux = rewardCopy.AddComponent<ZoomIcon>();
        rewardCopy.transform.position = new Vector3(rewardCopy.transform.position.x, rewardCopy.transform.position.y, -5);
        Destroy(rewardCopy, 1);

        world.MarkPosition(new Point3D(npcx, npcy, 0), false);
        LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1";

        if (numi == 1)
        {
            if (ContentReward1Npc2 != "EMPTY-0")
            {
                AudioController.Play("Benediction");
                TestReward(ContentReward1Npc2, rewardCopy);
            }
            else
            {
                AudioController.Play("Debuff");
            }
        }
        else
        {
            if (ContentReward2Npc2 != "EMPTY-0")
            {
                AudioController.Play("Benediction");
                TestReward(ContentReward2Npc2, rewardCopy);
            }
            else
            {
                AudioController.Play("Debuff");
            }
        }

        Destroy(rewardCopy, 1);
    }
    /// <summary>
    /// Lets the player pay gold for a reward. flag1 stays true unless the player cannot afford the
    /// price, and flag2 stays true unless TestReward ran.
    /// </summary>
    private void RewardsNPC3(int numi)
    {
        int gPrice;
        bool flag1 = true;
        bool flag2 = true;

        GameObject rewardCopy = objectsLayer[npcx, npcy];

        if (numi == 1)
        {
            string test = TextAsk1Npc3.text;
            // The ask text must parse as an integer, or int.Parse throws. A price of 0 or less
            // makes the reward free.
            gPrice = int.Parse(test);
            if (gPrice > 0)
            {
                if (GlobalData.PLAYER_GOLD >= gPrice)
                {
                    AudioController.Play("Money");
                    GlobalData.PLAYER_GOLD -= gPrice;
                    if (GlobalData.PLAYER_GOLD < 0)
                    {
                        GlobalData.PLAYER_GOLD = 0;
                    }
                    UIManagerRPG.Instance.UpdatePlayerStats();
                    if (ContentReward1Npc3 != "EMPTY-0")
                    {
                        AudioController.Play("Benediction");
                        TestReward(ContentReward1Npc3, rewardCopy);
                        flag2 = false;
                    }
                    else
                    {
                        AudioController.Play("Debuff");
                    }
                }
                else
                {
                    AudioController.Play("NotGood");
                    // Too little gold leaves the dialog open and the gold unchanged, so the player
                    // can pick again.
                    flag1 = false;
                }
            }
            else
            {
                if (ContentReward1Npc3 != "EMPTY-0")
                {
                    AudioController.Play("Benediction");
                    TestReward(ContentReward1Npc3, rewardCopy);
                    flag2 = false;
                }
                else
                {
                    AudioController.Play("Debuff");
                }
            }
        }
        else
        {
            string test = TextAsk2Npc3.text;
            gPrice = int.Parse(test);
            if (gPrice > 0)
            {
                if (GlobalData.PLAYER_GOLD >= gPrice)
                {
                    AudioController.Play("Money");
                    GlobalData.PLAYER_GOLD -= gPrice;
                    if (GlobalData.PLAYER_GOLD < 0)
                    {
                        GlobalData.PLAYER_GOLD = 0;
                    }
                    UIManagerRPG.Instance.UpdatePlayerStats();
                    if (ContentReward2Npc3 != "EMPTY-0")
                    {
                        AudioController.Play("Benediction");
                        TestReward(ContentReward2Npc3, rewardCopy);
                        flag2 = false;
                    }
                    else
                    {
                        AudioController.Play("Debuff");
                    }
                }
                else
                {
                    AudioController.Play("NotGood");
                    flag1 = false;
                }
            }
            else
            {
                if (ContentReward2Npc3 != "EMPTY-0")
                {
                    AudioController.Play("Benediction");
                    TestReward(ContentReward2Npc3, rewardCopy);
                    flag2 = false;
                }
                else
                {
                    AudioController.Play("Debuff");
                }
            }
        }

        // The dialog closes only after a payment succeeds or the reward was free.
        if (flag1)
        {
            GlobalData.questionAsk = false;
            Npc3.SetActive(false);
            Npc3TXT.SetActive(false);
            UIHOLD.SetActive(true);
            EQUIPEHOLD.SetActive(true);

            ZoomIcon aux = rewardCopy.AddComponent<ZoomIcon>();
            rewardCopy.transform.position = new Vector3(rewardCopy.transform.position.x, rewardCopy.transform.position.y, -5);

            // The cell is cleared when no reward ran, or when TestReward left the old object in
            // place, as a "NEG" code does. After an ITEM, SCROLL or POTION reward, the cell holds
            // the new object and is kept.
            if (flag2 || objectsLayer[npcx, npcy] == rewardCopy)
            {
                world.MarkPosition(new Point3D(npcx, npcy, 0), false);
                LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1";
            }
            Destroy(rewardCopy, 1);
        }
        else
        {
            AudioController.Play("NotGood");
        }
    }
    /// <summary>
    /// Piety version of RewardsNPC3, using the same flag rules and cell-clearing test. On failure
    /// it plays NotGood once and the dialog stays open.
    /// </summary>
    private void RewardsNPC4(int numi)
    {
        int pPrice;
        bool flag1 = true;
        bool flag2 = true;

        GameObject rewardCopy = objectsLayer[npcx, npcy];

        if (numi == 1)
        {
            string test = TextAsk1Npc4.text;
            // Parses the price from the ask text set by FillUpNpc4, which must be an integer.
            pPrice = int.Parse(test);
            if (pPrice > 0)
            {
                if (GlobalData.PLAYER_PIETY >= pPrice)
                {
                    AudioController.Play("Benediction");
                    GlobalData.PLAYER_PIETY -= pPrice;
                    if (GlobalData.PLAYER_PIETY < 0)
                    {
                        GlobalData.PLAYER_PIETY = 0;
                    }
                    UIManagerRPG.Instance.UpdatePlayerStats();
                    if (ContentReward1Npc4 != "EMPTY-0")
                    {
                        AudioController.Play("Benediction");
                        TestReward(ContentReward1Npc4, rewardCopy);
                        flag2 = false;
                    }
                    else
                    {
                        AudioController.Play("Debuff");
                    }
                }
                else
                {
                    AudioController.Play("NotGood");
                    flag1 = false;
                }
            }
            else
            {
                if (ContentReward1Npc4 != "EMPTY-0")
                {
                    AudioController.Play("Benediction");
                    TestReward(ContentReward1Npc4, rewardCopy);
                    flag2 = false;
                }
                else
                {
                    AudioController.Play("Debuff");
                }
            }
        }
        else
        {
            string test = TextAsk2Npc4.text;
            pPrice = int.Parse(test);
            if (pPrice > 0)
            {
                if (GlobalData.PLAYER_PIETY >= pPrice)
                {
                    AudioController.Play("Benediction");
                    GlobalData.PLAYER_PIETY -= pPrice;
                    if (GlobalData.PLAYER_PIETY < 0)
                    {
                        GlobalData.PLAYER_PIETY = 0;
                    }
                    UIManagerRPG.Instance.UpdatePlayerStats();
                    if (ContentReward2Npc4 != "EMPTY-0")
                    {
                        AudioController.Play("Benediction");
                        TestReward(ContentReward2Npc4, rewardCopy);
                        flag2 = false;
                    }
                    else
                    {
                        AudioController.Play("Debuff");
                    }
                }
                else
                {
                    AudioController.Play("NotGood");
                    flag1 = false;
                }
            }
            else
            {
                if (ContentReward2Npc4 != "EMPTY-0")
                {
                    AudioController.Play("Benediction");
                    TestReward(ContentReward2Npc4, rewardCopy);
                    flag2 = false;
                }
                else
                {
                    AudioController.Play("Debuff");
                }
            }
        }
        if (flag1)
        {
            GlobalData.questionAsk = false;
            Npc4.SetActive(false);
            Npc4TXT.SetActive(false);
            UIHOLD.SetActive(true);
            EQUIPEHOLD.SetActive(true);

            ZoomIcon aux = rewardCopy.AddComponent<ZoomIcon>();
            rewardCopy.transform.position = new Vector3(rewardCopy.transform.position.x, rewardCopy.transform.position.y, -5);

            if (flag2 || objectsLayer[npcx, npcy] == rewardCopy)
            {
                world.MarkPosition(new Point3D(npcx, npcy, 0), false);
                LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1";
            }
            Destroy(rewardCopy, 1);
        }
    }
    /// <summary>
    /// The cell is cleared before the choice is resolved. A positive monster level spawns a monster
    /// instead of giving a reward.
    /// </summary>
    private void RewardsNPC5(int numi)
    {
        GlobalData.questionAsk = false;
        Npc5.SetActive(false);
        Npc5TXT.SetActive(false);
        UIHOLD.SetActive(true);
        EQUIPEHOLD.SetActive(true);

        GameObject rewardCopy = objectsLayer[npcx, npcy];
        ZoomIcon aux = rewardCopy.AddComponent<ZoomIcon>();
        rewardCopy.transform.position = new Vector3(rewardCopy.transform.position.x, rewardCopy.transform.position.y, -5);
        Destroy(rewardCopy, 1);

        world.MarkPosition(new Point3D(npcx, npcy, 0), false);
        LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1";
        int monsterLevel;

        if (numi == 1)
        {
            // The level text comes from field 2 or 5 of the NPC content and must be an integer. A
            // value of 0 or less falls back to the reward content.
            monsterLevel = int.Parse(npc5Level1);
            if (monsterLevel > 0)
            {
                AudioController.Play("Debuff");
                // npc5Name comes from field 7, the same field used for the face material.
                CreateMonster(monsterLevel, npc5Name);
            }
            else
            {
                if (ContentReward1Npc5 != "EMPTY-0")
                {
                    AudioController.Play("Benediction");
                    TestReward(ContentReward1Npc5, rewardCopy);
                }
                else
                {
                    AudioController.Play("Debuff");
                }
            }
        }
        else
        {
            monsterLevel = int.Parse(npc5Level2);
            if (monsterLevel > 0)
            {
                AudioController.Play("Debuff");
                CreateMonster(monsterLevel, npc5Name);
            }
            else
            {
                if (ContentReward2Npc5 != "EMPTY-0")
                {
                    AudioController.Play("Benediction");
                    TestReward(ContentReward2Npc5, rewardCopy);
                }
                else
                {
                    AudioController.Play("Debuff");
                }
            }
        }

        Destroy(rewardCopy, 1);
    }
    /// <summary>
    /// Records numi in slot 1 of lastLevelLoad, or slot 2 when GlobalData.VOID is set. The board is
    /// loaded and the campaign is unpacked before the dialog scene replaces this one.
    /// </summary>
    private void Dialog(int numi)
    {
        if (!GlobalData.VOID)
            GlobalData.lastLevelLoad[1] = numi;
        else
            GlobalData.lastLevelLoad[2] = numi;
        LoadLevelo.LoadBoardToTxtAsset(numi);
        GlobalData.DUNGEON_MODE = 4;
        GlobalData.GameState = "CAMPAIGN";
        PrepareCampaign();
        Application.LoadLevel("DialogRPG");
    }

    /// <summary>
    /// Splits GlobalData.CampaignTXT on '~'. Field 0 is the title, field 1 is the level count,
    /// fields 2 and 3 are the first dialog and dialog slot 10, and field 4 is the first level.
    /// After that come dialog/level pairs.
    /// </summary>
    private void PrepareCampaign()
    {
        char[] cut = new char[] { '~' };
        GlobalData.campaignDialogs[0] = string.Empty;
        // Clears dialog slots 0 to 10 and level slots 0 to 9. campaignPosi and campaignLenght are
        // reset on each pass; campaignLenght is replaced from the text right after.
        for (int j = 0; j < 10; j++)
        {
            GlobalData.campaignDialogs[j + 1] = string.Empty;
            GlobalData.campaignLevels[j] = string.Empty;
            GlobalData.campaignPosi = 1;
            GlobalData.campaignLenght = 2;
        }
        string[] test2 = GlobalData.CampaignTXT.Split(cut[0]);

        GlobalData.campaignTitle = test2[0];
        // The count must parse as an integer. A count of 1 or less skips the pair loop.
        GlobalData.campaignLenght = int.Parse(test2[1]);

        GlobalData.campaignDialogs[0] = test2[2];
        GlobalData.campaignDialogs[10] = test2[3];
        GlobalData.campaignLevels[0] = test2[4];

        GlobalData.dungeonLayersTXT = GlobalData.campaignLevels[0];
        // The first level string is saved as CampaignMap1 before being expanded into the four
        // LevelData layers.
        SaveLevel.SaveLevelToPrefs("CampaignMap1");

        LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer,
                                     LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);

        int Last = 0;
        // Last equals j on each pass, so the pairs start at 5 + 2j. For example, with count 3, j=0
        // reads fields 5 and 6, j=1 reads fields 7 and 8, and saves run for CampaignMap2 and
        // CampaignMap3.
        for (int j = 0; j < GlobalData.campaignLenght - 1; j++)
        {
            GlobalData.campaignDialogs[1 + j] = test2[5 + j + Last];
            GlobalData.campaignLevels[1 + j] = test2[6 + j + Last];
            SaveLevel.SaveLevelToPrefs("CampaignMap" + (2 + j));
            Last++;
        }
        // An optional final dialog follows the last pair, at index 3 + 2 × count. For count 3 it
        // is field 9, read only when the split has at least ten parts.
        if (test2.Length > 4 + GlobalData.campaignLenght + Last)
        {
            GlobalData.campaignDialogs[GlobalData.campaignLenght] = test2[4 + GlobalData.campaignLenght + Last];
        }
    }
    /// <summary>
    /// Decodes a reward code "TYPE-n" split on '-'. ITEM, SCROLL and POTION place a new object at
    /// toDestroy's position in the cell at npcx/npcy and mark it occupied. NEG only triggers an
    /// effect and leaves the cell unchanged, and any other type does nothing.
    /// </summary>
    private void TestReward(string ToTest, GameObject toDestroy)
    {
        char[] cut = new char[] { '-' };
        string[] splitTxT = ToTest.Split(cut[0]); //0 is TypeTXT; 1 is Reward1; 
        if (splitTxT[0] == "ITEM")
        {
            int itemval = int.Parse(splitTxT[1]);
            // Example: "ITEM-12" stores "ITEM-12-0-1" and instantiates itemsPrefabs[12]. The
            // number must be a valid prefab index.
            LevelData.dataObjectsLayer[npcx, npcy] = "ITEM" + "-" + splitTxT[1] + "-0" + "-1";
            objectsLayer[npcx, npcy] = Instantiate(LevelData.itemsPrefabs[itemval], toDestroy.transform.position, transform.rotation) as GameObject;
            world.MarkPosition(new Point3D(npcx, npcy, 0), true);
            // Items 8, 9 and 10 are visible only with GlobalData.seeTRAPS or the player class
            // number checked in each branch (2, 3 or 1). Otherwise they are deactivated and
            // tracked in listHidden instead of listItems.
            if (itemval == 8)
            {
                if (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 2)
                {
                    listItems.Add(new Item(objectsLayer[npcx, npcy], npcx, npcy));
                }
                else
                {
                    objectsLayer[npcx, npcy].SetActive(false);
                    listHidden.Add(new Hidden(objectsLayer[npcx, npcy], npcx, npcy));
                }
            }
            else if (itemval == 9)
            {
                if (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 3)
                {
                    listItems.Add(new Item(objectsLayer[npcx, npcy], npcx, npcy));
                }
                else
                {
                    objectsLayer[npcx, npcy].SetActive(false);
                    listHidden.Add(new Hidden(objectsLayer[npcx, npcy], npcx, npcy));
                }
            }
            else if (itemval == 10)
            {
                if (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 1)
                {
                    listItems.Add(new Item(objectsLayer[npcx, npcy], npcx, npcy));
                }
                else
                {
                    objectsLayer[npcx, npcy].SetActive(false);
                    listHidden.Add(new Hidden(objectsLayer[npcx, npcy], npcx, npcy));
                }
            }
            else if (itemval == 18)
            {
                // Items 18, 20 and 22 record their cell in teleportCoord rows 1, 3 and 5 and set
                // the matching teleport flag.
                teleportCoord[1, 0] = npcx;
                teleportCoord[1, 1] = npcy;
                teleport1B = true;
                listItems.Add(new Item(objectsLayer[npcx, npcy], npcx, npcy));
            }
            else if (itemval == 20)
            {
                teleportCoord[3, 0] = npcx;
                teleportCoord[3, 1] = npcy;
                teleport2B = true;
                listItems.Add(new Item(objectsLayer[npcx, npcy], npcx, npcy));
            }
            else if (itemval == 22)
            {
                teleportCoord[5, 0] = npcx;
                teleportCoord[5, 1] = npcy;
                teleport3B = true;
                listItems.Add(new Item(objectsLayer[npcx, npcy], npcx, npcy));
            }
            else if (itemval == 33)
            {
                // Item 33 depends only on seeTRAPS, with no class exception.
                if (GlobalData.seeTRAPS)
                {
                    listItems.Add(new Item(objectsLayer[npcx, npcy], npcx, npcy));
                }
                else
                {
                    objectsLayer[npcx, npcy].SetActive(false);
                    listHidden.Add(new Hidden(objectsLayer[npcx, npcy], npcx, npcy));
                }
            }
            else
            {
                listItems.Add(new Item(objectsLayer[npcx, npcy], npcx, npcy));
            }
        }
        else if (splitTxT[0] == "SCROLL")
        {
            // Scrolls are saved as item 26 with the scroll number as the third field. The number
            // is 1-based, both for KnownScrolls and for the DropScroll prefab name.
            LevelData.dataObjectsLayer[npcx, npcy] = "ITEM-26-" + splitTxT[1] + "-1";
            GlobalData.KnownScrolls[int.Parse(splitTxT[1]) - 1] = true;
            objectsLayer[npcx, npcy] = Instantiate(Resources.Load("Prefabs/Drop/DropScroll" + splitTxT[1]) as GameObject, toDestroy.transform.position, transform.rotation) as GameObject;
            listItems.Add(new Item(objectsLayer[npcx, npcy], npcx, npcy));
            world.MarkPosition(new Point3D(npcx, npcy, 0), true);
        }
        else if (splitTxT[0] == "POTION")
        {
            // Potions follow the scroll pattern with item 25, KnownPotions and DropPotion prefabs.
            LevelData.dataObjectsLayer[npcx, npcy] = "ITEM-25-" + splitTxT[1] + "-1";
            GlobalData.KnownPotions[int.Parse(splitTxT[1]) - 1] = true;
            objectsLayer[npcx, npcy] = Instantiate(Resources.Load("Prefabs/Drop/DropPotion" + splitTxT[1]) as GameObject, toDestroy.transform.position, transform.rotation) as GameObject;
            listItems.Add(new Item(objectsLayer[npcx, npcy], npcx, npcy));
            world.MarkPosition(new Point3D(npcx, npcy, 0), true);
        }
        else if (splitTxT[0] == "NEG")
        {
            // NEG offsets its number by 20 before calling ReadScroll. For example, "NEG-3" calls
            // ReadScroll(23).
            ReadScroll(20 + int.Parse(splitTxT[1]));
            AudioController.Play("RireDemon");
        }
    }
    #endregion
}
