/*
 * Campaign game-manager logic for reading tile data, applying poison, regeneration and fire each
 * step, handling shop and temple purchases, scrolling the camera, and a few UI helpers. Almost all
 * state sits in static GlobalData fields, and UIManagerCAMPAIGN.Instance redraws the UI after each
 * change. Outside a fight, poison and fire damage builds up in toPoisonDamage and toFireDamage,
 * where -1 means nothing is pending. Inside a fight it comes straight off PLAYER_LIFE.
 * Benedictions come in two pairs gated by BenedictionChosen: a 50-piety first tier sets it to 1 or
 * 3, and a 100-piety second tier needs exactly that value and moves it to 2 or 4.
 */
using UnityEngine;

/// <summary>
/// Game manager for campaign.
/// </summary>
public partial class GameManagerCAMPAIGN : MonoBehaviour {
    
    /// <summary>
    /// Test the second part (unique values) of current data on tile
    /// </summary>
    /// <param name="x">X position of current tile</param>
    /// <param name="y">Y position of current tile</param>
    void testValues2(int x, int y)
    {
        // Splits the tile's object-layer string on chArray and stores the tokens in the shared
        // indexValues2 array, which later code reads along with values2 and firsttwo.
        indexValues2 = LevelData.dataObjectsLayer[x, y].Split(chArray);
        
        // Joins the first two tokens as text, not as a sum: tokens "3" and "12" give "312". Token
        // 0 is never parsed, so values2[0] keeps whatever it held before.
        firsttwo = indexValues2[0] + indexValues2[1];
        // Needs at least four tokens, with tokens 1 to 3 numeric. int.Parse throws on anything
        // else, and a shorter array throws on indexing.
        values2[1] = int.Parse(indexValues2[1]);
        values2[2] = int.Parse(indexValues2[2]);
        values2[3] = int.Parse(indexValues2[3]);
        
        // With more than four tokens, exactly eight are expected. With four or fewer, values2[4]
        // to values2[7] keep the values left by an earlier tile.
        if (indexValues2.Length > 4) // If hidden exit
        {
            values2[4] = int.Parse(indexValues2[4]);
            values2[5] = int.Parse(indexValues2[5]);
            values2[6] = int.Parse(indexValues2[6]);
            values2[7] = int.Parse(indexValues2[7]);
        }
    }

    /// <summary>
    /// Test the third part (destination value) of current data on tile
    /// </summary>
    /// <param name="x">X position of current tile</param>
    /// <param name="y">Y position of current tile</param>
    void testIndex(int x, int y)
    {
        // Only splits the tile string into indexTest. Callers read and convert the tokens
        // themselves.
        indexTest = LevelData.dataObjectsLayer[x, y].Split(chArray);
    }

    /// <summary>
    /// Chooses the deity1.
    /// </summary>
    void ChooseDeity1()
    {
        // Enters religion 1, removes the deity question window and opens the temple screen.
        AudioController.Play("Benediction");
        GlobalData.inReligion = true;
        GlobalData.religionChosen = 1;
        // GameObject.Find matches only active objects by exact name, so the question window must
        // be active and named "QUESTION".
        GameObject thequestionUI = GameObject.Find("QUESTION");
        Destroy(thequestionUI);

        UIManagerCAMPAIGN.Instance.ShowTemple();
    }

    /// <summary>
    /// Chooses the deity2.
    /// </summary>
    void ChooseDeity2()
    {
        // Same steps as ChooseDeity1, but with a different sound and religionChosen set to 2.
        AudioController.Play("Benediction2");
        GlobalData.inReligion = true;
        GlobalData.religionChosen = 2;
        GameObject thequestionUI = GameObject.Find("QUESTION");
        Destroy(thequestionUI);

        UIManagerCAMPAIGN.Instance.ShowTemple();
    }

    /// <summary>
    /// Test the poison status and regeneration if needed
    /// </summary>
    /// <param name="force">Round of regeneration</param>
    void TestPoison(int force)
    {
        // Poison
        if (GlobalData.isPoisoned == true)
        {
            // Adds POISON_FORCE × POISON_POWER to playerdamages. Because of +=, any damage already
            // held there is kept, and the halving applies to the whole sum. Example: force 3 and
            // power 2 on an empty total give 6, or 3 with poison resistance or the cloak.
            playerdamages += GlobalData.POISON_FORCE * GlobalData.POISON_POWER;
            if (GlobalData.ResistPoison == true || GlobalData.CLOAKvsPOISON == true) { playerdamages /= 2; }

            // Each of the force rounds applies the same playerdamages while POISON_ROUND is
            // positive. POISON_ROUND is decremented every round, even past zero. Example:
            // POISON_ROUND 2, force 3, damage 6 deals 12 in total and ends at -1.
            for (int r = 0; r < force; r++)
            {
                if (GlobalData.POISON_ROUND > 0)
                {
                    if (inFight == false)
                    {
                        // -1 means no poison damage is pending, so the total is reset to 0 before
                        // adding.
                        if (toPoisonDamage == -1) { toPoisonDamage = 0; }
                        toPoisonDamage += playerdamages;
                    }
                    else
                    {
                         // In a fight, damage is taken from life at once instead of being queued.
                         GlobalData.PLAYER_LIFE -= playerdamages;
                    }
                }
                GlobalData.POISON_ROUND--;
            }
            
            // When the rounds run out, poison is cleared, the stats and poison icon are refreshed
            // and the player's colour is redrawn.
            if (GlobalData.POISON_ROUND <= 0)
            {
                GlobalData.isPoisoned = false;
                GlobalData.POISON_FORCE = 0;
                GlobalData.POISON_POWER = 0;
                UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                UIManagerCAMPAIGN.Instance.RemovePoison();
                ColorRarityPlayer();
            }
        }
        // Regeneration
        if (GlobalData.POWER_Regen == true)
        {
            // The do-while heals at least once, even when POWER_RegenRound is already 0. It stops
            // when r reaches force or the rounds run out. With force 0, r never equals force, so
            // it runs until POWER_RegenRound reaches zero.
            int r = 0;
            int healForce;
            do
            {
                // Each pass heals 20% of max life, rounded: LIFEMAX 50 gives 10. In a fight this
                // is cut to 20% of that, rounded up: ceil(10 × 0.2) = 2.
                healForce = Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 20 / 100f);
                if (inFight == true) { healForce = Mathf.CeilToInt(healForce * 20 / 100f); }
                GlobalData.PLAYER_LIFE += healForce;
                // Clamps life so healing never goes above the maximum.
                if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) { GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX; }
                UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                GlobalData.POWER_RegenRound--;
                // ModifLife receives the heal amount from before clamping, not the life actually
                // gained.
                ModifLife(healForce, -1);
                
                AudioController.Play("HealingTile");
                r++;
                
            } while (r != force && GlobalData.POWER_RegenRound > 0);
            
            // Once no regeneration rounds remain, ResetPower ends the effect.
            if (GlobalData.POWER_RegenRound <= 0)
            {
                ResetPower();
            }
        }       
    }

    /// <summary>
    /// Test the fire status
    /// </summary>
    /// <param name="force">Force to step out fire effects</param>
    void TestFire(int force)
    {
        // isOnFire holds the number of burning turns left. force is how many turns this call steps
        // through.
        if (GlobalData.isOnFire != 0)
        {
            // A negative force is treated as 0. With 0, a burning player goes to the else branch
            // and takes no damage while isOnFire stays the same.
            if (force <= 0) { force = 0; }

            // If the remaining turns fit within force, the fire burns out here, and force is cut
            // to the turns actually burnt. Example: isOnFire 2 and force 5 leave force at 2.
            if (GlobalData.isOnFire <= force)
            {
                // Per-turn fire damage comes from row DUNGEON_MINIZONE - 1, column 1 of
                // DamageFire, so DUNGEON_MINIZONE must be at least 1.
                playerdamages += LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE - 1, 1] * GlobalData.isOnFire;
                force = GlobalData.isOnFire;

                // Only when fighting a mob whose MOB_TYPE is 8 is this running total halved,
                // rounding up.
                if (inFight == true && GlobalData.MOB_TYPE == 8)
                {
                    playerdamages = Mathf.CeilToInt(playerdamages / 2f);
                }

                if (GlobalData.FIRERESIST == true)
                {
                    playerdamages /= 2;
                }

                // Turns off the flame sound, the animation, the fire effects and flameOn, then
                // resets isOnFire to 0 to end the fire.
                AudioController.Play("FireOff");
                animatedFlame.SetActive(false);
                flameOn = false;
                effectFire.SetActive(false);
                effectDragonFire.SetActive(false);
                GlobalData.isOnFire = 0;
            }
            else
            {
                // The fire outlasts this step: damage for force turns is added, and those turns
                // are taken off isOnFire.
                playerdamages += LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE - 1, 1] * force;
                GlobalData.isOnFire -= force;
                if (GlobalData.FIRERESIST == true)
                {
                    playerdamages /= 2;
                }
            }

            // Damage actually applied is computed separately as damage per unit times the turns
            // burnt, halved with fire resistance. For example, 6 × 2 = 12, or 6 with resistance.
            // It ignores the adjustments made to playerdamages above.
            int finalDamages = LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE - 1, 1] * force;
            if (GlobalData.FIRERESIST == true) { finalDamages /= 2; }

            if (inFight == false)
            {
                // Same -1 "nothing pending" rule as toPoisonDamage.
                if (toFireDamage == -1) { toFireDamage = 0; }
                toFireDamage += finalDamages;
            }
            else
            {
                GlobalData.PLAYER_LIFE -= finalDamages;
            }

            // KillType 4 is recorded only when life drops below zero; exactly zero does not set
            // it. Death itself is not handled here.
            if (GlobalData.PLAYER_LIFE < 0) { GlobalData.KillType = 4; }
        }
    }

    /// <summary>
    /// Destroy effect of wall spell
    /// </summary>
    void DestroyEffectWall()
    {
        // Removes the first active object named "WallEffect". If several exist, only one goes per
        // call.
        GameObject theeffectUI = GameObject.Find("WallEffect");
        Destroy(theeffectUI);
    }

    /// <summary>
    /// Destroy effect of ice spell
    /// </summary>
    void DestroyEffectIce()
    {
        // Removes one active object named "IceSpellEffect".
        GameObject theeffectUI = GameObject.Find("IceSpellEffect");
        Destroy(theeffectUI);
    }

    /// <summary>
    /// Destroy effect of healing spell
    /// </summary>
    void DestroyEffectCure()
    {
        // Removes one active object named "CureEffect", which is the name BuyCleansing and the
        // cure-giving benedictions give their effect.
        GameObject theeffectUI = GameObject.Find("CureEffect");
        Destroy(theeffectUI);
    }
    #region SHOP
    /// <summary>
    /// Buys an equipment.
    /// </summary>
    /// <param name="numItem">Number item to buy.</param>
    void BuyEquip(int numItem)
    {
        // An index of -1 is treated as item 0. Other values are used as given to index
        // InventoryCAMPAIGN.equip.
        if (numItem == -1) { numItem = 0; }

        // A purchase needs enough gold and a non-full inventory. Otherwise only the "NotGood"
        // sound plays.
        if (GlobalData.PLAYER_GOLD >= InventoryCAMPAIGN.equip[numItem].price && GlobalData.InventoryFull == false)
        {
            AudioController.Play("Cash");
            // Gold is taken before the type is checked. The type strings must match "Weapon",
            // "Armor" or "Accessory" exactly.
            GlobalData.PLAYER_GOLD -= InventoryCAMPAIGN.equip[numItem].price;
            // Set upgrade player if buy first item for current slot
            if (InventoryCAMPAIGN.equip[numItem].type == "Weapon")
            {
                // Buying into an empty weapon slot (-1) shows the upgrade screen and equips the
                // item at once. Otherwise it only goes into the inventory. buyItem1 is set in both
                // cases.
                if (GlobalData.weaponEquiped == -1)
                {
                    ShowUpgradePlayer();
                    GlobalData.buyItem1 = true;
                    InventoryCAMPAIGN.Instance.AddShopItem(numItem);
                    // Equip automatically item
                    InventoryCAMPAIGN.Instance.EquipItem(numItem, false, GlobalData.DUNGEON_BASEZONE);
                }
                else
                {
                    GlobalData.buyItem1 = true;
                    InventoryCAMPAIGN.Instance.AddShopItem(numItem);
                }
            }
            else if (InventoryCAMPAIGN.equip[numItem].type == "Armor")
            {
                // Same empty-slot rule for armour, flagged through buyItem2.
                if (GlobalData.armorEquiped == -1)
                {
                    ShowUpgradePlayer();
                    GlobalData.buyItem2 = true;
                    InventoryCAMPAIGN.Instance.AddShopItem(numItem);
                    InventoryCAMPAIGN.Instance.EquipItem(numItem, false, GlobalData.DUNGEON_BASEZONE);
                }
                else
                {
                    GlobalData.buyItem2 = true;
                    InventoryCAMPAIGN.Instance.AddShopItem(numItem);
                }
            }
            else if (InventoryCAMPAIGN.equip[numItem].type == "Accessory")
            {
                // Same empty-slot rule for accessories, flagged through buyItem3.
                if (GlobalData.accessoryEquiped == -1)
                {
                    ShowUpgradePlayer();
                    GlobalData.buyItem3 = true;
                    InventoryCAMPAIGN.Instance.AddShopItem(numItem);
                    InventoryCAMPAIGN.Instance.EquipItem(numItem, false, GlobalData.DUNGEON_BASEZONE);
                }
                else
                {
                    GlobalData.buyItem3 = true;
                    InventoryCAMPAIGN.Instance.AddShopItem(numItem);
                }
            }
        }
        else
        {
            AudioController.Play("NotGood");
        }
    }

    /// <summary>
    /// Buys a healing potion.
    /// </summary>
    void BuyPotion()
    {
        // A potion costs 100 gold. Only one can be held: buyItem4 blocks another purchase until
        // DrinkHeal clears it.
        if (GlobalData.PLAYER_GOLD >= 100 && GlobalData.buyItem4 == false)
        {
            AudioController.Play("Cash");
            GlobalData.PLAYER_GOLD -= 100;
            UIManagerCAMPAIGN.Instance.ShowPotion();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            GlobalData.buyItem4 = true;          
        }
        else 
        { 
            AudioController.Play("NotGood"); 
        }
    }

    /// <summary>
    /// Buys a mana charm.
    /// </summary>
    void BuyMana()
    {
        // A mana charm costs 50 gold and stops being sold once manaTaken equals 20. That count is
        // not changed here.
        if (GlobalData.PLAYER_GOLD >= 50 && GlobalData.manaTaken != 20)
        {
            AudioController.Play("Cash");
            // The charm is taken before the gold is deducted and the stats refreshed.
            UIManagerCAMPAIGN.Instance.TakeManaCharm();
            GlobalData.PLAYER_GOLD -= 50;
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();           
        }
        else 
            AudioController.Play("NotGood"); 
    }

    /// <summary>
    /// Buys a chicken charm.
    /// </summary>
    void BuyChicken()
    {
        // Same 50-gold rule as mana charms, with chikenTaken capped at 20.
        if (GlobalData.PLAYER_GOLD >= 50 && GlobalData.chikenTaken != 20)
        {
            AudioController.Play("Cash");
            UIManagerCAMPAIGN.Instance.TakeChicken();
            GlobalData.PLAYER_GOLD -= 50;
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();        
        }
        else 
            AudioController.Play("NotGood"); 
    }

    /// <summary>
    /// Drinks a healing potion.
    /// </summary>
    void DrinkHeal()
    {
        // Removes the shop icon named "ShopItem4" plus the player class, and the "buttonUI6"
        // button, then clears buyItem4 so a new potion can be bought.
        GameObject theshopUI = GameObject.Find("ShopItem4" + GlobalData.PLAYER_CLASS);
        Destroy(theshopUI);
        theshopUI = GameObject.Find("buttonUI6");
        Destroy(theshopUI);
        GlobalData.buyItem4 = false;
        PlaceEffect(9);

        AudioController.Play("HealingTile");
        // Heals half of max life, clamped. Example: LIFEMAX 60 and life 40 give 70, which is
        // clamped to 60.
        GlobalData.PLAYER_LIFE += GlobalData.PLAYER_LIFEMAX / 2f;
        if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) { GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX; }
        UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
    }
    #endregion

    #region TEMPLE
    /// <summary>
    /// Buys a cleansing.
    /// </summary>
    void BuyCleansing()
    {
        // Cleansing costs 40 piety and lifts all curses, poison and weakness in one step.
        if (GlobalData.PLAYER_PIETY >= 40)
        {
            AudioController.Play("Benediction");
            GlobalData.PLAYER_PIETY -= 40;
            AudioController.Play("CastSpell");

            // Curses 2 and 3 are reversed by doubling life and mana, values and maxima. This runs
            // before the flags are cleared, so only curses active now are undone. Example: LIFEMAX
            // 40 becomes 80.
            if (GlobalData.Cursed[2])
            {
                GlobalData.PLAYER_LIFE *= 2;
                GlobalData.PLAYER_LIFEMAX *= 2;
            }

            if (GlobalData.Cursed[3])
            {
                GlobalData.PLAYER_MANA *= 2;
                GlobalData.PLAYER_MANAMAX *= 2;
            }

            // Clears all four curse flags and hides their matching icons in the cursed array.
            GlobalData.Cursed[0] = false;
            GlobalData.Cursed[1] = false;
            GlobalData.Cursed[2] = false;
            GlobalData.Cursed[3] = false;

            cursed[0].SetActive(false);
            cursed[1].SetActive(false);
            cursed[2].SetActive(false);
            cursed[3].SetActive(false);

            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();

            // Create spells effects
            GameObject theEffect = Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation) as GameObject;
            // The cure effect is parented to the player so it follows them, placed at local z -4,
            // and named "CureEffect" so DestroyEffectCure can find it.
            theEffect.transform.parent = player.transform;
            theEffect.transform.localPosition = new Vector3(0, 0, -4);
            theEffect.name = "CureEffect";
            UIManagerCAMPAIGN.Instance.ActiveSpell2();
            // Clears poison the same way TestPoison's cleanup does.
            GlobalData.isPoisoned = false;
            GlobalData.POISON_FORCE = 0;
            GlobalData.POISON_POWER = 0;
            // Gives back the attack bonus lost to weakness: WEAKNESS_FORCE once with
            // ResistWeakness, twice without.
            if (GlobalData.ResistWeakness == true)
            {
                GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE;
            }
            else
            {
                GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE * 2;
            }
            // Each PLAYER_ATTACK_BONUS point adds 10% of base plus equipment attack. Example:
            // attack 10, equipment 5, bonus 2 give 15 × 20 / 100 = 3, so the total is 18.
            float bonusAttack = (GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * (GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
            GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + bonusAttack;
            // WEAKNESS_FORCE is zeroed after the restore, so a second cleansing cannot restore it
            // again.
            GlobalData.WEAKNESS_FORCE = 0;
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
            ColorRarityPlayer();
        }
        else { AudioController.Play("NotGood"); }
    }
    #region DEITY 1
    /// <summary>
    /// Choose benediction 1 for deity 1.
    /// </summary>
    void BuyIshtar1()
    {
        // First tier of the 1/2 pair, blocked once 1 or 2 is held. Max life rises by 10%, rounded
        // up, and life is refilled: 55 becomes 55 + ceil(5.5) = 61. ResistPoison is reset to
        // false.
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2)
        {
            AudioController.Play("Benediction");
            GlobalData.deity1Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 1;
            GlobalData.LifeBonus = 10;
            GlobalData.ResistPoison = false;
            GlobalData.PLAYER_LIFEMAX += Mathf.CeilToInt((GlobalData.PLAYER_LIFEMAX * GlobalData.LifeBonus)/ 100f);
            GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    /// <summary>
    /// Choose benediction 2 for deity 1.
    /// </summary>
    void BuyIshtar2()
    {
        // Second tier needs BenedictionChosen exactly 1 and 100 piety. It grants poison
        // resistance, cures current poison and spawns the cure effect.
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1)
        {
            AudioController.Play("Benediction");
            GlobalData.deity1Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 2;
            GlobalData.ResistPoison = true;

            GlobalData.POISON_FORCE = 0;
            GlobalData.POISON_POWER = 0;
            GlobalData.isPoisoned = false;
            UIManagerCAMPAIGN.Instance.RemovePoison();
            GameObject theEffect = Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation) as GameObject;
            theEffect.transform.parent = player.transform;
            theEffect.transform.localPosition = new Vector3(0, 0, -4);
            theEffect.name = "CureEffect";
            ColorRarityPlayer();
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
    #endregion

    #region DEITY 2
    /// <summary>
    /// Choose benediction 3 for deity 2.
    /// </summary>
    void BuyMarduk1()
    {
        // First tier of the 3/4 pair, blocked once 3 or 4 is held. It sets MOB_ATTACK_MALUS to 1
        // and resets ResistWeakness to false.
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 3;
            GlobalData.ResistWeakness = false;
            GlobalData.MOB_ATTACK_MALUS = 1;
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    /// <summary>
    /// Choose benediction 4 for deity 2.
    /// </summary>
    void BuyMarduk2()
    {
        // Second tier needs BenedictionChosen exactly 3. It turns on weakness resistance.
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3)
        {
            AudioController.Play("Benediction2");
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.deity2Bene2 = true;
            GlobalData.BenedictionChosen = 4;
            GlobalData.ResistWeakness = true;

            // Adds WEAKNESS_FORCE to the attack bonus one point at a time: 3 gives +3, and 0 or
            // less adds nothing. WEAKNESS_FORCE is left as it is.
            for (int i = 0; i < GlobalData.WEAKNESS_FORCE; i++)
            {
                GlobalData.PLAYER_ATTACK_BONUS++;
            }
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
    #endregion

    #region DEITY 3
    /// <summary>
    /// Choose benediction 1 for deity 3.
    /// </summary>
    void Silvanus1()
    {
        // Every deity writes the same slot flags, deity1Bene1 and BenedictionChosen 1, so the
        // first-pair choices of all deities block one another.
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity1Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 1;
            GlobalData.BonusPlant = true;
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    /// <summary>
    /// Choose benediction 2 for deity 3.
    /// </summary>
    void Silvanus2()
    {
        // Same effect as BuyIshtar2, only the sound differs.
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1)
        {
            AudioController.Play("Benediction");
            GlobalData.deity1Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 2;
            GlobalData.ResistPoison = true;

            GlobalData.POISON_FORCE = 0;
            GlobalData.POISON_POWER = 0;
            GlobalData.isPoisoned = false;
            UIManagerCAMPAIGN.Instance.RemovePoison();
            GameObject theEffect = Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation) as GameObject;
            theEffect.transform.parent = player.transform;
            theEffect.transform.localPosition = new Vector3(0, 0, -4);
            theEffect.name = "CureEffect";
            ColorRarityPlayer();
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
    #endregion

    #region DEITY 4
    /// <summary>
    /// Choose benediction 3 for deity 4.
    /// </summary>
    void Dunatis1()
    {
        // Takes the shared 3/4 first slot and turns on BonusEarth.
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 3;
            GlobalData.BonusEarth = true;
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    /// <summary>
    /// Choose benediction 4 for deity 4.
    /// </summary>
    void Dunatis2()
    {
        // Needs BenedictionChosen exactly 3 and turns on BonusWalls.
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 4;
            GlobalData.BonusWalls = true;
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
    #endregion

    #region DEITY 5
    /// <summary>
    /// Choose benediction 1 for deity 5.
    /// </summary>
    void Hel1()
    {
        // Takes the shared 1/2 first slot and turns on BonusUndead.
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity1Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 1;
            GlobalData.BonusUndead = true;
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    /// <summary>
    /// Choose benediction 2 for deity 5.
    /// </summary>
    void Hel2()
    {
        // Same weakness handling as BuyMarduk2, but in the 1/2 pair.
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity1Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 2;
            GlobalData.ResistWeakness = true;
            for (int i = 0; i < GlobalData.WEAKNESS_FORCE; i++)
            {
                GlobalData.PLAYER_ATTACK_BONUS++;
            }
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
    #endregion
    #region DEITY 9
    /// <summary>
    /// Choose benediction 3 for deity 9.
    /// </summary>
    void Idun1()
    {
        // Takes the 3/4 first slot, turns on BonusLifeAfterFight and refills life to max.
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 3;
            GlobalData.BonusLifeAfterFight = true;
            GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    /// <summary>
    /// Choose benediction 4 for deity 9.
    /// </summary>
    void Idun2()
    {
        // Same poison resistance and cure as BuyIshtar2, but in the 3/4 pair.
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 4;
            GlobalData.ResistPoison = true;

            GlobalData.POISON_FORCE = 0;
            GlobalData.POISON_POWER = 0;
            GlobalData.isPoisoned = false;
            UIManagerCAMPAIGN.Instance.RemovePoison();
            GameObject theEffect = Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation) as GameObject;
            theEffect.transform.parent = player.transform;
            theEffect.transform.localPosition = new Vector3(0, 0, -4);
            theEffect.name = "CureEffect";
            ColorRarityPlayer();
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
    #endregion
    #region DEITY 10
    /// <summary>
    /// Choose benediction 1 for deity 10.
    /// </summary>
    void Hecate1()
    {
        // Adds 10 to ManaBonus, mana and max mana. Example: 30/30 becomes 40/40.
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity1Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 1;
            GlobalData.BonusMana = true;
            GlobalData.ManaBonus += 10;
            GlobalData.PLAYER_MANA += 10f;
            GlobalData.PLAYER_MANAMAX += 10f;
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    /// <summary>
    /// Choose benediction 2 for deity 10.
    /// </summary>
    void Hecate2()
    {
        // Needs BenedictionChosen exactly 1 and turns on BonusSpell.
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity1Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 2;
            GlobalData.BonusSpell = true;
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
    #endregion
    #region DEITY 11
    /// <summary>
    /// Choose benediction 3 for deity 11.
    /// </summary>
    void Tyche1()
    {
        // Raises PLAYER_ATTACK_BONUS by one point, worth 10% in the BuyCleansing formula, and
        // turns on BonusDamages.
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 3;
            GlobalData.PLAYER_ATTACK_BONUS++;
            GlobalData.BonusDamages = true;
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    /// <summary>
    /// Choose benediction 4 for deity 11.
    /// </summary>
    void Tyche2()
    {
        // Needs BenedictionChosen exactly 3 and turns on ReflectDamages.
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 4;
            GlobalData.ReflectDamages = true;
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
    #endregion
    #region DEITY 12
    /// <summary>
    /// Choose benediction 1 for deity 12.
    /// </summary>
    void Kali1()
    {
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity1Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 1;

            // Doubles thiefPoison: 4 becomes 8.
            GlobalData.thiefPoison = GlobalData.thiefPoison * 2;

            GlobalData.BonusPoison = true;
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    /// <summary>
    /// Choose benediction 2 for deity 12.
    /// </summary>
    void Kali2()
    {
        // Same poison resistance and cure as BuyIshtar2.
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity1Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 2;
            GlobalData.ResistPoison = true;

            GlobalData.POISON_FORCE = 0;
            GlobalData.POISON_POWER = 0;
            GlobalData.isPoisoned = false;
            UIManagerCAMPAIGN.Instance.RemovePoison();
            GameObject theEffect = Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation) as GameObject;
            theEffect.transform.parent = player.transform;
            theEffect.transform.localPosition = new Vector3(0, 0, -4);
            theEffect.name = "CureEffect";
            ColorRarityPlayer();
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
    #endregion
    #region DEITY 13
    /// <summary>
    /// Choose benediction 3 for deity 13.
    /// </summary>
    void Ratri1()
    {
        // Sets MOB_ATTACK_MALUS to 1 and turns on BonusEvade.
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 3;
            GlobalData.MOB_ATTACK_MALUS = 1;
            GlobalData.BonusEvade = true;
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    /// <summary>
    /// Choose benediction 4 for deity 13.
    /// </summary>
    void Ratri2()
    {
        // Raises MOB_ATTACK_MALUS to 2 and turns on BonusBlind.
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 4;
            GlobalData.BonusBlind = true;
            GlobalData.MOB_ATTACK_MALUS = 2;
            UIManagerCAMPAIGN.Instance.ShowBenediction();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
    #endregion

    #endregion
    /// <summary>
    /// Moves Camera, if the player is near a border then camera need to move to be able to display player
    /// </summary>
    void MoveCam()
    {
        // Tiles are 64 units wide. Edges are tested left, right, bottom, top, and the else-if
        // chain moves the camera at most one tile on one axis per call. Example: PlayerPosX 3 and
        // BasePosX 128 give 64; if UIRatio × pixelSize is over 64, the camera shifts left.
        if (GlobalData.PlayerPosX * 64 - GlobalData.BasePosX < UIRatio * pixelSize)
        {
            // The target is built from the old BasePosX minus 64, so it matches the base once that
            // is updated. z stays at -500.
            newCamPosition = new Vector3(GlobalData.BasePosX - 64, GlobalData.BasePosY, -500);
            MoveToPosition(newCamPosition, smoothMove);
            GlobalData.BasePosX -= 64;
        }
        else if (GlobalData.PlayerPosX * 64 - GlobalData.BasePosX > (Screen.width - UIRatio2) * pixelSize)
        {
            // The right edge uses UIRatio2 instead of UIRatio.
            newCamPosition = new Vector3(GlobalData.BasePosX + 64, GlobalData.BasePosY, -500);
            MoveToPosition(newCamPosition, smoothMove);
            GlobalData.BasePosX += 64;
        }
        else if (GlobalData.PlayerPosY * 64 - GlobalData.BasePosY < UIRatio * pixelSize)
        {
            newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY - 64, -500);
            MoveToPosition(newCamPosition, smoothMove);
            GlobalData.BasePosY -= 64;
        }
        else if (GlobalData.PlayerPosY * 64 - GlobalData.BasePosY > (Screen.height - UIRatio) * pixelSize)
        {
            // The top edge reuses UIRatio.
            newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY + 64, -500);
            MoveToPosition(newCamPosition, smoothMove);
            GlobalData.BasePosY += 64;
        }
    }
    /// <summary>
    /// Resets the ratio to 64, sets ReloadTested, shows the loading text and loads the scene named
    /// "Editor".
    /// </summary>
    void BackEditor()
    {
        ChangeRatio(64);
        GlobalData.ReloadTested = true;
        LoadingTXT.SetActive(true);
        Application.LoadLevel("Editor");
    }

    /// <summary>
    /// Show the help window
    /// </summary>
    void Help()
    {
        // Help opens only when no question window is up, no fight is running and clicks are
        // allowed. Setting questionAsk blocks it from opening again.
        if (!GlobalData.questionAsk && !inFight && !cantClick)
        {
            GlobalData.questionAsk = true;
            UIManagerCAMPAIGN.Instance.ShowHelp();
        }
    }

    /// <summary>
    /// Show more help for one item (number of item in array of helpQuestions)
    /// </summary>
    /// <param name="helpnum">Array number</param>
    void ClickMore(int helpnum)
    {
        // helpnum selects the help entry to expand.
        UIManagerCAMPAIGN.Instance.ShowHelpMore(helpnum);
    }

    /// <summary>
    /// Hide help for one item (number of item in array of helpQuestions)
    /// </summary>
    /// <param name="helpnum">Array number</param>
    void ClickLess(int helpnum)
    {
        // helpnum selects the help entry to collapse.
        UIManagerCAMPAIGN.Instance.ShowHelpLess(helpnum);
    }

    /// <summary>
    /// Destroy UI "new class window" and call procedure "win level"
    /// </summary>
    void ToNext()
    {
        // Removes the active "NewClass" window before WinLevel runs.
        GameObject theWinUI = GameObject.Find("NewClass");
        Destroy(theWinUI);
        UIManagerCAMPAIGN.Instance.WinLevel();
    }
}
