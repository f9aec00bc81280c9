/*
 * Advances the campaign, shows floating life numbers, runs the three spell books and two
 * consumables, and draws the path from the player to a clicked tile. ToNextLevel raises the
 * campaign counter, may unlock one zone flag from the player level, and then either loads the
 * Dialog scene or calls NextMap and opens DungeonBoardCampaign. NextMap parses the next map's
 * layer string into the LevelData arrays before saving. Spells and consumables take their cost or
 * gain from per-zone tables indexed by DUNGEON_MINIZONE - 1, so that value must be 1 or more.
 * TracePath fills the shared aPathX/aPathY/aDir lists and tags every trace "path", so
 * DestroyTagObjects("path") removes them.
 */
using UnityEngine;
using DG.Tweening;
using System.Linq;
using System;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
    /// <summary>
    /// Saves the inventory as text, raises actualCampaignLevel and may unlock a zone flag. Then, if
    /// the current campaign entry has no dialogue, it loads the next map and the board scene;
    /// otherwise it loads the Dialog scene.
    /// </summary>
    public void ToNextLevel()
    {
        InventoryCAMPAIGN.Instance.ConvertInventoryToText();
        WhereAreMyEpics();

        GlobalData.actualCampaignLevel++;

        // The branches are tried in order and at most one runs per call. The first five set the
        // first unset reachSpecialROGUE flag whose level threshold is met (100, 80, 60, 40, 20).
        // The later branches change DUNGEON_MINIZONE only when no flag was set on this call.
        if (GlobalData.PLAYER_LEVEL >= 100 && !GlobalData.reachSpecialROGUE[4] && !GlobalData.isLiteVersion)
        {
            GlobalData.reachSpecialROGUE[4] = true;
        }
        else if (GlobalData.PLAYER_LEVEL >= 80 && !GlobalData.reachSpecialROGUE[3] && !GlobalData.isLiteVersion)
        {
            GlobalData.reachSpecialROGUE[3] = true;
        }
        else if (GlobalData.PLAYER_LEVEL >= 60 && !GlobalData.reachSpecialROGUE[2] && !GlobalData.isLiteVersion)
        {
            GlobalData.reachSpecialROGUE[2] = true;
        }
        else if (GlobalData.PLAYER_LEVEL >= 40 && !GlobalData.reachSpecialROGUE[1] && !GlobalData.isLiteVersion)
        {
            GlobalData.reachSpecialROGUE[1] = true;
        }
        else if (GlobalData.PLAYER_LEVEL >= 20 && !GlobalData.reachSpecialROGUE[0])
        {
            // Unlike the other thresholds, the level-20 flag is set whether or not isLiteVersion
            // is true.
            GlobalData.reachSpecialROGUE[0] = true;
        }
            else if (GlobalData.PLAYER_LEVEL >= 80 && GlobalData.reachSpecialROGUE[3] && !GlobalData.isLiteVersion)
            {
                // Reached only when no flag was newly set, so the flag for this threshold is
                // already held. For example, at level 85 with flags 0 to 3 set and flag 4 unset,
                // this branch picks zone 5. Unlike zones 2 to 4, this branch doesn't look at
                // passedBOSSLEVEL.
                GlobalData.DUNGEON_MINIZONE = 5;
                GlobalData.notNewZone = false;
            }
        else if (GlobalData.PLAYER_LEVEL >= 60 && GlobalData.reachSpecialROGUE[2] && !GlobalData.passedBOSSLEVEL && !GlobalData.isLiteVersion)
        {
            // Zone 4 needs level 60, flag 2 and passedBOSSLEVEL false. For example, level 65 with
            // flags 0 to 2 set skips every unlock branch, fails the level-80 branch and lands
            // here.
            GlobalData.DUNGEON_MINIZONE = 4;
            GlobalData.notNewZone = false;
        }
        else if (GlobalData.PLAYER_LEVEL >= 40 && GlobalData.reachSpecialROGUE[1] && !GlobalData.passedBOSSLEVEL && !GlobalData.isLiteVersion)
        {
            GlobalData.DUNGEON_MINIZONE = 3;
            GlobalData.notNewZone = false;
        }
        else if (GlobalData.PLAYER_LEVEL >= 20 && GlobalData.reachSpecialROGUE[0] && !GlobalData.passedBOSSLEVEL && !GlobalData.isLiteVersion)
        {
            GlobalData.DUNGEON_MINIZONE = 2;
            GlobalData.notNewZone = false;
        }

        // && binds tighter than ||, so an empty string counts as "no dialogue" only while
        // campaignPosi is below campaignLenght, and a null entry counts on its own. Both cases go
        // straight to the next map; any other text means the Dialog scene is shown first.
        if (GlobalData.campaignPosi < GlobalData.campaignLenght && GlobalData.campaignDialogs[GlobalData.campaignPosi] == string.Empty || GlobalData.campaignDialogs[GlobalData.campaignPosi] == null)
        {
            // NextMap must run before the board scene loads, because it advances campaignPosi and
            // fills the LevelData layers that the board reads.
            NextMap();
            LoadingTXT.SetActive(true);
            Application.LoadLevel("DungeonBoardCampaign");
        }
        else
        {
            // campaignPosi isn't advanced on this branch; the Dialog scene calls NextMap after the
            // dialogue.
            LoadingTXT.SetActive(true);
                Application.LoadLevel("Dialog");
        }

    }

    // The next map of the campaign, without a dialogue before it: ToNextLevel and the Dialog
    // scene's GoOn load it through here, then open DungeonBoardCampaign.
    public static void NextMap()
    {
        // Incremented first, so campaignLevels is read at the old position while the map name uses
        // the new, 1-based one. From position 0, it reads campaignLevels[0] and loads
        // "CampaignMap1".
        GlobalData.campaignPosi++;

        GlobalData.dungeonLayersTXT = GlobalData.campaignLevels[GlobalData.campaignPosi - 1];

        GlobalData.levelToLoad = "CampaignMap" + GlobalData.campaignPosi;
        LoadLevelo.LoadGameLevelToPrefs(GlobalData.levelToLoad);
        // Splits the map string into the tiles, special tiles, random and objects layers. Later
        // lookups such as testValues read dataObjectsLayer, so this parse must come before the
        // board is played.
        LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);

        // The save point is taken after the new position and layers are set, so reloading it
        // returns to the start of this map.
        SaveLevel.SavePointCampaign();
        PrepReload();
        // These flags mark a fresh map entry that isn't a reload, and they clear any pending
        // question or movement left from the previous board.
        GlobalData.newCampaignGame = false;
        GlobalData.nextCampaignLevel = true;
        GlobalData.loadbackCampaign = false;
        GlobalData.questionAsk = false;
        GlobalData.moveState = false;
    }

    /// <summary>
    /// Closes the confirmation popup found under the name "QUESTION" and clears questionAsk so
    /// input is accepted again.
    /// </summary>
    void ToCancel()
    {
        AudioController.Play("SubClick");
        GameObject popUpMessage = GameObject.Find("QUESTION");
        Destroy(popUpMessage);
        GlobalData.questionAsk = false;
    }

    /// <summary>
    /// Closes the info popup named "INFO" plus num, for example "INFO3". It also re-enables the UI
    /// and equipment holders that were hidden while the popup showed.
    /// </summary>
    void ToCancel2(int num)
    {
        AudioController.Play("SubClick");
        GameObject popUpMessage = GameObject.Find("INFO" + num);
        Destroy(popUpMessage);
        GlobalData.questionAsk = false;
        UIHOLD.SetActive(true);
        EQUIPEHOLD.SetActive(true);
    }

    /// <summary>
    /// Spawns a floating number above the player, red for a negative life and green otherwise, and
    /// optionally a hit effect chosen by type. Mathf.Sign returns 1 for zero, so a change of 0
    /// shows a green "0".
    /// </summary>
    void ModifLife(int life, int type)
    {
        if (player != null)
        {
            bool cg = false;
            bool cc = false;
            string signe = (Mathf.Sign(life)) == -1 ? "Red" : "Green";
            int prefab = (signe == "Red") ? 4 : 5; // 5 for the green
            // counterlife runs 1, 2, 1, 2 because it resets after reaching 2. At most two numbers
            // get distinct names, and numberName always holds the newest one.
            counterlife++;
            GameObject _number = Instantiate(GameData.inBoardPrefabs[prefab], player.transform.position, transform.rotation) as GameObject;
            // The number sits 8 units left of the player and 16 above. At z -10 it is in front of
            // the player's hit effect, which is at local z -5.
            _number.transform.position = new Vector3(player.transform.position.x - 8, player.transform.position.y + 16, -10);
            _number.name = "lifeNumber" + counterlife;
            numberName = "lifeNumber" + counterlife;
            // Negative values are flipped so the digit math below works on the magnitude. For
            // example, -37 becomes 37 and is drawn with the "RedNumber" sprites.
            life = (signe == "Red") ? -life : life;

            // A type of -1 means no hit effect. Any other value picks playerPrefabs[3 + type], so
            // type 1 uses prefab 4. The effect is parented to the player so it follows the player.
            if (type != -1)
            {
                hitPlayer = Instantiate(LevelData.playerPrefabs[3 + type], player.transform.position, transform.rotation) as GameObject; // the hit of brut-potion
                hitPlayer.transform.parent = player.transform;
                hitPlayer.transform.localPosition = new Vector3(0, 0, -5);
                hitPlayer.name = "hitPlayer";
                hitPlayerName = "hitPlayer";
            }

            // Only the units, tens and hundreds are used, so values of 1000 or more lose their
            // higher digits. For example, 1234 is shown as 234.
            var lastv = life % 10; // last val
            var middlev = (life / 10) % 10; // middle val
            var firstv = (life / 100) % 10; // first val
            // Leading zeros are dropped by choosing how many sprite slots to fill. Slot 1 always
            // gets the leading digit. For example, 47 fills slot 2 with 7 and slot 1 with 4, 5
            // fills only slot 1, and 203 fills all three with the tens slot showing 0.
            if (middlev < 1) { cg = true; }
            if (firstv < 1) { cc = true; }

            multiScriptLife = _number.GetComponentsInChildren<tk2dSprite>(); // many scripts here
            if (!cc)
            {
                int spriteId = multiScriptLife[3].GetSpriteIdByName(signe + "Number" + lastv);
                multiScriptLife[3].spriteId = spriteId;
                int spriteId2 = multiScriptLife[2].GetSpriteIdByName(signe + "Number" + middlev);
                multiScriptLife[2].spriteId = spriteId2;
                int spriteId3 = multiScriptLife[1].GetSpriteIdByName(signe + "Number" + firstv);
                multiScriptLife[1].spriteId = spriteId3;
            }
            else if (!cg)
            {
                int spriteId = multiScriptLife[2].GetSpriteIdByName(signe + "Number" + lastv);
                multiScriptLife[2].spriteId = spriteId;
                int spriteId2 = multiScriptLife[1].GetSpriteIdByName(signe + "Number" + middlev);
                multiScriptLife[1].spriteId = spriteId2;
            }
            else
            {
                int spriteId = multiScriptLife[1].GetSpriteIdByName(signe + "Number" + lastv);
                multiScriptLife[1].spriteId = spriteId;
            }
        }
        // The reset sits outside the player check, so the counter still wraps when no player
        // exists.
        if (counterlife == 2)
        {
            counterlife = 0;
        }
    }

    /// <summary>
    /// Shows the bonus value plusB in red above the player. Nothing is spawned while an object
    /// named "lifeBonus" already exists, so one bonus number is shown at a time. It uses the same
    /// one-to-three-digit slot layout as ModifLife.
    /// </summary>
    void ModifLife2()
    {
        if (player != null)
        {
            int lLife = plusB;
            bool cg = false;
            bool cc = false;
            if (GameObject.Find("lifeBonus") == null)
            {
                GameObject _number2 = Instantiate(GameData.inBoardPrefabs[15], player.transform.position, transform.rotation) as GameObject;
                _number2.transform.position = new Vector3(player.transform.position.x - 8, player.transform.position.y + 16, -10);
                _number2.name = "lifeBonus";
                numberName2 = "lifeBonus";

                var lastv2 = lLife % 10; // last val
                var middlev2 = (lLife / 10) % 10; // middle val
                var firstv2 = (lLife / 100) % 10; // first val
                if (middlev2 < 1) { cg = true; }
                if (firstv2 < 1) { cc = true; }

                multiScriptLife2 = _number2.GetComponentsInChildren<tk2dSprite>(); // many scripts here
                if (!cc)
                {
                    int spriteId = multiScriptLife2[3].GetSpriteIdByName("RedNumber" + lastv2);
                    multiScriptLife2[3].spriteId = spriteId;
                    int spriteId2 = multiScriptLife2[2].GetSpriteIdByName("RedNumber" + middlev2);
                    multiScriptLife2[2].spriteId = spriteId2;
                    int spriteId3 = multiScriptLife2[1].GetSpriteIdByName("RedNumber" + firstv2);
                    multiScriptLife2[1].spriteId = spriteId3;
                }
                else if (!cg)
                {
                    int spriteId = multiScriptLife2[2].GetSpriteIdByName("RedNumber" + lastv2);
                    multiScriptLife2[2].spriteId = spriteId;
                    int spriteId2 = multiScriptLife2[1].GetSpriteIdByName("RedNumber" + middlev2);
                    multiScriptLife2[1].spriteId = spriteId2;
                }
                else
                {
                    int spriteId = multiScriptLife2[1].GetSpriteIdByName("RedNumber" + lastv2);
                    multiScriptLife2[1].spriteId = spriteId;
                }
            }
        }
    }

    /// <summary>
    /// The mob version of ModifLife: always red, using prefab 8 and the hit effect from
    /// playerPrefabs[2] on activeMob. Names cycle "lifeNumberMob1" and "lifeNumberMob2".
    /// </summary>
    void ModifLifeMob(int life)
    {
        if (activeMob != null)
        {
            bool Mcg = false;
            bool Mcc = false;
            countermob++;
            GameObject mobNumber = Instantiate(GameData.inBoardPrefabs[8], activeMob.transform.position, transform.rotation) as GameObject;
            mobNumber.transform.position = new Vector3(activeMob.transform.position.x - 8, activeMob.transform.position.y + 16, -10);
            mobNumber.name = "lifeNumberMob" + countermob;
            numberNameMob = "lifeNumberMob" + countermob;

            multiScriptLifeMob = mobNumber.GetComponentsInChildren<tk2dSprite>();

            hitMob = Instantiate(LevelData.playerPrefabs[2], activeMob.transform.position, transform.rotation) as GameObject; // the hit of brut-potion
            hitMob.transform.parent = activeMob.transform;
            hitMob.transform.localPosition = new Vector3(0, 0, -5);
            hitMob.name = "hitMob";
            hitMobName = "hitMob";

            // life is used as given, without a sign flip, so it is expected to already be the
            // positive amount to show. For example, 120 fills slot 1 with 1, slot 2 with 2 and
            // slot 3 with 0.
            var Mlastv = life % 10; // last val
            var Mmiddlev = (life / 10) % 10; // middle val
            var Mfirstv = (life / 100) % 10; // first val
            if (Mmiddlev < 1) { Mcg = true; }
            if (Mfirstv < 1) { Mcc = true; }

            if (!Mcc)
            {
                int spriteId = multiScriptLifeMob[3].GetSpriteIdByName("RedNumber" + Mlastv);
                multiScriptLifeMob[3].spriteId = spriteId;
                int spriteId2 = multiScriptLifeMob[2].GetSpriteIdByName("RedNumber" + Mmiddlev);
                multiScriptLifeMob[2].spriteId = spriteId2;
                int spriteId3 = multiScriptLifeMob[1].GetSpriteIdByName("RedNumber" + Mfirstv);
                multiScriptLifeMob[1].spriteId = spriteId3;
            }
            else if (!Mcg)
            {
                int spriteId = multiScriptLifeMob[2].GetSpriteIdByName("RedNumber" + Mlastv);
                multiScriptLifeMob[2].spriteId = spriteId;
                int spriteId2 = multiScriptLifeMob[1].GetSpriteIdByName("RedNumber" + Mmiddlev);
                multiScriptLifeMob[1].spriteId = spriteId2;
            }
            else
            {
                int spriteId = multiScriptLifeMob[1].GetSpriteIdByName("RedNumber" + Mlastv);
                multiScriptLifeMob[1].spriteId = spriteId;
            }


            // Unlike ModifLife, this wrap happens only when a mob was present.
            if (countermob == 2)
            {
                countermob = 0;
            }
        }
    }

    /// <summary>
    /// Places a tile damage marker (prefab 5) on board tile (cooX, cooY), skipped while an object
    /// named exactly "lifeNumber" exists. Then modifTileNumUp works on the new object.
    /// </summary>
    void ModifLifeTile(int cooX, int cooY)
    {
        if (GameObject.Find("lifeNumber") == null)
        {
            GameObject tileDamage = Instantiate(GameData.inBoardPrefabs[5], transform.position, transform.rotation) as GameObject;
            // Board tiles are 64 units apart, so tile (3, 2) sits at world (192, 128).
            tileDamage.transform.position = new Vector3(cooX * 64, cooY * 64, -5);

            modifTileNumUp(tileDamage);
        }
    }

    //WALLL SPELL
    void SpellDestroyWall()
    {
        // Casting needs the zone's cost from column 0 of ManaCostBooks, the wall spell not already
        // active and attackResolved true. For example, in zone 2 the cost is ManaCostBooks[1, 0].
        if (GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE - 1, 0] && !GlobalData.WallSpell && attackResolved)
        {
            GlobalData.statSpells[0]++;
            AudioController.Play("CastSpell");
            GlobalData.PLAYER_MANA -= LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE - 1, 0];
            GlobalData.PLAYER_MANA = (GlobalData.PLAYER_MANA < 0) ? 0 : GlobalData.PLAYER_MANA;
            UIManagerCAMPAIGN.Instance.UpdateManaBar();
            UIManagerCAMPAIGN.Instance.ActiveSpell1();
            if (GlobalData.showCursorEffect)
                ShowParticle(0);
        }
        else if (GlobalData.WallSpell && attackResolved)
        {
            AudioController.Play("Debuff");
            GlobalData.WallSpell = false;
            UIManagerCAMPAIGN.Instance.wallActivated.SetActive(false);
            CursorParticle.SetActive(false);
            GameObject wallFlame = GameObject.Find("WallFlame");
            Destroy(wallFlame);
            // The refund is the same per-zone cost that casting removed, capped at PLAYER_MANAMAX.
            // Cancelling right after casting restores the mana, unless the cap cuts it.
            GlobalData.PLAYER_MANA += LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE - 1, 0];
            if (GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX)
                GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
        }
        else
            AudioController.Play("NotGood");
    }

    //CURE SPELL
    void SpellCureAll()
    {
        // Unlike the wall and ice spells, the cure neither checks attackResolved nor has an active
        // state, so it can be cast repeatedly as long as mana allows.
        if (GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE - 1, 1])
        {
            GlobalData.statSpells[1]++;
            AudioController.Play("CastSpell");
            GlobalData.PLAYER_MANA -= LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE - 1, 1];
            GlobalData.PLAYER_MANA = (GlobalData.PLAYER_MANA < 0) ? 0 : GlobalData.PLAYER_MANA;
            UIManagerCAMPAIGN.Instance.UpdateManaBar();

            GameObject cureEffect = Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation) as GameObject;
            cureEffect.transform.parent = player.transform;
            cureEffect.transform.localPosition = new Vector3(0, 0, -4);
            cureEffect.name = "CureEffect";

            UIManagerCAMPAIGN.Instance.ActiveSpell2();

            // Poison is removed fully by clearing the flag and both poison values.
            GlobalData.isPoisoned = false;
            GlobalData.POISON_FORCE = 0;
            GlobalData.POISON_POWER = 0;
            // Gives back the attack bonus that weakness removed. With ResistWeakness the force is
            // added once; otherwise it is added twice.
            if (GlobalData.ResistWeakness)
                GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE;
            else
                GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE * 2;

            // Each point of PLAYER_ATTACK_BONUS adds 10% of base plus equipment attack. For
            // example, attack 20, equipment 5 and bonus 2 give val = 25 × 20 / 100 = 5, so the
            // total is 30.
            float val = ((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * (GlobalData.PLAYER_ATTACK_BONUS * 10f)) / 100f;
            GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + val;

            // Zeroed after the bonus is restored, so a second cure adds nothing more to the attack
            // bonus.
            GlobalData.WEAKNESS_FORCE = 0;

            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ColorRarityPlayer();
        }
        else
            AudioController.Play("NotGood");
    }

    //ICE SPELL
    void SpellIceBlast()
    {
        // Same gate as the wall spell, using column 2 of ManaCostBooks and IceSpell.
        if (GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE - 1, 2] && !GlobalData.IceSpell && attackResolved)
        {
            GlobalData.statSpells[2]++;
            AudioController.Play("CastSpell");
            GlobalData.PLAYER_MANA -= LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE - 1, 2];
            GlobalData.PLAYER_MANA = (GlobalData.PLAYER_MANA < 0) ? 0 : GlobalData.PLAYER_MANA;
            UIManagerCAMPAIGN.Instance.UpdateManaBar();
            UIManagerCAMPAIGN.Instance.ActiveSpell3();
            if (GlobalData.showCursorEffect)
                ShowParticle(1);
            // When cantRun is true, the blast resolves at once on the current board cursor
            // (boardX, boardY), without waiting for a path click.
            if (cantRun)
                ResolveIceSpell(GlobalData.boardX, GlobalData.boardY);
        }
        else if (GlobalData.IceSpell && attackResolved)
        {
            AudioController.Play("Debuff");
            GlobalData.IceSpell = false;
            UIManagerCAMPAIGN.Instance.iceActivated.SetActive(false);
            CursorParticle.SetActive(false);
            GameObject iceFlame = GameObject.Find("IceFlame");
            Destroy(iceFlame);
            // A cancel refunds column 2's cost, capped at PLAYER_MANAMAX, the same way as the wall
            // spell.
            GlobalData.PLAYER_MANA += LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE - 1, 2];
            if (GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX)
                GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
        }
        else
            AudioController.Play("NotGood");
    }

    //JUICE TAUX
    void UseChicken()
    {
        // The heal is the zone's ChickenGive value, or 20% of it rounded when cantRun is true. For
        // example, 45 gives 9 and 12 gives 2. -1 is passed as DrinkMe's second argument.
        UIManagerCAMPAIGN.Instance.EatChicken();
        int lifeChicken = 0;
        if (!cantRun)
        { lifeChicken = LevelData.ChickenGive[GlobalData.DUNGEON_MINIZONE - 1]; }
        else
        { lifeChicken = Mathf.RoundToInt(0.2f * LevelData.ChickenGive[GlobalData.DUNGEON_MINIZONE - 1]); }
        DrinkMe(lifeChicken, -1);
    }

    void UseMana()
    {
        // Mirrors UseChicken with the ManaGive table, passing 1 as DrinkMe's second argument. For
        // example, a ManaGive of 30 gives 6 when cantRun is true.
        UIManagerCAMPAIGN.Instance.BreakManaCharm();
        int lifeMana = 0;
        if (!cantRun)
        { lifeMana = LevelData.ManaGive[GlobalData.DUNGEON_MINIZONE - 1]; }
        else
        { lifeMana = Mathf.RoundToInt(0.2f * LevelData.ManaGive[GlobalData.DUNGEON_MINIZONE - 1]); }
        DrinkMe(lifeMana, 1);
    }

    /// <summary>
    /// Builds the step lists from the player to the clicked tile (boardX, boardY) and draws trace
    /// prefabs along them. Nothing happens while cantRun is true, on a dark tile, or when the
    /// player's own tile is clicked.
    /// </summary>
    void TracePath()
    {
        if (!cantRun && !LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY])
        {
            if (GlobalData.PlayerPosX != GlobalData.boardX || GlobalData.PlayerPosY != GlobalData.boardY)
            {
                //ici le Player c'est le joueur, donc 
                //je vais choper les données dans le tableau Data pour connaitre la position board du joueur et de la case cliquée;
                pathFound = PathFinder.FindPath(world, new Point3D(GlobalData.PlayerPosX, GlobalData.PlayerPosY, 0), new Point3D(GlobalData.boardX, GlobalData.boardY, 0));
                // The first node returned is the player's tile and each next node is one step
                // further. Only the first step is checked for a diagonal; later steps are treated
                // as straight.
                if (pathFound != null)
                {
                    aPathX.Clear();
                    aPathY.Clear();
                    aMobX.Clear();
                    aMobY.Clear();
                    aDir.Clear();
                    // c is always the index of the last entry added to aPathX and aPathY, so each
                    // new direction is measured from that entry.
                    int c = 0;
                    bool err = false;
                    bool sty = false;
                    //on créer les tracés de la première case choisit à partir de l'emplacement réel du joueur;
                    int actionCX = pathFound.next.position.X - pathFound.position.X; // if -1 left x, if 1 right x
                    int actionCY = pathFound.next.position.Y - pathFound.position.Y; // if -1 toward, if 1 bellow
                    int nbXV = Mathf.Abs(actionCX);
                    int nbYV = Mathf.Abs(actionCY);

                    // A diagonal first step is split into two straight steps through a free
                    // corner, trying the horizontal neighbour first. aDir codes are 0 for the
                    // start, 1 for x+1, 3 for x-1, 4 for y+1 and 2 for y-1.
                    if (nbXV == 1 && nbYV == 1)
                    {
                        //check if angle is free before drawing
                        if (world.PositionIsFree(new Point3D(GlobalData.PlayerPosX + actionCX, GlobalData.PlayerPosY, 0)))
                        {
                            aPathX.Add(GlobalData.PlayerPosX);
                            aPathY.Add(GlobalData.PlayerPosY);
                            aDir.Add(0);
                            aPathX.Add(GlobalData.PlayerPosX + actionCX);
                            aPathY.Add(GlobalData.PlayerPosY);
                            if (actionCX == 1)
                                { aDir.Add(1); }
                            else
                                { aDir.Add(3); }
                            // err marks that the corner was inserted, so the list already holds
                            // two entries and the diagonal node is handled next.
                            err = true;
                            c++;
                        }
                        else if (world.PositionIsFree(new Point3D(GlobalData.PlayerPosX, GlobalData.PlayerPosY + actionCY, 0)))
                        {
                            aPathX.Add(GlobalData.PlayerPosX);
                            aPathY.Add(GlobalData.PlayerPosY);
                            aDir.Add(0);
                            aPathX.Add(GlobalData.PlayerPosX);
                            aPathY.Add(GlobalData.PlayerPosY + actionCY);
                            if (actionCY == 1)
                                { aDir.Add(4); }
                            else
                                { aDir.Add(2); }
                            err = true;
                            c++;
                        }
                        else
                        {
                            // Neither corner is free, so sty stops all drawing and pathFound is
                            // cleared.
                            sty = true;
                            pathFound = null;
                        }
                    }

                    if (!sty)
                    {
                        // After a corner, the diagonal target is the third entry and its direction
                        // is measured from the corner at index 1. For example, from (5, 5) to (6,
                        // 6) through (6, 5), the step is y+1, giving aDir 4.
                        if (err)
                        {
                            pathFound = pathFound.next;
                            actionCX = pathFound.position.X - aPathX[1];
                            actionCY = pathFound.position.Y - aPathY[1];
                            aPathX.Add(pathFound.position.X);
                            aPathY.Add(pathFound.position.Y);
                            if (actionCX == 1)
                            { aDir.Add(1); }
                            else if (actionCX == -1)
                            { aDir.Add(3); }
                            else if (actionCY == 1)
                            { aDir.Add(4); }
                            else
                            { aDir.Add(2); }
                            c++;
                        }
                        else
                        {
                            // With a straight first step, the start gets direction 0 and the next
                            // node follows it.
                            aPathX.Add(GlobalData.PlayerPosX);
                            aPathY.Add(GlobalData.PlayerPosY);
                            aDir.Add(0);

                            pathFound = pathFound.next;

                            actionCX = pathFound.position.X - GlobalData.PlayerPosX;
                            actionCY = pathFound.position.Y - GlobalData.PlayerPosY;
                            aPathX.Add(pathFound.position.X);
                            aPathY.Add(pathFound.position.Y);
                            if (actionCX == 1)
                            { aDir.Add(1); }
                            else if (actionCX == -1)
                            { aDir.Add(3); }
                            else if (actionCY == 1)
                            { aDir.Add(4); }
                            else
                            { aDir.Add(2); }
                            c++;
                        }

                        //on boucle jusqu'à la fin des déplacements
                        while (pathFound.next != null)
                        {
                            // Any step that isn't x+1, x-1 or y+1 is recorded as 2.
                            pathFound = pathFound.next;
                            actionCX = pathFound.position.X - aPathX[c];
                            actionCY = pathFound.position.Y - aPathY[c];
                            aPathX.Add(pathFound.position.X);
                            aPathY.Add(pathFound.position.Y);
                            c++;
                            if (actionCX == 1)
                            {
                                aDir.Add(1);
                            }
                            else if (actionCX == -1)
                            {
                                aDir.Add(3);
                            }
                            else if (actionCY == 1)
                            {
                                aDir.Add(4);
                            }
                            else
                            {
                                aDir.Add(2);
                            }
                        }


                        // testValues parses the target tile's object entry into indexValues and
                        // values. indexValues[0] decides whether the target is a mob.
                        testValues(GlobalData.boardX, GlobalData.boardY);
                        int f = aPathX.Count - 1;
                        toMoveNumbers = aPathX.Count - 1;
                        // On a path without a mob, every tile between the start and the target
                        // gets a segment, and the target gets an end marker.
                        if (indexValues[0] != "MOB")
                        {
                            for (int i = 1; i < aPathX.Count-1; i++)
                            {
                                // The segment shape comes from the direction into tile i (aDir[i])
                                // and out of it (aDir[i + 1]). 0 and 1 are straight vertical and
                                // horizontal; 2 to 5 are corners. For example, moving y+1 then x+1
                                // gives 4 followed by 1, which selects prefab 2.
                                if (aDir[i] == 2 && aDir[i + 1] == 2 || aDir[i] == 4 && aDir[i + 1] == 4)
                                { numPrefab = 0; }
                                else if (aDir[i] == 1 && aDir[i + 1] == 1 || aDir[i] == 3 && aDir[i + 1] == 3)
                                { numPrefab = 1; }
                                else if (aDir[i] == 4 && aDir[i + 1] == 1 || aDir[i] == 3 && aDir[i + 1] == 2)
                                { numPrefab = 2; }
                                else if (aDir[i] == 2 && aDir[i + 1] == 1 || aDir[i] == 3 && aDir[i + 1] == 4)
                                { numPrefab = 3; }
                                else if (aDir[i] == 1 && aDir[i + 1] == 4 || aDir[i] == 2 && aDir[i + 1] == 3)
                                { numPrefab = 4; }
                                else if (aDir[i] == 1 && aDir[i + 1] == 2 || aDir[i] == 4 && aDir[i + 1] == 3)
                                { numPrefab = 5; }
                                else if (aDir[i] == 1 && aDir[i + 1] == 4 || aDir[i] == 2 && aDir[i + 1] == 3)
                                { numPrefab = 4; }

                                GameObject trace = Instantiate(GameData.inPathPrefabs[numPrefab], transform.position, transform.rotation) as GameObject;
                                trace.tag = "path";
                                trace.transform.position = new Vector3(aPathX[i] * 64, aPathY[i] * 64, -4);
                            }
                            GameObject last;
                            // The end marker is prefab 16 while the wall spell is active, 17 while
                            // the ice spell is active, and otherwise the arrow at aDir[f] + 5. For
                            // example, a final step of x-1 (3) uses prefab 8.
                            if (GlobalData.WallSpell)
                            { last = Instantiate(GameData.inPathPrefabs[16], transform.position, transform.rotation) as GameObject; }
                            else if (GlobalData.IceSpell)
                            { last = Instantiate(GameData.inPathPrefabs[17], transform.position, transform.rotation) as GameObject; }
                            else
                            { last = Instantiate(GameData.inPathPrefabs[aDir[f] + 5], transform.position, transform.rotation) as GameObject; }
                            last.tag = "path";
                            last.transform.position = new Vector3(GlobalData.boardX * 64, GlobalData.boardY * 64, -4);
                        }
                        else
                        {
                            // i is the last step before the mob and j is the mob tile. The weapon
                            // range of the player's class sets how many tiles in front of the mob
                            // become attack tiles in aMob.
                            int i = aPathX.Count - 2;
                            int j = aPathX.Count - 1;
                            int JjweapoRange = LevelData.playerRange[GlobalData.PLAYER_CLASSNUM];
                            int h = 0;

                            // Switches on the direction of the step into the mob. Walking back
                            // from the mob while range is left and the steps keep that direction,
                            // each tile that passes the dataTilesLayer check goes into aMob and
                            // uses one range point. The start's direction 0 ends the walk at the
                            // latest there.
                            switch (aDir[aPathX.Count - 1])
                            {
                                case 1:
                                    {
                                        while ((JjweapoRange != 0) & (aDir[i - h] == 1))
                                        {
                                            if (LevelData.dataTilesLayer[aPathX[j - h] - 1, aPathY[j - h]] != true)
                                            {
                                                aMobX.Add(aPathX[j - h] - 1);
                                                aMobY.Add(aPathY[j - h]);
                                                JjweapoRange--;
                                                h++;
                                            }
                                        }
                                        // The player stops one tile behind the last attack tile.
                                        // For example, with range 1 and a path along x+1 ending at
                                        // a mob on x = 10, tile 9 goes into aMob and PlayerMoveX
                                        // becomes 9 - 1 = 8.
                                        GlobalData.PlayerMoveX = aPathX[j - h] - 1;
                                        GlobalData.PlayerMoveY = aPathY[j - h];
                                        break;
                                    }
                                case 2:
                                    {
                                        while ((JjweapoRange != 0) & (aDir[i - h] == 2))
                                        {
                                            if (LevelData.dataTilesLayer[aPathX[j - h], aPathY[j - h] + 1] != true)
                                            {
                                                aMobX.Add(aPathX[j - h]);
                                                aMobY.Add(aPathY[j - h] + 1);
                                                JjweapoRange--;
                                                h++;
                                            }
                                        }
                                        GlobalData.PlayerMoveX = aPathX[j - h];
                                        GlobalData.PlayerMoveY = aPathY[j - h] + 1;
                                        break;
                                    }
                                case 3:
                                    {
                                        while ((JjweapoRange != 0) & (aDir[i - h] == 3))
                                        {
                                            if (LevelData.dataTilesLayer[aPathX[j - h] + 1, aPathY[j - h]] != true)
                                            {
                                                aMobX.Add(aPathX[j - h] + 1);
                                                aMobY.Add(aPathY[j - h]);
                                                JjweapoRange--;
                                                h++;
                                            }
                                        }
                                        GlobalData.PlayerMoveX = aPathX[j - h] + 1;
                                        GlobalData.PlayerMoveY = aPathY[j - h];
                                        break;
                                    }
                                case 4:
                                    {
                                        while ((JjweapoRange != 0) & (aDir[i - h] == 4))
                                        {
                                            if (LevelData.dataTilesLayer[aPathX[j - h], aPathY[j - h] - 1] != true)
                                            {
                                                aMobX.Add(aPathX[j - h]);
                                                aMobY.Add(aPathY[j - h] - 1);
                                                JjweapoRange--;
                                                h++;
                                            }
                                        }
                                        GlobalData.PlayerMoveX = aPathX[j - h];
                                        GlobalData.PlayerMoveY = aPathY[j - h] - 1;
                                        break;
                                    }
                            }

                            // Normal segments cover the tiles before the attack zone. The upper
                            // bound leaves out the last aMob.Count tiles before the target.
                            h = 1;
                            for (; h < (aPathX.Count - aMobX.Count) - 1; h++)
                            {
                                if (aDir[h] == 2 && aDir[h + 1] == 2 || aDir[h] == 4 && aDir[h + 1] == 4)
                                { numPrefab = 0; }
                                else if (aDir[h] == 1 && aDir[h + 1] == 1 || aDir[h] == 3 && aDir[h + 1] == 3)
                                { numPrefab = 1; }
                                else if (aDir[h] == 4 && aDir[h + 1] == 1 || aDir[h] == 3 && aDir[h + 1] == 2)
                                { numPrefab = 2; }
                                else if (aDir[h] == 2 && aDir[h + 1] == 1 || aDir[h] == 3 && aDir[h + 1] == 4)
                                { numPrefab = 3; }
                                else if (aDir[h] == 1 && aDir[h + 1] == 4 || aDir[h] == 2 && aDir[h + 1] == 3)
                                { numPrefab = 4; }
                                else if (aDir[h] == 1 && aDir[h + 1] == 2 || aDir[h] == 4 && aDir[h + 1] == 3)
                                { numPrefab = 5; }
                                else if (aDir[h] == 1 && aDir[h + 1] == 4 || aDir[h] == 2 && aDir[h + 1] == 3)
                                { numPrefab = 4; }

                                GameObject trace = Instantiate(GameData.inPathPrefabs[numPrefab], transform.position, transform.rotation) as GameObject;
                                trace.tag = "path";
                                trace.transform.position = new Vector3(aPathX[h] * 64, aPathY[h] * 64, -4);
                            }

                            // The attack zone uses straight prefab 11 for vertical and 10 for
                            // horizontal. The range walk keeps a single direction, so the zone has
                            // no corners.
                            h = (aPathX.Count - aMobX.Count) - 1;
                            for (; h < aPathX.Count-1 ; h++)
                            {
                                if (aDir[h] == 2 && aDir[h + 1] == 2 || aDir[h] == 4 && aDir[h + 1] == 4)
                                { numPrefab = 11; }
                                else if (aDir[h] == 1 && aDir[h + 1] == 1 || aDir[h] == 3 && aDir[h + 1] == 3)
                                { numPrefab = 10; }

                                GameObject crimson = Instantiate(GameData.inPathPrefabs[numPrefab], transform.position, transform.rotation) as GameObject;
                                crimson.tag = "path";
                                crimson.transform.position = new Vector3(aPathX[h] * 64, aPathY[h] * 64, -4);
                            }

                            // The mob end marker is prefab 17 for ice, 18 for either power spell
                            // flag, and otherwise aDir[f] + 11. For example, a final step of x+1
                            // (1) uses prefab 12.
                            f = aPathX.Count - 1;
                            GameObject lastV;
                            if (GlobalData.IceSpell)
                            { lastV = Instantiate(GameData.inPathPrefabs[17], transform.position, transform.rotation) as GameObject; }
                            else if (GlobalData.PowerSpell || GlobalData.PowerSpellAttack)
                            { lastV = Instantiate(GameData.inPathPrefabs[18], transform.position, transform.rotation) as GameObject; }
                            else
                            { lastV = Instantiate(GameData.inPathPrefabs[aDir[f] + 11], transform.position, transform.rotation) as GameObject; }
                            lastV.tag = "path";
                            lastV.transform.position = new Vector3(GlobalData.boardX * 64, GlobalData.boardY * 64, -4);
                        }
                    }
                }
            }
        }
    }

    void ReplaceVsMob()
    {
    }

    /// <summary>
    /// Destroys every object carrying the given tag. TracePath tags all its traces "path", so this
    /// call with "path" clears a drawn path.
    /// </summary>
    private void DestroyTagObjects(string tagName)
    {
        GameObject[] gameObjectArray = GameObject.FindGameObjectsWithTag(tagName);
        foreach (GameObject go in gameObjectArray)
        {
            Destroy(go);
        }
    }

    /// <summary>
    /// Splits the object-layer entry at (x, y) on chArray into indexValues. indexValues[0] is the
    /// kind compared with "MOB"; fields 1 to 3 are parsed into values[1..3].
    /// </summary>
    void testValues(int x, int y)
    {
        // int.Parse throws on any field that isn't an integer, so every entry needs at least four
        // fields with numbers in fields 1 to 3.
        indexValues = LevelData.dataObjectsLayer[x, y].Split(chArray);
        values[1] = int.Parse(indexValues[1]);
        values[2] = int.Parse(indexValues[2]);
        values[3] = int.Parse(indexValues[3]);
        // Fields 4 to 7 are read only when the entry has more than four parts. An entry with 5 to
        // 7 parts would index past the end of indexValues.
        if (indexValues.Length>4)
        {
            values[4] = int.Parse(indexValues[4]);
            values[5] = int.Parse(indexValues[5]);
            values[6] = int.Parse(indexValues[6]);
            values[7] = int.Parse(indexValues[7]);
        }
    }

}
