/*
 * Runs one exchange of blows between the player and a monster on the campaign board. A round
 * starts in StartAttack. If the target is out of straight reach, the player walks there first.
 * Otherwise it resets the round's state and applies poison and fire ticks; on a fight's first
 * round it also loads the monster, picks the monster's die and applies any power. ResolveAttack
 * then either moves the monster one queued tile closer or works out damage both ways, status
 * effects, the minimum damage and deaths. ShowDiceBar shows the results and clears the round's
 * damage values, and InvisibleClick starts the next round once attackResolved is set. The methods
 * share many class fields and GlobalData values, with firstHit, firstDamage, mobAdvance and
 * attackResolved marking where the fight stands.
 */
using UnityEngine;

public partial class GameManagerCAMPAIGN : MonoBehaviour {

/// <summary>
/// Begins a combat round against the tile (movex, movey). It is called with a clicked target, or
/// from InvisibleClick with GlobalData.MOB_LOCX/Y for later rounds. firstHit tells the opening
/// round, which finds and sets up the monster, apart from later rounds, which reuse
/// GlobalData.mobInFightNum.
/// </summary>
void StartAttack (int movex, int movey) {
    
        // cond stays true unless the target lies in a straight line from originPoint within the
        // class range plus one; only a true cond lets the walk-to-fight branch below run.
        bool cond = true; 
        
        //No cursor in fight
        if(!inFight) {
            // Outside a fight, mobAdvance is seeded with the number of queued monster steps before
            // anything is resolved.
            mobAdvance = aMobX.Count;
                
            cursor.SetActive(false);
        }
        
        //TEST IF MOB IS CORRECTLY REACHABLE
        if(originPointX == movex) {
            // Same column: any vertical distance from 1 to range+1 counts as reachable. Example:
            // range 1, origin Y 5, target Y 7 gives distance 2, which is within 2, so cond becomes
            // false.
            for(int itest = 1;itest <= (LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]+1);itest++) {
                if(originPointY + itest == movey || originPointY - itest == movey) {
                    cond = false;
                }
            }
        }
    
        else if(originPointY == movey) {
            // Same row: the horizontal test mirrors the vertical one. A target that shares neither
            // row nor column with originPoint keeps cond true.
            for(int itest = 1;itest <= (LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]+1);itest++) {
                if(originPointX + itest == movex || originPointX - itest == movex) {
                    cond = false;
                }
            }
        }
        
        // The target is remembered even when the player first has to walk there.
        goAttackX = movex;
        goAttackY = movey;
        
       
        
        // When several moves are queued and the target is not in straight reach, the player walks
        // first through FinishMovePlayer and no round is resolved in this call; moveToFight keeps
        // the walk from being started twice.
        if(moreThanOne && !moveToFight && !inFight && cond && !attackMe && inMovePos.Count != 0) {
            moveToFight = true;
            FinishMovePlayer(smoothMove);
        }

        
        else {
            
            // Everything from here resets state that belongs to a single round, so flags and
            // damage from the previous round do not leak into this one.
            attackMe = false;
            
            moveToFight = false;
            
            leechdamage = 0;
            
            bouncedamage = 0;
            
            // The reUp markers and flags are set in ResolveAttack when the 10% floor replaced a
            // damage value; they only describe the last round.
            reUpPlayerTxt.SetActive(false);
            reUpMobTxt.SetActive(false);
            reUpPlayer = false;
            reUpMob = false;
            
            
            fightdetailspot.SetActive(false);
            fightdetailspot2.SetActive(false);
        
            // Only the opening round refreshes the fight info panel for the target tile.
            if(firstHit) {
                UIManagerCAMPAIGN.Instance.RefreshInfoFight(movex,movey);
            }
            
            holderLifeM.SetActive(false);
            holderLifeP.SetActive(false);
            
            // ResolveAttack reads these heal flags, so they are cleared before this round's dice
            // are evaluated.
            modif_plusheal = 0;
            modif_healinfight = false;
            modif_healinfightMob = false;
            
            //POISON
            if(GlobalData.MobPoisoned) {
                // Poison marked in the previous round's ResolveAttack (through usePOISON) costs
                // the monster a fixed GlobalData.thiefPoison at the start of this round, before
                // any roll.
                mobdamages = GlobalData.thiefPoison;
                GlobalData.MOB_LIFE -= mobdamages;
                AnimeHitMob(activeMob);
                UIManagerCAMPAIGN.Instance.ShowMobDamages(mobdamages);
                ModifLifeMob(mobdamages);
            }
            
            //Check if Mob is not dead from poison
            if(!firstHit && GlobalData.MOB_LIFE <= 0) {
                // A monster killed by that tick ends the fight here, and firstHit goes back to
                // true so the next attack opens a new fight. On an opening round this check is
                // skipped, so a monster is never killed here before it has been set up.
                KillTheMob();
                
                playerdamages = 0;
                mobdamages = 0;
                modifplayer = 0;
                modifmob = 0;
                
                firstHit = true;
            }
        
        
            else {
            
            
                // finishingFight false re-opens the next-round path in InvisibleClick.
                finishingFight = false;
            
                playerdamages = 0;
                // playerdamages is zeroed first so that only what is left in it after TestPoison
                // and TestFire is shown and taken from the player's life below.
                TestPoison(1);
                TestFire(1);
                
                
                if(playerdamages > 0) {
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                    UIManagerCAMPAIGN.Instance.ShowPlayerDamages(playerdamages);
                    // The tick uses -1 as the source passed to ModifLife, while hits in
                    // ResolveAttack pass MOB_TYPE + 1.
                    ModifLife(-playerdamages,-1);
                }
                
                // Cleared again so the tick does not add into this round's hit.
                playerdamages = 0;
                
                // Holds the damage of whichever power fires on the opening round.
                int tempdamagesspell = 0;
                
                //TO INDICATE WE CAN'T RUN IF IN FIGHT!!
                cantRun = true;
                
                // The board cursor and the fight's monster location both point at the target;
                // later rounds pass MOB_LOCX/Y back in through InvisibleClick.
                GlobalData.boardX = movex;
                GlobalData.boardY = movey;
                GlobalData.MOB_LOCX = movex;
                GlobalData.MOB_LOCY = movey;
                
                if(GlobalData.POWER_Vanish) {
                    ResetPower();
                }
                
                //DEFAULT ORDER OF ATTACK FOR COMBAT
                mobAttakeMe = true;
                    
                    
                // All dice modifiers start neutral. Each VsType array has five slots and is read
                // by index in ResolveAttack: the monster's array by player class, the player's
                // array by monster type.
                modif_FirstStrike = false;

                modif_PlayerDamages = 0;
                modif_MobDamages = 0;

                modif_MobParade = false;
                modif_PlayerParade = false;

                modif_MobSuperParade = false;
                modif_PlayerSuperParade = false;

                modif_MobVsType = new int[]{0,0,0,0,0};
                modif_PlayerVsType = new int[]{0,0,0,0,0};
                    
                modif_PlayerDefense = 0;
                modif_MobDefense = 0;
                    
                modif_PlayerAttack = 0;
                modif_MobAttack = 0;
                    
                                    

                
                                
                
                // On the opening round the monster is found by scanning listMonsters for the
                // target coordinates. If several match, the last one wins; if none match, numMob
                // keeps its previous value. The index goes into GlobalData.mobInFightNum so later
                // rounds skip the scan.
                if(firstHit) {
                    for (int i = 0; i<listMonsters.Count; i++) {
                        if(listMonsters[i].locX == movex && listMonsters[i].locY == movey) {
                            numMob = i;
                            GlobalData.mobInFightNum = numMob;
                        }
                    }
                }
                
                else {
                    numMob = GlobalData.mobInFightNum;
                }
                
                
                // Level, rank, zone, type and boss flag are copied into GlobalData every round;
                // ResolveAttack reads type and levels from there.
                GlobalData.MOB_LEVEL = listMonsters[numMob].mobBaseLevel;
                GlobalData.MOB_REALLEVEL = listMonsters[numMob].mobLevel;

                
                GlobalData.MOB_RANK = listMonsters[numMob].mobRank;
                GlobalData.MOB_REALRANK = listMonsters[numMob].realRank;
                GlobalData.MOB_ZONE = listMonsters[numMob].mobZone;
                GlobalData.MOB_TYPE = listMonsters[numMob].mobType;
                
                GlobalData.MOB_isBOSS = listMonsters[numMob].isBoss;
               
                
                // ---- ICE ---
                
                if(GlobalData.IceSpell) {
                    // An active ice spell hands the whole round to ResolveIceSpell; nothing below,
                    // dice included, runs in that case.
                    ResolveIceSpell(movex,movey);
                }
                
                else {
                
                // resolveX/Y keep the target for ResolveAttack, which is called further down when
                // no dice roll is shown.
                resolveX = movex;
                resolveY = movey;
                
                // attackResolved false blocks InvisibleClick from starting another round until
                // ShowDiceBar sets it back to true.
                attackResolved = false;
                    
                //TEST VALUES OF THE ATTACK [FORCE/DIRECTION/ DETERMINE LOCATION OF POSSIBLE BACK MOVE]

                testValues (movex,movey);
                
                 // RESET MOB / PLAYER damages
                
                mobdamages = 0;
                // The tick damage has already been applied above, so both sides start this hit at
                // zero.
                playerdamages = 0;
                    
                //RESET VALUES FOR SHOWING ATTACK DETAILS DAMAGES
                modifplayer = 0;
                modifmob = 0;

                
                // UI refresh before the path arrows of the walk are removed.
                UIManagerCAMPAIGN.Instance.refreshInfo();
                
                //Info Fight bloc in UI
                UIManagerCAMPAIGN.inFight = true;
                
                // DESTROY ALL MOVE ARROWS
                DestroyTagObjects("path");
                
                
                // Opening-round setup: this block runs once per fight, because firstHit is cleared
                // further down inside it.
                if(firstHit) {
                    inFight = true;
                    initFace();
                
                    //DO WE REACH THINGS PATICULARLY ?
                    if(GlobalData.POWER_Reach) {
                        
                        AudioController.Play("PowerSpell");
                        
                        ResetPower();
                        
                        // Reach power: after the power is reset, the class range is lowered by
                        // one.
                        LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] = LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] - 1;
                    }

                    
                    // Shows the monster sprite and hides its status object for the fight.
                    listMonsters[numMob].mob.SetActive(true);
                    listMonsters[numMob].mobStatus.SetActive(false);
                    
                    //FOR A HIDDEN MONSTER, IF THE PLAYER IS IN STEALTH MODE => ambush possible
                    
                    if(values[1] == 6 && GlobalData.PLAYER_CLASSNUM !=4) {
                        // When values[1] is 6 and the class number is not 4, the object in the
                        // hidden layer at the target is destroyed and a gasp plays whose clip name
                        // depends on the player's gender.
                        Destroy(hiddenObjectsLayer[movex,movey]);
                        
                        AudioObject audioObject = AudioController.Play("Gasp" +GlobalData.PLAYER_GENDER);
                    
                    //Test if sound is not null
                    if(audioObject != null) {
                        // The pitch is only set when the controller returned an object.
                        audioObject.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                    }
                    }
                    
                    //Only Thieves can detect stealthed monster -> Traps
                    if(values[1] == 7 && GlobalData.PLAYER_CLASSNUM !=0) {

                        // A values[1] of 7 plays the same gasp for every class except class 0, but
                        // leaves the hidden layer alone.
                        AudioObject audioObject = AudioController.Play("Gasp" +GlobalData.PLAYER_GENDER);
                    
                    //Test if sound is not null
                    if(audioObject != null) {
                        audioObject.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                    }
                        
                        
                    }
                    
                    // toPoison counts the ResolveAttack calls of this fight and restarts at zero
                    // here.
                    toPoison = 0;
                    
                    // toReplace and its coordinate lists are rebuilt with the player's tile first.
                    // When the monster is advancing, the queued monster tiles follow from last to
                    // first. Example: queued tiles A then B give the order player, B, A.
                    toReplace.Clear();
                    toReplaceX.Clear();
                    toReplaceY.Clear();
                    
                    
                    toReplace.Add(LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY]);	
                    toReplaceX.Add(GlobalData.PlayerPosX);	
                    toReplaceY.Add(GlobalData.PlayerPosY);	
                
                    if(attackClicked && aMobX.Count != 0 ) {  	
                        for(int i = aMobX.Count - 1; i >= 0; i--) {		
                            toReplace.Add(LevelData.dataObjectsLayer[aMobX[i],aMobY[i]]);
                            toReplaceX.Add(aMobX[i]);
                            toReplaceY.Add(aMobY[i]);
                        }	
                    }
                    
                    
                    // CHANGE COLOR TO MOB COLOR FOR THE COMBAT
                    ombre.color = new Color(0.85F, 0.07F, 0.07F, 1f);
                    
                    // activeMob is the monster's GameObject for the whole fight; later rounds and
                    // ResolveAttack use it without looking it up again.
                    activeMob = listMonsters[numMob].mob;
                    
                    activeMobRarity = listMonsters[numMob].mobRarity;
                    
                    
                    // CHOOSE ROLL FOR THE MOB
                    switch(activeMobRarity) {
                    // The monster's die comes from the table for its rarity. Random.Range with int
                    // bounds leaves out the upper bound, so the index runs 0 to 5 for common,
                    // uncommon and rare, and 0 to 3 for epic. A rarity outside 0 to 3 leaves
                    // mobDiceChosen as it was.
                    case 0:   //COMMON
                        mobDiceChosen = mobDiceCommon[Random.Range(0,6)];
                        break;
                        
                    case 1:   //UNCOMMON
                        mobDiceChosen = mobDiceUnCommon[Random.Range(0,6)];
                        break;
                        
                    case 2:   //RARE
                        mobDiceChosen = mobDiceRare[Random.Range(0,6)];
                        break;
                        
                    case 3:   //EPIC
                        mobDiceChosen = mobDiceEpic[Random.Range(0,4)];
                        break;
                    }
                    
                    // multiScript2 is used by position among the child sprites: index 0 is tinted
                    // and later renamed, index 4 takes the glow colour.
                    multiScript2 = activeMob.GetComponentsInChildren<tk2dSprite>() as tk2dSprite[];								
                    
                    //POISONNED MOB ?
                    if(GlobalData.usePOISON && GlobalData.MOB_TYPE != GlobalData.MOB_PLANT && GlobalData.MOB_TYPE != GlobalData.MOB_UNDEAD) {
                        // Green tint only when poison is in use and the monster is neither plant
                        // nor undead, the same test that marks the monster poisoned in
                        // ResolveAttack.
                        multiScript2[0].color = new Color(0.3F,1f,0.3f,1F);
                    }
                    
                        // change back for mob glow

                    multiScript2[4].color = new Color(0.85F, 0.07F, 0.07F, 1f);
                    
                    
                    //Test if player is on a bonus tile if true => +1 attack bonus
                    
                    if(GlobalData.MOB_TYPE == GlobalData.MOB_UNDEAD && GlobalData.BonusUndead) {
                        // Only the first matching type applies because of the else-if chain:
                        // undead gives +2, plant and earth +1 to PLAYER_ATTACK_BONUS. The bonus is
                        // added once per fight, inside this opening block.
                        GlobalData.PLAYER_ATTACK_BONUS += 2;
                    }
                    
                    else if(GlobalData.MOB_TYPE == GlobalData.MOB_PLANT && GlobalData.BonusPlant) {
                        GlobalData.PLAYER_ATTACK_BONUS += 1;
                    }
                    
                    else if(GlobalData.MOB_TYPE == GlobalData.MOB_EARTH && GlobalData.BonusEarth) {
                        GlobalData.PLAYER_ATTACK_BONUS += 1;
                    }
                    
                    // Clearing firstHit ends the opening setup; firstDamage lets ResolveAttack
                    // apply the monster's status effects on its first hit.
                    firstHit = false;
                    
                    firstDamage = true;
                    
                    listMonsters[numMob].mobBar.SetActive(true);
                    
                    if(!GlobalData.MOB_isBOSS) {
                        // Health bar offsets from the monster's position are (-31,-29) for normal
                        // monsters, (-54,-54) for bosses whose values[1] is 8 or 9, and (-31,-34)
                        // for other bosses; z is -4 in every case.
                        listMonsters[numMob].mobBar.transform.position = new Vector3(activeMob.transform.position.x-31,activeMob.transform.position.y-29,-4);
                    }
                    
                    else {
                        if(values[1] == 8 || values[1] == 9) {
                            listMonsters[numMob].mobBar.transform.position = new Vector3(activeMob.transform.position.x-54,activeMob.transform.position.y-54,-4);
                        }
                        else {
                            listMonsters[numMob].mobBar.transform.position = new Vector3(activeMob.transform.position.x-31,activeMob.transform.position.y-34,-4);
                        }
                            
                        
                    }
                    
                    
                    //CHECK FOR POWER USED
                    
                    if(GlobalData.POWER_Shot) {
                        
                        AudioController.Play("PowerSpell");
                        
                        // Shot power removes 30% of current life, rounded. Example: 57 life gives
                        // RoundToInt(17.1) = 17, leaving 40.
                        tempdamagesspell = Mathf.RoundToInt(30f * GlobalData.MOB_LIFE / 100f);
                        GlobalData.MOB_LIFE -= tempdamagesspell;
                        AnimeHitMob(listMonsters[numMob].mob);
                        UIManagerCAMPAIGN.Instance.ShowMobDamages(tempdamagesspell);
                        ModifLifeMob(tempdamagesspell);
                        ResetPower();
                    }
                    
                    else if(GlobalData.POWER_DivineLight && GlobalData.MOB_TYPE == GlobalData.MOB_UNDEAD) {
                        
                        AudioController.Play("PowerSpell");
                        
                        // Divine Light only works against undead and takes 50% of current life.
                        // Its flag is cleared directly and placeBackMini runs instead of
                        // ResetPower.
                        tempdamagesspell = Mathf.RoundToInt(50f * GlobalData.MOB_LIFE / 100f);
                        GlobalData.MOB_LIFE -= tempdamagesspell;
                        AnimeHitMob(listMonsters[numMob].mob);
                        UIManagerCAMPAIGN.Instance.ShowMobDamages(tempdamagesspell);
                        ModifLifeMob(tempdamagesspell);
                        GlobalData.POWER_DivineLight = false;
                        placeBackMini();
                    }
                    
                    else if(GlobalData.POWER_FireMissile) {
                        
                        AudioController.Play("PowerSpell");
                        
                        // Fire Missile takes 40% of current life, then half of that is taken off
                        // for type 3. Example: 50 life gives 20, minus 10, so 10 damage.
                        tempdamagesspell = Mathf.RoundToInt(40f * GlobalData.MOB_LIFE / 100f);
                        
                        if(GlobalData.MOB_TYPE == 3) {
                            tempdamagesspell -= Mathf.RoundToInt(50f * tempdamagesspell / 100f);
                        }
                        GlobalData.MOB_LIFE -= tempdamagesspell;
                        AnimeHitMob(listMonsters[numMob].mob);
                        UIManagerCAMPAIGN.Instance.ShowMobDamages(tempdamagesspell);
                        ModifLifeMob(tempdamagesspell);
                        ResetPower();
                    }
                    
                    else if(GlobalData.POWER_BackStab && aMobX.Count == 0 && LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY] == "PLAYER-0-1-0-0-0-0-0-0") {
                        
                        // Back Stab needs no queued monster steps and the player's tile string to
                        // equal the one tested above. It deals 40% of current life, then swaps the
                        // places of player and monster.
                        AudioController.Play("PowerSpell");
                        
                        tempdamagesspell = Mathf.RoundToInt(40f * GlobalData.MOB_LIFE / 100f);
                        GlobalData.MOB_LIFE -= tempdamagesspell;
                        AnimeHitMob(listMonsters[numMob].mob);
                        UIManagerCAMPAIGN.Instance.ShowMobDamages(tempdamagesspell);
                        ModifLifeMob(tempdamagesspell);
                        
                        //SAVE OLD POSITIONS
                        Vector3 savePosition = player.transform.position;
                        // The monster's tile string is kept so it can be written onto the player's
                        // old tile after movePosition runs on the monster's old tile.
                        string oldName = LevelData.dataObjectsLayer[GlobalData.MOB_LOCX,GlobalData.MOB_LOCY];
                        
                        //UPDATE
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX,listMonsters[numMob].locY,0),false);
                        // The monster's old cell is freed and the player's current cell is marked
                        // taken in the pathing world, since the monster is about to stand there.
                        world.MarkPosition(new Point3D(GlobalData.PlayerPosX,GlobalData.PlayerPosY,0),true);
                        
                        // The GameObject name carries the new coordinates in the form mob_x_y.
                        activeMob.name = "mob_"+GlobalData.PlayerPosX+"_"+GlobalData.PlayerPosY;
                        
                        // MOB_LOC and the board coordinates now point at the player's old tile,
                        // which later rounds use.
                        GlobalData.MOB_LOCX = GlobalData.PlayerPosX;
                        GlobalData.MOB_LOCY = GlobalData.PlayerPosY;
                        
                        GlobalData.boardX = GlobalData.PlayerPosX;
                        GlobalData.boardY = GlobalData.PlayerPosY;
                        
                        //Change old mob position to empty
                        movePosition(listMonsters[numMob].locX,listMonsters[numMob].locY);
                    //for smooth Transition between tiles
                        if(moreThanOne) {
                            FinishMovePlayer(smoothMove);
                        }	
                        
                        // Written after movePosition so the monster's string ends up on the
                        // player's old tile.
                        LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY] = oldName;
                        
                        listMonsters[numMob].locX = GlobalData.MOB_LOCX;
                        listMonsters[numMob].locY = GlobalData.MOB_LOCY;
                        
                        // The monster sprite takes the player's saved world position, completing
                        // the swap.
                        activeMob.transform.position = savePosition;

                        ResetPower();
                    }
                    
    
                        
                    tk2dSprite sprite = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>() as tk2dSprite;				        	     
                    // The bar's vertical scale is the life percentage after any power. Example: 30
                    // of 60 life gives 50.
                    sprite.scale = new Vector3(100,(GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f)*100,100);
                }
                    
                // Dice UI is hidden before the roll. With showdiceroll on, RollDice is called and
                // ResolveAttack is not reached from this method.
                ClickDice.SetActive(false);
                DRHolder.SetActive(false);
                
                if(GlobalData.showdiceroll) {
                    RollDice();
                }
                    
                else {
                    HideRollDice();
                    // Without the roll animation, the dice are worked out, the attack is resolved
                    // and the results are shown at once, in that order: ShowDiceBar displays and
                    // then clears the damages that ResolveAttack computed.
                    CalcDice();
                    
                    ResolveAttack(resolveX,resolveY);
                    //UNIQUE ONLY
                
                    ShowDiceBar();
                }
                
                
                
                }//ICE TEST
            
            }
        }
    }
/// <summary>
/// Resolves the hit at (movex, movey), starting from the shares in modif_PlayerDamages and
/// modif_MobDamages. It either moves the monster one queued tile or computes the player's damage.
/// The monster takes mobdamages at the end in both cases, but the player is only hit when no steps
/// remain.
/// </summary>
void ResolveAttack(int movex, int movey) {
	
	// Both start as the dice shares, in percent, and get type bonuses added below.
	modifplayer = modif_PlayerDamages;
    modifmob = modif_MobDamages;
	
	//TEST apparttenance aux autres tuiles
	checkPath();

	
	//TEST for more than one mob to fight
	mobAdvance = aMobX.Count;


    // Advance branch: the monster moves to the first queued tile, 64 units per tile, and the queue
    // shrinks by one; the player takes no hit in this call.
    if(attackClicked && mobAdvance != 0) {
        

          activeMob.transform.position = new Vector3(aMobX[0]*64,aMobY[0]*64,GlobalData.calcZ(aMobX[0],aMobY[0]));

        // The old tile gets the empty-tile string and the new tile a MOB string built from
        // values[1] to values[7], keeping the data layer in step with the sprite.
        LevelData.dataObjectsLayer[movex,movey] = "0-0-0-1-0-0-0-0";
        listMonsters[numMob].locX = aMobX[0];
        listMonsters[numMob].locY = aMobY[0];
        LevelData.dataObjectsLayer[aMobX[0], aMobY[0]] = "MOB" +"-"+ values[1] +"-"+ values[2] +"-"+ values[3] +"-"+ values[4]+"-"+ values[5]+"-"+ values[6]+"-"+ values[7];

        // The sprite is renamed to its new coordinates.
        multiScript2[0].name = "mob"+"_"+aMobX[0]+"_"+aMobY[0];
        
        // UPDATE WORLD
        world.MarkPosition(new Point3D(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY,0),false);
        
        // MOB_LOC follows the monster, so InvisibleClick starts the next round at the new tile.
        GlobalData.MOB_LOCX = aMobX[0];
        GlobalData.MOB_LOCY = aMobY[0];
        

        // Removing index 0 uses up the step. mobAdvance was counted before the removal, so it
        // still holds the old count for the rest of this call.
        aMobX.RemoveAt(0);
        aMobY.RemoveAt(0);
		
		
    }// DOING ADVANCE & DON'T ATTACK YET
    


    else {
     
        //PLAY ATTACK ANIMATION
        AnimeHit(player);
        
        
        //CALC PLAYER RECEPTION
        if(GlobalData.MOB_TYPE != 3) {
            // Base damage to the player is monster attack minus rounded total defense. It can be
            // negative here; the floor is applied later.
            playerdamages = GlobalData.MOB_ATTACK_TOTAL - Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
            
            //REDUCED IF RESIST POISON
            if(GlobalData.ResistPoison && GlobalData.MOB_TYPE == GlobalData.MOB_PLANT) {
                // Resist Poison against plants adds 20% of defense, with each part rounded.
                // Example: defense 12.4 gives 12 + RoundToInt(2.48) = 14.
                playerdamages = GlobalData.MOB_ATTACK_TOTAL - (Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL) + Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL * 20 / 100));
            }
        }
        
        //To ensure not removing bonus on stone mob
        else {
            // Type 3 uses base defense plus PLAYER_DEFENSE_BONUS_EQUIP instead of
            // PLAYER_DEFENSE_TOTAL.
            playerdamages = GlobalData.MOB_ATTACK_TOTAL - (Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE) + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP);
        }
        
     
        //BONUS DETAIL DAMAGES MOB
        switch(GlobalData.PLAYER_CLASSNUM) {
            // The monster's share against the player comes from modif_MobVsType at the player's
            // class number; classes outside 0 to 4 add nothing.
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
        
        //VAMPIRE LEECH HOW MUCH DAMAGES
        if(GlobalData.MOB_TYPE == GlobalData.MOB_VAMPIRE && mobAdvance == 0) {
            
            // Vampire leech, only when the monster is not advancing. The amount is added to the
            // player's damage, kept in leechdamage for the final calculation, and shown as monster
            // healing.
            int leech = Mathf.RoundToInt(GlobalData.MOB_REALLEVEL/diviseur);
            
            playerdamages += leech;
            
            leechdamage = leech;
            
            HealMob(leech);
            
            holderLifeM.SetActive(true);
            UpdateLifeNumbers(holderLifeMob[0],holderLifeMob[1],holderLifeMob[2],holderLifeMob[3],holderLifeMob[4],leech);

        }
        
        //TEST APPLY POISON TO THE PLAYER // If there is a roll with poison, player not poisoned twice the same round
        if(firstDamage ) {
            
            // MobPoisoned is cleared here; usePOISON can set it again further down.
            GlobalData.MobPoisoned = false;
            
            //IF MOB IS UNDEAD => STUN PLAYER
            
            if(GlobalData.MOB_TYPE == GlobalData.MOB_UNDEAD || GlobalData.MOB_TYPE == 9) {
                
                // Undead and type 9 monsters weaken the player unless Vaccine is active, in which
                // case Vaccine is used up instead.
                if(!GlobalData.POWER_Vaccine) {
                    //Red mark on combat info
                    GlobalData.WEAKNESS_FORCE += 1;

                    // Weakness costs 1 attack bonus point with Resist Weakness and 2 without.
                    if(GlobalData.ResistWeakness) {
                        GlobalData.PLAYER_ATTACK_BONUS -= 1;
                    }

                    else {
                        GlobalData.PLAYER_ATTACK_BONUS -= 2;
                    }

                    
                    
                    // Each bonus point is worth 10% of base plus equipment attack. Example: attack
                    // 10, equipment 2, bonus -2 gives 12 × -20 / 100 = -2.4, so a total of 9.6.
                    float bPlayerAttack =  (GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * (GlobalData.PLAYER_ATTACK_BONUS*10f) / 100f;

                    GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + bPlayerAttack;

                    
                    UIManagerCAMPAIGN.Instance.WeaknessMalus();
                    
                    initFace();
                }
                
                else {
                    AudioController.Play("PowerSpell");
                    GlobalData.POWER_Vaccine = false;
                    placeBackMini();
                }
                
            }
        
            //IF MOB IS FIRE => BURN PLAYER
            
            if(GlobalData.MOB_TYPE == 8) {
                
                // Type 8 sets the player on fire: isOnFire becomes 4, and the fire damage shown
                // comes from DamageFire at row mini-zone minus one, column 1.
                animatedFlame.SetActive(true);
                GlobalData.isOnFire = 4;
                AudioController.Play("FireOn");
                firstFireDamages = true;
                flameOn = true;
                
                //red mark on combat info
                
                effectDragonFire.SetActive(true);
                
                effectDragonFireTxt.text = ""+LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE - 1, 1];
                effectDragonFireTxt.Commit();
                
				
            }
        
            //IF MOB IS POISONED => TEST FOR POISON
            if(GlobalData.MOB_TYPE == GlobalData.MOB_PLANT || GlobalData.MOB_TYPE == 9) {
                
                if(!GlobalData.POWER_Antidote) {
                    // Plant and type 9 monsters poison the player unless Antidote is active. The
                    // poison table index is rapportLevel[MOB_LEVEL] + 3 × (mini-zone − 1) − 1.
                    // Example: 2 and mini-zone 3 give 2 + 6 − 1 = 7. A weaker poison never
                    // replaces a stronger one already on the player.
                    int temppoison = LevelData.DamagePoison[LevelData.rapportLevel[GlobalData.MOB_LEVEL] + 3*(GlobalData.DUNGEON_MINIZONE-1) - 1];
                    
                    if(temppoison > GlobalData.POISON_POWER) {
                        GlobalData.POISON_POWER = temppoison;
                    }
                    
                    
                    GlobalData.isPoisoned = true;
                
                    //Red mark on combat info
                    GlobalData.POISON_FORCE += 1;
                    
                    // Each new poisoning restarts the round counter at NbRoundPoison.
                    GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;
                
                    UIManagerCAMPAIGN.Instance.PoisonMalus();
                
                    //poison graphics
                    initFace();
                }
                
                else {
                    AudioController.Play("PowerSpell");
                    GlobalData.POWER_Antidote = false;
                    placeBackMini();
                }
                
            }
        

            // Clearing firstDamage keeps weakness, fire and poison from being applied again on
            // later hits of the same fight. A type 9 monster gets both weakness and poison on this
            // one.
            firstDamage = false;
            
        }
    }
    
    //CALC PLAYER DEALING
    mobdamages = Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL) - GlobalData.MOB_DEFENSE_TOTAL;
    
    // Only a positive raw hit plays the monster's hurt animation; the value itself is overwritten
    // by the final calculation below.
    if(mobdamages > 0) {
        //PLAY ATTACK ANIMATION MOB
        AnimeHitMob(listMonsters[numMob].mob);
    }
    
    //BONUS DETAIL DAMAGES PLAYER
    switch(GlobalData.MOB_TYPE) {
        // The player's share against the monster reads modif_PlayerVsType by monster type: earth
        // slot 0, type 3 slot 1, plant 2, vampire 3, undead 4. Other types add nothing.
        case GlobalData.MOB_EARTH:
            modifplayer += modif_PlayerVsType[0];
             break;
        case GlobalData.MOB_VAMPIRE:
            modifplayer += modif_PlayerVsType[3];
             break;
        case 3:
            modifplayer += modif_PlayerVsType[1];
             break;
        case GlobalData.MOB_PLANT:
            modifplayer += modif_PlayerVsType[2];
             break;
        case GlobalData.MOB_UNDEAD:
            modifplayer += modif_PlayerVsType[4];
             break;
    }
    
    // POISON OF THE MOB
    if(GlobalData.usePOISON && GlobalData.MOB_TYPE != GlobalData.MOB_PLANT && GlobalData.MOB_TYPE != GlobalData.MOB_UNDEAD) {
        // Marks the monster for the thiefPoison tick at the start of the next StartAttack; plant
        // and undead monsters are left out.
        GlobalData.MobPoisoned = true;
    }
    
    if(GlobalData.ReflectDamages) {
        if(playerdamages > 0) {
            // Reflect sends 20% of a positive player damage back to the monster. Example: 17 gives
            // RoundToInt(3.4) = 3.
            bouncedamage = Mathf.RoundToInt(playerdamages * 20f / 100f);
            
            mobdamages += bouncedamage;
        }
    }
    
     //HEAL SELF IF MOB IS VAMPIRE
    if(GlobalData.MOB_TYPE == GlobalData.MOB_VAMPIRE && mobAdvance == 0) {
        // The vampire's life goes up by the leech amount here as well.
        GlobalData.MOB_LIFE += Mathf.RoundToInt(GlobalData.MOB_REALLEVEL/diviseur);
        //GLOW RED
        UIManagerCAMPAIGN.Instance.ShowMobLife(Mathf.RoundToInt(GlobalData.MOB_REALLEVEL/diviseur));
    }
    
    /////////FINAl CALC//////:
    int dmgplayer = Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL) - GlobalData.MOB_DEFENSE_TOTAL + bouncedamage;
    
    //PlayerDamageReceive
    int playerDefense = Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
    // The player's defense follows the same rules as above: +20% with Resist Poison against
    // plants, base plus equipment for type 3, otherwise the rounded total.
    if(GlobalData.ResistPoison && GlobalData.MOB_TYPE == GlobalData.MOB_PLANT) {
        playerDefense += Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL * 20 / 100);
    }
    else if(GlobalData.MOB_TYPE == 3) {
        playerDefense = Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE) + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP;
    }
    // dmgmob includes the leech amount and dmgplayer the reflected amount, so both extras go
    // through the percentage shares.
    int dmgmob = GlobalData.MOB_ATTACK_TOTAL - playerDefense + leechdamage;
    
    // Shares are percentages of the raw hit. Example: dmgplayer 10 with modifplayer 20 gives 12.
    mobdamages = Mathf.RoundToInt(dmgplayer + dmgplayer * modifplayer / 100f);
    
    
    playerdamages = Mathf.RoundToInt(dmgmob + dmgmob * modifmob / 100f);
    
    
    //APPLY PARADES vs mob & Total cancel
    if(modif_MobParade) {
        // Parades lower the share by 80 or 100 points, and the share is then applied again to the
        // damage already computed. Example: share 0 and a monster parade give -80, so 12 becomes
        // 12 + RoundToInt(-9.6) = 2. With share 0, a super parade brings the damage to 0 before
        // the floor.
        modifplayer -= 80;
    }
    
    else if(modif_MobSuperParade) {
        modifplayer -= 100;
    }
    
    mobdamages += Mathf.RoundToInt(modifplayer * mobdamages / 100f);
    
    
    //APPY PARADES vs player & Total cancel
    if(modif_PlayerParade) {
        // The player's parades act the same way on the monster's damage.
        modifmob -= 80;
    }
    
    else if(modif_PlayerSuperParade) {
        modifmob -= 100;
    }
    
    playerdamages += Mathf.RoundToInt(modifmob * playerdamages / 100f);
    
    
    //CHECK FOR 10% MINIMUM DAMAGE
    int temppdamages = playerdamages;
    // Each side always takes at least 10% of the other's attack, rounded up. Example: attack 23
    // gives 3. Negative damage counts as 0 for this check. As in UpdateFightDetail, which
    // applies the floor, an attack of 0 or less counts as 10.
    test = Mathf.CeilToInt((GlobalData.MOB_ATTACK_TOTAL <= 0 ? 10f : GlobalData.MOB_ATTACK_TOTAL) * 10f / 100f);
    
    if(playerdamages < 0) {
        temppdamages = 0;
    }
    
    if(temppdamages < test) {
        playerdamages = test;
        
        // reUpMob records that the floor replaced the monster's damage; StartAttack clears it and
        // hides its marker next round.
        reUpMob = true;
    }
    
    
    
    //CHECK FOR 10% MINIMUM DAMAGE PLAYER

    int tempdamages = mobdamages;
    // Same floor for the player's hit, based on the float PLAYER_ATTACK_TOTAL. Example: 9.6 gives
    // CeilToInt(0.96) = 1.
    test = Mathf.CeilToInt((GlobalData.PLAYER_ATTACK_TOTAL <= 0f ? 10f : GlobalData.PLAYER_ATTACK_TOTAL) * 10f / 100f);
    
    if(mobdamages < 0) {
        tempdamages = 0;
    }
    
    if(tempdamages < test) {
        mobdamages = test;
        
        // reUpPlayer records that the floor replaced the player's damage.
        reUpPlayer = true;
    }
    
    // The fight detail display gets the shares after the parade adjustment.
    UpdateFightDetail(modifplayer,modifmob);
    
    // The monster's hit is taken before the player's, so the first-strike test below can find the
    // monster already dead.
    GlobalData.MOB_LIFE -= mobdamages;
    
    
    //CHECK IF MOB IHAVE A POWER ON HIS SIDE ( STONECAST ) => Heal of 25% max
    //BEFORE MOB TAKE A PEEK, HE TAKE THE HEALING POWER
    
    if(modif_healinfightMob) {
        // Stonecast heal gives 25% of max life, capped at max. Example: max 80 gives 20. It comes
        // after the player's hit, so a monster at 0 or below can be healed back above 0 before the
        // death check.
        int tempHealMob = Mathf.RoundToInt(GlobalData.MOB_LIFEMAX * 25f / 100f);
        
        GlobalData.MOB_LIFE += tempHealMob;
        if(GlobalData.MOB_LIFE > GlobalData.MOB_LIFEMAX) {
            GlobalData.MOB_LIFE = GlobalData.MOB_LIFEMAX;
        }
        
        HealMob(tempHealMob);
        
        holderLifeM.SetActive(true);
        UpdateLifeNumbers(holderLifeMob[0],holderLifeMob[1],holderLifeMob[2],holderLifeMob[3],holderLifeMob[4],tempHealMob);
    }
    
    
    //IF THERE IS ADVANCE ON MOB ATTACK => DAMAGES ONLY ON MOB
    if(mobAdvance == 0) {  // no more moves
        
        //TEST FIRST STRIKE
        
        if(!GlobalData.FirstStrike && !modif_FirstStrike) { 
            // No first strike: the player takes the full hit. If modif_healinfight is set, 25% of
            // max life is then healed, capped at max.
            GlobalData.PLAYER_LIFE -= playerdamages;
            
            if(modif_healinfight) {
                
                // Example: max life 60 heals 15.
                int tempHeal = Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 25f / 100f);
                GlobalData.PLAYER_LIFE += tempHeal;

                if(GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) {
                    GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                }
                
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            AudioController.Play("HealingTile");
            HealPlayer(tempHeal);
            
            holderLifeP.SetActive(true);
            UpdateLifeNumbers(holderLifePlayer[0],holderLifePlayer[1],holderLifePlayer[2],holderLifePlayer[3],holderLifePlayer[4],tempHeal);
            
            }    
            
            
            UIManagerCAMPAIGN.Instance.ShowPlayerDamages(playerdamages);
            
            // The source passed is MOB_TYPE + 1.
            ModifLife(-playerdamages,GlobalData.MOB_TYPE+1);
            
            
            GlobalData.statTotalDamages += mobdamages;
            // Both stats count the damage after the floor.
            GlobalData.statTotalReceive += playerdamages;  //WHAT PLAYER RECEIVE (WITHOUT HIS POTENTIAL HEALING)
        }
        
        else {
            
            // With a first strike, the player is only hit if the monster survived the player's
            // blow.
            if(GlobalData.MOB_LIFE > 0 && (GlobalData.FirstStrike || modif_FirstStrike)) { 
                GlobalData.PLAYER_LIFE -= playerdamages;
                
                
                if(modif_healinfight) {
                
                    int tempHeal = Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 25f / 100f);
                    GlobalData.PLAYER_LIFE += tempHeal;

                    if(GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) {
                        GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                    }

            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            AudioController.Play("HealingTile");
            HealPlayer(tempHeal);
                    
            holderLifeP.SetActive(true);
            UpdateLifeNumbers(holderLifePlayer[0],holderLifePlayer[1],holderLifePlayer[2],holderLifePlayer[3],holderLifePlayer[4],tempHeal);
            
            }    
            
            
            UIManagerCAMPAIGN.Instance.ShowPlayerDamages(playerdamages);
                
            ModifLife(-playerdamages,GlobalData.MOB_TYPE + 1);
                
                
                GlobalData.statTotalDamages += mobdamages;
                GlobalData.statTotalReceive += playerdamages;
            }
            
            else {
                // Monster died under a first strike: the player takes no damage, the heal still
                // applies, and only damage dealt is added to the stats.
                playerdamages = 0;
                
                if(modif_healinfight) {
                
                    int tempHeal = Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 25f / 100f);
                    GlobalData.PLAYER_LIFE += tempHeal;

                    if(GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) {
                        GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                    }
				
                UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                AudioController.Play("HealingTile");
                HealPlayer(tempHeal);
                    
                holderLifeP.SetActive(true);
                UpdateLifeNumbers(holderLifePlayer[0],holderLifePlayer[1],holderLifePlayer[2],holderLifePlayer[3],holderLifePlayer[4],tempHeal);
            
                }    
            
            
                UIManagerCAMPAIGN.Instance.ShowPlayerDamages(playerdamages);
				
                GlobalData.statTotalDamages += mobdamages;
            }
            
        }
        
        
        // KillType 1 marks a death from a monster's hit; this check only runs when the monster is
        // not advancing.
        if(GlobalData.PLAYER_LIFE <= 0) {
            GlobalData.KillType = 1;
        }

       
    }
    
    //SHOW MOB EFFECT
    UIManagerCAMPAIGN.Instance.ShowMobDamages(mobdamages);
    
    if(listMonsters[numMob].mobBar != null) { // ALL BUT NOT FOR BOSS SPRITES (FULL SCREEN)
        tk2dSprite sprite = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>() as tk2dSprite;				        	     
        // Same scale rule as in StartAttack, now with the life left after this hit.
        sprite.scale = new Vector3(100,(GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f)*100,100);
    }

    // KILL MOB
    if(GlobalData.MOB_LIFE <= 0) {
        // KillTheMob runs before ModifLifeMob, so the life display update comes after the kill.
        KillTheMob();
    }

    ModifLifeMob(mobdamages);
    
    // Counts resolved calls since the fight started.
    toPoison++;
    
        
    
}
/// <summary>
/// Shows the round's results: stats, fight details, the monster portrait, the dice tween and the
/// damage numbers. It sets attackResolved, which lets InvisibleClick start the next round, and
/// zeroes the damages and shares ResolveAttack left, so it has to run after ResolveAttack.
/// </summary>
void ShowDiceBar() {
			
		//SHOW DICE BAR
		 diceBar.SetActive(true);
		
		
		 //Remove border glow on current player in bar shortcut
		 playerShadow1.SetActive(false);
		 playerShadow2.SetActive(false);

		 mobShadow1.SetActive(false);
		 mobShadow2.SetActive(false);
		
    	 UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
    
		 //IF no advance for mob
		 if(mobAdvance == 0) {
		    // Monster stats only refresh when it did not advance this round.
		    UIManagerCAMPAIGN.Instance.UpdateMobStats();
         }

    //INFO on DAMAGE for the fight		 
    if(GlobalData.showFightDetails == false) { 
        // Details off hides both panels. Details on with no advance shows both; details on while
        // the monster advances shows only the first, as the player took no hit.
        fightdetailspot.SetActive(false);
       	fightdetailspot2.SetActive(false);
    }
    
    else if(GlobalData.showFightDetails == true && mobAdvance == 0) {
        fightdetailspot.SetActive(true);
       	fightdetailspot2.SetActive(true);
    }
    
    else {
        fightdetailspot.SetActive(true);
       	fightdetailspot2.SetActive(false);
    }
    
    if(GlobalData.MOB_TYPE == 10) {
        // Type 10 uses the fifth portrait set whatever the zone. Other types pick by zone 1 to 4,
        // and any other zone leaves the portrait unchanged.
        ChangeSpriteAttackedMob(showmobi5);
    }
    
    else {
    
        switch(GlobalData.MOB_ZONE) {
            case 1:
                ChangeSpriteAttackedMob(showmobi1);
                break;
            case 2:
                ChangeSpriteAttackedMob(showmobi2);
                break;
            case 3:
                ChangeSpriteAttackedMob(showmobi3);
                break;
            case 4:
                ChangeSpriteAttackedMob(showmobi4);
                break;
        }
   }
   
   //Move Dice at top of the screen from shortcut to result with tween animation
			
		dice[0].transform.positionTo(0.2f, dice[5].transform.position);
		// Dice 0 to 3 slide over 0.2 seconds to the places of dice 5 to 8.
		dice[1].transform.positionTo(0.2f, dice[6].transform.position);
		dice[2].transform.positionTo(0.2f, dice[7].transform.position);
		dice[3].transform.positionTo(0.2f, dice[8].transform.position);

		

        // From here InvisibleClick may start the next round.
        attackResolved = true;
        
        UIManagerCAMPAIGN.Instance.UpdateCombatBar();
		
		//SHOW DAMAGES VALUES

        UpdateDamageNumbers(damagePlayer1,damagePlayer2,damagePlayer3,damageOnMobTxt,mobdamages,1);
		
		if(mobAdvance == 0) {		
            // The monster's damage number reads 0 while it advances, matching the hit the player
            // did not take.
            UpdateDamageNumbers(damageMob1,damageMob2,damageMob3,damageOnPlayerTxt,playerdamages,0);
        }
		
		else {
			UpdateDamageNumbers(damageMob1,damageMob2,damageMob3,damageOnPlayerTxt,0,0);
		}
		
		//RESET DAMAGES
		
		playerdamages = 0;

		mobdamages = 0;
		
		//RESET VALUES FOR SHOWING ATTACK DETAILS DAMAGES
        modifplayer = 0;
        // Shares are cleared too, so the next ResolveAttack starts from the fresh dice values.
        modifmob = 0;


    //SHOW PREVIOUS REAL CHOICE
    icoDamagePlayer.GetComponent<tk2dSprite>().spriteId = numberShowDamage[GameRPGData.damageDice[GameRPGData.playerDice[GlobalData.diceChosen].dieDamage,diceFaceUp[0] -1] - 1];
    // Face values are 1-based: diceFaceUp[0] and [1] are the player's damage and effect faces, [2]
    // and [3] the monster's. The damage die's value is also 1-based when looked up in
    // numberShowDamage, while the effect die's value indexes numberShowEffect directly.
    icoEffectPlayer.GetComponent<tk2dSprite>().spriteId = numberShowEffect[GameRPGData.effectDice[GameRPGData.playerDice[GlobalData.diceChosen].dieEffect,diceFaceUp[1] -1]];
    
    //SHOW MOB REAL CHOICE
    icoDamageMob.GetComponent<tk2dSprite>().spriteId = numberShowDamage[GameRPGData.damageDice[GameRPGData.mobDice[mobDiceChosen].dieDamage,diceFaceUp[2] -1] - 1];
    icoEffectMob.GetComponent<tk2dSprite>().spriteId = numberShowEffect[GameRPGData.effectDice[GameRPGData.mobDice[mobDiceChosen].dieEffect,diceFaceUp[3] -1]];
	
}
/// <summary>
/// Handles a click during a fight that is not on a specific control. It does nothing while a
/// question is being asked.
/// </summary>
void InvisibleClick() {
    
    if(!GlobalData.questionAsk) {
    
    	//TWO CASES -- used to disbly normal attack 
    
    	//if in a fight and can't run
    	//if dices already choose
 
     	if(attackResolved && cantRun && GlobalData.MOB_LIFE > 0 && !finishingFight) {  
    
        	// Next round: the last one is resolved, running away is locked, the monster is alive
        	// and the fight is not finishing. StartAttack gets the stored monster location, and
        	// because firstHit is false it reuses mobInFightNum.
        	StartAttack(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
        
        }
    
    	// if you can't do anything
    	
    	else if(GlobalData.clickdicebar == true && finishingFight == true && inFight) {
            
            // Once the fight is finishing and the dice bar takes clicks, the click removes the
            // dice.
            AudioController.Play("Slide");
            RemoveDice();
        }
    }
}

}
