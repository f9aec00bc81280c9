/*
 * Resets board and fight state between levels, and sorts monsters into rarity tiers from 0 to 3
 * using the dungeon zone, the DRAGON and VOID flags and the monster's level against multiples of
 * quart and BOSSLEVEL, then tints them to match. Floating number prefabs are spawned for damage,
 * potions and heals, with each digit shown as a separate child sprite looked up by a name such as
 * "GreenNumber7". KillTheMob settles a won fight: it updates charges, bonuses, life and map data,
 * then either wins the level or drops loot, and only then removes the monster from listMonsters.
 * The style toggle and GoReload save progress and reload the "DungeonBoardRPG" scene. Most state
 * is shared through GlobalData, LevelData and fields such as mobRarity, counterlife and
 * multiScriptLife.
 */
using System;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public partial class GameManagerRPG : MonoBehaviour
{
    /// <summary>
    /// Puts level and fight state back to its starting values: clears the path and monster lists,
    /// reallocates every layer array, hides dice and hands, and clears every fight modifier, ending
    /// with attackResolved set to true and firstHit set to true.
    /// </summary>
    private void ZeroAll()
    {
        GlobalData.TotalBonusDef = 0;
        aPathX.Clear();
        aPathY.Clear();
        aDir.Clear();
        aMobX.Clear();
        aMobY.Clear();
        listMonsters.Clear();
        listHidden.Clear();
        listItems.Clear();
        GlobalData.doorsKey[0] = 0;
        GlobalData.doorsKey[1] = 0;
        GlobalData.doorsKey[2] = 0;
        // The floor layer is one cell larger in each direction (37x33) than the other 36x32
        // layers, and the LevelData arrays below use the 36x32 size.
        tilesLayer = new GameObject[36, 32];
        floorLayer = new GameObject[37, 33];
        objectsLayer = new GameObject[36, 32];
        darksLayer = new GameObject[36, 32];
        LevelData.dataTilesLayer = new bool[36, 32];
        LevelData.dataSpecialTilesLayer = new int[36, 32];
        LevelData.dataRandomLayer = new bool[36, 32];
        LevelData.dataObjectsLayer = new string[36, 32];
        LevelData.dataDarksLayer = new bool[36, 32];
        LevelData.dataFullLayer = new bool[36, 32];
        LevelData.levelColumns = null;
        LevelData.levelRows = null;
        LevelData.indexValues = null;
        humanHand.SetActive(false);
        monsterHand.SetActive(false);
        dice[4].SetActive(false);
        // Only dice 2 and 3 are reset here: each copies its position and rotation from dice[i +
        // 5], which is dice 7 and 8, so the dice array needs at least nine entries.
        for (int i = 2; i < 4; i++)
        {
            dice[i].SetActive(false);
            dice[i].transform.position = dice[i + 5].transform.position;
            dice[i].transform.rotation = dice[i + 5].transform.rotation;
        }
        // Dice 0 and 1, the click prompt and the shadows are hidden only when showdiceroll is off,
        // so they stay as they are when it is on.
        if (!GlobalData.showdiceroll)
        {
            ClickDice.SetActive(false);
            playerShadow1.SetActive(false);
            playerShadow2.SetActive(false);
            dice[0].SetActive(false);
            dice[1].SetActive(false);
        }
        diceBar.SetActive(false);
        UIManagerRPG.inFight = false;
        firstHit = true;
        cantRun = false;
        inFight = false;
        modif_FirstStrike = false;
        modif_PlayerDamages = 0;
        modif_MobDamages = 0;
        modif_PlayerDefense = 0;
        modif_MobDefense = 0;
        modif_MobParade = false;
        modif_PlayerParade = false;
        modif_MobSuperParade = false;
        modif_PlayerSuperParade = false;
        modif_PlayerAttack = 0;
        modif_MobAttack = 0;
        modif_MobVsType = new int[5];
        modif_PlayerVsType = new int[5];
        cantHitKey = false;
        attackResolved = true;
    }

    /// <summary>
    /// Sets mobRarity for one monster and tints it. Inside each zone the if/else chain picks one of
    /// four modes: DRAGON 0 without VOID, DRAGON nonzero without VOID, DRAGON 0 with VOID, and
    /// otherwise DRAGON nonzero with VOID. The last case is the unbraced else at the end of each
    /// zone. A zone outside 1 to 4 leaves mobRarity at whatever the previous call set, and that
    /// value is still passed to ColorRarity.
    /// </summary>
    private void TestRarity(GameObject Mobinou, int moblevel)
    {
        switch (GlobalData.DUNGEON_ZONE)
        {
            //DUNGEON ZONE 1
            case 1:

                //Standard Level
                if (GlobalData.DRAGON == 0 & !GlobalData.VOID)
                {
                    // In this mode the boss test and the quart * 4 test give the same result. For
                    // example, with quart 5 a level 20 monster gets rarity 1 and a level 19
                    // monster gets 0.
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 1; }
                    else if (moblevel >= (quart * 4)) { mobRarity = 1; }
                    else {mobRarity = 0;}
                }
                else
                    //Ultimate Level
                    if (!GlobalData.VOID)
                {
                    // With quart 5, a level 12 monster fails 20 and passes 10, so it gets rarity
                    // 1. In the last mode for this zone, levels from quart * 3 up get rarity 2 and
                    // the boss gets 3.
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 2; }
                    else if (moblevel >= (quart * 4)) { mobRarity = 2; }
                    else if (moblevel >= (quart * 2)) { mobRarity = 1; }
                    else { mobRarity = 0; }
                }
                else
                    //True Level
                    if (GlobalData.DRAGON == 0 & GlobalData.VOID)
                {
                    // In this mode no monster gets a rarity below 1.
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 2; }
                    else if (moblevel >= (quart * 4)) { mobRarity = 2; }
                    else { mobRarity = 1; }
                }
                else
                    //Ultimate & True
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 3; }
                    else if (moblevel >= (quart * 3)) { mobRarity = 2; }
                    else { mobRarity = 1; }
                break;


            //DUNGEON ZONE 2
            case 2:

                //Standard Level
                if (GlobalData.DRAGON == 0 & !GlobalData.VOID)
                {
                    // In this zone the boss is already rarity 2 in the first mode. In the last
                    // mode, levels from quart * 4 get rarity 3, levels from quart * 2 get 2, and
                    // lower levels get 1.
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 2; }
                    else if (moblevel >= (quart * 3)) { mobRarity = 1; }
                    else { mobRarity = 0; }
                }
                else
                    //Ultimate Level
                    if (!GlobalData.VOID)
                {
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 2; }
                    else if (moblevel >= (quart * 3)) { mobRarity = 2; }
                    else if (moblevel >= (quart * 2)) { mobRarity = 1; }
                    else { mobRarity = 0; }
                }
                else
                    //True Level
                    if (GlobalData.DRAGON == 0 & GlobalData.VOID)
                {
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 2; }
                    else if (moblevel >= (quart * 3)) { mobRarity = 2; }
                    else { mobRarity = 1; }
                }
                else
                    //Ultimate & True
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 3; }
                    else if (moblevel >= (quart * 4)) { mobRarity = 3; }
                    else if (moblevel >= (quart * 2)) { mobRarity = 2; }
                else { mobRarity = 1; }
                break;


            //DUNGEON ZONE 3
            case 3:

                //Standard Level
                if (GlobalData.DRAGON == 0 & !GlobalData.VOID)
                {
                    // In this zone's first mode, a level 14 monster with quart 5 passes 10 but
                    // fails 20, so it gets rarity 1.
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 2; }
                    else if (moblevel >= (quart * 4)) { mobRarity = 2; }
                    else if (moblevel >= (quart * 2)) { mobRarity = 1; }
                    else { mobRarity = 0; }
                }
                else
                    //Ultimate Level
                    if (!GlobalData.VOID)
                {
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 3; }
                    else if (moblevel >= (quart * 2)) { mobRarity = 2; }
                    else { mobRarity = 1; }
                }
                else
                    //True Level
                    if (GlobalData.DRAGON == 0 & GlobalData.VOID)
                {
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 3; }
                    else if (moblevel >= (quart * 2)) { mobRarity = 2; }
                    else { mobRarity = 1; }
                }
                else
                    //Ultimate & True
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 3; }
                    else if (moblevel >= (quart * 3)) { mobRarity = 3; }
                    else if (moblevel >= (quart * 2)) { mobRarity = 2; }
                    else { mobRarity = 1; }
                break;



            //DUNGEON ZONE 4
            case 4:

                //Standard Level
                if (GlobalData.DRAGON == 0 & !GlobalData.VOID)
                {
                    // In this zone the boss is always rarity 3. In the last mode, levels from
                    // quart * 2 get rarity 3 and every other monster gets 2.
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 3; }
                    else if (moblevel >= (quart * 3)) { mobRarity = 2; }
                    else if (moblevel >= (quart * 2)) { mobRarity = 1; }
                    else { mobRarity = 0; }
                }
                else
                    //Ultimate Level
                    if (!GlobalData.VOID)
                {
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 3; }
                    else if (moblevel >= (quart * 4)) { mobRarity = 3; }
                    else if (moblevel >= (quart * 2)) { mobRarity = 2; }
                    else { mobRarity = 1; }
                }
                else
                    //True Level
                    if (GlobalData.DRAGON == 0 & GlobalData.VOID)
                {
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 3; }
                    else if (moblevel >= (quart * 4)) { mobRarity = 3; }
                    else if (moblevel >= (quart * 2)) { mobRarity = 2; }
                    else { mobRarity = 1; }
                }
                else
                    //Ultimate & True
                    if (moblevel >= GlobalData.BOSSLEVEL) { mobRarity = 3; }
                    else if (moblevel >= (quart * 2)) { mobRarity = 3; }
                    else { mobRarity = 2; }
                break;

        }
        // mobRarity is a field, so it still holds this monster's tier after the call returns.
        ColorRarity(Mobinou, mobRarity);
    }

    /// <summary>
    /// rari indexes activeMobColor, so it must lie within that array. Only the fifth tk2dSprite
    /// found among the monster's children (index 4) is tinted, so every monster prefab needs at
    /// least five sprites. A null monster is skipped.
    /// </summary>
    private void ColorRarity(GameObject monsto, int rari)
    {

        if (monsto != null)
        {
            tk2dSprite[] dadada = monsto.GetComponentsInChildren<tk2dSprite>();
            dadada[4].color = activeMobColor[rari];
        }

    }

    private void ColorRarityPlayer()
    {

        if (player != null)
        {

            // The rarity comes from the die the player has currently chosen, not from any monster.
            int rari = GameRPGData.playerDice[GlobalData.diceChosen].rarity;

            // While Vanish is active, neither the shadow nor the player's sprite colour is
            // changed, so whatever tint Vanish set stays in place.
            if (!GlobalData.POWER_Vanish)
            {
                ombre.color = activeMobColor[rari];
            }

            // Poison is checked before weakness, so a player with both gets the green tint.
            if (GlobalData.POISON_FORCE > 0 & !GlobalData.POWER_Vanish)
            {
                player.GetComponent<tk2dSprite>().color = new Color(0.3f, 1f, 0.3f, 1f);
            }
            else if (GlobalData.WEAKNESS_FORCE > 0 & !GlobalData.POWER_Vanish)
            {
                player.GetComponent<tk2dSprite>().color = new Color(1f, 0.3f, 0.3f, 1f);
            }
            else
            {
                if (!GlobalData.POWER_Vanish)
                {
                    player.GetComponent<tk2dSprite>().color = Color.white;
                }
            }
            // initFace runs even under Vanish, so the portrait always follows the current poison,
            // weakness and fight state.
            initFace();
        }
    }

    /// <summary>
    /// Ends the wall spell on one cell. objectsLayer at that cell must hold an object, because it
    /// is dereferenced without a null check.
    /// </summary>
    private void DestroyItem(int itemx, int itemy)
    {
        AudioController.Play("DestroyWall");
        UIManagerRPG.Instance.wallActivated.SetActive(false);
        GlobalData.WallSpell = false;
        CursorParticle.SetActive(false);
        DestroyTagObjects("path");
        // KillTheMob and stopFire write this same value when they clear a cell's object.
        LevelData.dataObjectsLayer[itemx, itemy] = "0-0-0-1";
        world.MarkPosition(new Point3D(itemx, itemy, 0), false);
        // kill the object
        GameObject baba = objectsLayer[itemx, itemy];
        ZoomIcon testTest = baba.AddComponent<ZoomIcon>();
        baba.transform.position = new Vector3(baba.transform.position.x, baba.transform.position.y, -5f);
        // The ZoomIcon component and the z of -5 apply during the one second before Destroy
        // removes the object.
        Destroy(baba,1f);

    }

    /// <summary>
    /// Flips VISUALIZATION_MODE: 0 becomes 1, and any other value becomes 0. The label and icon are
    /// set to match. It saves the point and the player prefs and then calls GoReload, which repeats
    /// the inventory conversion, WhereAreMyEpics, PlaceDamagedMobs and SavePoint.
    /// </summary>
    private void ChangeStyle()
    {
        if (GlobalData.VISUALIZATION_MODE == 0)
        {
            txtStyle.text = "BOARD STYLE";
            txtStyle.Commit();
            icoStyle.spriteId = 8;
            GlobalData.VISUALIZATION_MODE = 1;
        }
        else
        {
            txtStyle.text = "PAPER STYLE";
            txtStyle.Commit();
            icoStyle.spriteId = 9;
            GlobalData.VISUALIZATION_MODE = 0;
        }
        GlobalData.reloadBoard = true;
        GlobalData.ReloadSavePointRPG = true;
        Inventory.Instance.ConvertInventoryToText();
        WhereAreMyEpics();
        PlaceDamagedMobs();
        SaveLevel.SavePoint();
        SaveLevel.SavePlayerPrefs();
        GoReload();
    }

    private void ChangeMusic()
    {
        GlobalData.MusicVolume = musicSlide.Value;
        AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
    }

    private void ChangeSound()
    {
        GlobalData.SoundVolume = soundSlide.Value;
        AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
        // The click plays after the new SFX volume is set, so it is heard at the new level.
        AudioController.Play("Click");
    }

    /// <summary>
    /// Every save step has to run before LoadLevel, because loading the scene replaces the current
    /// one. MOB_LIFE is set to 0 and the save point is marked as existing before the board is
    /// rebuilt.
    /// </summary>
    private void GoReload()
    {
        GlobalData.reloadBoard = true;
        Inventory.Instance.ConvertInventoryToText();
        WhereAreMyEpics();
        PlaceDamagedMobs();
        SaveLevel.SavePoint();
        GlobalData.ExistSavePointRPG = true;
        GlobalData.questionAsk = false;
        GlobalData.MOB_LIFE = 0;
        PrepReload();
        LoadingTXT.SetActive(true);
        Application.LoadLevel("DungeonBoardRPG");
    }

    /// <summary>
    /// Fills the six damage faces and six effect faces of the first die in the set for the current
    /// class. The set is switched on first because GetComponentsInChildren without includeInactive
    /// skips inactive objects, and it is switched off again when done.
    /// </summary>
    private void initDiceSet1()
    {
        set1.SetActive(true);
        int i = 0;
        // playerDiceSet is indexed by slot and class, and the id it returns selects an entry in
        // playerDice.
        dieDamageNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[i, GlobalData.PLAYER_CLASSNUM]].dieDamage;
        dieEffectNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[i, GlobalData.PLAYER_CLASSNUM]].dieEffect;
        dieRarity = GameRPGData.playerDice[GlobalData.playerDiceSet[i, GlobalData.PLAYER_CLASSNUM]].rarity;
        for (int j = 0; j < 6; j++)
        {
            dice1Sprites = set1damage[j].GetComponentsInChildren<tk2dSprite>();
            dice2Sprites = set1effect[j].GetComponentsInChildren<tk2dSprite>();
            // On each face, child sprite 2 shows the rarity frame and child sprite 3 shows the
            // symbol. The values in damageDice and effectDice start at 1, hence the - 1 when they
            // index the symbol tables.
            dice1Sprites[2].spriteId = numIDRarity[dieRarity];
            dice1Sprites[3].spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, j] - 1];
            dice2Sprites[2].spriteId = numIDRarity[dieRarity];
            dice2Sprites[3].spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, j] - 1];
        }
        set1.SetActive(false);
    }

    /// <summary>
    /// Same as initDiceSet1, but for slot 1 of playerDiceSet and the set2 objects.
    /// </summary>
    private void initDiceSet2()
    {
        set2.SetActive(true);
        int i = 1;
        dieDamageNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[i, GlobalData.PLAYER_CLASSNUM]].dieDamage;
        dieEffectNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[i, GlobalData.PLAYER_CLASSNUM]].dieEffect;
        dieRarity = GameRPGData.playerDice[GlobalData.playerDiceSet[i, GlobalData.PLAYER_CLASSNUM]].rarity;
        for (int j = 0; j < 6; j++)
        {
            dice1Sprites = set2damage[j].GetComponentsInChildren<tk2dSprite>();
            dice2Sprites = set2effect[j].GetComponentsInChildren<tk2dSprite>();
            dice1Sprites[2].spriteId = numIDRarity[dieRarity];
            dice1Sprites[3].spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, j] - 1];
            dice2Sprites[2].spriteId = numIDRarity[dieRarity];
            dice2Sprites[3].spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, j] - 1];
        }
        set2.SetActive(false);
    }

    private void ToCredits()
    {
        GlobalData.questionAsk = false;
        AudioController.Play("Click");
        Dialog(126);
    }

    /// <summary>
    /// Shows a floating number over the player. A negative life selects red prefab 4 and a
    /// non-negative one green prefab 5. Mathf.Sign returns 1 for zero, so 0 shows in green. Type 1
    /// switches to blue prefab 20, type -1 skips the hit effect, and any other type spawns
    /// playerPrefabs[3 + type].
    /// </summary>
    public void DrinkMe(int life, int type)
    {

        var unit100TooLow = false;
        var unitTooLow = false;
        var color = Mathf.Sign(life) == -1 ? "Red" : "Green";
        var prefabNumber = color == "Red" ? 4 : 5;

        if (type == 1)
        {
            color = "Blue";
            prefabNumber = 20;
        }
        // counterlife runs 1, 2, 1, 2 because it is reset to 0 after reaching 2, so at most two
        // names alternate. numberName keeps the latest name for code that looks the object up.
        counterlife++;

        GameObject myLife2 = Instantiate(GameData.inBoardPrefabs[prefabNumber], player.transform.position, transform.rotation) as GameObject;
        myLife2.transform.position = new Vector3(player.transform.position.x - 8f, player.transform.position.y + 16f, -10f);
        myLife2.name = "lifeNumber" + counterlife;
        numberName = "lifeNumber" + counterlife;
        // Red values are negated so that the digit arithmetic below works on a positive number.
        life = color == "Red" ? -life : life;

        if (type != -1)
        {
            hitPlayer = Instantiate(LevelData.playerPrefabs[(3 + type)], player.transform.position, transform.rotation) as GameObject;
            hitPlayer.transform.parent = player.transform;
            hitPlayer.transform.localPosition = new Vector3(0f, 0f, -5f);
            hitPlayer.name = "hitPlayer";
            hitPlayerName = "hitPlayer";
        }

        // Shows up to three digits, right-aligned into sprites 3, 2 and 1. For 123 the three
        // sprites show 3, 2 and 1. For 57 the hundreds digit is 0, so sprite 2 shows 7 and sprite
        // 1 shows 5. For 8, sprite 1 alone shows 8. For 105 the tens digit is 0 but the hundreds
        // digit is not, so all three are used.
        int number1 = life % 10;
        int number10 = (life / 10) % 10;
        int number100 = (life / 100) % 10;
        if (number10 < 1)
        {
            unitTooLow = true;
        }
        if (number100 < 1)
        {
            unit100TooLow = true;
        }

        multiScriptLife = myLife2.GetComponentsInChildren<tk2dSprite>();

        if (!unit100TooLow)
        {
            int rightID1 = multiScriptLife[3].GetSpriteIdByName(color + "Number" + number1);
            multiScriptLife[3].spriteId = rightID1;
            int rightID2 = multiScriptLife[2].GetSpriteIdByName(color + "Number" + number10);
            multiScriptLife[2].spriteId = rightID2;
            int rightID3 = multiScriptLife[1].GetSpriteIdByName(color + "Number" + number100);
            multiScriptLife[1].spriteId = rightID3;
        }
        else if (!unitTooLow)
        {
            int rightID2b = multiScriptLife[2].GetSpriteIdByName(color + "Number" + number1);
            multiScriptLife[2].spriteId = rightID2b;
            int rightID3b = multiScriptLife[1].GetSpriteIdByName(color + "Number" + number10);
            multiScriptLife[1].spriteId = rightID3b;
        }
        else
        {
            int rightID3d = multiScriptLife[1].GetSpriteIdByName(color + "Number" + number1);
            multiScriptLife[1].spriteId = rightID3d;
        }

        if (counterlife == 2)
        {
            counterlife = 0;
        }


    }

    /// <summary>
    /// Same three-digit green display as DrinkMe, placed 9 units below the active monster. It does
    /// not set a name or use counterlife, and it assumes life is not negative.
    /// </summary>
    void HealMob(int life)
    {
        var unit100TooLow = false;
        var unitTooLow = false;
        var color = "Green";
        var prefabNumber = 5;


        GameObject myLife2b = Instantiate(GameData.inBoardPrefabs[prefabNumber], activeMob.transform.position, transform.rotation) as GameObject;
        myLife2b.transform.position = new Vector3(activeMob.transform.position.x - 8f, activeMob.transform.position.y - 9f, -10f);

        int number1 = life % 10;
        int number10 = (life / 10) % 10;
        int number100 = (life / 100) % 10;
        if (number10 < 1)
        {
            unitTooLow = true;
        }
        if (number100 < 1)
        {
            unit100TooLow = true;
        }

        multiScriptLife = myLife2b.GetComponentsInChildren<tk2dSprite>();

        if (!unit100TooLow)
        {
            int rightID1 = multiScriptLife[3].GetSpriteIdByName(color + "Number" + number1);
            multiScriptLife[3].spriteId = rightID1;
            int rightID2 = multiScriptLife[2].GetSpriteIdByName(color + "Number" + number10);
            multiScriptLife[2].spriteId = rightID2;
            int rightID3 = multiScriptLife[1].GetSpriteIdByName(color + "Number" + number100);
            multiScriptLife[1].spriteId = rightID3;
        }
        else if (!unitTooLow)
        {
            int rightID2b = multiScriptLife[2].GetSpriteIdByName(color + "Number" + number1);
            multiScriptLife[2].spriteId = rightID2b;
            int rightID3b = multiScriptLife[1].GetSpriteIdByName(color + "Number" + number10);
            multiScriptLife[1].spriteId = rightID3b;
        }
        else
        {
            int rightID3d = multiScriptLife[1].GetSpriteIdByName(color + "Number" + number1);
            multiScriptLife[1].spriteId = rightID3d;
        }
    }

    /// <summary>
    /// Same as HealMob, but placed under the player.
    /// </summary>
    void HealPlayer(int life)
    {
        var unit100TooLow = false;
        var unitTooLow = false;
        var color = "Green";
        var prefabNumber = 5;


        GameObject myLife2b = Instantiate(GameData.inBoardPrefabs[prefabNumber], player.transform.position, transform.rotation) as GameObject;
        myLife2b.transform.position = new Vector3(player.transform.position.x - 8f, player.transform.position.y - 9f, -10f);

        int number1 = life % 10;
        int number10 = (life / 10) % 10;
        int number100 = (life / 100) % 10;
        if (number10 < 1)
        {
            unitTooLow = true;
        }
        if (number100 < 1)
        {
            unit100TooLow = true;
        }

        multiScriptLife = myLife2b.GetComponentsInChildren<tk2dSprite>();

        if (!unit100TooLow)
        {
            int rightID1 = multiScriptLife[3].GetSpriteIdByName(color + "Number" + number1);
            multiScriptLife[3].spriteId = rightID1;
            int rightID2 = multiScriptLife[2].GetSpriteIdByName(color + "Number" + number10);
            multiScriptLife[2].spriteId = rightID2;
            int rightID3 = multiScriptLife[1].GetSpriteIdByName(color + "Number" + number100);
            multiScriptLife[1].spriteId = rightID3;
        }
        else if (!unitTooLow)
        {
            int rightID2b = multiScriptLife[2].GetSpriteIdByName(color + "Number" + number1);
            multiScriptLife[2].spriteId = rightID2b;
            int rightID3b = multiScriptLife[1].GetSpriteIdByName(color + "Number" + number10);
            multiScriptLife[1].spriteId = rightID3b;
        }
        else
        {
            int rightID3d = multiScriptLife[1].GetSpriteIdByName(color + "Number" + number1);
            multiScriptLife[1].spriteId = rightID3d;
        }
    }

    /// <summary>
    /// Settles a won fight. numMob must keep indexing the killed monster until the RemoveAt at the
    /// end, because the bar, the loot rarity and the win test all read listMonsters before it is
    /// removed.
    /// </summary>
    private void KillTheMob()
    {
        finishingFight = true;
        PlaceEffectMob(6);
        AddAltPower();
        GlobalData.weaponCharge++;
        GlobalData.armorCharge++;
        GlobalData.accessoryCharge++;
        // A power's mini icon appears once its charge reaches 3, unless that power is -1.
        if (GlobalData.weaponCharge >= 3 & GlobalData.weaponPower != -1) { miniPower[0].SetActive(true); }
        if (GlobalData.armorCharge >= 3 & GlobalData.armorPower != -1) { miniPower[1].SetActive(true); }
        if (GlobalData.accessoryCharge >= 3 & GlobalData.accessoryPower != -1) { miniPower[2].SetActive(true); }

        //DECREMENT ATTACK BONUS
        if (GlobalData.MOB_TYPE == 4 & GlobalData.BonusPlant || GlobalData.MOB_TYPE == 1 &
                GlobalData.BonusEarth)
        {

            GlobalData.PLAYER_ATTACK_BONUS -= 1;
            // Each bonus point adds 10% of base attack plus equipment. For example, attack 10,
            // equipment 2 and a bonus of 2 give 12 + 12 * 20 / 100 = 14.4.
            float percentPlayerBonus2 = (float)GlobalData.PLAYER_ATTACK + (float)GlobalData.PLAYER_ATTACK_BONUS_EQUIP +
                ((float)GlobalData.PLAYER_ATTACK + (float)GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * ((float)GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
            GlobalData.PLAYER_ATTACK_TOTAL = percentPlayerBonus2;
        }

        if (GlobalData.MOB_TYPE == 5 & GlobalData.BonusUndead)
        {
            GlobalData.PLAYER_ATTACK_BONUS -= 2;
            float percentPlayerBonus3 = (float)GlobalData.PLAYER_ATTACK + (float)GlobalData.PLAYER_ATTACK_BONUS_EQUIP +
                ((float)GlobalData.PLAYER_ATTACK + (float)GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * ((float)GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
            GlobalData.PLAYER_ATTACK_TOTAL = percentPlayerBonus3;
        }


        plusB = 0;
        if (GlobalData.BonusRestoreLife)
        {
            // Each active bonus adds 20% of max life, rounded, and life is capped at the maximum.
            plusB += Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 20f / 100);
            GlobalData.PLAYER_LIFE = (GlobalData.PLAYER_LIFE + plusB);

            if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
            {
                GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
            }
        }

        if (GlobalData.BonusLifeAfterFight)
        {
            // plusB adds up both bonuses only to decide whether to show a heal. For example, a
            // LIFEMAX of 37 gives 7.4, which rounds to 7 per bonus.
            int bonusLife = Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 20f / 100);
            plusB += bonusLife;
            GlobalData.PLAYER_LIFE = (GlobalData.PLAYER_LIFE + bonusLife);

            if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
            {
                GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
            }
        }

        // If both bonuses round to 0, as with a LIFEMAX of 2 (0.4 rounds to 0), nothing is shown.
        // Invoke calls these by name, so renaming ModifLife2 or ShowAfterLife stops them from
        // running.
        if (plusB > 0 ) {
            Invoke("ModifLife2", 1);
            Invoke("ShowAfterLife", 1);
        }
        listMonsters[numMob].mobBar.SetActive(false);
        // The shadow goes back to the colour for rariplayer once the fight ends.
        ombre.color = activeMobColor[rariplayer];
        world.MarkPosition(new Point3D(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, 0), false);
        LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY] = "0-0-0-1";

        if (!GlobalData.clickdicebar)
        {
            Invoke("RemoveDice", 2f);
        }
        else
        {
            clickDismiss.SetActive(true);
            fondNoirTotalF.SetActive(true);
        }

        // toReplaceX and toReplaceY are read at the same index as toReplace, so all three lists
        // must be the same length.
        for (int i = 0; i < toReplace.Count; i++)
        {
            LevelData.dataObjectsLayer[toReplaceX[i], toReplaceY[i]] = toReplace[i];
        }
        // The killed monster is still in listMonsters at this point, so a count of 1 or less means
        // it was the last one. Either a boss level or the last kill wins the level, but only while
        // the player's life is above zero. Loot drops only when the level is not won.
        if (GlobalData.MOB_LEVEL >= GlobalData.BOSSLEVEL & GlobalData.PLAYER_LIFE > 0.0f)
        {
            UIManagerRPG.Instance.WinLevel();
        }
        else if (listMonsters.Count <= 1 & GlobalData.PLAYER_LIFE > 0.0f)
        {
            UIManagerRPG.Instance.WinLevel();
        }
        else
        {
            UIManagerRPG.Instance.UpdatePlayerStats();
            DropLoot(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, listMonsters[numMob].mobRarity);
        }


        GlobalData.boardX = GlobalData.MOB_LOCX;
        GlobalData.boardY = GlobalData.MOB_LOCY;
        UIManagerRPG.Instance.refreshInfo();
        listMonsters.RemoveAt(numMob);
    }

    /// <summary>
    /// When infostart is set, each call hides the current infoSpot panel and shows the next one.
    /// After the sixth panel (infoCompteur reaches 6) it unlocks input and hides the dark overlay.
    /// Otherwise it unlocks at once and destroys myInfo.
    /// </summary>
    void OffInfo()
    {
        if (infostart)
        {
            infoSpot[infoCompteur].SetActive(false);
            infoCompteur++;
            if (infoCompteur == 6)
            {
                GlobalData.questionAsk = false;
                cantRun = false;
                cantHitKey = false;
                cantClick = false;
                fondNoirTotal.SetActive(false);
            }
            else
            {
                AudioController.Play("Toggle");
                infoSpot[infoCompteur].SetActive(true);
            }
        }
        else
        {
            GlobalData.questionAsk = false;
            cantRun = false;
            cantHitKey = false;
            cantClick = false;
            fondNoirTotal.SetActive(false);
            Destroy(myInfo);
        }
    }

    void nada()
    {
    }
    /// <summary>
    /// Places the active protection icons side by side without gaps, in the order antidote,
    /// vaccine, divine light. For example, with only Vaccine and DivineLight active they take
    /// miniPowerPos[0] and [1]. miniActive ends as the number shown.
    /// </summary>
    private void placeBackMini()
    {
        aprotectPoison.SetActive(false);
        aprotectUndead.SetActive(false);
        adivineLight.SetActive(false);
        miniActive = 0;

        if (GlobalData.POWER_Antidote)
        {
            aprotectPoison.SetActive(true);
            aprotectPoison.transform.localPosition = miniPowerPos[miniActive];
            miniActive++;
        }

        if (GlobalData.POWER_Vaccine)
        {
            aprotectUndead.SetActive(true);
            aprotectUndead.transform.localPosition = miniPowerPos[miniActive];
            miniActive++;
        }

        if (GlobalData.POWER_DivineLight)
        {
            adivineLight.SetActive(true);
            adivineLight.transform.localPosition = miniPowerPos[miniActive];
            miniActive++;
        }
    }



    /// <summary>
    /// Picks numIDFace[class, gender, state]. Gender is 1 only for the exact string "Female". The
    /// states are: 0 calm, 1 in a fight, 2 poisoned, 3 weakened, 4 in a fight and poisoned, 5 in a
    /// fight and weakened. Poison takes priority over weakness.
    /// </summary>
    private void initFace()
    {
        int genderFace = 0;
        if (GlobalData.PLAYER_GENDER == "Female")
        {
            genderFace = 1;
        }
        int stateFace = 0;
        if (inFight & (GlobalData.POISON_FORCE > 0))
        {
            stateFace = 4;
        }
        else if (inFight & (GlobalData.WEAKNESS_FORCE > 0))
        {
            stateFace = 5;
        }
        else if (inFight)
        {
            stateFace = 1;
        }
        else if (GlobalData.POISON_FORCE > 0)
        {
            stateFace = 2;
        }
        else if (GlobalData.WEAKNESS_FORCE > 0)
        {
            stateFace = 3;
        }
        playerFace.spriteId = numIDFace[GlobalData.PLAYER_CLASSNUM, genderFace, stateFace];
    }

    void stopFire(int iciX, int iciY)
    {
        // Cells are 64 units wide, so cell (5, 3) maps to (320, 192).
        var posX = iciX * 64;
        var posY = iciY * 64;

        UIManagerRPG.Instance.iceActivated.SetActive(false);
        AudioController.Play("IceSpell");
        // Invoke finds soundOffFire by its name string, so renaming that method would silence the
        // sound without any compile error.
        Invoke("soundOffFire", 1f);
        GameObject toKill = GameObject.Find("IceFlame"); Destroy(toKill);
        GlobalData.IceSpell = false;
        GameObject myAttackParticleA = Instantiate(GameData.effectsPrefabs[2], transform.position, transform.rotation) as GameObject;
        myAttackParticleA.transform.position = new Vector3(posX, posY, -4f);
        myAttackParticleA.name = "IceSpellEffect";
        LevelData.dataObjectsLayer[iciX, iciY] = "0-0-0-1";
        LevelData.dataTilesLayer[iciX, iciY] = false;
        LevelData.dataSpecialTilesLayer[iciX, iciY] = 0;
        world.MarkPosition(new Point3D(iciX, iciY, 0), false);
        // The upper bounds are exclusive, so this clears a 2x2 block from (x-1, y-1) to (x, y).
        // For cell (5, 3) that means fireLayer[4,2], [4,3], [5,2] and [5,3]. iciX and iciY must be
        // at least 1 so the indexes stay in range.
        for (int i = iciX - 1; i < iciX + 1; i++)
        {
            for (int j = iciY - 1; j < iciY + 1; j++)
            {
                Destroy(fireLayer[i, j]);
            }
        }
        DrawQuadWalls(iciX, iciY, 2);
    }

    void soundOffFire()
    {
        AudioController.Play("FireOff");
    }
}
