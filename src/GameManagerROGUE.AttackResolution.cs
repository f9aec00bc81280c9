/*
 * Resolves one combat round between the player and the active monster, shows the dice bar with the
 * results, and handles clicks that continue or dismiss the fight. ResolveAttack either moves the
 * monster one step along its path or computes both sides' damage. The damage comes from defense,
 * class and type modifiers, first-hit status effects, reflect, leech and parades, then a minimum
 * floor. ShowDiceBar then displays those numbers and resets the shared damage and modifier fields
 * for the next round. ResolveIceSpell applies spell damage, sets up the fight on a first hit, and
 * hands off to StartAttack. The two Update…Numbers helpers turn integers into per-digit sprite
 * ids.
 */
using UnityEngine;

public partial class GameManagerROGUE : MonoBehaviour
{
    void ResolveAttack(int movex, int movey)
    {

        // Both modifiers restart from their base values every round, so the class and type bonuses
        // added below never pile up across rounds.
        modifplayer = modif_PlayerDamages;
        modifmob = modif_MobDamages;

        checkPath();

        // mobAdvance is the number of path steps still left after checkPath. Zero means the
        // monster is adjacent and fights; anything else means it only walks this round and deals
        // no damage.
        mobAdvance = aMobX.Count;

        if ((attackClicked) && (mobAdvance != 0))
        {
            // Tiles are 64 world units apart, and depth comes from calcZ so the monster sorts
            // correctly at its new tile.
            activeMob.transform.position = new Vector3(aMobX[0] * 64, aMobY[0] * 64, GlobalData.calcZ(aMobX[0], aMobY[0]));

            // The tile being left is overwritten with a fixed object code, and the monster's code
            // is rebuilt on the new tile from fields 1–7 of values. This keeps the map layer in
            // step with listMonsters.
            LevelData.dataObjectsLayer[movex, movey] = "0-0-0-1-0-0-0-0";

            listMonsters[numMob].locX = aMobX[0];
            listMonsters[numMob].locY = aMobY[0];
            LevelData.dataObjectsLayer[aMobX[0], aMobY[0]] = "MOB-" + values[1] + "-" + values[2] + "-" + values[3] + "-" + values[4] + "-" + values[5] + "-" + values[6] + "-" + values[7];
            multiScript2[0].name = "mob_" + aMobX[0] + "_" + aMobY[0];

            // The old mob location is unmarked in the world before GlobalData.MOB_LOC is moved, so
            // only one tile stays marked.
            world.MarkPosition((new GameManagerROGUE.Point3D(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, 0)), false);
            GlobalData.MOB_LOCX = aMobX[0];
            GlobalData.MOB_LOCY = aMobY[0];

            // The step just taken is popped, so the next call moves to the following path entry
            // and mobAdvance drops by one.
            aMobX.RemoveAt(0);
            aMobY.RemoveAt(0);
        }
        else
        {

            AnimeHit(player);

            // Type 3 monsters are checked against PLAYER_DEFENSE plus the equipment bonus rather
            // than PLAYER_DEFENSE_TOTAL. This damage value feeds only the reflect step and is
            // recomputed with the same rules at poisonResist.
            if (GlobalData.MOB_TYPE != 3)
            {
                playerdamages = GlobalData.MOB_ATTACK_TOTAL - (Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL));
                if ((GlobalData.ResistPoison) && (GlobalData.MOB_TYPE == 4))
                {
                    // Poison resistance against a type 4 monster adds 20% of total defense.
                    // Example: defense 10 becomes 10 + 2 = 12.
                    playerdamages = GlobalData.MOB_ATTACK_TOTAL - (Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL) + Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL * 20 / 100));
                }
            }
            else
            {
                playerdamages = GlobalData.MOB_ATTACK_TOTAL - (Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE) + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP);
            }


            // Classes 0–4 each add the matching modif_MobVsType entry; any other class number adds
            // nothing.
            switch (GlobalData.PLAYER_CLASSNUM)
            {
                case 0:
                    modifmob += modif_MobVsType[0];
                    break;
                case 1:
                    modifmob += modif_MobVsType[1];
                    break;
                case 2:
                    modifmob += modif_MobVsType[2];
                    break;
                case 3:
                    modifmob += modif_MobVsType[3];
                    break;
                case 4:
                    modifmob += modif_MobVsType[4];
                    break;
            }

            // A type 2 monster that is fighting in place leeches. The amount is added to the
            // player's damage, kept in leechdamage so the recomputation below includes it, and
            // healed onto the monster.
            if ((GlobalData.MOB_TYPE == 2) && mobAdvance == 0)
            {

                int leechValue = Mathf.RoundToInt(GlobalData.MOB_REALLEVEL / diviseur);
                playerdamages += leechValue;
                leechdamage = leechValue;

                HealMob(leechValue);
                holderLifeM.SetActive(true);
                UpdateLifeNumbers(holderLifeMob[0], holderLifeMob[1], holderLifeMob[2], holderLifeMob[3], holderLifeMob[4], leechValue);
            }


            // Status effects are applied only on the first damaging round of a fight. firstDamage
            // is set in ResolveIceSpell's first-hit setup and cleared at the end of this block.
            if (firstDamage)
            {

                GlobalData.MobPoisoned = false;

                // Types 5 and 9 weaken the player unless a Vaccine power is held; holding one
                // consumes it instead.
                if ((GlobalData.MOB_TYPE == 5) || (GlobalData.MOB_TYPE == 9))
                {

                    if (!GlobalData.POWER_Vaccine)
                    {
                        GlobalData.WEAKNESS_FORCE++;

                        if (GlobalData.ResistWeakness)
                        {
                            GlobalData.PLAYER_ATTACK_BONUS -= 1;
                        }
                        else
                        {
                            GlobalData.PLAYER_ATTACK_BONUS -= 2;
                        }

                        // The attack bonus counts in steps of 10%. Example: attack 20, equipment
                        // 5, bonus −2 gives 25 × −20 / 100 = −5, so the total is 20.
                        float bonusAttack = ((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * (GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f);

                        GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + bonusAttack;

                        UIManagerROGUE.Instance.WeaknessMalus();
                        initFace();
                    }
                    else
                    {
                        AudioController.Play("PowerSpell");
                        GlobalData.POWER_Vaccine = false;
                        placeBackMini();
                    }
                }


                // Type 8 sets the player on fire with a counter of 4. The fire damage shown is
                // read from DamageFire for the current minizone.
                if (GlobalData.MOB_TYPE == 8)
                {
                    animatedFlame.SetActive(true);
                    GlobalData.isOnFire = 4;
                    AudioController.Play("FireOn");
                    firstFireDamages = true;
                    flameOn = true;

                    effectDragonFire.SetActive(true);
                    effectDragonFireTxt.text = "" + LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE - 1, 1];
                    effectDragonFireTxt.Commit();
                }


                // Types 4 and 9 poison unless an Antidote power is consumed. Type 9 can therefore
                // both weaken and poison on the same hit.
                if ((GlobalData.MOB_TYPE == 4) || (GlobalData.MOB_TYPE == 9))
                {

                    if (!GlobalData.POWER_Antidote)
                    {
                        int j;

                        {

                            // The poison table index combines the level's rapportLevel entry with
                            // three entries per minizone and a −1 offset. Minizone 1 with
                            // rapportLevel 2 gives index 1.
                            int indicePoison = LevelData.rapportLevel[GlobalData.MOB_LEVEL] + 3 * (GlobalData.DUNGEON_MINIZONE - 1) - 1;

                            j = LevelData.DamagePoison[indicePoison];

                        }
                        // Poison power only ever rises to the strongest source seen, but every
                        // poisoning adds to POISON_FORCE and restarts the round counter.
                        if (j > GlobalData.POISON_POWER)
                        {
                            GlobalData.POISON_POWER = j;
                        }

                        GlobalData.isPoisoned = true;
                        GlobalData.POISON_FORCE++;


                        GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;

                        UIManagerROGUE.Instance.PoisonMalus();
                        initFace();
                    }
                    else
                    {
                        AudioController.Play("PowerSpell");
                        GlobalData.POWER_Antidote = false;
                        placeBackMini();
                    }
                }

                firstDamage = false;
            }

        }

        // This first mobdamages value only decides whether the monster's hit animation plays; it
        // is overwritten further down.
        mobdamages = Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL) - (GlobalData.MOB_DEFENSE_TOTAL);

        if (mobdamages > 0)
        {
            AnimeHitMob(listMonsters[numMob].mob);
        }

        // Monster types map onto modif_PlayerVsType in a different order than their numbers: 1→0,
        // 2→3, 3→1, 4→2, 5→4. Other types add nothing.
        switch (GlobalData.MOB_TYPE)
        {
            case 1:
                modifplayer += modif_PlayerVsType[0];
                break;
            case 2:
                modifplayer += modif_PlayerVsType[3];
                break;
            case 3:
                modifplayer += modif_PlayerVsType[1];
                break;
            case 4:
                modifplayer += modif_PlayerVsType[2];
                break;
            case 5:
                modifplayer += modif_PlayerVsType[4];
                break;

        }

        //Empoisonnement

        if ((GlobalData.usePOISON) && (!(GlobalData.MOB_TYPE == 4) && !(GlobalData.MOB_TYPE == 5)))
        {
            // The player's poison applies to every monster type except 4 and 5.
            GlobalData.MobPoisoned = true;
        }

        //Reflect

        if (GlobalData.ReflectDamages)
        {
            if (playerdamages > 0)
            {
                // Reflect returns 20% of the damage computed above to the monster. Example: 14
                // damage gives round(2.8) = 3 extra.
                bouncedamage = Mathf.RoundToInt(playerdamages * 20f / 100f);
                mobdamages += bouncedamage;
            }
        }


        //Regen du mob
        if ((GlobalData.MOB_TYPE == 2) && mobAdvance == 0)
        {
            // Regeneration for a fighting type 2 monster comes on top of the HealMob call in the
            // leech block; both use MOB_REALLEVEL / diviseur.
            GlobalData.MOB_LIFE += Mathf.RoundToInt(GlobalData.MOB_REALLEVEL / diviseur);
            UIManagerROGUE.Instance.ShowMobLife(Mathf.RoundToInt(GlobalData.MOB_REALLEVEL / diviseur));
        }



        // Both damages are rebuilt from the raw stats here. Only bouncedamage and leechdamage
        // carry over from the steps above.
        int preMobDamages = Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL) - (GlobalData.MOB_DEFENSE_TOTAL) + bouncedamage;

        // This defense choice mirrors the one at the start of the else branch: +20% against type 4
        // with poison resistance, and base plus equipment against type 3.
        int poisonResist = Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
        if ((GlobalData.ResistPoison) && (GlobalData.MOB_TYPE == 4))
        {
            poisonResist = Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL) + Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL * 20 / 100);
        }
        else if (GlobalData.MOB_TYPE == 3)
        {
            poisonResist = Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE) + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP;
        }
        int prePlayerDamages = GlobalData.MOB_ATTACK_TOTAL - poisonResist + leechdamage;

        // The type and class modifiers are applied here as percentages.
        mobdamages = Mathf.RoundToInt(preMobDamages + (preMobDamages * modifplayer / 100f));
        playerdamages = Mathf.RoundToInt(prePlayerDamages + (prePlayerDamages * modifmob / 100f));

        // A parade lowers the percentage by 80, or a super parade by 100, and the adjusted
        // percentage is applied again to the already modified damage. Example: 10 with modifier 20
        // gives 12; with a parade the modifier becomes −60 and 12 + round(−7.2) = 5.
        if (modif_MobParade)
        {
            modifplayer -= 80;
        }
        else if (modif_MobSuperParade)
        {
            modifplayer -= 100;
        }

        mobdamages = mobdamages + Mathf.RoundToInt((modifplayer * mobdamages) / 100f);

        if (modif_PlayerParade)
        {
            modifmob -= 80;
        }
        else if (modif_PlayerSuperParade)
        {
            modifmob -= 100;
        }
        playerdamages = playerdamages + Mathf.RoundToInt((modifmob * playerdamages) / 100f);




        // Minimum damage floor. A hit never does less than 10% of the attacker's attack, rounded
        // up, and negative damage counts as 0. Example: attack 15 gives a floor of 2. As in
        // UpdateFightDetail, which applies the floor, an attack of 0 or less counts as 10.
        test = Mathf.CeilToInt(((GlobalData.MOB_ATTACK_TOTAL <= 0 ? 10f : GlobalData.MOB_ATTACK_TOTAL) * 10f / 100f));
        // Negative damage is treated as 0 only for the comparison. Any value below the floor is
        // raised to it, and reUpMob records that this happened.
        int test2 = playerdamages;
        if (playerdamages < 0)
        {
            test2 = 0;
        }

        if (test2 < test)
        {
            playerdamages = test;
            reUpMob = true;
        }

        // Same floor for the player's hit on the monster, based on the player's attack total;
        // reUpPlayer records the raise.
        test = Mathf.CeilToInt(((GlobalData.PLAYER_ATTACK_TOTAL <= 0f ? 10f : GlobalData.PLAYER_ATTACK_TOTAL) * 10f / 100f));
        int test3 = mobdamages;
        if (mobdamages < 0)
        {
            test3 = 0;

        }

        if (test3 < test)
        {
            mobdamages = test;
            reUpPlayer = true;

        }

        // The fight detail display gets the modifiers after the parade adjustments.
        UpdateFightDetail(modifplayer, modifmob);

        GlobalData.MOB_LIFE -= mobdamages;

        // An in-fight monster heal restores 25% of max life after the damage, capped at the max.
        // Example: max 80 heals 20.
        if (modif_healinfightMob)
        {
            int healMob = Mathf.RoundToInt(GlobalData.MOB_LIFEMAX * 25f / 100f);
            GlobalData.MOB_LIFE += healMob;
            if (GlobalData.MOB_LIFE > GlobalData.MOB_LIFEMAX)
            {
                GlobalData.MOB_LIFE = GlobalData.MOB_LIFEMAX;
            }
            HealMob(healMob);
            holderLifeM.SetActive(true);
            UpdateLifeNumbers(holderLifeMob[0], holderLifeMob[1], holderLifeMob[2], holderLifeMob[3], holderLifeMob[4], healMob);
        }



        // The player only takes damage when the monster fought in place this round.
        if (mobAdvance == 0)
        {
            // Without first strike the player always takes the hit, even if the monster died this
            // round.
            if (!GlobalData.FirstStrike && !modif_FirstStrike)
            {

                // The player's life is lowered first; the optional 25% heal is then applied and
                // capped at max life.
                GlobalData.PLAYER_LIFE -= playerdamages;

                if (modif_healinfight)
                {
                    int healLife = Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 25f / 100f);
                    GlobalData.PLAYER_LIFE += healLife;
                    if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
                    {
                        GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                    }
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    AudioController.Play("HealingTile");
                    HealPlayer(healLife);
                    holderLifeP.SetActive(true);
                    UpdateLifeNumbers(holderLifePlayer[0], holderLifePlayer[1], holderLifePlayer[2], holderLifePlayer[3], holderLifePlayer[4], healLife);
                }

                UIManagerROGUE.Instance.ShowPlayerDamages(playerdamages);
                // The mob type is passed shifted by one, so mob type 0 is sent as 1.
                ModifLife(-playerdamages, GlobalData.MOB_TYPE + 1);
                GlobalData.statTotalDamages += mobdamages;
                GlobalData.statTotalReceive += playerdamages;


            }
            else if (GlobalData.MOB_LIFE > 0 && (GlobalData.FirstStrike || modif_FirstStrike))
            {
                //premier coup devant
                GlobalData.PLAYER_LIFE -= playerdamages;

                if (modif_healinfight)
                {
                    int healLife = Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 25f / 100f);
                    GlobalData.PLAYER_LIFE += healLife;
                    if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
                    {
                        GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                    }
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    AudioController.Play("HealingTile");
                    HealPlayer(healLife);
                    holderLifeP.SetActive(true);
                    UpdateLifeNumbers(holderLifePlayer[0], holderLifePlayer[1], holderLifePlayer[2], holderLifePlayer[3], holderLifePlayer[4], healLife);
                }

                UIManagerROGUE.Instance.ShowPlayerDamages(playerdamages);
                ModifLife(-playerdamages, GlobalData.MOB_TYPE + 1);
                GlobalData.statTotalDamages += mobdamages;
                GlobalData.statTotalReceive += playerdamages;

            }

            else
            {

                // A monster killed under first strike deals nothing. The player's damage is zeroed
                // so the display and ShowDiceBar show 0, and nothing is added to the
                // damage-received stat.
                playerdamages = 0;

                if (modif_healinfight)
                {
                    int healLife = Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 25f / 100f);
                    GlobalData.PLAYER_LIFE += healLife;
                    if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
                    {
                        GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                    }
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    AudioController.Play("HealingTile");
                    HealPlayer(healLife);
                    holderLifeP.SetActive(true);
                    UpdateLifeNumbers(holderLifePlayer[0], holderLifePlayer[1], holderLifePlayer[2], holderLifePlayer[3], holderLifePlayer[4], healLife);
                }

                UIManagerROGUE.Instance.ShowPlayerDamages(playerdamages);

                GlobalData.statTotalDamages += mobdamages;

            }

            // KillType 1 records that the monster's blow brought the player's life to zero or
            // below.
            if (GlobalData.PLAYER_LIFE <= 0)
            {
                GlobalData.KillType = 1;
            }


        }

        UIManagerROGUE.Instance.ShowMobDamages(mobdamages);

        // The health bar's y scale is the remaining life as a percentage. Example: 30 of 120 gives
        // 25.
        if (listMonsters[numMob].mobBar != null)
        {
            tk2dSprite spritebar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
            spritebar.scale = new Vector3(100, (((GlobalData.MOB_LIFE * 1f) / (GlobalData.MOB_LIFEMAX * 1f)) * 100), 100);
        }

        // KillTheMob runs before ModifLifeMob, so the kill handling sees the life value that
        // already includes this round's damage.
        if (GlobalData.MOB_LIFE <= 0)
        {
            KillTheMob();

        }


        ModifLifeMob(mobdamages);
        // toPoison counts resolved rounds since the fight's first hit, where it is reset to 0.
        toPoison++;


    }


    void ShowDiceBar()
    {

        // Shows the results of the round just resolved. It has to run after ResolveAttack because
        // it reads the damage fields and then zeroes them.
        playerShadow1.SetActive(false);
        playerShadow2.SetActive(false);
        mobShadow1.SetActive(false);
        mobShadow2.SetActive(false);

        diceBar.SetActive(true);

        UIManagerROGUE.Instance.UpdatePlayerStats();

        // Monster stats are refreshed only when the monster fought this round.
        if (mobAdvance == 0)
        {
            UIManagerROGUE.Instance.UpdateMobStats();
        }

        // With details on, the second detail spot is shown only when the monster fought, since
        // only then does it have damage to report.
        if (!GlobalData.showFightDetails)
        {
            fightdetailspot.SetActive(false);
            fightdetailspot2.SetActive(false);
        }
        else if ((GlobalData.showFightDetails) && (mobAdvance == 0))
        {
            fightdetailspot.SetActive(true);
            fightdetailspot2.SetActive(true);
        }
        else
        {
            fightdetailspot.SetActive(true);
            fightdetailspot2.SetActive(false);
        }


        // Type 10 uses the showmobi5 sprite. Other types choose a sprite by zone 1–4, and any
        // other zone leaves the sprite unchanged.
        if (GlobalData.MOB_TYPE == 10)
        {
            ChangeSpriteAttackedMob(showmobi5);
        }
        else
        {
            switch (GlobalData.MOB_ZONE)
            {
                case (1):
                    ChangeSpriteAttackedMob(showmobi1);
                    break;
                case (2):
                    ChangeSpriteAttackedMob(showmobi2);
                    break;
                case (3):
                    ChangeSpriteAttackedMob(showmobi3);
                    break;
                case (4):
                    ChangeSpriteAttackedMob(showmobi4);
                    break;

                default:
                    break;
            }
        }



        // Dice 0–3 slide over 0.2 seconds onto the positions of dice 5–8.
        dice[0].transform.positionTo(0.2f, dice[5].transform.position, false);
        dice[1].transform.positionTo(0.2f, dice[6].transform.position, false);
        dice[2].transform.positionTo(0.2f, dice[7].transform.position, false);
        dice[3].transform.positionTo(0.2f, dice[8].transform.position, false);


        // attackResolved lets InvisibleClick start the next round.
        attackResolved = true;
        UIManagerROGUE.Instance.UpdateCombatBar();


        UpdateDamageNumbers(damagePlayer1, damagePlayer2, damagePlayer3, damageOnMobTxt, mobdamages, 1);
        // A monster that only moved shows 0 damage to the player.
        if (mobAdvance == 0)
        {
            UpdateDamageNumbers(damageMob1, damageMob2, damageMob3, damageOnPlayerTxt, playerdamages, 0);
        }
        else
        {
            UpdateDamageNumbers(damageMob1, damageMob2, damageMob3, damageOnPlayerTxt, 0, 0);
        }
        // The round's results are cleared here, so any reader of these fields must run before this
        // point.
        playerdamages = 0;
        mobdamages = 0;
        modifplayer = 0;
        modifmob = 0;

        // Die faces in diceFaceUp count from 1, hence the −1 index. Damage table values also count
        // from 1, while effect values index numberShowEffect directly.
        icoDamagePlayer.GetComponent<tk2dSprite>().spriteId = numberShowDamage[GameRPGData.damageDice[GameRPGData.playerDice[GlobalData.diceChosen].dieDamage, diceFaceUp[0] - 1] - 1];
        icoEffectPlayer.GetComponent<tk2dSprite>().spriteId = numberShowEffect[GameRPGData.effectDice[GameRPGData.playerDice[GlobalData.diceChosen].dieEffect, diceFaceUp[1] - 1]];
        icoDamageMob.GetComponent<tk2dSprite>().spriteId = numberShowDamage[GameRPGData.damageDice[GameRPGData.mobDice[mobDiceChosen].dieDamage, diceFaceUp[2] - 1] - 1];
        icoEffectMob.GetComponent<tk2dSprite>().spriteId = numberShowEffect[GameRPGData.effectDice[GameRPGData.mobDice[mobDiceChosen].dieEffect, diceFaceUp[3] - 1]];
    }


    void InvisibleClick()
    {
        // Clicks are ignored while a question is open.
        if (!GlobalData.questionAsk)
        {
            // A click starts the next round only when the last one is resolved, the player is
            // locked in the fight, the monster lives and the fight is not finishing. Otherwise,
            // during the finishing phase, it clears the dice.
            if (attackResolved && cantRun && GlobalData.MOB_LIFE > 0 && !finishingFight)
            {
                StartAttack(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
            }
            else if (GlobalData.clickdicebar && finishingFight && inFight)
            {

                AudioController.Play("Slide");

                RemoveDice();
            }
        }
    }

    void ClickDismiss()
    {
        // Unlike InvisibleClick, this ignores questionAsk and inFight and needs only the dice-bar
        // click flag and the finishing phase.
        if (GlobalData.clickdicebar && finishingFight)
        {

            AudioController.Play("Slide");

            RemoveDice();
        }
    }

    void ResolveIceSpell(int movex, int movey)
    {
        // Turns off the ice spell state, its UI marker and the cursor effect before resolving.
        GlobalData.IceSpell = false;
        UIManagerROGUE.Instance.iceActivated.SetActive(false);
        CursorParticle.SetActive(false);

        // Selects the monster on the target tile; if several match, the last one in the list wins.
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == movex && listMonsters[i].locY == movey)
            {
                numMob = i;
            }
        }

        testValues(movex, movey);

        mobdamages = 0;
        playerdamages = 0;
        modifplayer = 0;
        modifmob = 0;

        UIManagerROGUE.Instance.refreshInfo();
        DestroyTagObjects("path");

        // On the fight's first hit, the player is locked into combat and the round counter is
        // reset.
        if (firstHit)
        {

            cantRun = true;

            toPoison = 0;

            // toReplace records the tile data to restore later: the player's tile first, then the
            // monster's pending path from last step to first.
            toReplace.Clear();
            toReplaceX.Clear();
            toReplaceY.Clear();

            toReplace.Add(LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY]);
            toReplaceX.Add(GlobalData.PlayerPosX);
            toReplaceY.Add(GlobalData.PlayerPosY);

            if (attackClicked && aMobX.Count != 0)
            {

                for (int i3 = aMobX.Count - 1; i3 >= 0; i3--)
                {
                    toReplace.Add(LevelData.dataObjectsLayer[aMobX[i3], aMobY[i3]]);
                    toReplaceX.Add(aMobX[i3]);
                    toReplaceY.Add(aMobY[i3]);
                }
            }


            ombre.color = new Color(0.85f, 0.07f, 0.07f, 1f);

            int stockMoveX = movex;
            int stockMoveY = movey;

            activeMob = (listMonsters[numMob].mob);

            multiScript2 = activeMob.GetComponentsInChildren<tk2dSprite>();

            // The monster is tinted green when the player's poison applies to it, using the same
            // type 4/5 exclusion as ResolveAttack.
            if (GlobalData.usePOISON && (!(GlobalData.MOB_TYPE == 4) && !(GlobalData.MOB_TYPE == 5)))
            {
                multiScript2[0].color = new Color(0.3f, 1f, 0.3f, 1f);
            }

            multiScript2[4].color = new Color(0.85f, 0.07f, 0.07f, 1f);
            firstHit = false;

            // Arms the one-time status effects for the first damaging round in ResolveAttack.
            firstDamage = true;

            listMonsters[numMob].mobBar.SetActive(true);


        }

        AudioController.Play("IceSpell");
        AnimeHitMob(activeMob);

        // Any existing object named IceFlame is destroyed before the new effect is spawned at
        // depth −4 on the monster.
        GameObject thisFlame = GameObject.Find("IceFlame");
        Destroy(thisFlame);

        GlobalData.IceSpell = false;

        GameObject effectIce = (GameObject)Instantiate(GameData.effectsPrefabs[2], activeMob.transform.position, transform.rotation) as GameObject;
        effectIce.transform.position = new Vector3(activeMob.transform.position.x, activeMob.transform.position.y, -4);
        effectIce.name = "IceSpellEffect";


        // Spell damage is the minizone's base value plus spellTaken minus 3. The spell bonus adds
        // 20% and type 3 monsters halve it. Example: base 10 with spellTaken 5 gives 12, then 12 +
        // round(2.4) = 14, and against type 3 14 − 7 = 7.
        int damageIce = LevelData.DamageFrozeBlast[GlobalData.DUNGEON_MINIZONE - 1] + GlobalData.spellTaken - 3;

        if (GlobalData.BonusSpell)
        {
            damageIce += Mathf.RoundToInt(20f * damageIce / 100f);
        }

        if (GlobalData.MOB_TYPE == 3)
        {
            damageIce -= Mathf.RoundToInt((50f * damageIce) / 100f);
        }



        GlobalData.MOB_LIFE -= damageIce;
        GlobalData.statTotalDamages += damageIce;

        UIManagerROGUE.Instance.ShowMobDamages(damageIce);

        if (GlobalData.MOB_LIFE <= 0)
        {
            KillTheMob();

        }

        // Unlike ResolveAttack, the bar percentage is clamped at 0 so an overkill does not give a
        // negative scale.
        ModifLifeMob(damageIce);

        if (listMonsters[numMob].mobBar != null)
        {
            tk2dSprite spritebar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
            float val = ((GlobalData.MOB_LIFE * 1f) / (GlobalData.MOB_LIFEMAX * 1f)) * 100;
            if (val < 0)
            {
                val = 0;
            }
            spritebar.scale = new Vector3(100, val, 100);
        }


        // When the fight has started, the spell hands off to a normal attack round on the same
        // tile.
        if (cantRun)
        {
            StartAttack(movex, movey);
        }


    }



    void UpdateDamageNumbers(GameObject dam1, GameObject dam2, GameObject dam3, tk2dTextMesh textou, int totaldamages, int type)
    {

        // Everything is skipped when the middle digit object is null. The digits are also written
        // to the text mesh, and only the last three digits are shown.
        if (dam2 != null)
        {

            textou.text = "" + totaldamages;
            textou.Commit();

            int _ones = totaldamages % 10;
            int _tens = (totaldamages / 10) % 10;
            int _hundreds = (totaldamages / 100) % 10;


            // At three digits all slots are used. For two digits, type 0 fills from the left and
            // type 1 from the right, with bigNumber[10] in the empty slot. Example: 47 with type 0
            // gives 4, 7, then entry 10.
            if (totaldamages >= 100)
            {
                dam3.GetComponent<tk2dSprite>().spriteId = bigNumber[_ones];
                dam2.GetComponent<tk2dSprite>().spriteId = bigNumber[_tens];
                dam1.GetComponent<tk2dSprite>().spriteId = bigNumber[_hundreds];
            }
            else if (totaldamages >= 10)
            {
                if (type == 0)
                {
                    dam1.GetComponent<tk2dSprite>().spriteId = bigNumber[_tens];
                    dam2.GetComponent<tk2dSprite>().spriteId = bigNumber[_ones];
                    dam3.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
                }
                else
                {
                    dam3.GetComponent<tk2dSprite>().spriteId = bigNumber[_ones];
                    dam2.GetComponent<tk2dSprite>().spriteId = bigNumber[_tens];
                    dam1.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
                }
            }
            else
            {
                dam1.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
                dam2.GetComponent<tk2dSprite>().spriteId = bigNumber[_ones];
                dam3.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
            }
        }
    }

    void UpdateLifeNumbers(GameObject dam0, GameObject dam1, GameObject dam2, GameObject dam3, GameObject dam4, int totalife)
    {

        if (dam2 != null)
        {

            // Digits use bigNumberG, framed by sprite 90 before and 91 after. Unused outer slots
            // get bigNumber[10]. Example: 25 gives 90, 2, 5, 91, then filler.
            int _ones = totalife % 10;
            int _tens = (totalife / 10) % 10;
            int _hundreds = (totalife / 100) % 10;


            if (totalife >= 100)
            {
                dam4.GetComponent<tk2dSprite>().spriteId = 91;
                dam3.GetComponent<tk2dSprite>().spriteId = bigNumberG[_ones];
                dam2.GetComponent<tk2dSprite>().spriteId = bigNumberG[_tens];
                dam1.GetComponent<tk2dSprite>().spriteId = bigNumberG[_hundreds];
                dam0.GetComponent<tk2dSprite>().spriteId = 90;
            }
            else if (totalife >= 10)
            {
                dam4.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
                dam3.GetComponent<tk2dSprite>().spriteId = 91;
                dam2.GetComponent<tk2dSprite>().spriteId = bigNumberG[_ones];
                dam1.GetComponent<tk2dSprite>().spriteId = bigNumberG[_tens];
                dam0.GetComponent<tk2dSprite>().spriteId = 90;

            }
            else
            {
                // One digit stays in the middle slot, with the frame sprites beside it and filler
                // in both outer slots.
                dam4.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
                dam3.GetComponent<tk2dSprite>().spriteId = 91;
                dam2.GetComponent<tk2dSprite>().spriteId = bigNumberG[_ones];
                dam1.GetComponent<tk2dSprite>().spriteId = 90;
                dam0.GetComponent<tk2dSprite>().spriteId = bigNumber[10];

            }
        }
    }

}
