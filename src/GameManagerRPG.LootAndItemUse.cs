/*
 * Builds the combat formula text, rolls and spawns loot, applies potions, scrolls and charged
 * equipment powers, and saves the board before a scene change in the RPG dungeon scene.
 * UpdateFightDetail reads attack and defense totals from GlobalData and writes the final damage
 * into the mobdamages and playerdamages fields. DropLoot picks equipment from the pools,
 * preferring the entries that ReInitLoots lists as not yet unlocked. ShowAllTraps and
 * ChooseDiceChest run the same save sequence before loading a scene: inventory text, then
 * WhereAreMyEpics, then PlaceDamagedMobs, then SaveLevel.SavePoint. ReplaceSomeEpic later reads
 * the epic positions that this sequence recorded.
 */
using UnityEngine;
using System;
using DG.Tweening;

public partial class GameManagerRPG : MonoBehaviour
{
    /// <summary>
    /// Works out both sides' hit for the current exchange and writes each formula across a start
    /// and an end text. modplay and modmob are percentage modifiers on the player's and the mob's
    /// raw hit. Example: PLAYER_ATTACK_TOTAL 20, MOB_DEFENSE_TOTAL 8, bouncedamage 0 and modplay 50
    /// give playerHit 12 and mobdamages 12 + round(6.0) = 18.
    /// </summary>
    private void UpdateFightDetail(int modplay, int modmob)
    {
        // bouncedamage is added to the raw hit here and also shown as an extra term in the formula
        // text below, so the text adds up to the number shown.
        int playerHit = Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL) - GlobalData.MOB_DEFENSE_TOTAL + bouncedamage;
        if (reUpPlayer)
        {
            reUpPlayerTxt.SetActive(true);
        }
        if (reUpMob)
        {
            reUpMobTxt.SetActive(true);
        }
        // Both extra-term strings stay empty unless their damage is nonzero, so a formula only
        // gains a "+n" part when it applies.
        string leechText = "";
        if (leechdamage != 0)
        {
            leechText = "^C15f2ddff+" + leechdamage;
        }
        string bounceText = "";
        if (bouncedamage != 0)
        {
            bounceText = "^C15f2ddff+" + bouncedamage;
        }
        int playerDefense = Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
        // The 20% poison-resist bonus goes into playerDefense, which mobHit and the mob formula
        // text use. Against MOB_TYPE 3 only base defense plus equipment counts.
        if (GlobalData.ResistPoison && GlobalData.MOB_TYPE == 4)
        {
            // Example: PLAYER_DEFENSE_TOTAL 15 gives 15 + round(3.0) = 18.
            playerDefense = Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL) + Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL * 20f / 100f);
        }
        else if (GlobalData.MOB_TYPE == 3)
        {
            playerDefense = Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE) + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP;
        }
        // leechdamage raises the mob's hit on the player, in the same way that bouncedamage raises
        // the player's hit on the mob.
        int mobHit = GlobalData.MOB_ATTACK_TOTAL - playerDefense + leechdamage;
        playerDetailStart.text = Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL) + "-" + GlobalData.MOB_DEFENSE_TOTAL + bounceText + "=";
        // The single & evaluates both bool operands, which gives the same result as &&. Against
        // MOB_TYPE 1 with vsELEMENTS above 0, the bonus goes into both the shown attack and
        // playerHit. Example: attack 20 and vsELEMENTS 5 show 25 and add 5 to the hit.
        if (GlobalData.MOB_TYPE == 1 & GlobalData.vsELEMENTS > 0)
        {
            int boostedAttack = Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL) + GlobalData.vsELEMENTS;
            playerDetailStart.text = "^C15f2ddff" + boostedAttack + "^Cffffffff-" + GlobalData.MOB_DEFENSE_TOTAL + bounceText + "=";
            playerHit = playerHit + GlobalData.vsELEMENTS;
        }
        playerDetailStart.Commit();
        // A nonzero mobAdvance blanks the mob's formula instead of showing it. The same test
        // guards the end text further down.
        if (mobAdvance == 0)
        {
            mobDetailStart.text = GlobalData.MOB_ATTACK_TOTAL + "-" + playerDefense + leechText + "=";
            mobDetailStart.Commit();
        }
        else
        {
            mobDetailStart.text = "";
            mobDetailStart.Commit();
        }
        // The modifier is taken as a percentage of the raw hit and rounded. Example: playerHit 12
        // and modplay -25 give 12 + round(-3.0) = 9.
        mobdamages = playerHit + Mathf.RoundToInt(playerHit * modplay / 100f);
        playerdamages = mobHit + Mathf.RoundToInt(mobHit * modmob / 100f);
        // reUpMob replaces the computed mob damage with 10% of the mob's attack, rounded up. An
        // attack of 0 or below counts as 10, which gives 1. Example: MOB_ATTACK_TOTAL 23 gives
        // ceil(2.3) = 3.
        if (reUpMob)
        {
            float mobAttack = GlobalData.MOB_ATTACK_TOTAL;
            if (GlobalData.MOB_ATTACK_TOTAL <= 0)
            {
                mobAttack = 10f;
            }
            playerdamages = Mathf.CeilToInt(mobAttack * 10 / 100);
        }
        // This is the same override for the player's side, and it writes mobdamages. A
        // non-positive attack again falls back to 10, giving 1.
        if (reUpPlayer)
        {
            float playerAttack = GlobalData.PLAYER_ATTACK_TOTAL;
            if (GlobalData.PLAYER_ATTACK_TOTAL <= 0f)
            {
                playerAttack = 10f;
            }
            mobdamages = Mathf.CeilToInt(playerAttack * 10 / 100);
        }
        // A negative modifier gets one colour tag and carries its own minus sign, while a positive
        // one gets another tag and an explicit plus. A zero modifier adds nothing. The string ends
        // with the final damage after the modifier.
        string playerModText;
        if (modplay < 0)
        {
            playerModText = "^Cff1a1aff" + modplay + "%^Cfc971bff=" + mobdamages;
        }
        else if (modplay > 0)
        {
            playerModText = "^C00ff00ff+" + modplay + "%^Cfc971bff=" + mobdamages;
        }
        else
        {
            playerModText = "";
        }
        string mobModText;
        if (modmob < 0)
        {
            mobModText = "^Cff1a1aff" + modmob + "%^Cfc971bff=" + playerdamages;
        }
        else if (modmob > 0)
        {
            mobModText = "^C00ff00ff+" + modmob + "%^Cfc971bff=" + playerdamages;
        }
        else
        {
            mobModText = "";
        }
        // The end text reads as the raw hit followed by the modifier part. For the earlier
        // example, without tags, it reads "12+50%=18".
        playerDetailEnd.text = playerHit + playerModText;
        playerDetailEnd.Commit();
        if (mobAdvance == 0)
        {
            mobDetailEnd.text = mobHit + mobModText;
            mobDetailEnd.Commit();
        }
        else
        {
            mobDetailEnd.text = "";
            mobDetailEnd.Commit();
        }
    }

    /// <summary>
    /// For each entry in wizardEyeLoc, sets spriteId 19 on the "dark_x_y" object at that cell and
    /// on every cell within two steps in a diamond shape. That makes 13 cells per entry: the
    /// centre, two each way horizontally and vertically, and the four diagonal neighbours. Cells
    /// whose object isn't found are skipped.
    /// </summary>
    private void retraceWizardEye()
    {
        int tileX = 0;
        int tileY = 0;
        int eyeX = 0;
        int eyeY = 0;
        string[] coords = new string[2];
        for (int index = 0; index < GlobalData.wizardEyeLoc.Count; ++index)
        {
            // Each entry is split on chArray, and the first two parts are read as x and y.
            // int.Parse throws if a part isn't an integer.
            coords = GlobalData.wizardEyeLoc[index].Split(chArray);
            eyeX = int.Parse(coords[0]);
            eyeY = int.Parse(coords[1]);
            tileX = eyeX;
            tileY = eyeY;
            // tileX and tileY are reassigned before each lookup and build the object name from the
            // offset cell. The eye's own position stays in eyeX and eyeY.
            GameObject darkCenter = GameObject.Find("dark_" + tileX + "_" + tileY);
            if (darkCenter != null)
            {
                darkCenter.GetComponent<tk2dSprite>().spriteId = 19;
            }
            tileX = eyeX - 1;
            GameObject darkLeft = GameObject.Find("dark_" + tileX + "_" + tileY);
            if (darkLeft != null)
            {
                darkLeft.GetComponent<tk2dSprite>().spriteId = 19;
            }
            tileX = eyeX - 2;
            GameObject darkLeft2 = GameObject.Find("dark_" + tileX + "_" + tileY);
            if (darkLeft2 != null)
            {
                darkLeft2.GetComponent<tk2dSprite>().spriteId = 19;
            }
            tileX = eyeX + 1;
            GameObject darkRight = GameObject.Find("dark_" + tileX + "_" + tileY);
            if (darkRight != null)
            {
                darkRight.GetComponent<tk2dSprite>().spriteId = 19;
            }
            tileX = eyeX + 2;
            GameObject darkRight2 = GameObject.Find("dark_" + tileX + "_" + tileY);
            if (darkRight2 != null)
            {
                darkRight2.GetComponent<tk2dSprite>().spriteId = 19;
            }
            tileX = eyeX - 1;
            tileY = eyeY + 1;
            GameObject darkUpLeft = GameObject.Find("dark_" + tileX + "_" + tileY);
            if (darkUpLeft != null)
            {
                darkUpLeft.GetComponent<tk2dSprite>().spriteId = 19;
            }
            tileX = eyeX;
            tileY = eyeY + 1;
            GameObject darkUp = GameObject.Find("dark_" + tileX + "_" + tileY);
            if (darkUp != null)
            {
                darkUp.GetComponent<tk2dSprite>().spriteId = 19;
            }
            tileX = eyeX + 1;
            tileY = eyeY + 1;
            GameObject darkUpRight = GameObject.Find("dark_" + tileX + "_" + tileY);
            if (darkUpRight != null)
            {
                darkUpRight.GetComponent<tk2dSprite>().spriteId = 19;
            }
            tileX = eyeX;
            tileY = eyeY + 2;
            GameObject darkUp2 = GameObject.Find("dark_" + tileX + "_" + tileY);
            if (darkUp2 != null)
            {
                darkUp2.GetComponent<tk2dSprite>().spriteId = 19;
            }
            tileX = eyeX - 1;
            tileY = eyeY - 1;
            GameObject darkDownLeft = GameObject.Find("dark_" + tileX + "_" + tileY);
            if (darkDownLeft != null)
            {
                darkDownLeft.GetComponent<tk2dSprite>().spriteId = 19;
            }
            tileX = eyeX;
            tileY = eyeY - 1;
            GameObject darkDown = GameObject.Find("dark_" + tileX + "_" + tileY);
            if (darkDown != null)
            {
                darkDown.GetComponent<tk2dSprite>().spriteId = 19;
            }
            tileX = eyeX + 1;
            tileY = eyeY - 1;
            GameObject darkDownRight = GameObject.Find("dark_" + tileX + "_" + tileY);
            if (darkDownRight != null)
            {
                darkDownRight.GetComponent<tk2dSprite>().spriteId = 19;
            }
            tileX = eyeX;
            tileY = eyeY - 2;
            GameObject darkDown2 = GameObject.Find("dark_" + tileX + "_" + tileY);
            if (darkDown2 != null)
            {
                darkDown2.GetComponent<tk2dSprite>().spriteId = 19;
            }
        }
    }

    /// <summary>
    /// Clears the click, key and movement locks together so input and movement can resume.
    /// </summary>
    private void CanGO()
    {
        cantClick = false;
        cantHitKey = false;
        inMovement = false;
    }

    /// <summary>
    /// Flips inventoryOn before sliding the panel, so each call reverses the previous one. MoveOut
    /// runs when the inventory was off and MoveIn runs when it was on.
    /// </summary>
    private void CallInv()
    {
        AudioController.Play("Slide");
        if (!inventoryOn)
        {
            inventoryOn = true;
            InventoryObj.GetComponent<Inventory>().MoveOut();
        }
        else
        {
            inventoryOn = false;
            InventoryObj.GetComponent<Inventory>().MoveIn();
        }
    }

    /// <summary>
    /// Rolls a possible drop at grid cell (x, y). All chances are out of 10, because
    /// Random.Range(1, 11) on ints returns 1 to 10. A roll at or under a chance value succeeds.
    /// With the defaults, 10% of rolls drop something. Of those drops, a type roll of 1 gives
    /// equipment, 2 to 5 give a potion and 6 to 10 give a scroll.
    /// </summary>
    private void DropLoot(int x, int y, int rariMob)
    {
        AudioController.Play("Toggle");
        int dropChance = 1;
        int equipChance = 1;
        int potionChance = 5;
        int rareChance = 1;
        int uncommonChance = 4;

        // Progress is read from LevelReached[1], or from LevelReached[2] when VOID is set. The
        // thresholds 32 and 63 pick the rarity band. Every band raises the chances when
        // PLAYER_LEVEL is below MOB_REALLEVEL.
        if (!GlobalData.VOID)
        {
            // Below 32, both rarity chances are 0, so every equipment drop is common.
            if (GlobalData.LevelReached[1] < 32)
            {
                rareChance = 0;
                uncommonChance = 0;
                if (GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
                {
                    dropChance = 2;
                    equipChance = 2;
                    potionChance = 6;
                }
            }
            else if (GlobalData.LevelReached[1] < 63)
            {
                // From 32 to 62, a rarity roll of 1 to 3 gives uncommon and the rest give common.
                // When the player is under-levelled, the uncommon range becomes 1 to 4.
                rareChance = 0;
                uncommonChance = 3;
                if (GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
                {
                    uncommonChance = 4;
                    dropChance = 2;
                    equipChance = 2;
                    potionChance = 6;
                }
            }
            else
            {
                // From 63 up, a roll of 1 gives rare and 2 to 4 give uncommon. When the player is
                // under-levelled, 1 to 2 give rare and 3 to 6 give uncommon.
                rareChance = 1;
                uncommonChance = 4;
                if (GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
                {
                    dropChance = 2;
                    equipChance = 2;
                    potionChance = 6;
                    rareChance = 2;
                    uncommonChance = 6;
                }
            }
        }
        else
        {
            if (GlobalData.LevelReached[2] < 32)
            {
                rareChance = 0;
                uncommonChance = 0;
                if (GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
                {
                    dropChance = 2;
                    equipChance = 2;
                    potionChance = 6;
                }
            }
            else if (GlobalData.LevelReached[2] < 63)
            {
                rareChance = 0;
                uncommonChance = 3;
                if (GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
                {
                    uncommonChance = 4;
                    dropChance = 2;
                    equipChance = 2;
                    potionChance = 6;
                }
            }
            else
            {
                rareChance = 1;
                uncommonChance = 4;
                if (GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
                {
                    dropChance = 2;
                    equipChance = 2;
                    potionChance = 6;
                    rareChance = 2;
                    uncommonChance = 6;
                }
            }
        }

        // A rariMob of 3 sets a 50% drop chance, replacing the 1 or 2 set above. The type and
        // rarity chances stay as they were.
        if (rariMob == 3)
        {
            dropChance = 5;
        }

        int dropRoll = UnityEngine.Random.Range(1, 11);
        if (dropRoll <= dropChance)
        {
            int typeRoll = UnityEngine.Random.Range(1, 11);
            if (typeRoll <= equipChance)
            {
                // The rarity tests are cumulative: the uncommon check only sees rolls above
                // rareChance. For example, rareChance 1 and uncommonChance 4 make uncommon
                // 3-in-10.
                int rarityRoll = UnityEngine.Random.Range(1, 11);
                int pick;
                int equipIndex;
                if (rarityRoll <= rareChance)
                {
                    // lootrareToFind holds positions in poolRareClass, not equip ids, so it
                    // indexes the pool. An empty list falls back to the whole pool. The uncommon
                    // and common branches below follow the same pattern.
                    if (lootrareToFind.Count == 0)
                    {
                        pick = UnityEngine.Random.Range(0, Inventory.poolRareClass.Count);
                        equipIndex = Inventory.poolRareClass[pick];
                    }
                    else
                    {
                        pick = UnityEngine.Random.Range(0, lootrareToFind.Count);
                        equipIndex = Inventory.poolRareClass[lootrareToFind[pick]];
                    }
                }
                else if (rarityRoll <= uncommonChance)
                {
                    if (lootuncoToFind.Count == 0)
                    {
                        pick = UnityEngine.Random.Range(0, Inventory.poolUncommonClass.Count);
                        equipIndex = Inventory.poolUncommonClass[pick];
                    }
                    else
                    {
                        pick = UnityEngine.Random.Range(0, lootuncoToFind.Count);
                        equipIndex = Inventory.poolUncommonClass[lootuncoToFind[pick]];
                    }
                }
                else if (lootcommonToFind.Count == 0)
                {
                    pick = UnityEngine.Random.Range(0, Inventory.poolCommonClass.Count);
                    equipIndex = Inventory.poolCommonClass[pick];
                }
                else
                {
                    pick = UnityEngine.Random.Range(0, lootcommonToFind.Count);
                    equipIndex = Inventory.poolCommonClass[lootcommonToFind[pick]];
                }
                // DUNGEON_MINIZONE picks the Resources folder Tier1 to Tier4, and any value above
                // 4 uses Tier4. The prefab name joins the entry's type, rarity and id with no
                // separators.
                int tier = GlobalData.DUNGEON_MINIZONE;
                if (tier > 4)
                {
                    tier = 4;
                }
                objectsLayer[x, y] = Instantiate(Resources.Load("Prefabs/Drop/Tier" + tier + "/Drop" + Inventory.equip[equipIndex].type + Inventory.equip[equipIndex].rarity + Inventory.equip[equipIndex].id) as GameObject, transform.position, transform.rotation) as GameObject;
                // Grid cells are 64 units apart. z comes from calcZ plus 1 for that cell.
                objectsLayer[x, y].transform.position = new Vector3(x * 64, y * 64, GlobalData.calcZ(x, y) + 1f);
                // Records the drop in LevelData's object grid next to the spawned object. The
                // format is "ITEM-24-" plus the equip index plus "-0". Potions use 25 and scrolls
                // use 26 with their own ids.
                LevelData.dataObjectsLayer[x, y] = "ITEM-24-" + equipIndex + "-0";
                this.world.MarkPosition(new GameManagerRPG.Point3D(x, y, 0), true);
            }
            else if (typeRoll <= potionChance)
            {
                // The int Range excludes its upper bound, so ids run from 1 to 6 + officialDone.
                // For example, officialDone 2 allows ids 1 to 8. KnownPotions is read at index id
                // - 1.
                int potionId = UnityEngine.Random.Range(1, 7 + GlobalData.officialDone);
                // An unknown potion shows the generic DropPotion0 prefab, but the data string
                // still stores the real id.
                if (!GlobalData.KnownPotions[potionId - 1])
                {
                    objectsLayer[x, y] = Instantiate(Resources.Load("Prefabs/Drop/DropPotion0") as GameObject, transform.position, transform.rotation) as GameObject;
                }
                else
                {
                    objectsLayer[x, y] = Instantiate(Resources.Load("Prefabs/Drop/DropPotion" + potionId) as GameObject, transform.position, transform.rotation) as GameObject;
                }
                objectsLayer[x, y].transform.position = new Vector3(x * 64, y * 64, GlobalData.calcZ(x, y) + 1f);
                LevelData.dataObjectsLayer[x, y] = "ITEM-25-" + potionId + "-0";
                this.world.MarkPosition(new GameManagerRPG.Point3D(x, y, 0), true);
            }
            else
            {
                // Scroll ids run from 1 to 30. As with potions, an unknown scroll shows
                // DropScroll0 while the real id is recorded.
                int scrollId = UnityEngine.Random.Range(1, 31);
                if (!GlobalData.KnownScrolls[scrollId - 1])
                {
                    objectsLayer[x, y] = Instantiate(Resources.Load("Prefabs/Drop/DropScroll0") as GameObject, transform.position, transform.rotation) as GameObject;
                }
                else
                {
                    objectsLayer[x, y] = Instantiate(Resources.Load("Prefabs/Drop/DropScroll" + scrollId) as GameObject, transform.position, transform.rotation) as GameObject;
                }
                objectsLayer[x, y].transform.position = new Vector3(x * 64, y * 64, GlobalData.calcZ(x, y) + 1f);
                LevelData.dataObjectsLayer[x, y] = "ITEM-26-" + scrollId + "-0";
                this.world.MarkPosition(new GameManagerRPG.Point3D(x, y, 0), true);
            }
        }
    }

    /// <summary>
    /// Plays a 0.4-second punch of position and scale tagged "HitPlayer". It does nothing when
    /// ShowAnim is off or the target is null. Unity's overloaded comparison also treats destroyed
    /// objects as null.
    /// </summary>
    private void AnimeHit(GameObject target)
    {
        if (!GlobalData.ShowAnim || !(target != null))
        {
            return;
        }
        target.transform.DOPunchPosition(new Vector3(4, -10, 0), 0.4f, 50, 1f).SetId("HitPlayer");
        target.transform.DOPunchScale(new Vector3(0.1f, 0.2f, 0f), 0.4f, 50, 1f).SetId("HitPlayer");
    }

    private void AnimeHitMob(GameObject target)
    {
        if (!GlobalData.ShowAnim || !(target != null))
        {
            return;
        }
        // Unlike AnimeHit, this first completes any running "HitMob" tweens. A completed punch
        // ends at its start value, so the new punch begins from the resting position instead of
        // stacking onto one that is still running.
        DOTween.Complete("HitMob");
        target.transform.DOPunchPosition(new Vector3(4, -10, 0), 0.4f, 50, 1f).SetId("HitMob");
        target.transform.DOPunchScale(new Vector3(0.1f, 0.2f, 0f), 0.4f, 50, 1f).SetId("HitMob");
    }

    /// <summary>
    /// Saves the board and reloads DungeonBoardRPG through the save point. The inventory text, the
    /// epic positions and the per-cell mob life are all written before SaveLevel.SavePoint runs.
    /// The flags set afterwards mark that a save point exists and should be reloaded.
    /// </summary>
    public void ShowAllTraps()
    {
        GlobalData.reloadBoard = true;
        Inventory.Instance.ConvertInventoryToText();
        WhereAreMyEpics();
        PlaceDamagedMobs();
        SaveLevel.SavePoint();
        GlobalData.ExistSavePointRPG = true;
        GlobalData.questionAsk = false;
        GlobalData.MOB_LIFE = 0;
        GlobalData.ReloadSavePointRPG = true;
        PrepReload();
        LoadingTXT.SetActive(true);
        Application.LoadLevel("DungeonBoardRPG");
    }

    /// <summary>
    /// The weapon power is refused when weaponCharge is below 3. It is also refused while cantRun
    /// is set if the power is -2, 1 or 8. A refusal only plays "FireOff". Otherwise the mini icon
    /// at index 0 is hidden, activePower is set unless the power is -2, the spell is launched and
    /// the charge resets to 0.
    /// </summary>
    public void UseWeapon()
    {
        bool flag = false;
        if (GlobalData.weaponCharge < 3)
        {
            flag = true;
        }
        if (cantRun && (GlobalData.weaponPower == -2 || GlobalData.weaponPower == 1 || GlobalData.weaponPower == 8))
        {
            flag = true;
        }
        if (!flag)
        {
            miniPower[0].SetActive(false);
            if (GlobalData.weaponPower != -2)
            {
                GlobalData.activePower = GlobalData.weaponPower;
            }
            LaunchSpell2(GlobalData.weaponPower, false);
            GlobalData.weaponCharge = 0;
        }
        else
        {
            AudioController.Play("FireOff");
        }
    }

    /// <summary>
    /// Follows the same rules as UseWeapon, but uses armorCharge, armorPower and mini icon index 1.
    /// </summary>
    public void UseArmor()
    {
        bool flag = false;
        if (GlobalData.armorCharge < 3)
        {
            flag = true;
        }
        if (cantRun && (GlobalData.armorPower == -2 || GlobalData.armorPower == 1 || GlobalData.armorPower == 8))
        {
            flag = true;
        }
        if (!flag)
        {
            miniPower[1].SetActive(false);
            if (GlobalData.armorPower != -2)
            {
                GlobalData.activePower = GlobalData.armorPower;
            }
            LaunchSpell2(GlobalData.armorPower, false);
            GlobalData.armorCharge = 0;
        }
        else
        {
            AudioController.Play("FireOff");
        }           
    }

    /// <summary>
    /// Follows the same rules as UseWeapon, but uses accessoryCharge, accessoryPower and mini icon
    /// index 2.
    /// </summary>
    public void UseAccessory()
    {
        bool flag = false;
        if (GlobalData.accessoryCharge < 3)
        {
            flag = true;
        }
        if (cantRun && (GlobalData.accessoryPower == -2 || GlobalData.accessoryPower == 1 || GlobalData.accessoryPower == 8))
        {
            flag = true;
        }
        if (!flag)
        {
            miniPower[2].SetActive(false);
            if (GlobalData.accessoryPower != -2)
            {
                GlobalData.activePower = GlobalData.accessoryPower;
            }
            LaunchSpell2(GlobalData.accessoryPower, false);
            GlobalData.accessoryCharge = 0;
        }
        else
        {
            AudioController.Play("FireOff");
        }
    }

    /// <summary>
    /// Applies the effect chosen by numItem. Each case plays its own sound pitched by PLAYER_PITCH
    /// and refreshes the UI it affects. Cases 9 to 12, and any value not listed, do nothing.
    /// </summary>
    public void DrinkPotion(int numItem)
    {
        switch (numItem)
        {
            case 1:
                // Life drops by the trap damage for the current zone, read at DUNGEON_ZONE - 1.
                GlobalData.PLAYER_LIFE -= LevelData.DamageTraps[GlobalData.DUNGEON_ZONE - 1];
                UIManagerRPG.Instance.UpdateLife();
                UIManagerRPG.Instance.UpdateLifeBar();
                AudioObject ouchSound = AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
                if (ouchSound != null)
                {
                    ouchSound.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                }
                UIManagerRPG.Instance.UpdatePlayerStats();
                break;
            case 2:
                GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                UIManagerRPG.Instance.UpdateLife();
                UIManagerRPG.Instance.UpdateLifeBar();
                AudioObject healSound = AudioController.Play("HealingTile");
                if (healSound != null)
                {
                    healSound.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                }
                UIManagerRPG.Instance.UpdatePlayerStats();
                break;
            case 3:
                GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
                AudioObject manaSound = AudioController.Play("Mana");
                if (manaSound != null)
                {
                    manaSound.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                }
                UIManagerRPG.Instance.UpdatePlayerStats();
                break;
            case 4:
                AudioController.Play("WaterFootsteps");
                // AnimeHitPlayer is set only when the player was on fire. fireOffPlayer still runs
                // in every case.
                if (GlobalData.isOnFire != 0)
                {
                    AudioController.Play("FireOff");
                    AnimeHitPlayer = true;
                }
                fireOffPlayer();
                // Heals by ChickenGive for the current minizone and clamps to PLAYER_LIFEMAX. For
                // example, life 90 of 100 with a gain of 25 ends at 100.
                GlobalData.PLAYER_LIFE += LevelData.ChickenGive[GlobalData.DUNGEON_MINIZONE - 1];
                if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
                {
                    GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                }
                UIManagerRPG.Instance.UpdateLife();
                UIManagerRPG.Instance.UpdateLifeBar();
                AudioObject waterHealSound = AudioController.Play("HealingTile");
                if (waterHealSound != null)
                {
                    waterHealSound.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                }
                UIManagerRPG.Instance.UpdatePlayerStats();
                break;
            case 5:
                ++GlobalData.WEAKNESS_FORCE;
                initFace();
                // Resisting weakness halves the attack bonus loss from 2 to 1.
                if (GlobalData.ResistWeakness)
                    --GlobalData.PLAYER_ATTACK_BONUS;
                else
                    GlobalData.PLAYER_ATTACK_BONUS -= 2;
                // The total is the base plus equipment, scaled by 10% per bonus point. Example:
                // attack 30, equipment 10 and bonus -2 give 40 + 40 * (-20) / 100 = 32.
                float weakAttackBonus = (GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * (GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
                GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + weakAttackBonus;
                UIManagerRPG.Instance.WeaknessMalus();
                if (GlobalData.POWER_Vanish)
                {
                    ResetPower();
                }
                AudioObject weaknessSound = AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
                AnimeHitPlayer = true;
                if (weaknessSound != null)
                {
                    weaknessSound.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                }
                UIManagerRPG.Instance.UpdatePlayerStats();
                break;
            case 6:
                // The index works out to 3 * (DUNGEON_ZONE - 1), so zone 1 reads entry 0 and zone
                // 2 reads entry 3.
                int poisonDamage = LevelData.DamagePoison[1 + 3 * (GlobalData.DUNGEON_ZONE - 1) - 1];
                // Power and trap damage only apply when this zone's poison is stronger than the
                // current POISON_POWER. The poisoned flag, force and round count below are updated
                // either way.
                if (poisonDamage > GlobalData.POISON_POWER)
                {
                    GlobalData.POISON_POWER = poisonDamage;
                    GlobalData.PLAYER_LIFE -= LevelData.DamageTrapsPoison[GlobalData.DUNGEON_ZONE - 1];
                    if (GlobalData.POWER_Vanish)
                    {
                        ResetPower();
                    }
                }
                GlobalData.isPoisoned = true;
                ++GlobalData.POISON_FORCE;
                GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;
                UIManagerRPG.Instance.PoisonMalus();
                initFace();
                AudioObject poisonSound = AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
                AnimeHitPlayer = true;
                if (poisonSound != null)
                {
                    poisonSound.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                }
                UIManagerRPG.Instance.UpdatePlayerStats();
                break;
            case 7:
                // Uses the same 10%-per-point formula as weakness. Example: base plus equipment 40
                // and bonus 1 give 44.
                ++GlobalData.PLAYER_ATTACK_BONUS;
                float boostAttackBonus = (GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * (GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
                GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + boostAttackBonus;
                UIManagerRPG.Instance.TakeAttackBoost();
                break;
            case 8:
                // This is the defense version of the boost. Example: base plus equipment 20 and
                // bonus 2 give 24.
                ++GlobalData.PLAYER_DEFENSE_BONUS;
                float boostDefenseBonus = (GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP) * (GlobalData.PLAYER_DEFENSE_BONUS * 10f) / 100f;
                GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP + boostDefenseBonus;
                UIManagerRPG.Instance.TakeDefenseBoost();
                break;
            case 9:
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
        }
    }

    /// <summary>
    /// Maps each scroll id to an action. Most ids show a power number that differs from the scroll
    /// id. Id 1 also sets activePower to 3. Ids 8 and 16 only set activePower to 16 and 17. Ids 21
    /// to 30 launch the spell with the same number, passing true where the equipment methods pass
    /// false.
    /// </summary>
    public void ReadScroll(int numItem)
    {
        switch (numItem)
        {
            case 1:
                GlobalData.activePower = 3;
                ShowNewPower(3);
                break;
            case 2:
                ShowNewPower(20);
                break;
            case 3:
                ShowNewPower(11);
                break;
            case 4:
                ShowNewPower(18);
                break;
            case 5:
                ShowNewPower(7);
                break;
            case 6:
                ShowNewPower(13);
                break;
            case 7:
                ShowNewPower(5);
                break;
            case 8:
                GlobalData.activePower = 16;
                break;
            case 9:
                ShowNewPower(14);
                break;
            case 10:
                ShowNewPower(9);
                break;
            case 11:
                ShowNewPower(8);
                break;
            case 12:
                ShowNewPower(12);
                break;
            case 13:
                ShowNewPower(4);
                break;
            case 14:
                ShowNewPower(6);
                break;
            case 15:
                ShowNewPower(1);
                break;
            case 16:
                GlobalData.activePower = 17;
                break;
            case 17:
                ShowNewPower(10);
                break;
            case 18:
                ShowNewPower(2);
                break;
            case 19:
                ShowNewPower(19);
                break;
            case 20:
                ShowNewPower(15);
                break;
            case 21:
                LaunchSpell2(21, true);
                break;
            case 22:
                LaunchSpell2(22, true);
                break;
            case 23:
                LaunchSpell2(23, true);
                break;
            case 24:
                LaunchSpell2(24, true);
                break;
            case 25:
                LaunchSpell2(25, true);
                break;
            case 26:
                LaunchSpell2(26, true);
                break;
            case 27:
                LaunchSpell2(27, true);
                break;
            case 28:
                LaunchSpell2(28, true);
                break;
            case 29:
                LaunchSpell2(29, true);
                break;
            case 30:
                LaunchSpell2(30, true);
                break;
        }
    }

    /// <summary>
    /// Turns on the curse indicator for each true entry in Cursed[0] to Cursed[3]. Indicators for
    /// false entries are left as they are.
    /// </summary>
    public void ReplaceCurses()
    {
        if (GlobalData.Cursed[0])
        {
            cursed[0].SetActive(true);
        }
        if (GlobalData.Cursed[1])
        {
            cursed[1].SetActive(true);
        }
        if (GlobalData.Cursed[2])
        {
            cursed[2].SetActive(true);
        }
        if (!GlobalData.Cursed[3])
            return;
        cursed[3].SetActive(true);
    }

    /// <summary>
    /// Marks random non-boss mobs below mobType 6 as rarity 3 and recolours them. DUNGEON_SIZE 1
    /// gives one attempt, size 2 gives 2 or 3, size 3 gives 3 or 4, and any other size gives none.
    /// </summary>
    private void AddSomeEpic()
    {
        int epicCount = 0;
        int pick = 0;
        if (GlobalData.DUNGEON_SIZE == 1)
        {
            epicCount = 1;
        }
        else if (GlobalData.DUNGEON_SIZE == 2)
        {
            epicCount = UnityEngine.Random.Range(2, 4);
        }
        else if (GlobalData.DUNGEON_SIZE == 3)
        {
            epicCount = UnityEngine.Random.Range(3, 5);
        }
        // The attempts only run when the attempt count is below the number of monsters.
        if (epicCount < listMonsters.Count)
        {
            for (int attempt = 0; attempt < epicCount; ++attempt)
            {
                // Picks can repeat, or can land on a boss or a high mobType. Such an attempt
                // changes nothing, so fewer mobs than the count can end up marked.
                pick = UnityEngine.Random.Range(0, listMonsters.Count);
                if (!listMonsters[pick].isBoss & listMonsters[pick].mobType < 6)
                {
                    listMonsters[pick].mobRarity = 3;
                    ColorRarity(listMonsters[pick].mob, 3);
                }
            }
        }
    }

    /// <summary>
    /// Restores rarity 3 and its colour on every mob standing at a stored position. listEpicX and
    /// listEpicY are parallel lists read by the same index.
    /// </summary>
    private void ReplaceSomeEpic()
    {
        for (int epicIndex = 0; epicIndex < GlobalData.listEpicX.Count; ++epicIndex)
        {
            for (int mobIndex = 0; mobIndex < listMonsters.Count; ++mobIndex)
            {
                if (listMonsters[mobIndex].locX == GlobalData.listEpicX[epicIndex] & listMonsters[mobIndex].locY == GlobalData.listEpicY[epicIndex])
                {
                    listMonsters[mobIndex].mobRarity = 3;
                    ColorRarity(listMonsters[mobIndex].mob, 3);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the stored epic positions from scratch: every non-boss mob with rarity 3 and
    /// mobType below 7. The lists are cleared first, so positions from an earlier board don't carry
    /// over.
    /// </summary>
    private void WhereAreMyEpics()
    {
        GlobalData.listEpicX.Clear();
        GlobalData.listEpicY.Clear();
        for (int index = 0; index < listMonsters.Count; ++index)
        {
            if (listMonsters[index].mobRarity == 3 & !listMonsters[index].isBoss && listMonsters[index].mobType < 7)
            {
                GlobalData.listEpicX.Add(listMonsters[index].locX);
                GlobalData.listEpicY.Add(listMonsters[index].locY);
            }
        }
    }

    /// <summary>
    /// Refills the three loot lists with the pool positions whose equipment isn't unlocked for the
    /// current zone. It checks column DUNGEON_ZONE - 1 of UnlockEquipTier, or of
    /// UnlockEquipTierVoid when VOID is set. Example: poolCommonClass [4, 9, 12] with 9 unlocked
    /// gives [0, 2].
    /// </summary>
    public void ReInitLoots()
    {
        lootcommonToFind.Clear();
        lootuncoToFind.Clear();
        lootrareToFind.Clear();
        if (!GlobalData.VOID)
        {
            for (int index = 0; index < Inventory.poolCommonClass.Count; ++index)
            {
                if (!GlobalData.UnlockEquipTier[Inventory.poolCommonClass[index], GlobalData.DUNGEON_ZONE - 1])
                {
                    lootcommonToFind.Add(index);
                }
            }
            for (int index = 0; index < Inventory.poolUncommonClass.Count; ++index)
            {
                if (!GlobalData.UnlockEquipTier[Inventory.poolUncommonClass[index], GlobalData.DUNGEON_ZONE - 1])
                {
                    lootuncoToFind.Add(index);
                }
            }
            for (int index = 0; index < Inventory.poolRareClass.Count; ++index)
            {
                if (!GlobalData.UnlockEquipTier[Inventory.poolRareClass[index], GlobalData.DUNGEON_ZONE - 1])
                {
                    lootrareToFind.Add(index);
                }
            }
        }
        else
        {
            for (int index = 0; index < Inventory.poolCommonClass.Count; ++index)
            {
                if (!GlobalData.UnlockEquipTierVoid[Inventory.poolCommonClass[index], GlobalData.DUNGEON_ZONE - 1])
                {
                    lootcommonToFind.Add(index);
                }
            }
            for (int index = 0; index < Inventory.poolUncommonClass.Count; ++index)
            {
                if (!GlobalData.UnlockEquipTierVoid[Inventory.poolUncommonClass[index], GlobalData.DUNGEON_ZONE - 1])
                {
                    lootuncoToFind.Add(index);
                }
            }
            for (int index = 0; index < Inventory.poolRareClass.Count; ++index)
            {
                if (!GlobalData.UnlockEquipTierVoid[Inventory.poolRareClass[index], GlobalData.DUNGEON_ZONE - 1])
                {
                    lootrareToFind.Add(index);
                }
            }
        }
    }

    private void ChooseDiceChest()
    {
        // Refuses during a fight and only plays "NotGood", so no save happens then.
        if (inFight)
        {
            AudioController.Play("NotGood");
        }
        else
        {
            AudioController.Play("Click");
            GlobalData.questionAsk = false;
            // pageToReload is set here and not in ShowAllTraps. This path loads DiceSelect instead
            // of reloading the board.
            GlobalData.pageToReload = "DungeonBoardRPG";
            GlobalData.reloadBoard = true;
            Inventory.Instance.ConvertInventoryToText();
            WhereAreMyEpics();
            PlaceDamagedMobs();
            SaveLevel.SavePoint();
            GlobalData.ExistSavePointRPG = true;
            GlobalData.MOB_LIFE = 0;
            GlobalData.ReloadSavePointRPG = true;
            PrepReload();
            Application.LoadLevel("DiceSelect");
        }
    }

    /// <summary>
    /// Fills dataFullLife for every cell of the COLUMNS by ROWS grid: -1 where no mob stands,
    /// otherwise that mob's mobLife. When two mobs share a cell, the later one in listMonsters
    /// wins.
    /// </summary>
    private void PlaceDamagedMobs()
    {
        for (int column = 0; column < GlobalData.COLUMNS; ++column)
        {
            for (int row = 0; row < GlobalData.ROWS; ++row)
            {
                LevelData.dataFullLife[column, row] = -1;
                for (int mobIndex = 0; mobIndex < listMonsters.Count; ++mobIndex)
                {
                    if (listMonsters[mobIndex].locX == column & listMonsters[mobIndex].locY == row)
                    {
                        LevelData.dataFullLife[column, row] = listMonsters[mobIndex].mobLife;
                    }
                }
            }
        }
    }
}
