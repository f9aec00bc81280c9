/*
 * Shows the Hall of Fame: two saved score lists (classic and void) drawn into up to 15 rows, with
 * a detail panel for one entry. Each entry is a '-'-separated string. TestMyList splits it into
 * the shared indexValues2 (text) and values2 (numbers) arrays, so any method that reads those
 * arrays must run after it has parsed the entry it wants. Start picks a list from GlobalData.VOID,
 * and initButtonClassic or initButtonVoid fills the rows through initTabs, initKillSprite and
 * initPersoName. ShowStats fills the detail panel, GoNext steps through entries, and ConfirmClear
 * empties the current list, saves and reloads the scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HallManager : MonoBehaviour {

    /// <summary>
    /// Background textures: index 0 is applied for the classic list, and index 1 for the void list
    /// and in Start when GlobalData.VOID is set.
    /// </summary>
    public Texture2D[] fondTexture = new Texture2D[2];

    public GameObject camUI;

    public GameObject fond;
	public GameObject myLoading;

    /// <summary>
    /// Row widgets for the list view. These eight arrays are parallel, so row i of each belongs to
    /// entry i of the shown score list, and initTabs hides and reuses all 15 rows on every redraw.
    /// </summary>
    public GameObject[] scoreTabs = new GameObject[15];
    public GameObject[] scoreKills = new GameObject[15];
    public GameObject[] scoreClass = new GameObject[15];
    public GameObject[] scoreText3 = new GameObject[15];
    public GameObject[] scoreText2 = new GameObject[15];
    public GameObject[] scoreText1 = new GameObject[15];
    public GameObject[] scoreTotal = new GameObject[15];
    public GameObject[] scoreName = new GameObject[15];
    public GameObject clearScore;
    /// <summary>
    /// One-based rank of the entry shown in the detail panel, set by ShowStats and read by GoNext
    /// to pick the following entry.
    /// </summary>
    private int showPos;

    public GameObject Holder;
    public tk2dTextMesh HolderRank;
    
    public GameObject fondNoirTotal;
    public GameObject DeadRogue;
    public tk2dTextMesh playernameTxt;
    public tk2dSprite playerFigure;
    public tk2dTextMesh playerDeadLevelTxt;
    public tk2dTextMesh bonusDead1;
    public tk2dTextMesh bonusDead2;
    public tk2dTextMesh bonusDead3;
    public GameObject shopDead1;
    public GameObject shopDead2;
    public GameObject shopDead3;
    public tk2dTextMesh shopDead1Txt;
    public tk2dTextMesh shopDead2Txt;
    public tk2dTextMesh shopDead3Txt;
    public GameObject deityDead1;
    public GameObject deityDead2;
    public GameObject deityDead3;
    public tk2dTextMesh deityDead1Txt;
    public tk2dTextMesh deityDead2Txt;
    public tk2dTextMesh deityDead3Txt;
    public GameObject TextDeadRogue;
    public GameObject TotalMonstersNB;
    public GameObject BasicNB;
    public GameObject ElementalNB;
    public GameObject VampiricNB;
    public GameObject MagicNB;
    public GameObject PoisonousdNB;
    public GameObject UndeadNB;
    public GameObject HiddenNB;
    public GameObject DragonNB;
    public GameObject DemonNB;
    public GameObject TotalSpellsNB;
    public GameObject DispelNB;
    public GameObject CureNB;
    public GameObject IceBlastNB;
    public GameObject WallOfForceNB;
    public GameObject WallOfForceScoreNB;
    public GameObject TotalDamagesNB;
    public GameObject DealtNB;
    public GameObject ReceivedNB;
    public GameObject TotalScoreNB;

    /// <summary>
    /// Equipment models instantiated under the three shop slots for the entry in the detail panel;
    /// ShowStats destroys them before building the next entry's ones.
    /// </summary>
    private GameObject addMe1;
    private GameObject addMe2;
    private GameObject addMe3;

    /// <summary>
    /// Index 0 holds the hazard icons used by initKillSprite; indexes 1 to 4 hold the monster
    /// sprites for zones 1 to 4.
    /// </summary>
    public tk2dSpriteCollectionData[] showKillSprite = new tk2dSpriteCollectionData[5];

    /// <summary>
    /// Scratch state for the entry last parsed by TestMyList: indexValues2 keeps every field as
    /// text, values2 the parsed numbers at fixed positions 2-8 and 10-47. Both are overwritten on
    /// each call, so a reader must parse the wanted entry first.
    /// </summary>
    private string[] indexValues2 = new string[48];
    private int[] values2 = new int[48];
    /// <summary>
    /// Field separator for the score strings.
    /// </summary>
    private char[] chArray = new char[] { '-' };

    public GameObject buttonClassic;
    public GameObject buttonVoid;
    public GameObject marqueur;

    /// <summary>
    /// True while the void list is shown. It decides which GlobalData list ShowStats, GoNext and
    /// ConfirmClear use, and whether mob sprite names get the Alt suffix.
    /// </summary>
    private bool voidSelected = false;

    /// <summary>
    /// Player figure sprite ids indexed by the stored picture number values2[37], 0 to 4, with one
    /// table per sex as read from field 1.
    /// </summary>
    private int[] numIDMale = new int[] { 6,8,5,4,9 };
    private int[] numIDFemale = new int[] { 1,3,7,0,2 };

    //0 Attack-Defense-Defense  1 Attack-Defense-Evade     2 Attack-Defense-Heal     3 Attack-Defense-Mana    4 Attack-Defense-Defense
    //0 Attack-Life-Poison       1 Defense-Block-Disease     2 Attack-Plants-Poison    3 Defense-Element-Walls    4 Attack-Undead-Disease 
    //5 Defense-AutoHeal-Poison    6 Attack-Mana-Ice    7 Defense-Magic-Trap    8 Attack-Poison-Evade    9 Defense-Evade-Evade

    private int[,] numIDShopDead = new int[,] { { 151, 29, 150 }, { 146, 149, 142 }, { 38, 48, 49 }, { 143, 144, 41 }, { 148, 147, 145 } };
    /// <summary>
    /// Deity sprite ids. The row is picture * 2 + (deity id - 1), which gives 0..9 for pictures
    /// 0..4 and deity ids 1..2; the columns are the three deity slots of the detail panel.
    /// </summary>
    private int[,] numIDDeityDead = new int[,] { { 70, 166, 165 }, { 69, 159, 170 }, { 96, 156, 165 }, { 74, 154, 168 }, { 127, 155, 170 }, { 128, 164, 165 }, { 126, 161, 162 }, { 130, 171, 163 }, { 131, 160, 165 }, { 129, 157, 158 } };

    private string[,] numIDShopDeadTxt = new string[,] { { "+10%\nAttack", "+10%\nDefense", "+10%\nDefense" }, { "+10%\nAttack", "+10%\nDefense", "+10%\nEvade" }, { "+10%\nAttack", "+10%\nDefense", "20%\nHeal" }, { "+10%\nAttack", "+10%\nDefense", "+20%\nMana" }, { "+10%\nAttack", "+10%\nDefense", "+10%\nDefense" } };
    /// <summary>
    /// Labels for the deity slots, laid out like numIDDeityDead so the same row and column give the
    /// matching text.
    /// </summary>
    private string[,] numIDDeityDeadTxt = new string[,] { { "Ishtar", "+10%\nLife", "-50%\nPoison" }, { "Marduk", "10%\nBlock", "-50%\nDisease" }, { "Silvanus", "+10%\nVs Plants", "-50%\nPoison" }, { "Dunatis", "+10%\nVs Elements", "-50%\nWalls Dam." }, { "Hel", "+20%\nVs Undeads", "-50%\nDisease" }, { "Idun", "20%\nAuto Heal", "-50%\nPoison" }, { "Hecate", "+10%\nMana", "+20%\nIce Spell" }, { "Tyche", "+10%\nMagic Dam.", "Bounce\n20% Dam." }, { "Kali", "+1\nPoison Force", "-50%\nPoison" }, { "Ratri", "+10\nEvade", "+20%\nEvade" } };


    /// <summary>
    /// Runs once on scene load. It hides the void button when that mode is off, sets the volumes
    /// before starting the music so it plays at the saved level, hides the cursor, then fills the
    /// list that matches GlobalData.VOID.
    /// </summary>
    void Start()
    {  
        if (!GlobalData.VOID_ENABLED)
            buttonVoid.SetActive(false);
            
        // initButtonVoid below sets the void background again; classic mode relies on
        // initButtonClassic for its texture.
        if (GlobalData.VOID)
        {
            fond.renderer.material.mainTexture = fondTexture[1];
            fond.renderer.material.mainTexture.filterMode = FilterMode.Point;
        }

        AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
        AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);

        AudioController.PlayMusic("MusicDice");

        Screen.showCursor = false;
        if (!GlobalData.VOID)
        {
            initButtonClassic();
            voidSelected = false;
        }
        else
        {
            initButtonVoid();
            voidSelected = true;
        }


    }

    void Update()
    {
        // Checked every frame, so holding the Cancel button at any time leaves for the Intro
        // scene.
        if (Input.GetButton("Cancel"))
        {
            Back();
        }
    }

    void Back()
    {
        Application.LoadLevel("Intro");
    }

    /// <summary>
    /// Parses one score string into indexValues2 and values2. Fields 0, 1 and 9 stay text (class,
    /// sex and name), so the numeric loops skip them. Positions 2-8 and 10-38 must be integers, or
    /// int.Parse throws and the caller stops. A record needs at least 39 fields; only longer ones
    /// carry fields 39-47.
    /// </summary>
    void TestMyList(string listou)
    {
        indexValues2 = listou.Split(chArray);

        for (int i = 2; i < 9; i++)
        {
            values2[i] = int.Parse(indexValues2[i]);
        }
        for (int i = 10; i < 39; i++)
        {           
            values2[i] = int.Parse(indexValues2[i]);
        }

        // Records with 39 or fewer fields have no completion, boss or shop-equipment data, so
        // defaults are filled in: the flags become 0 and the equipment indexes 999, which
        // ShowStats treats as no item.
        if (indexValues2.Length > 39)
        {
            values2[39] = int.Parse(indexValues2[39]); //GAME COMPLETED YES/NO
            values2[40] = int.Parse(indexValues2[40]); //FIRST DACE NEST BEAT YES/NO
            values2[41] = int.Parse(indexValues2[41]); //SECOND DACE NEST BEAT YES/NO
            values2[42] = int.Parse(indexValues2[42]); //THIRD DACE NEST BEAT YES/NO
            values2[43] = int.Parse(indexValues2[43]); //RED LANDS DRAGON BEAT YES/NO
            values2[44] = int.Parse(indexValues2[44]); //DEMON BEAT YES/NO
            values2[45] = int.Parse(indexValues2[45]); //HAVE EQUIPMENET AT SHOP 1
            values2[46] = int.Parse(indexValues2[46]); //HAVE EQUIPMENET AT SHOP 2
            values2[47] = int.Parse(indexValues2[47]); //HAVE EQUIPMENET AT SHOP 3

        }
        else
        {
            values2[39] = 0;
            values2[40] = 0;
            values2[41] = 0;
            values2[42] = 0;
            values2[43] = 0;
            values2[44] = 0;
            values2[45] = 999;
            values2[46] = 999;
            values2[47] = 999;
        }
    }

    /// <summary>
    /// Switches to the classic list: dims the void button to half alpha, hides the rank marker,
    /// redraws the rows from ListScoreClassic and applies background 0. voidSelected is set before
    /// initTabs because ChangeSpriteAttackedMob reads it while the rows are drawn.
    /// </summary>
    void initButtonClassic()
    {
        voidSelected = false;
        buttonClassic.GetComponent<tk2dSprite>().color = Color.white;
        buttonVoid.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);

        marqueur.SetActive(false);

        initTabs(GlobalData.ListScoreClassic);
        fond.renderer.material.mainTexture = fondTexture[0];
        fond.renderer.material.mainTexture.filterMode = FilterMode.Point;
    }

    /// <summary>
    /// Does the same as initButtonClassic for the void list and background 1. Setting voidSelected
    /// first makes the kill sprites use their Alt names.
    /// </summary>
    void initButtonVoid()
    {
        voidSelected = true;
        buttonClassic.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
        buttonVoid.GetComponent<tk2dSprite>().color = Color.white;

        marqueur.SetActive(false);

        initTabs(GlobalData.ListScoreVoid);
        fond.renderer.material.mainTexture = fondTexture[1];
        fond.renderer.material.mainTexture.filterMode = FilterMode.Point;
    }

    /// <summary>
    /// Hides all 15 rows, then for each list entry in order shows row i, parses the entry and fills
    /// its texts, class sprite, killer and name. Rows are addressed by list index, so the list is
    /// expected to hold at most 15 entries, the size of the row arrays.
    /// </summary>
    void initTabs(List<string> myScoreList)
    {
        for (int i = 0; i < 15; i++)
        {
            scoreTabs[i].SetActive(false);
        }

        for (int i = 0; i < myScoreList.Count; i++)
        {
            scoreTabs[i].SetActive(true);

            TestMyList(myScoreList[i]);

            //values[0] // class = Berserker / Gladiator / Templar
            //values[1] // sexe = Male / Female
            //values[2] // level     
            //values[3] // dungeon   
            //values[4] // total     
            //values[5] // "0" = monster // "1" = Poison // "2" = Wall // "3" =Kill trap
            //values[6] // saveEnemySpawner[0] 
            //values[7] // saveEnemySpawner[1] 
            //values[8] // saveEnemySpawner[2] 

            //values2[10] = bonusDead1TxtScore //bonus for this score - shop1
            //values2[11] = bonusDead2TxtScore //bonus for this score - shop2
            //values2[12] = bonusDead3TxtScore //bonus for this score - shop3
            //values2[13] = shopDead1Active //ACHAT BROTX1 ACHETE SINON 999
            //values2[14] = shopDead2Active
            //values2[15] = shopDead3Active
            //values2[16] = deityDead1Active
            //values2[17] = deityDead2Active
            //values2[18] = deityDead3Active
            //values2[19] = highestPosition
            //values2[20] = lastPosition
            //values2[21] = TotalMonsterKilledBasicScore //Total Score
            //values2[22] = TotalMonsterKilledElementalScore //Total Score
            //values2[23] = TotalMonsterKilledVampiricScore //Total Score
            //values2[24] = TotalMonsterKilledMagicScore //Total Score
            //values2[25] = TotalMonsterKilledPoisonousScore //Total Score
            //values2[26] = TotalMonsterKilledUndeadScore //Total Score
            //values2[27] = TotalMonsterKilledHidden1Score + TotalMonsterKilledHidden2Score //Total Score
            //values2[28] = 0 //Inutile
            //values2[29] = TotalMonsterKilledDragonScore //Total Score
            //values2[30] = TotalMonsterKilledDemonScore //Total Score
            //values2[31] = DispelCountScore //Total Score
            //values2[32] = CureCountScore //Total Score
            //values2[33] = IceBlastCountScore //Total Score
            //values2[34] = WallOfForceScoreScore //Total Score
            //values2[35] = DealtScoreScore //Total Score
            //values2[36] = ReceivedScoreScore //Total Score
            //values2[37] = myPicture //Picture 0/1/2/3/4 (rien a afficher)
            //values2[38] = deityID //deity ID (rien à afficher)

            //CLASS || SEX || LEVEL || DUNGEON || TOTAL || KILLED BY  
            if (values2[39] == 0)
            {
                // Field 39 is the game-completed flag. A value of 0 shows the level and killer in
                // white; any other value shows the completed banner in red. Commit after each text
                // change makes the mesh rebuild with the new string.
                scoreText1[i].GetComponent<tk2dTextMesh>().text = "LEVEL " + values2[2] + " KILLED BY";
                scoreText1[i].GetComponent<tk2dTextMesh>().Commit();
                scoreText1[i].GetComponent<tk2dTextMesh>().color = Color.white;

                scoreText2[i].GetComponent<tk2dTextMesh>().text = "ON DUNGEON " + values2[3];
                scoreText2[i].GetComponent<tk2dTextMesh>().Commit();

                scoreTotal[i].GetComponent<tk2dTextMesh>().text = "" + values2[4];
                scoreTotal[i].GetComponent<tk2dTextMesh>().Commit();
            }
            else
            {
                scoreText1[i].GetComponent<tk2dTextMesh>().text = "! GAME COMPLETED !";
                scoreText1[i].GetComponent<tk2dTextMesh>().Commit();
                scoreText1[i].GetComponent<tk2dTextMesh>().color = Color.red;

                scoreText2[i].GetComponent<tk2dTextMesh>().text = "ON DUNGEON " + values2[3];
                scoreText2[i].GetComponent<tk2dTextMesh>().Commit();

                scoreTotal[i].GetComponent<tk2dTextMesh>().text = "" + values2[4];
                scoreTotal[i].GetComponent<tk2dTextMesh>().Commit();
            }

            // The class sprite is looked up by name from the raw text of fields 0 and 1; for
            // example, class Templar and sex Female give "bTemplarFemale".
            int info = scoreClass[i].GetComponent<tk2dSprite>().GetSpriteIdByName("b" + indexValues2[0] + indexValues2[1]);
            scoreClass[i].GetComponent<tk2dSprite>().spriteId = info;

            // Both helpers read the values2 and indexValues2 just filled for this entry, so they
            // must run before the next TestMyList call.
            initKillSprite(i);
            initPersoName(i);


        }

        // When a new score was just placed, RogueMark is its one-based rank, so rank 3 puts the
        // marker on scoreTabs[2]. The flag is cleared so the marker is placed only on this draw; a
        // later tab switch hides it and does not bring it back.
        if (GlobalData.RogueToMark)
        {
            marqueur.SetActive(true);
            marqueur.transform.localPosition = scoreTabs[GlobalData.RogueMark - 1].transform.localPosition;

            GlobalData.RogueToMark = false;

        }


    }

    /// <summary>
    /// Draws what killed the entry, taken from values2[5]. A value of 1 means a monster: its zone,
    /// values2[8], picks showKillSprite[1..4] and ChangeSpriteAttackedMob builds the name. Values 2
    /// to 6 show a fixed icon from showKillSprite[0] with a fixed caption. Any other kill type, or
    /// a monster zone outside 1..4, leaves the row's sprite and caption unchanged.
    /// </summary>
    void initKillSprite(int position)
    {
        switch (values2[5])
        {
            case 1:
                switch (values2[8])
                {
                    case 1:
                        ChangeSpriteAttackedMob(showKillSprite[1], position);
                        break;
                    case 2:
                        ChangeSpriteAttackedMob(showKillSprite[2], position);
                        break;
                    case 3:
                        ChangeSpriteAttackedMob(showKillSprite[3], position);
                        break;
                    case 4:
                        ChangeSpriteAttackedMob(showKillSprite[4], position);
                        break;
                }
                break;
            case 2:
                scoreKills[position].GetComponent<tk2dSprite>().SetSprite(showKillSprite[0], "bigpoison");
                scoreText3[position].GetComponent<tk2dTextMesh>().text = "POISON";
                scoreText3[position].GetComponent<tk2dTextMesh>().Commit();
                break;
            case 3:
                scoreKills[position].GetComponent<tk2dSprite>().SetSprite(showKillSprite[0], "forcewall1");
                scoreText3[position].GetComponent<tk2dTextMesh>().text = "WALL OF\nFORCE";
                scoreText3[position].GetComponent<tk2dTextMesh>().Commit();
                break;
            case 4:
                scoreKills[position].GetComponent<tk2dSprite>().SetSprite(showKillSprite[0], "firewall");
                scoreText3[position].GetComponent<tk2dTextMesh>().text = "FIRE";
                scoreText3[position].GetComponent<tk2dTextMesh>().Commit();
                break;
            case 5:
                scoreKills[position].GetComponent<tk2dSprite>().SetSprite(showKillSprite[0], "ico_naturetrap-90px");
                scoreText3[position].GetComponent<tk2dTextMesh>().text = "NATURAL\nTRAP";
                scoreText3[position].GetComponent<tk2dTextMesh>().Commit();
                break;
            case 6:
                scoreKills[position].GetComponent<tk2dSprite>().SetSprite(showKillSprite[0], "ico_magicalward-90px");
                scoreText3[position].GetComponent<tk2dTextMesh>().text = "MAGICAL\nWARD";
                scoreText3[position].GetComponent<tk2dTextMesh>().Commit();
                break;
        }

    }

    /// <summary>
    /// More than nine fields means the record has a name at index 9, which is shown upper-cased;
    /// shorter records are labelled GUEST.
    /// </summary>
    void initPersoName(int position)
    {
        if (indexValues2.Length > 9)
        {
            string nameOk = indexValues2[9].ToUpper();
            scoreName[position].GetComponent<tk2dTextMesh>().text = nameOk;
            scoreName[position].GetComponent<tk2dTextMesh>().Commit();
        }
        else
        {
            scoreName[position].GetComponent<tk2dTextMesh>().text = "GUEST";
            scoreName[position].GetComponent<tk2dTextMesh>().Commit();
        }
    }

    /// <summary>
    /// Builds the sprite name from zone values2[8], monster family values2[7] and variant
    /// values2[6]. For example, zone 2, family 1 and variant 3 give "Zone2-Elemental3", or
    /// "Zone2-Elemental3Alt" in void mode. Families 6 and 7 omit the variant; 8 and 9 append the
    /// zone number again and never get Alt. A family outside 0..9 leaves the name empty.
    /// </summary>
    void ChangeSpriteAttackedMob(tk2dSpriteCollectionData dataSprite, int position)
    {
        string spriteName = string.Empty; 
        string voidAlt = string.Empty; 
        
        if (voidSelected == true)
            voidAlt = "Alt";

        if (values2[7] == 0)
            spriteName = "Zone" + values2[8] + "-Basic" + values2[6] + voidAlt;
        else if (values2[7] == 1)
            spriteName = "Zone" + values2[8] + "-Elemental" + values2[6] + voidAlt;
        else if (values2[7] == 2)
            spriteName = "Zone" + values2[8] + "-Vampiric" + values2[6] + voidAlt;
        else if (values2[7] == 3)
            spriteName = "Zone" + values2[8] + "-Magical" + values2[6] + voidAlt;
        else if (values2[7] == 4)
            spriteName = "Zone" + values2[8] + "-Poisonous" + values2[6] + voidAlt;
        else if (values2[7] == 5)
            spriteName = "Zone" + values2[8] + "-Undead" + values2[6] + voidAlt;
        else if (values2[7] == 6)
            spriteName = "Zone" + values2[8] + "-Hidden1" + voidAlt;
        else if (values2[7] == 7)
            spriteName = "Zone" + values2[8] + "-Hidden2" + voidAlt;
        else if (values2[7] == 8)
            spriteName = "Zone" + values2[8] + "-Dragon" + values2[8] ;
        else if (values2[7] == 9)
            spriteName = "Zone" + values2[8] + "-Demon" + values2[8] ;

        // The caption comes from GameData.nameMobs indexed by zone - 1, family and variant - 1, so
        // zone and variant are one-based here; zone 2, family 1 and variant 3 read [1, 1, 2].
        scoreKills[position].GetComponent<tk2dSprite>().SetSprite(dataSprite, spriteName);
        scoreText3[position].GetComponent<tk2dTextMesh>().text = GameData.nameMobs[values2[8] - 1, values2[7], values2[6] - 1];
        scoreText3[position].GetComponent<tk2dTextMesh>().Commit();
    }

    /// <summary>
    /// Starts a fresh rogue run when that mode is enabled. It shows the loading overlay, sets the
    /// global flags for a new game with no save point to reload, saves prefs and then loads the
    /// board scene. When the mode is off, only an error sound plays.
    /// </summary>
    void Restart()
    {
        if (GlobalData.ROGUE_ENABLED)
        {
			myLoading.SetActive(true);

            GlobalData.GameMode = "NORMAL";
            GlobalData.GameState = "ROGUE";
            GlobalData.DUNGEON_MODE = 3;
            GlobalData.loadbackRogue = false;
            GlobalData.newRogueGame = true;
            GlobalData.ExistSavePointROGUE = false;
            GlobalData.ReloadSavePointROGUE = false;
            GlobalData.nextRogueLevel = false;

            SaveLevel.SavePlayerPrefs();

            Application.LoadLevel("DungeonBoardRogue");
        }
        else
        {
            AudioController.Play("NotGood");
        }
    }

    void GoHallOfFame()
    {
        // Shows the list holder and hides the detail panel, but leaves the dark overlay as it is,
        // unlike CloseDetails.
        Holder.SetActive(true);
        DeadRogue.SetActive(false);
    }

    void CloseDetails()
    {
        // Returns from the detail panel to the list by hiding the dark overlay and the panel and
        // showing the list holder again.
        fondNoirTotal.SetActive(false);

        AudioController.Play("SubClick");

        Holder.SetActive(true);
        DeadRogue.SetActive(false);
    }

    /// <summary>
    /// Fills the detail panel for the entry at one-based rank pos of the current list: the header
    /// texts, the death message, the kill, spell and damage scores with their total, and the shop
    /// and deity slots.
    /// </summary>
    void ShowStats(int pos)
    {
        fondNoirTotal.SetActive(true);

        // All six shop and deity slots are re-activated first because the code below hides those
        // without data; otherwise a slot hidden for one entry would stay hidden for the next.
        shopDead1.SetActive(true);
        shopDead2.SetActive(true);
        shopDead3.SetActive(true);

        deityDead1.SetActive(true);
        deityDead2.SetActive(true);
        deityDead3.SetActive(true);

        // The rank label uses the one-based pos; showPos keeps that value for GoNext, and pos is
        // then turned into the list index.
        HolderRank.text = "# " + pos;
        HolderRank.Commit();

        showPos = pos;
        pos -= 1;

        AudioController.Play("Toggle");

        Holder.SetActive(false);
        DeadRogue.SetActive(true);

        // Parses the chosen entry into the shared arrays; everything below reads them.
        if (voidSelected)
            TestMyList(GlobalData.ListScoreVoid[pos]);
        else
            TestMyList(GlobalData.ListScoreClassic[pos]);

        // Any sex text other than Male uses the female table; values2[37] must be 0..4 to index
        // these five-entry arrays.
        if (indexValues2[1] == "Male")
            playerFigure.spriteId = numIDMale[values2[37]];
        else
            playerFigure.spriteId = numIDFemale[values2[37]];

        playernameTxt.text = indexValues2[9];
        playernameTxt.Commit();

        playerDeadLevelTxt.text = "Lvl " + values2[2];
        playerDeadLevelTxt.Commit();

        // Field 20 is stored one lower than the dungeon number shown, so 4 displays Dungeon 5.
        // Field 19 picks the message for zones 1 to 5. Later checks inside a case overwrite the
        // text, so in zone 5 a completed game (field 39) wins over the demon-lair message. Other
        // values leave the previous text. The ^C codes switch the text colour inline.
        int pourUI = values2[20] + 1;
        switch (values2[19])
        {
            case 1:
                TextDeadRogue.GetComponent<tk2dTextMesh>().text = "^CFF9900ffYou can do better.\nYou reached ^CFFFFFFFFDungeon " + pourUI;
                TextDeadRogue.GetComponent<tk2dTextMesh>().Commit();
                if (values2[40] == 1)
                {
                    TextDeadRogue.GetComponent<tk2dTextMesh>().text = "^CFF9900ffNot so bad. You reached the\nfirst Dragon Nest ^CFFFFFFFFDungeon " + pourUI;
                    TextDeadRogue.GetComponent<tk2dTextMesh>().Commit();
                }
                break;
            case 2:
                TextDeadRogue.GetComponent<tk2dTextMesh>().text = "^CFF9900ffCongratulation ! You made it to\nthe second Zone, ^CFFFFFFFFDungeon " + pourUI;
                TextDeadRogue.GetComponent<tk2dTextMesh>().Commit();
                break;
            case 3:
                TextDeadRogue.GetComponent<tk2dTextMesh>().text = "^CFF9900ffImpressive ! You reached\nthe Desert Zone. ^CFFFFFFFFDungeon " + pourUI;
                TextDeadRogue.GetComponent<tk2dTextMesh>().Commit();
                if (values2[42] == 1)
                {
                    TextDeadRogue.GetComponent<tk2dTextMesh>().text = "^CFF9900ffWhao! Good job!. You almost\ngot this Dragon. ^CFFFFFFFFDungeon " + pourUI;
                    TextDeadRogue.GetComponent<tk2dTextMesh>().Commit();
                }
                break;
            case 4:
                TextDeadRogue.GetComponent<tk2dTextMesh>().text = "^CFF9900ffWonderfull ! You reached\n the Volcanic Zone. ^CFFFFFFFFDungeon " + pourUI;
                TextDeadRogue.GetComponent<tk2dTextMesh>().Commit();
                if (values2[43] == 1)
                {
                    TextDeadRogue.GetComponent<tk2dTextMesh>().text = "^CFF9900ffIncredible !! You reached the\nRed Dragon Lair. ^CFFFFFFFFDungeon " + pourUI;
                    TextDeadRogue.GetComponent<tk2dTextMesh>().Commit();
                }
                break;
            case 5:
                TextDeadRogue.GetComponent<tk2dTextMesh>().text = "^CFF9900ffFANTASTIC !! You reached\nthe last Zone! ^CFFFFFFFFDungeon " + pourUI;
                TextDeadRogue.GetComponent<tk2dTextMesh>().Commit();
                if (values2[44] == 1)
                {
                    TextDeadRogue.GetComponent<tk2dTextMesh>().text = "^CFF9900ffYOU ARE MY HERO !! You got to\nthe Demon Lair! ^CFFFFFFFFDungeon " + pourUI;
                    TextDeadRogue.GetComponent<tk2dTextMesh>().Commit();
                }
                if (values2[39] == 1)
                {
                    TextDeadRogue.GetComponent<tk2dTextMesh>().text = "^CFF9900ffYOU ARE SO DAMN GOOD!! YOU HAVE\nWON THE GAME AT ^CFFFFFFFFDUNGEON " + pourUI;
                    TextDeadRogue.GetComponent<tk2dTextMesh>().Commit();
                }
                break;
        }
       
        //NUMBER OF KILL * SCORE PUR PAR KILL POUR TOTAUX
        int totalScoreMonsterBasic = values2[21]; //NB
        // Each family's kill count is shown as is and also weighted for the monster total: 10 per
        // basic, 20 elemental, 30 vampiric, 20 magic, 40 poisonous and 50 undead. For example, 3
        // basic and 2 undead kills score 30 + 100 = 130.
        int totalScoreMonsterBasicScore = values2[21] * 10;
        BasicNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreMonsterBasic;
        BasicNB.GetComponent<tk2dTextMesh>().Commit();
        int totalScoreMonsterElemental = values2[22]; //NB
        int totalScoreMonsterElementalScore = values2[22] * 20;
        ElementalNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreMonsterElemental; 
        ElementalNB.GetComponent<tk2dTextMesh>().Commit();
        int totalScoreMonsterVampiric = values2[23]; //NB
        int totalScoreMonsterVampiricScore = values2[23] * 30;
        VampiricNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreMonsterVampiric; 
        VampiricNB.GetComponent<tk2dTextMesh>().Commit();
        int totalScoreMonsterMagic = values2[24]; //NB
        int totalScoreMonsterMagicScore = values2[24] * 20;
        MagicNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreMonsterMagic; 
        MagicNB.GetComponent<tk2dTextMesh>().Commit();
        int totalScoreMonsterPoisonous = values2[25]; //NB
        int totalScoreMonsterPoisonousScore = values2[25] * 40;
        PoisonousdNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreMonsterPoisonous; 
        PoisonousdNB.GetComponent<tk2dTextMesh>().Commit();
        int totalScoreMonsterUndead = values2[26]; //NB
        int totalScoreMonsterUndeadScore = values2[26] * 50;
        UndeadNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreMonsterUndead; 
        UndeadNB.GetComponent<tk2dTextMesh>().Commit();
        // Fields 27 and 28 are counted together as hidden kills at 30 each; dragon and demon kills
        // below weigh 100 each.
        int totalScoreMonsterHidden12 = values2[27] + values2[28]; //NB
        int totalScoreMonsterHidden12Score = (values2[27] + values2[28]) * 30;
        HiddenNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreMonsterHidden12; 
        HiddenNB.GetComponent<tk2dTextMesh>().Commit();
        int totalScoreMonsterDragon = values2[29]; //NB
        int totalScoreMonsterDragonScore = values2[29] * 100;
        DragonNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreMonsterDragon; 
        DragonNB.GetComponent<tk2dTextMesh>().Commit();
        int totalScoreMonsterDemon = values2[30]; //NB
        int totalScoreMonsterDemonScore = values2[30] * 100;
        DemonNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreMonsterDemon; 
        DemonNB.GetComponent<tk2dTextMesh>().Commit();

        //TOTAL MONSTER
        int totalNBMonsters = totalScoreMonsterBasic + totalScoreMonsterElemental + totalScoreMonsterVampiric + totalScoreMonsterMagic + totalScoreMonsterPoisonous + totalScoreMonsterUndead + totalScoreMonsterHidden12 + totalScoreMonsterDragon + totalScoreMonsterDemon;
        // The monster total line shows both the plain kill count and the weighted score.
        int totalScoreMonster = totalScoreMonsterBasicScore + totalScoreMonsterElementalScore + totalScoreMonsterVampiricScore + totalScoreMonsterMagicScore + totalScoreMonsterPoisonousScore + totalScoreMonsterUndeadScore + totalScoreMonsterHidden12Score + totalScoreMonsterDragonScore + totalScoreMonsterDemonScore;
        TotalMonstersNB.GetComponent<tk2dTextMesh>().text = "" + totalNBMonsters + "  /   SCORE: " + totalScoreMonster; 
        TotalMonstersNB.GetComponent<tk2dTextMesh>().Commit();        
        
        
        // Spell casts are weighted 30 per dispel, 50 per cure and 75 per ice blast, so 2 cures and
        // 1 ice blast give 175.
        int totalScoreSpellsDispel = values2[31]; //NB
        int totalScoreSpellsDispelScore = values2[31] * 30;
        DispelNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreSpellsDispel; 
        DispelNB.GetComponent<tk2dTextMesh>().Commit();        
        int totalScoreSpellsCure = values2[32]; //NB
        int totalScoreSpellsCureScore = values2[32] * 50;
        CureNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreSpellsCure; 
        CureNB.GetComponent<tk2dTextMesh>().Commit();       
        int totalScoreSpellsIceBlast = values2[33]; //NB
        int totalScoreSpellsIceBlastScore = values2[33] * 75;        
        IceBlastNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreSpellsIceBlast; 
        IceBlastNB.GetComponent<tk2dTextMesh>().Commit();

        //TOTAL SPELLS
        int totalNBSpells = totalScoreSpellsDispel + totalScoreSpellsCure + totalScoreSpellsIceBlast;
        int totalScoreSpells = totalScoreSpellsDispelScore + totalScoreSpellsCureScore + totalScoreSpellsIceBlastScore;
        TotalSpellsNB.GetComponent<tk2dTextMesh>().text = "" + totalNBSpells + "  /   SCORE: " + totalScoreSpells; 
        TotalSpellsNB.GetComponent<tk2dTextMesh>().Commit();


        // Wall of force shows the raw count and its score at 10 each in two separate labels.
        int totalScoreWallOfForce = values2[34]; //NB
        int totalScoreWallOfForceScore = values2[34] * 10;
        WallOfForceNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreWallOfForce; 
        WallOfForceNB.GetComponent<tk2dTextMesh>().Commit();
        WallOfForceScoreNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreWallOfForceScore; 
        WallOfForceScoreNB.GetComponent<tk2dTextMesh>().Commit();


        int totalScoreDealtScore = values2[35]; //NB
        DealtNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreDealtScore; 
        DealtNB.GetComponent<tk2dTextMesh>().Commit();
        int totalScoreReceivedScore = values2[36]; //NB
        ReceivedNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreReceivedScore; 
        ReceivedNB.GetComponent<tk2dTextMesh>().Commit();

        // The damage balance is dealt minus received and can be negative; 120 dealt and 300
        // received give -180.
        int totalScoreDamages = totalScoreDealtScore - totalScoreReceivedScore;
        TotalDamagesNB.GetComponent<tk2dTextMesh>().text = "" + totalScoreDamages; 
        TotalDamagesNB.GetComponent<tk2dTextMesh>().Commit();

        
        
        // The grand total adds the four parts and is clamped at zero. Monsters 130, spells 175,
        // walls 20 and damages -180 give 145, while a damage balance of -500 would give -175 and
        // show 0.
        int TOTAL = totalScoreMonster + totalScoreSpells + totalScoreWallOfForceScore + totalScoreDamages;
        if (TOTAL < 0)
            TOTAL = 0;

        TotalScoreNB.GetComponent<tk2dTextMesh>().text = "" + TOTAL;
        TotalScoreNB.GetComponent<tk2dTextMesh>().Commit();

        //values2[10] = bonusDead1TxtScore
        //values2[11] = bonusDead2TxtScore
        //values2[12] = bonusDead3TxtScore
        //values2[13] = shopDead1Active
        //values2[14] = shopDead2Active
        //values2[15] = shopDead3Active
        //values2[16] = deityDead1Active
        //values2[17] = deityDead2Active
        //values2[18] = deityDead3Active

        //values2[37] = myPicture //Picture 0/1/2/3/4
        //values2[38] = deityID //deity ID

        bonusDead1.text = "" + values2[10];
        bonusDead1.Commit();
        bonusDead2.text = "" + values2[11];
        bonusDead2.Commit();
        bonusDead3.text = "" + values2[12];
        bonusDead3.Commit();

        // Removes the item models built for the previously shown entry so they do not pile up
        // under the shop slots.
        DestroyImmediate(addMe1);
        DestroyImmediate(addMe2);
        DestroyImmediate(addMe3);


        // A shop slot shows an item only when its active flag is 1 and the equipment index is not
        // 999. The prefab path joins the base zone tier with the type, rarity and id of
        // InventoryROGUE.equip at that index. The instance is parented to the slot so it moves and
        // hides with it.
        if (values2[13] == 1 & values2[45] != 999)
        {
            addMe1 = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + GlobalData.DUNGEON_BASEZONE + "/Drop" + InventoryROGUE.equip[values2[45]].type + InventoryROGUE.equip[values2[45]].rarity + InventoryROGUE.equip[values2[45]].id) as GameObject, shopDead1.transform.position, transform.rotation) as GameObject;
            addMe1.transform.parent = shopDead1.transform;

        }
        else
            shopDead1.SetActive(false);

        // Same rule for the second shop slot, using flag 14 and equipment index 46.
        if (values2[14] == 1 & values2[46] != 999)
        {
            addMe2 = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + GlobalData.DUNGEON_BASEZONE + "/Drop" + InventoryROGUE.equip[values2[46]].type + InventoryROGUE.equip[values2[46]].rarity + InventoryROGUE.equip[values2[46]].id) as GameObject, shopDead2.transform.position, transform.rotation) as GameObject;
            addMe2.transform.parent = shopDead2.transform;
        }
        else
            shopDead2.SetActive(false);

        // Same rule for the third shop slot, using flag 15 and equipment index 47.
        if (values2[15] == 1 & values2[47] != 999)
        {
            addMe3 = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + GlobalData.DUNGEON_BASEZONE + "/Drop" + InventoryROGUE.equip[values2[47]].type + InventoryROGUE.equip[values2[47]].rarity + InventoryROGUE.equip[values2[47]].id) as GameObject, shopDead3.transform.position, transform.rotation) as GameObject;
            addMe3.transform.parent = shopDead3.transform;
        }
        else
            shopDead3.SetActive(false);

        // Deity slot 1 needs flag 16; slot 2 also needs flag 17, and slot 3 needs flags 17 and 18.
        // The row into the deity tables is picture * 2 + (deity id - 1), so picture 3 with deity 2
        // gives row 7.
        if (values2[16] == 1)
        {
            //GODS
            int thisGodUses = values2[37] * 2 + (values2[38] - 1);

            deityDead1.GetComponent<tk2dSprite>().spriteId = numIDDeityDead[thisGodUses, 0];

            deityDead1Txt.text = numIDDeityDeadTxt[thisGodUses,0];
            deityDead1Txt.Commit();

            if (values2[38] == 1)
            {            

                if (values2[17] == 1)
                {
                    deityDead2.GetComponent<tk2dSprite>().spriteId = numIDDeityDead[thisGodUses, 1];

                    deityDead2Txt.text = numIDDeityDeadTxt[thisGodUses, 1];
                    deityDead2Txt.Commit();

                    if (values2[18] == 1)
                    {
                        deityDead3.GetComponent<tk2dSprite>().spriteId = numIDDeityDead[thisGodUses, 2];

                        deityDead3Txt.text = numIDDeityDeadTxt[thisGodUses, 2];
                        deityDead3Txt.Commit();


                    }
                    else
                        deityDead3.SetActive(false);

                }
                else
                {
                    deityDead2.SetActive(false);
                    deityDead3.SetActive(false);
                }
            }
            else
            {

                if (values2[17] == 1)
                {
                    deityDead2.GetComponent<tk2dSprite>().spriteId = numIDDeityDead[thisGodUses, 1];
                    deityDead2Txt.text = numIDDeityDeadTxt[thisGodUses, 1];
                    deityDead2Txt.Commit();
                    if (values2[18] == 1)
                    {
                        deityDead3.GetComponent<tk2dSprite>().spriteId = numIDDeityDead[thisGodUses, 2];
                        deityDead3Txt.text = numIDDeityDeadTxt[thisGodUses, 2];
                        deityDead3Txt.Commit();


                    }
                    else
                        deityDead3.SetActive(false);

                }
                else
                {
                    deityDead2.SetActive(false);
                    deityDead3.SetActive(false);
                }


            }

        }
        else
        {
            // Without the first deity flag, all three deity slots are hidden.
            deityDead1.SetActive(false);
            deityDead2.SetActive(false);
            deityDead3.SetActive(false);
        }


    }

    /// <summary>
    /// Advances the detail panel to the next rank in the current list, or closes it after the last.
    /// With 3 entries, showPos 2 opens rank 3 (list index 2), and showPos 3 closes the panel.
    /// </summary>
    void GoNext()
    {
        if (!voidSelected)
        {
            if (GlobalData.ListScoreClassic.Count > showPos)
            {
                ShowStats(showPos + 1);
            }
            else
            {
                CloseDetails();
            }

        }
        else
        {
            if (GlobalData.ListScoreVoid.Count > showPos)
            {
                ShowStats(showPos + 1);
            }
            else
            {
                CloseDetails();
            }
        }
    }

    /// <summary>
    /// Only opens the confirmation box; nothing is cleared until ConfirmClear.
    /// </summary>
    void ClearScore()
    {
        clearScore.SetActive(true);
    }

    /// <summary>
    /// Empties only the list being viewed, saves prefs, and reloads the HallOfFame scene so the
    /// rows are rebuilt from the now empty list.
    /// </summary>
    void ConfirmClear()
    {
        AudioController.Play("Click");

        if (!voidSelected)
        {
            GlobalData.ListScoreClassic.Clear();

            SaveLevel.SavePlayerPrefs();
            Application.LoadLevel("HallOfFame");
        }
        else
        {
            GlobalData.ListScoreVoid.Clear();
            SaveLevel.SavePlayerPrefs();
            Application.LoadLevel("HallOfFame");
        }
        clearScore.SetActive(false);

    }

    void CancelClear()
    {

        // Dismisses the confirmation box and keeps the scores.
        AudioController.Play("Slide");
        clearScore.SetActive(false);
    }


}
