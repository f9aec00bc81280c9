/*
 * Resolves the fifth NPC's choice by spawning a monster or dropping a reward into the NPC's cell,
 * returns the player to the campaign map, places fire, steps the camera zoom, and runs a grid
 * pathfinder. Monster spawns and item drops write the scene object into objectsLayer and a
 * dash-separated record into LevelData.dataObjectsLayer at the same npcx/npcy cell, then mark that
 * cell blocked in world. World keeps a padded occupancy array. PathFinder searches it, using
 * MinHeap (a cost-sorted linked list of SearchNode) as its queue, and returns a chain of nodes
 * linked through next.
 */
using System;
using UnityEngine;
using DG.Tweening;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{

    /// <summary>
    /// Values 0 to 6 match the type numbers CreateMonster picks for the letters B, E, V, M, P, U
    /// and H; that method also uses the values 7 to 10, which have no name here.
    /// </summary>
    private enum MobType : int { basic = 0, elemental = 1, vampiric = 2, magical = 3, poisonous = 4, undead = 5, hidden = 6 };


    /// <summary>
    /// Resolves the player's answer: numi 1 takes the first option and any other value takes the
    /// second. The NPC's cell is cleared in world and in the data layer first, so a monster or drop
    /// that follows can claim the same cell. An option with a level above zero spawns a monster.
    /// Otherwise a reward string other than "EMPTY-0" goes to TestReward. Otherwise only the sound
    /// plays and the cell stays empty.
    /// </summary>
    private void RewardsNPC5(int numi)
    {
        GlobalData.questionAsk = false;
        Npc5.SetActive(false);
        Npc5TXT.SetActive(false);
        UIHOLD.SetActive(true);
        EQUIPEHOLD.SetActive(true);

        // Read before anything replaces this objectsLayer slot. TestReward places its drop at this
        // object's position, which is still valid because Destroy only takes effect after the
        // one-second delay.
        GameObject toDestroy = objectsLayer[npcx, npcy];

        ZoomIcon zz1 = toDestroy.AddComponent<ZoomIcon>();
        // Moving the object to z -5 keeps it in front of the board while the ZoomIcon plays out
        // its last second.
        toDestroy.transform.position = new Vector3(toDestroy.transform.position.x, toDestroy.transform.position.y, -5);

        Destroy(toDestroy, 1f);

        //Delete The Npc
        world.MarkPosition(new GameManagerCAMPAIGN.Point3D(npcx, npcy, 0), false);
        // The cell record is reset to this default string; a spawn or drop below writes its own
        // record over it.
        LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1-0-0-0-0";




        if (numi == 1)
        {
            // npc5Level1 must parse as an integer, or int.Parse throws after the UI has already
            // been switched back.
            int lv1 = int.Parse(npc5Level1);

            if(lv1>0)
            {
                AudioController.Play("Debuff");
                // CreateMonster writes to npcx/npcy, the cell just cleared, and blocks it again in
                // world.
                CreateMonster(lv1, npc5Name);
            }
            else if(ContentReward1Npc5!="EMPTY-0")
            {
                AudioController.Play("Benediction");
                TestReward(ContentReward1Npc5 , toDestroy);
            }
            else
            {
                AudioController.Play("Debuff");
            }
        }
        else
        {
            int lv2 = int.Parse(npc5Level2);

            if (lv2 > 0)
            {
                AudioController.Play("Debuff");
                CreateMonster(lv2, npc5Name);
            }
            else if (ContentReward2Npc5 != "EMPTY-0")
            {
                AudioController.Play("Benediction");
                TestReward(ContentReward2Npc5, toDestroy);
            }
            else
            {
                AudioController.Play("Debuff");
            }
        }

        Destroy(toDestroy, 1f);

    }

    /// <summary>
    /// Closes an info prompt by clearing the question flag and lifting all three input locks
    /// together; a lock left set would keep that input blocked.
    /// </summary>
    private void OffInfo()
    {
        GlobalData.questionAsk = false;
        cantRun = false;
        cantHitKey = false;
        cantClick = false;
    }

    //Go to map

    private void ToMap()
    {
        // The zoom ratio returns to 64, the zoom-state-0 value. The inventory conversion,
        // WhereAreMyEpics and PlaceDamagedMobs all run before SavePointCampaign, so the save point
        // is written after them. The scene is then loaded by name through Unity's legacy
        // Application.LoadLevel.
        ChangeRatio(64);
        //Normalize Game State
        GlobalData.questionAsk = false;
        GlobalData.moveState = false;

        InventoryCAMPAIGN.Instance.ConvertInventoryToText();
        WhereAreMyEpics();
        //Don't lose your monsters !
        PlaceDamagedMobs();

        SaveLevel.SavePointCampaign();

        GlobalData.newCampaignGame = false;
        GlobalData.nextCampaignLevel = false;
        GlobalData.loadbackCampaign = true;
        SaveLevel.SavePlayerPrefs();
        GlobalData.ExistSavePointCAMPAIGN = false;

        LoadingTXT.SetActive(true);
        Application.LoadLevel("Campaign");
    }



    /// <summary>
    /// Turns a reward string split on '-' into an effect at npcx/npcy, placing any drop at
    /// toDestroy's position. ITEM-n instantiates LevelData.itemsPrefabs[n]. SCROLL-k and POTION-k
    /// load Prefabs/Drop/DropScrollk or DropPotionk, store item 26 or 25 with k as the next field,
    /// and mark entry k-1 of the known list, so k counts from 1 (POTION-3 sets
    /// KnownPotionsCampaign[2]). NEG-k leaves the cell empty and unblocked. Any other prefix does
    /// nothing.
    /// </summary>
    private void TestReward(string ToTest, GameObject toDestroy)
    {
        char[] delimiterChars = { '-' };
        string[] words = ToTest.Split(delimiterChars);
        
        if(words[0]=="ITEM")
        {
            int numI = int.Parse(words[1]);
            LevelData.dataObjectsLayer[npcx, npcy] = "ITEM-" + words[1] + "-0-1-0-0-0-0";

            objectsLayer[npcx, npcy] = Instantiate(LevelData.itemsPrefabs[numI], toDestroy.transform.position, transform.rotation) as GameObject;
            world.MarkPosition(new GameManagerCAMPAIGN.Point3D(npcx, npcy, 0), true);


            // Items 8, 9 and 10 are shown only when traps are visible or PLAYER_CLASSNUM is 2, 3
            // or 1 respectively; item 33 only when traps are visible. A hidden one is deactivated
            // and kept in listHidden instead of listItems, and its cell stays blocked.
            if (numI == 8)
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
            else if (numI == 9)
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
            else if (numI == 10)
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
            else if (numI == 18)
            {
                // Items 18, 20 and 22 store this cell in rows 1, 3 and 5 of teleportCoord (column
                // 0 is x, column 1 is y) and set teleport1B, teleport2B or teleport3B to match.
                teleportCoord[1, 0] = npcx;
                teleportCoord[1, 1] = npcy;
                teleport1B = true;

                listItems.Add(new Item(objectsLayer[npcx, npcy], npcx, npcy));
            }
            else if (numI == 20)
            {
                teleportCoord[3, 0] = npcx;
                teleportCoord[3, 1] = npcy;
                teleport2B = true;

                listItems.Add(new Item(objectsLayer[npcx, npcy], npcx, npcy));
            }
            else if (numI == 22)
            {
                teleportCoord[5, 0] = npcx;
                teleportCoord[5, 1] = npcy;
                teleport3B = true;
                listItems.Add(new Item(objectsLayer[npcx, npcy], npcx, npcy));
            }
            else if (numI == 33)
            {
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
        else if(words[0]=="SCROLL")
        {
            LevelData.dataObjectsLayer[npcx, npcy] = "ITEM-26-" + words[1] + "-1-0-0-0-0";
            GlobalData.KnownScrollsCampaign[int.Parse(words[1])-1] = true;

            objectsLayer[npcx, npcy] = Instantiate(Resources.Load("Prefabs/Drop/DropScroll"+words[1]) as GameObject, toDestroy.transform.position, transform.rotation) as GameObject;
            listItems.Add(new Item(objectsLayer[npcx, npcy], npcx, npcy));
            world.MarkPosition(new GameManagerCAMPAIGN.Point3D(npcx, npcy, 0), true);
        }
        else if (words[0] == "POTION")
        {
            LevelData.dataObjectsLayer[npcx, npcy] = "ITEM-25-" + words[1] + "-1-0-0-0-0";
            GlobalData.KnownPotionsCampaign[int.Parse(words[1]) - 1]=true;

            objectsLayer[npcx, npcy] = Instantiate(Resources.Load("Prefabs/Drop/DropPotion" + words[1]) as GameObject, toDestroy.transform.position, transform.rotation) as GameObject;
            listItems.Add(new Item(objectsLayer[npcx, npcy], npcx, npcy));
            world.MarkPosition(new GameManagerCAMPAIGN.Point3D(npcx, npcy, 0), true);
        }
        else if (words[0] == "NEG")
        {
            // Adds 20 before calling ReadScroll, so NEG-3 reads scroll 23; no object is placed.
            ReadScroll(int.Parse(words[1]) + 20);
            AudioController.Play("RireDemon");
        }

        
    }


    /// <summary>
    /// Spawns a creature or a type-10 figure at npcx/npcy from a coded name. The first three
    /// characters pick the branch. PLA and NPC give type 10 with truePlayer taken from one digit:
    /// for PLA it is index 4, plus 5 if index 5 is F; for NPC it is index 3 plus 10. DEM gives type
    /// 9 and keeps zo 1 and num 3. Any other name reads zo from index 3, a type letter from index 4
    /// and num from index 5, so "ABC2E4" gives zo 2, type 1 and num 4.
    /// </summary>
    private void CreateMonster(int level, string NameNPC)
    {
        // 0 - Basic, 1 - Elemental, 2 - Vampiric, 3 - Magical , 4 - Poisoning + undead 5
        int type = 0, num = 3, zo = 1, truePlayer = 1;
        bool CreaturesZ = true;

        //Special NPC Name


        if (NameNPC.Substring(0, 3) == "PLA")
        {
            type = 10;
            CreaturesZ = false;
            truePlayer = int.Parse(NameNPC.Substring(4, 1));


            if (NameNPC.Substring(5,1) == "F")
            {
                truePlayer += 5;
            }
        }
        else if (NameNPC.Substring(0, 3) == "NPC")
        {
            type = 10;
            CreaturesZ = false;

            truePlayer = int.Parse(NameNPC.Substring(3, 1));
            truePlayer += 10;
        }
        else if (NameNPC.Substring(0, 3) == "DEM")
        {
            type = 9;
        }
        else
        {
            if (NameNPC.Substring(4, 1) == "B")
            {
                type = 0;
                num = int.Parse(NameNPC.Substring(5, 1));
            }
            else if (NameNPC.Substring(4, 1) == "E")
            {
                type = 1;
                num = int.Parse(NameNPC.Substring(5, 1));
            }
            else if (NameNPC.Substring(4, 1) == "V")
            {
                type = 2;
                num = int.Parse(NameNPC.Substring(5, 1));
            }
            else if (NameNPC.Substring(4, 1) == "M")
            {

                type = 3;
                num = int.Parse(NameNPC.Substring(5, 1));
            }
            else if (NameNPC.Substring(4, 1) == "P")
            {
                type = 4;
                num = int.Parse(NameNPC.Substring(5, 1));
            }
            else if (NameNPC.Substring(4, 1) == "U")
            {
                type = 5;
                num = int.Parse(NameNPC.Substring(5, 1));
            }
            else if (NameNPC.Substring(4, 1) == "H")
            {
                // H gives type 6, or type 7 when the next character is 2. H and D ignore the digit
                // and keep num at 3.
                type = 6;
                num = 3;
                if (NameNPC.Substring(5, 1) == "2")
                {
                    type = 7;
                    num = 3;
                }
            }
            else if (NameNPC.Substring(4, 1) == "D")
            {
                type = 8;
                num = 3;
            }

            zo = int.Parse(NameNPC.Substring(3, 1));
        };
        AudioController.Play("RireDemon");
        // The level is capped at 100. Levels at or above GlobalData.BOSSLEVEL take the boss
        // prefab, the boss data record and the boss list flag below.
        if (level > 100) { level = 100; }


        int locallevel = level - ((GlobalData.DUNGEON_MINIZONE - 1) * 20);

        if(CreaturesZ)
        {
            // The record is MOB, type, level, DUNGEON_MINIZONE, zo, num, 12 and then 0, so type 1,
            // level 45, minizone 2, zo 2, num 4 gives MOB-1-45-2-2-4-12-0. For type 10 the
            // minizone slot holds truePlayer instead. The boss branch rewrites the record with a
            // final 1.
            LevelData.dataObjectsLayer[npcx, npcy] = "MOB-" + type + "-" + level.ToString() + "-" + GlobalData.DUNGEON_MINIZONE.ToString() + "-" + zo + "-" + num + "-12" + "-0";
        }
        else
        {
            LevelData.dataObjectsLayer[npcx, npcy] = "MOB-10-" + level.ToString() + "-" + truePlayer  + "-" + zo + "-" + num + "-12" + "-0";
        }



        

        string append = string.Empty;
        string configGO = "Prefabs/CreaturesZone" + zo;

        // Creature prefabs get the Alt suffix when GlobalData.VOID is set; the type-10 paths never
        // add it.
        if (GlobalData.VOID && CreaturesZ) { append = "Alt"; }

        if (level < GlobalData.BOSSLEVEL)
        {
            if (type < 10)
            { 
                // The file's Type number is type plus 1, so the example above loads
                // Prefabs/CreaturesZone2/Zone2Type2Mob4.
                objectsLayer[npcx, npcy] = Instantiate(Resources.Load(configGO + "/Zone" + zo + "Type" + (type + 1) + "Mob" + num + append) as GameObject, this.transform.position, transform.rotation) as GameObject;
            }
            else if(type==10)
            {
                // Type-10 figures load Prefabs/CreaturesNPC/Type11Mob plus truePlayer; PLA with
                // digit 3 followed by F gives Type11Mob8.
                objectsLayer[npcx, npcy] = Instantiate(Resources.Load("Prefabs/CreaturesNPC/Type11Mob" + truePlayer) as GameObject, this.transform.position, transform.rotation) as GameObject;
            }
        }
        else
        {
            if (type < 10)
            {
                objectsLayer[npcx, npcy] = Instantiate(Resources.Load(configGO + "/Zone" + zo + "Type" + (type + 1) + "Mob" + num + "Boss" + append) as GameObject, this.transform.position, transform.rotation) as GameObject;
                LevelData.dataObjectsLayer[npcx, npcy] = "MOB-" + type + "-" + level.ToString() + "-" + GlobalData.DUNGEON_MINIZONE.ToString() + "-" + zo + "-" + num + "-12" + "-1";
            }
            else if (type == 10)
            {
                objectsLayer[npcx, npcy] = Instantiate(Resources.Load("Prefabs/CreaturesNPC/Type11Mob" + truePlayer+"Boss") as GameObject, this.transform.position, transform.rotation) as GameObject;
                LevelData.dataObjectsLayer[npcx, npcy] = "MOB-10-" + level + "-" + truePlayer + "-" + zo + "-3-12" + "-1";
            }
        }

        // Snaps the object to its cell on the 64-unit grid, so cell (3,5) goes to (192,320), with
        // depth taken from GlobalData.calcZ; the name mob_3_5 records the cell.
        objectsLayer[npcx, npcy].transform.position = new Vector3(npcx * 64, npcy * 64, GlobalData.calcZ(npcx, npcy));
        objectsLayer[npcx, npcy].name = "mob_" + npcx + "_" + npcy;
        // TestRarity runs on the new object before the MonsterR entry is built, and that entry
        // reads the mobRarity field.
        TestRarity(objectsLayer[npcx, npcy], level);
        GameObject mo = Instantiate(LevelData.playerPrefabs[14], objectsLayer[npcx, npcy].transform.position, this.transform.rotation) as GameObject;

        mobLifeBar = Instantiate(LevelData.mobsPrefabs[0], objectsLayer[npcx, npcy].transform.position, this.transform.rotation) as GameObject;
        // The life bar sits 31 left of and 29 below the mob at z -4. It is parented so it follows
        // the mob, and it starts hidden.
        mobLifeBar.transform.position = new Vector3(objectsLayer[npcx, npcy].transform.position.x - 31, objectsLayer[npcx, npcy].transform.position.y - 29, -4);
        mobLifeBar.name = "mobLifeBar";
        mobLifeBar.transform.parent = objectsLayer[npcx, npcy].transform;
        mobLifeBar.SetActive(false);

        // Non-boss entry. num is passed twice, and the level is also passed less 20 for each
        // minizone above the first, so level 45 in minizone 2 gives 25.
        if (level < GlobalData.BOSSLEVEL) { listMonsters.Add(new MonsterR(objectsLayer[npcx, npcy], npcx, npcy, type, num, num, level, level - ((GlobalData.DUNGEON_MINIZONE - 1) * 20), zo, 3, mo, 0, false, mobRarity, false, -1, mobLifeBar)); }
        // A boss gets a single entry instead, with the boss flag set, for the same object, status
        // icon and life bar.
        if (level >= GlobalData.BOSSLEVEL) { listMonsters.Add(new MonsterR(objectsLayer[npcx, npcy], npcx, npcy, type, num, num, level, level - ((GlobalData.DUNGEON_MINIZONE - 1) * 20), zo, 3, mo, 0, false, mobRarity, true, -1, mobLifeBar)); }
        // The status object of the entry just added plays Hunt and is parented to the mob at local
        // position (12, 21, -2), so it moves with the mob.
        anim = listMonsters[listMonsters.Count - 1].mobStatus.GetComponent<tk2dSpriteAnimator>();
        anim.Play("Hunt");
        listMonsters[listMonsters.Count - 1].mobStatus.transform.parent = objectsLayer[npcx, npcy].transform;

        listMonsters[listMonsters.Count - 1].mobStatus.transform.localPosition = new Vector3(12, 21, -2);

        // Marking the cell blocked makes world.PositionIsFree report it as occupied to the
        // pathfinder.
        world.MarkPosition(new GameManagerCAMPAIGN.Point3D(npcx, npcy, 0), true);
        UpdateRedNumbers(objectsLayer[npcx, npcy], level - ((GlobalData.DUNGEON_MINIZONE - 1) * 20), type, false);
    }


    /// <summary>
    /// Sets special tile 2 at the cell and draws fire walls over the 3x3 block centred on it: the
    /// cell, its four side neighbours and its four diagonals. It then applies fire to the player
    /// and shows damages.
    /// </summary>
    private void CreateFire(int x, int y)
    {

        LevelData.dataSpecialTilesLayer[x, y] = 2;

        DrawFireWalls(x, y, 2);
        DrawFireWalls(x + 1, y, 2);
        DrawFireWalls(x - 1, y, 2);
        DrawFireWalls(x, y + 1, 2);
        DrawFireWalls(x, y - 1, 2);

        DrawFireWalls(x + 1, y + 1, 2);
        DrawFireWalls(x - 1, y - 1, 2);
        DrawFireWalls(x + 1, y - 1, 2);
        DrawFireWalls(x - 1, y + 1, 2);


        putOnFirePlayer();
        ShowDamages();
    }

    /// <summary>
    /// There are three zoom states. State 0 is factor 1, ratio 64 and pixelSize 1; state 1 is 0.75,
    /// 48 and 1.333; state 2 is 0.5, 32 and 2, so pixelSize is 64 divided by the ratio. ZoomIn
    /// steps from 2 to 1 to 0 and does nothing at 0. Each step recentres on the player and starts
    /// WaitForCamera.
    /// </summary>
    private void ZoomIn()
    {
        if (GlobalData.zoomState == 2)
        {
            pixelSize = 1.333f;
            GlobalData.zoomState = 1;
            TCAM.ZoomFactor = 0.75f;
            ChangeRatio(48);
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
            StartCoroutine(WaitForCamera());
        }
        else if (GlobalData.zoomState == 1)
        {
            pixelSize = 1f;
            GlobalData.zoomState = 0;
            TCAM.ZoomFactor = 1f;
            ChangeRatio(64);
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
            StartCoroutine(WaitForCamera());
        }

    }

    /// <summary>
    /// Mirror of ZoomIn: steps from 0 to 1 to 2, sets the same values for each state, and does
    /// nothing at 2.
    /// </summary>
    private void ZoomOut()
    {
        if (GlobalData.zoomState == 1)
        {
            TCAM.ZoomFactor = 0.50f;
            ChangeRatio(32);
            GlobalData.zoomState = 2;
            pixelSize = 2f;
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
            StartCoroutine(WaitForCamera());
        }
        else if (GlobalData.zoomState == 0)
        {
            ChangeRatio(48);
            pixelSize = 1.333f;
            TCAM.ZoomFactor = 0.75f;
            GlobalData.zoomState = 1;
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
            StartCoroutine(WaitForCamera());
        }

    }



    //All tiles are implied to be 64x64 


    public class Point3D
    {
        /// <summary>
        /// Integer grid coordinate. The second constructor and + both add component-wise. == and !=
        /// compare coordinates through EqualsSS, which reads fields of both operands, so neither
        /// may be null.
        /// </summary>
        public int X;
        public int Y;
        public int Z;
        public Point3D(int X, int Y, int Z)
        {
            this.X = X; this.Y = Y; this.Z = Z;
        }
        public Point3D(GameManagerCAMPAIGN.Point3D p1, GameManagerCAMPAIGN.Point3D p2)
        {
            X = p1.X + p2.X;
            Y = p1.Y + p2.Y;
            Z = p1.Z + p2.Z;
        }
        public static GameManagerCAMPAIGN.Point3D Zero = new GameManagerCAMPAIGN.Point3D(0, 0, 0);
        /// <summary>
        /// Squared Euclidean distance kept in integers with no square root; (0,0,0) to (1,1,0)
        /// gives 2.
        /// </summary>
        public int GetDistanceSquared(GameManagerCAMPAIGN.Point3D point)
        {
            int dx = X - point.X;
            int dy = Y - point.Y;
            int dz = Z - point.Z;
            return dx * dx + dy * dy + dz * dz;
        }

        public bool EqualsSS(GameManagerCAMPAIGN.Point3D p)
        {
            return p.X == X && p.Z == Z && p.Y == Y;
        }

        public override int GetHashCode()
        {
            // Hashes the text "X Y Z", so points with equal coordinates hash alike.
            return (X + " " + Y + " " + Z).GetHashCode();
        }

        public override string ToString()
        {
            return X + ", " + Y + ", " + Z;
        }

        public static bool operator ==(GameManagerCAMPAIGN.Point3D one, GameManagerCAMPAIGN.Point3D two)
        {
            return one.EqualsSS(two);
        }

        public static bool operator !=(GameManagerCAMPAIGN.Point3D one, GameManagerCAMPAIGN.Point3D two)
        {
            return !one.EqualsSS(two);
        }

        public static GameManagerCAMPAIGN.Point3D operator +(GameManagerCAMPAIGN.Point3D one, GameManagerCAMPAIGN.Point3D two)
        {
            return new GameManagerCAMPAIGN.Point3D(one.X + two.X, one.Y + two.Y, one.Z + two.Z);
        }

        public static GameManagerCAMPAIGN.Point3D operator -(GameManagerCAMPAIGN.Point3D one, GameManagerCAMPAIGN.Point3D two)
        {
            return new GameManagerCAMPAIGN.Point3D(one.X - two.X, one.Y - two.Y, one.Z - two.Z);
        }

    }





    /// <summary>
    /// Occupancy grid with a one-cell blocked border on every side. A width by height by depth map
    /// is stored as (width+2)(height+2)(depth+2) flags, and the public calls shift coordinates by
    /// one through offsetIdx. A step one cell outside the map therefore lands on a border flag and
    /// reads as blocked instead of leaving the array.
    /// </summary>
    public class World
    {
        private int sx, sy, sz;

        private int offsetIdx;

        private bool[] worldBlocked;

        public World(int width, int height)
            : this(width, height, 1)
        { }

        public World(int width, int height, int depth)
        {
            sx = width + 2;
            sy = height + 2;
            sz = depth + 2;
            // offsetIdx is the padded index of (1,1,1), which is 1 + sx + sx*sy, so map cell
            // (x,y,z) lands on padded cell (x+1,y+1,z+1). For a 10 by 10 map of depth 1: sx = sy =
            // 12, sz = 3 and offsetIdx = 157.
            offsetIdx = 1 + (1 + sy * 1) * sx;

            worldBlocked = new bool[sx * sy * sz];

            // These three loop pairs mark all six outer faces blocked, using raw padded
            // coordinates through MarkPositionEx.
            for (int x = 0; x < sx; x++)
            {
                for (int y = 0; y < sy; y++)
                {
                    MarkPositionEx(new GameManagerCAMPAIGN.Point3D(x, y, 0), true);
                    MarkPositionEx(new GameManagerCAMPAIGN.Point3D(x, y, sz - 1), true);
                }
            }
            for (int y = 0; y < sy; y++)
            {
                for (int z = 0; z < sz; z++)
                {
                    MarkPositionEx(new GameManagerCAMPAIGN.Point3D(0, y, z), true);
                    MarkPositionEx(new GameManagerCAMPAIGN.Point3D(sx - 1, y, z), true);
                }
            }
            for (int z = 0; z < sz; z++)
            {
                for (int x = 0; x < sx; x++)
                {
                    MarkPositionEx(new GameManagerCAMPAIGN.Point3D(x, 0, z), true);
                    MarkPositionEx(new GameManagerCAMPAIGN.Point3D(x, sy - 1, z), true);
                }
            }
        }

        public int Left
        {
            get { return 0; }
        }

        /// <summary>
        /// Right, Top and Back return the unpadded width, height and depth; Left, Bottom and Front
        /// are 0.
        /// </summary>
        public int Right
        {
            get { return sx - 2; }
        }

        public int Bottom
        {
            get { return 0; }
        }

        public int Top
        {
            get { return sy - 2; }
        }

        public int Front
        {
            get { return 0; }
        }

        public int Back
        {
            get { return sz - 2; }
        }


        /// <summary>
        /// Takes map coordinates, where 0 up to Right, Top or Back (exclusive) are inside the map;
        /// true marks the cell blocked.
        /// </summary>
        public void MarkPosition(GameManagerCAMPAIGN.Point3D position, bool value)
        {
            worldBlocked[offsetIdx + position.X + (position.Y + position.Z * sy) * sx] = value;
        }

        private void MarkPositionEx(GameManagerCAMPAIGN.Point3D position, bool value)
        {
            worldBlocked[position.X + (position.Y + position.Z * sy) * sx] = value;
        }

        public bool PositionIsFree(GameManagerCAMPAIGN.Point3D position)
        {
            return !worldBlocked[offsetIdx + position.X + (position.Y + position.Z * sy) * sx];
        }

    }


    /// <summary>
    /// Priority queue kept as a singly linked list sorted by cost and threaded through
    /// SearchNode.nextListElem. Add walks the list to insert, and ExtractFirst removes the head. A
    /// new node goes before existing nodes of equal cost, so among tied nodes the latest added
    /// comes out first.
    /// </summary>
    public class MinHeap
    {
        private GameManagerCAMPAIGN.SearchNode listHead;

        public MinHeap()
        {
        }

        public bool HasNext()
        {
            return listHead != null;
        }

        public void Add(GameManagerCAMPAIGN.SearchNode item)
        {
            if (listHead == null)
                listHead = item;
            else if (item.cost <= listHead.cost)
            {
                item.nextListElem = listHead;
                listHead = item;
            }
            else
            {
                GameManagerCAMPAIGN.SearchNode node = listHead;
                while (node.nextListElem != null
                    && node.nextListElem.cost < item.cost)
                    node = node.nextListElem;
                item.nextListElem = node.nextListElem;
                node.nextListElem = item;
            }
        }

        /// <summary>
        /// Call only after HasNext returns true. On an empty list listHead is null and reading
        /// nextListElem throws.
        /// </summary>
        public GameManagerCAMPAIGN.SearchNode ExtractFirst()
        {
            GameManagerCAMPAIGN.SearchNode result = listHead;
            listHead = listHead.nextListElem;
            return result;
        }
    }

    /// <summary>
    /// Best-first grid search over World using four side steps in the z = 0 plane, each costing 1,
    /// with the squared distance to the goal added as the estimate.
    /// </summary>
    public static class PathFinder
    {

        private static GameManagerCAMPAIGN.PathFinder.Surr[] surrounding = new GameManagerCAMPAIGN.PathFinder.Surr[] {
            new GameManagerCAMPAIGN.PathFinder.Surr(0, -1, 0),
            new GameManagerCAMPAIGN.PathFinder.Surr(+1, 0, 0),
            new GameManagerCAMPAIGN.PathFinder.Surr(0, +1, 0),
            new GameManagerCAMPAIGN.PathFinder.Surr(-1, 0, 0),
        };

        /// <summary>
        /// Cost is the offset's squared length, which is 1 for all four entries in surrounding.
        /// </summary>
        private class Surr
        {
            public GameManagerCAMPAIGN.Point3D Point; public int Cost;
            public Surr(int x, int y, int z)
            {
                Point = new GameManagerCAMPAIGN.Point3D(x, y, z);
                Cost = x * x + y * y + z * z;
            }
        }

        /// <summary>
        /// Searches from end back to start, so the returned node lies at start and following next
        /// leads toward end; null means no route. Neither endpoint has to be free. end only seeds
        /// the queue, and the search stops once a node comes within squared distance 3 of start.
        /// </summary>
        public static GameManagerCAMPAIGN.SearchNode FindPath(
             GameManagerCAMPAIGN.World world,
             GameManagerCAMPAIGN.Point3D start,
             GameManagerCAMPAIGN.Point3D end)
        {
            return FindPathReversed(world, end, start);
        }

        private static GameManagerCAMPAIGN.SearchNode FindPathReversed(
            GameManagerCAMPAIGN.World world, GameManagerCAMPAIGN.Point3D start,
            GameManagerCAMPAIGN.Point3D end)
        {
            GameManagerCAMPAIGN.SearchNode startNode = new GameManagerCAMPAIGN.SearchNode(start, 0, 0, null);
            GameManagerCAMPAIGN.MinHeap queue = new GameManagerCAMPAIGN.MinHeap();
            queue.Add(startNode);
            int worldWidth = world.Right;
            int worldHeight = world.Top;
            int worldDepth = world.Back;
            // visited uses unpadded indices sized from Right, Top and Back. It is indexed only
            // after PositionIsFree succeeds, so the && rejects a step onto the blocked border,
            // which could give an out-of-range index, before visited is read.
            bool[] visited = new bool[worldWidth * worldHeight * worldDepth];
            visited[start.X + (start.Y + start.Z * worldHeight) * worldWidth] = true;
            while (queue.HasNext())
            {
                GameManagerCAMPAIGN.SearchNode node = queue.ExtractFirst();
                // A squared distance of 3 or less means the node is the goal cell (0), a side
                // neighbour of it (1) or a diagonal neighbour (2). The goal is then added as a
                // final node linked to this one.
                if (node.position.GetDistanceSquared(end) <= 3) ///Magic number
                {
                    return new GameManagerCAMPAIGN.SearchNode(end, node.pathCost + 1, node.cost + 1, node);
                }
                for (int i = 0; i < surrounding.Length; i++)
                {
                    GameManagerCAMPAIGN.PathFinder.Surr xyz = surrounding[i];
                    GameManagerCAMPAIGN.Point3D sum = new GameManagerCAMPAIGN.Point3D(node.position, xyz.Point);
                    int idx = sum.X + (sum.Y + sum.Z * worldHeight) * worldWidth;
                    if (world.PositionIsFree(sum)
                        && !visited[idx])
                    {
                        visited[idx] = true;
                        // A node with pathCost 4 that steps to a cell 3 across and 2 up from the
                        // goal gets pathCost 5 and cost 5 + 13 = 18.
                        int pathCost = node.pathCost + xyz.Cost;
                        int cost = pathCost + sum.GetDistanceSquared(end);
                        GameManagerCAMPAIGN.SearchNode next = new GameManagerCAMPAIGN.SearchNode(sum, cost, pathCost, node);
                        queue.Add(next);
                    }
                }
            }
            // The queue ran empty: every reachable free cell was expanded without coming near the
            // goal.
            return null;
        }

    }

    /// <summary>
    /// One search step. cost (pathCost plus the estimate) sets the queue order, and pathCost is the
    /// cost from the seed. next points to the node it was reached from, and nextListElem is used
    /// only by MinHeap's list.
    /// </summary>
    public class SearchNode
    {
        public GameManagerCAMPAIGN.Point3D position;
        public int cost;
        public int pathCost;
        public GameManagerCAMPAIGN.SearchNode next;
        public GameManagerCAMPAIGN.SearchNode nextListElem;

        public SearchNode(GameManagerCAMPAIGN.Point3D position, int cost, int pathCost, GameManagerCAMPAIGN.SearchNode next)
        {
            this.position = position;
            this.cost = cost;
            this.pathCost = pathCost;
            this.next = next;
        }
    }


}
