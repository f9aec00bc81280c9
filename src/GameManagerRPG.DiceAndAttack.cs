/*
 * Runs one round of combat between the player and a monster on the grid board, and clears the
 * fight state afterwards. StartAttack either walks the player up to the target first, or applies
 * start-of-round poison and fire, loads the monster's stats, and on the first hit runs the opening
 * setup and any armed power. It then resolves the round in one of two ways: by animated dice
 * (ThrowDice launches four rigidbody dice, and SideUp reads them 1.5 seconds later), or directly
 * without animation. Both ways end with CalcDice, ResolveAttack on the stored resolveX/resolveY
 * cell, and ShowDiceBar. RemoveDice resets dice, UI and every per-fight modifier once the fight
 * ends.
 */
using UnityEngine;
using DG.Tweening;

public partial class GameManagerRPG : MonoBehaviour	{
	
	/// <summary>
	/// Throws dice 0 and 1 toward random points with negative x, and dice 2 and 3 toward points
	/// with positive x, then schedules SideUp to read the faces once they have had 1.5 seconds to
	/// settle.
	/// </summary>
	void ThrowDice()
	{
		playerShadow1.SetActive (true);
        playerShadow2.SetActive (true);				

        // Mob shadows are shown only when aMobX is empty.
        if (aMobX.Count == 0) 
		{
         	mobShadow1.SetActive (true);
        	mobShadow2.SetActive (true);
		}

        for (int i = 0; i < 2; i++) 
		{
            Vector3 pointTarget = Vector3.zero + new Vector3(-2f - 7f *Random.value
															, 0.5f + 4f * Random.value
															, -2f - 3f * Random.value);
            
			// With t = 1.0 Lerp returns pointTarget itself, so the direction is just pointTarget
			// normalized and the position of dice[i + 5] does not affect it. Example: pointTarget
			// (-5, 2, -3) normalizes to about (-0.81, 0.32, -0.49), and a factor of -40 turns it
			// into about (32.4, -13, 19.5).
			force[i] = Vector3.Lerp(dice[i + 5].transform.position,pointTarget, 1.0f).normalized;
            force[i] *= (-35.0f - Random.value * 20.0f);
            
			// Ten identical impulses add up to ten times force * 30. Torque is scaled by the die's
			// scale magnitude, so larger dice spin with proportionally more torque.
			for (int j = 0; j < 10; j++) 
			{
                dice[i].rigidbody.AddForce(force[i] * 30.0f, ForceMode.Impulse);
                dice[i].rigidbody.AddTorque(new Vector3(-50.0f * Random.value * dice[i].transform.localScale.magnitude, -50.0f * Random.value * dice[i].transform.localScale.magnitude, -50.0f * Random.value * dice[i].transform.localScale.magnitude), ForceMode.Impulse);
            } 
		}

        for (int i = 2; i < 4; i++) 
		{
            Vector3 pointTarget = Vector3.zero + new Vector3(2f + 7f * Random.value
															, 0.5f + 4f * Random.value
															, -2f - 3f *Random.value);
            
			force[i] = Vector3.Lerp(dice[i + 5].transform.position, pointTarget, 1.0f).normalized;
            force[i] *= (-35.0f - Random.value * 20.0f);
            
			for (int j = 0; j < 10; j++) 
			{
                dice[i].rigidbody.AddForce(force[i] * 30.0f, ForceMode.Impulse);
                dice[i].rigidbody.AddTorque(new Vector3(-50.0f * Random.value * dice[i].transform.localScale.magnitude, -50.0f * Random.value * dice[i].transform.localScale.magnitude, -50.0f * Random.value * dice[i].transform.localScale.magnitude), ForceMode.Impulse);
            }
        }

		isRolling = false;
		Invoke("SideUp",1.5f);

    }
		

	/// <summary>
	/// Freezes the four dice, then records for each one which of its six local axes points most
	/// toward world +z. Local up is face 1, -up 2, right 3, -right 4, forward 5, -forward 6.
	/// </summary>
	void SideUp() 
	{
        int faceUp = -1;
		
		dice[0].rigidbody.isKinematic = true;
		dice[1].rigidbody.isKinematic = true;
		dice[2].rigidbody.isKinematic = true;
		dice[3].rigidbody.isKinematic = true;
		
        for (int i = 0; i < 4; i++) 
		{
            float prevVal, val;
            // A lower dot product with (0, 0, -1) means the axis points further toward +z. The
            // strict < comparisons keep the earlier face on a tie.
            val = Vector3.Dot(dice[i].transform.up, new Vector3(0f, 0f, -1f));
            faceUp = 1;
			
			prevVal = val;
            val = Vector3.Dot(-dice[i].transform.up, new Vector3(0f, 0f, -1f));
			
			if (val < prevVal) 
			{
                faceUp = 2;
                prevVal = val;
            }
			
            val = Vector3.Dot(dice[i].transform.right, new Vector3(0f,0f,-1f));
            
			if (val < prevVal) 
			{
                faceUp = 3;
                prevVal = val;
            }
			
            val = Vector3.Dot(-dice[i].transform.right, new Vector3(0f,0f,-1f));
            
			if (val < prevVal) 
			{
                faceUp = 4;
                prevVal = val;
            }
			
            // Example: if transform.forward is (0, 0, 1), its dot product is -1, the minimum
            // possible, so face 5 wins.
            val = Vector3.Dot(dice[i].transform.forward, new Vector3(0f,0f,-1f));
            
			if (val < prevVal) 
			{
                faceUp = 5;
                prevVal = val;
            }
            
			val = Vector3.Dot(-dice[i].transform.forward, new Vector3(0f,0f,-1f));
            
			if (val < prevVal) 
			{
                faceUp = 6;
                prevVal = val;
            }
			
            diceFaceUp[i] = faceUp;
        }
		
		// These three calls are the same trio StartAttack runs when dice animation is off.
		// ResolveAttack uses the cell that StartAttack stored before the throw.
		CalcDice ();
		ResolveAttack(resolveX,resolveY);
		ShowDiceBar();
    }


	/// <summary>
	/// Ends a fight. It hides fight UI, puts enemy dice 2 and 3 back at the poses of dice 7 and 8,
	/// and tweens player dice 0 and 1 back to their rest markers. It then zeroes every modifier so
	/// that the next StartAttack begins with firstHit set.
	/// </summary>
	public void RemoveDice()
	{
		fightdetailspot.SetActive(false);
		fightdetailspot2.SetActive(false);
		secondTap = false;
		modif_healinfight = false;
		modif_healinfightMob = false;
		holderLifeM.SetActive (false);
      	holderLifeP.SetActive (false);
		humanHand.SetActive (false);
        monsterHand.SetActive (false);
		
		(dice[2].GetComponent<MeshRenderer>()).enabled = true;
		(dice[3].GetComponent<MeshRenderer>()).enabled = true;
		
		//back to normal
		icoDamageMob.GetComponent<tk2dSprite>().color = Color.white;
		icoEffectMob.GetComponent<tk2dSprite>().color = Color.white;
		dice[4].SetActive (false);
		
		for (int i = 2; i < 4; i++) 
		{
	   		dice[i].SetActive(false);
            dice[i].rigidbody.useGravity = true;
            // Dice 2 and 3 are deactivated before being moved, so the repositioning is not
            // visible.
            dice[i].transform.position = dice[i + 5].transform.position;
            dice[i].transform.rotation = dice[i + 5].transform.rotation;
        }
		
        dice[0].rigidbody.useGravity = true;
		// DOMove with snapping set to true lands on whole-number coordinates after 0.1 s.
		dice[0].transform.DOMove(locDice1.transform.position, 0.1f, true);
      	dice[1].rigidbody.useGravity = true;
		dice[1].transform.DOMove(locDice2.transform.position, 0.1f, true);
		
		DRHolder.SetActive(true);
		ClickDice.SetActive(true);
		mobShadow1.SetActive(false);
    	mobShadow2.SetActive(false);
        playerShadow1.SetActive(true);
        playerShadow2.SetActive(true);
        
		//DICE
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
		//BOTH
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
		// Fresh arrays hold five zeroed slots per monster type.
		modif_MobVsType = new int[5];
		modif_PlayerVsType = new int[5];
		
		UIManagerRPG.Instance.refreshInfo();
		UIManagerRPG.Instance.UpdatePlayerStats();
		
		TracePath();
		ColorRarityPlayer();
		
		finishingFight = false;
		
		// Poison ends with the fight, so the next StartAttack deals no opening poison damage.
		GlobalData.MobPoisoned = false;

		clickDismiss.SetActive(false);
		fondNoirTotalF.SetActive(false);
		moreThanOne = false;
		}
	
	/// <summary>
	/// If clickdicebar is off, cleanup runs automatically after 2 seconds. Otherwise the dismiss
	/// control and dark overlay are shown instead, and nothing here calls RemoveDice.
	/// </summary>
	public void RemoveDiceDeath()
	{
		if (!GlobalData.clickdicebar)
		{
			Invoke("RemoveDice",2f);
		}
		else
		{
			clickDismiss.SetActive(true);
			fondNoirTotalF.SetActive(true);
		}
	}
	
	/// <summary>
	/// Sets the background texture tiling to the base tiling divided by modifo. Example:
	/// fondCarreauX 10 and modifo 2 give a scale of 5. A modifo of zero yields an infinite scale
	/// under float division.
	/// </summary>
	public void ChangeRatio(float modifo)
	{
		float myScaleX = fondCarreauX/modifo;
		float myScaleY = fondCarreauY/modifo;
		
		fondcarreau.renderer.material.mainTextureScale = new Vector2(myScaleX,myScaleY);
	}
	
	
	private void StartAttack(int movex, int movey)
	{
	
	// Picks the last monster whose cell matches the target. If none matches, numMob keeps its
	// previous value.
	for (int i = 0; i < listMonsters.Count; i++)
		{
			if (listMonsters[i].locX == movex & listMonsters[i].locY == movey)
			{
				numMob = i;
			}
		}
	
	// checkCorner stays true unless the target shares a row or column with originPoint within
	// range + 1 cells. Example: range 1, origin (3,3) and target (3,5): the loop covers i = 1..2,
	// 3 + 2 = 5 matches, and checkCorner becomes false. A diagonal target like (4,4) leaves it
	// true.
	bool checkCorner = true;
	
	if (!inFight)
	{
		mobAdvance = aMobX.Count;
		cursor.SetActive (false);
	}
		
	if (originPointX == movex)
	{
		for (int i = 1; i <= LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]+1; i++)
		{
			if (originPointY + i == movey || originPointY - i == movey)
			{
				checkCorner = false;
			}
		}
	}
		
	else if (originPointY == movey)
	{
		for (int i = 1; i <= LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]+1; i++)
		{
			if (originPointX + i == movex || originPointX - i == movex)
			{
				checkCorner = false;
			}
		}
	}
	
	goAttackX = movex;
	goAttackY = movey;
	
	// When the player must still walk to the target, the move finishes first and no combat happens
	// in this call. The non-short-circuit & evaluates every operand.
	if (moreThanOne & !moveToFight & !inFight & checkCorner & inMovePos.Count!=0 & !attackMe)
	{
		
	moveToFight = true;
	FinishMovePlayer(smoothMove);
	
	}
	else 
	{
		
		attackMe = false;
		moveToFight = false;
		
		leechdamage = 0;
		bouncedamage = 0;
		reUpPlayerTxt.SetActive(false);
		reUpMobTxt.SetActive(false);
		reUpPlayer = false;
		reUpMob = false;
		fightdetailspot.SetActive(false);
		fightdetailspot2.SetActive(false);
		if (firstHit)
		{
			// The fight info panel refreshes only on the opening hit.
			UIManagerRPG.Instance.RefreshInfoFight(movex,movey);
		}
		holderLifeM.SetActive (false);
      	holderLifeP.SetActive (false);
		
        modif_plusheal = 0;
		modif_healinfight = false;
		modif_healinfightMob = false;
		
		//Poison damage at the attack's start
		if (GlobalData.MobPoisoned)
		{
			mobdamages = GlobalData.thiefPoison;
			GlobalData.MOB_LIFE -= mobdamages;
			
			AnimeHitMob(activeMob);
			UIManagerRPG.Instance.ShowMobDamages(mobdamages);
			ModifLifeMob (mobdamages);
		}
		
		
		// The kill check applies only after the opening hit. A mob brought to zero by poison dies
		// here without a dice roll.
		if (!firstHit & GlobalData.MOB_LIFE <= 0)
		{
			KillTheMob();
			
			playerdamages = 0;
			mobdamages = 0;
			modifplayer = 0;
			modifmob = 0;
			firstHit = true;
		}
		else
		{
		
		finishingFight = false;
		
		// TestPoison and TestFire start from zero player damage; whatever they add is applied as
		// one hit below.
		playerdamages = 0;
		
			
		TestPoison(1);
		
		TestFire(1);
		
		if (playerdamages > 0)
		{
			UIManagerRPG.Instance.UpdatePlayerStats();
			UIManagerRPG.Instance.ShowPlayerDamages(playerdamages);
			ModifLife(-playerdamages, -1);
			
			// Reaching zero life ends the fight immediately, so no dice are rolled.
			if (GlobalData.PLAYER_LIFE <= 0f)
			{
				RemoveDice();
				return;
			
				
			}	
		}
		
		playerdamages = 0;
		
		
		
		int powerMissileDamages = 0;
		
		
		cantRun = true;
		
	
		GlobalData.boardX = movex;
		GlobalData.boardY = movey;
		
		GlobalData.MOB_LOCX = movex;
		GlobalData.MOB_LOCY = movey;
		
		if (GlobalData.POWER_Vanish)
		{
				ResetPower();
		}
		
		
		mobAttakeMe = true;
		
		modif_FirstStrike = false;
		modif_PlayerDamages = 0;
		modif_MobDamages = 0;
		modif_MobParade = false;
		modif_PlayerParade = false;
		modif_MobSuperParade = false;
		modif_PlayerSuperParade = false;
		modif_MobVsType = new int[5];
		modif_PlayerVsType = new int[5];
		modif_PlayerDefense = 0;
		modif_MobDefense = 0;
		modif_PlayerAttack = 0;
		modif_MobAttack = 0;
		
		// The monster index is resolved and saved on the first hit only. Later rounds reuse
		// GlobalData.mobInFightNum rather than searching the board again.
		if (firstHit)
		{
			for (int i = 0; i < listMonsters.Count; i++)
			{
				if (listMonsters[i].locX == movex & listMonsters[i].locY == movey)
				{
					numMob = i;	
					GlobalData.mobInFightNum = numMob;
				}
			}
			
		}
		else 
			{
				numMob = GlobalData.mobInFightNum;
			}
		
		// Real level adds 20 per zone beyond the first. Example: mobLevel 3 in zone 2 gives 23.
		GlobalData.MOB_REALLEVEL = (listMonsters[numMob].mobLevel+((GlobalData.DUNGEON_ZONE-1)*20));	
        GlobalData.MOB_RANK = listMonsters[numMob].mobRank;
		GlobalData.MOB_ZONE = listMonsters[numMob].mobZone;
        GlobalData.MOB_TYPE = listMonsters[numMob].mobType;
		
		
		
		// With IceSpell set, ResolveIceSpell handles the round and everything below, including the
		// dice, is skipped.
		if (GlobalData.IceSpell)
		{
			ResolveIceSpell(movex,movey);
		}
		else
		{
		// These are stored for SideUp, which resolves the attack later when dice are animated.
		resolveX = movex;
		resolveY = movey;
		attackResolved = false;
		
		// testValues fills values; index 1 selects the special cases and index 2 is compared with
		// BOSSLEVEL below.
		testValues(movex,movey);
		mobdamages = 0;
		playerdamages = 0;
		modifplayer = 0;
		modifmob = 0;
		
		UIManagerRPG.Instance.refreshInfo();
		UIManagerRPG.inFight = true;
		
		DestroyTagObjects("path");
		
		if (firstHit)
		{
			
			inFight = true;
			
			initFace();
			
			if (GlobalData.POWER_Reach)
			{
				AudioController.Play("PowerSpell");
				ResetPower();
				// Using Reach consumes the power and lowers the class range by one.
				LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] = LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] - 1;
			}
			
    		listMonsters[numMob].mob.SetActive(true);
            listMonsters[numMob].mobStatus.SetActive(false);
			
			//Destroy loot in Loot Layer
			if (values[1] == 6 && GlobalData.PLAYER_CLASSNUM != 4)
			{
				Destroy(hiddenObjectsLayer[movex,movey]);
				AudioObject GASP = AudioController.Play("Gasp" + GlobalData.PLAYER_GENDER);
				if (GASP != null) GASP.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			}
			
			if (values[1] == 7 && GlobalData.PLAYER_CLASSNUM != 0)
			{
				AudioObject GASP = AudioController.Play("Gasp" + GlobalData.PLAYER_GENDER);
				if (GASP != null) GASP.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			}
			
			toReplace.Clear();
			toReplaceX.Clear();
			toReplaceY.Clear();
			
			// The player's cell goes first, followed by the aMobX cells in reverse order when the
			// attack was clicked with queued mobs.
			toReplace.Add(LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY]);
			toReplaceX.Add(GlobalData.PlayerPosX);
			toReplaceY.Add(GlobalData.PlayerPosY);
			
			if (attackClicked && aMobX.Count != 0)
			{
				for (int i = aMobX.Count - 1; i >= 0; i--)
				{
					toReplace.Add(LevelData.dataObjectsLayer[aMobX[i],aMobY[i]]);
					toReplaceX.Add(aMobX[i]);
					toReplaceY.Add(aMobY[i]);
				}
			}			
			
			ombre.color = new Color (0.85f, 0.07f, 0.07f, 1f);
			
			activeMob = listMonsters[numMob].mob;
			activeMobRarity = listMonsters[numMob].mobRarity;
			
			
            	switch(activeMobRarity)
            	{
					case 0:
					// The upper bound of Random.Range with ints is exclusive, so common, uncommon
					// and rare pick indices 0 to 5, and epic picks 0 to 3. Any other rarity keeps
					// the previous mobDiceChosen.
					mobDiceChosen = mobDiceCommon[Random.Range(0,6)];
					   break;
					case 1:
					mobDiceChosen = mobDiceUnCommon[Random.Range(0,6)];
					   break;
					case 2:
					mobDiceChosen = mobDiceRare[Random.Range(0,6)];
					   break;
					case 3:
					mobDiceChosen = mobDiceEpic[Random.Range(0,4)];
					   break;     
				}
			
			multiScript2 = activeMob.GetComponentsInChildren<tk2dSprite>();
					
			if (GlobalData.usePOISON & GlobalData.MOB_TYPE != 4 & GlobalData.MOB_TYPE != 5)
					{
					multiScript2[0].color = new Color(0.30f,1f,0.30f,1f);
					}
			
			// The monster must have at least five child sprites, since index 4 is tinted red.
			multiScript2[4].color = new Color(0.85f, 0.07f, 0.07f, 1f);
			
			
			// The else-if chain grants at most one type bonus per fight start.
			if (GlobalData.MOB_TYPE == 5 & GlobalData.BonusUndead)
			{
				GlobalData.PLAYER_ATTACK_BONUS += 2;
			}
			else if (GlobalData.MOB_TYPE == 4 & GlobalData.BonusPlant)
			{
				GlobalData.PLAYER_ATTACK_BONUS += 1;
			}
			else if (GlobalData.MOB_TYPE == 1 & GlobalData.BonusEarth)
			{
				GlobalData.PLAYER_ATTACK_BONUS += 1;
			}
			
			
			firstHit = false;
			firstDamage = true;
			
			listMonsters[numMob].mobBar.SetActive(true);
			
			// Bar offsets depend on the monster: non-boss monsters use (-31, -29), boss levels
			// with values[1] equal to 8 or 9 use (-54, -54), and other bosses use (-31, -34).
			if (values[2] < GlobalData.BOSSLEVEL)
			{
				listMonsters[numMob].mobBar.transform.position = new Vector3(activeMob.transform.position.x - 31f
								 												, activeMob.transform.position.y - 29f
								 												, -4f);
			}
			else if (values[1] == 8 || values[1] == 9)
			{
				listMonsters[numMob].mobBar.transform.position = new Vector3(activeMob.transform.position.x - 54f
												, activeMob.transform.position.y - 54f
												, -4f);
			}
			else 
			{
				listMonsters[numMob].mobBar.transform.position = new Vector3(activeMob.transform.position.x - 31f
												, activeMob.transform.position.y - 34f
												, -4f);
			}
			
			if (GlobalData.POWER_Shot)
			{
				AudioController.Play("PowerSpell");
				
				// Damage is 30 % of current, not maximum, life. Mathf.RoundToInt rounds .5 to the
				// even neighbour. Example: 57 life gives 17.1, which rounds to 17.
				powerMissileDamages = Mathf.RoundToInt((30f*GlobalData.MOB_LIFE)/100f);
				GlobalData.MOB_LIFE -= powerMissileDamages;
				AnimeHitMob(listMonsters[numMob].mob);
				
				UIManagerRPG.Instance.ShowMobDamages(powerMissileDamages);
				ModifLifeMob (powerMissileDamages);
				ResetPower();
			}
			
			else if (GlobalData.POWER_DivineLight & GlobalData.MOB_TYPE == 5 )
			{
				AudioController.Play("PowerSpell");
				
				// DivineLight works only on type 5. It clears its own flag and calls placeBackMini
				// instead of ResetPower.
				powerMissileDamages = Mathf.RoundToInt((50f*GlobalData.MOB_LIFE)/100f);
				GlobalData.MOB_LIFE -= powerMissileDamages;
				AnimeHitMob(listMonsters[numMob].mob);
				
				UIManagerRPG.Instance.ShowMobDamages(powerMissileDamages);
				ModifLifeMob (powerMissileDamages);
				GlobalData.POWER_DivineLight = false;
				placeBackMini();
			}
			
			else if (GlobalData.POWER_FireMissile)
			{
				AudioController.Play("PowerSpell");
				
				powerMissileDamages = Mathf.RoundToInt((40f*GlobalData.MOB_LIFE)/100f);
				
				if (GlobalData.MOB_TYPE == 3)
				{
				// Type 3 takes half damage. Example: 50 life gives 20 damage, minus 10, so 10 is
				// dealt.
				powerMissileDamages -= Mathf.RoundToInt((50f*powerMissileDamages)/100f);
				}
				
				GlobalData.MOB_LIFE -= powerMissileDamages;
				AnimeHitMob(listMonsters[numMob].mob);
				
				UIManagerRPG.Instance.ShowMobDamages(powerMissileDamages);
				ModifLifeMob (powerMissileDamages);
				ResetPower();
			}
			
			else if (GlobalData.POWER_BackStab & aMobX.Count == 0 & LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY] == "PLAYER-0-1-0")
			{
				AudioController.Play("PowerSpell");
				
				powerMissileDamages = Mathf.RoundToInt((40f*GlobalData.MOB_LIFE)/100f);
				
				GlobalData.MOB_LIFE -= powerMissileDamages;
				AnimeHitMob(listMonsters[numMob].mob);
				
				UIManagerRPG.Instance.ShowMobDamages(powerMissileDamages);
				ModifLifeMob (powerMissileDamages);
				
				
				// The player's world position and the mob cell's layer string are captured before
				// the move, so the mob can be placed back on the player's former cell afterwards.
				Vector3 playerPos = player.transform.position;
				
				string ObjectSave = LevelData.dataObjectsLayer[GlobalData.MOB_LOCX,GlobalData.MOB_LOCY];
				
                world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY ,0),false);			
                world.MarkPosition(new Point3D(GlobalData.PlayerPosX, GlobalData.PlayerPosY ,0),true);
					
				// The mob's name and location are rewritten to the player's old cell before the
				// player moves onto the mob's cell.
				activeMob.name = "mob_" + GlobalData.PlayerPosX + "_" + GlobalData.PlayerPosY;
				GlobalData.MOB_LOCX = GlobalData.PlayerPosX;
				GlobalData.MOB_LOCY = GlobalData.PlayerPosY;
				GlobalData.boardX = GlobalData.PlayerPosX;
				GlobalData.boardY = GlobalData.PlayerPosY;
				
				
				movePosition(listMonsters[numMob].locX,listMonsters[numMob].locY);
					
				if (moreThanOne)
				{
					FinishMovePlayer(smoothMove);
				}
				
				
				LevelData.dataObjectsLayer[GlobalData.MOB_LOCX,GlobalData.MOB_LOCY] = ObjectSave;
				listMonsters[numMob].locX = GlobalData.MOB_LOCX;
				listMonsters[numMob].locY = GlobalData.MOB_LOCY;
				
				
				activeMob.transform.position = playerPos;
				
				ResetPower();
			}
		
		
			tk2dSprite multiScript = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
			// The bar's y scale is the life fraction times 100. Example: 30 of 120 life gives 25.
			multiScript.scale = new Vector3(100, (((GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX)*1f)*100),100);
			
		}
		
		ClickDice.SetActive(false);

		DRHolder.SetActive(false);
		
		// With animation on, RollDice runs the physical roll. Otherwise the dice are read and
		// resolved immediately.
		if(GlobalData.showdiceroll)
		{
	      	RollDice();
		}
		else
		{
			HideRollDice();
			CalcDice ();
			ResolveAttack(resolveX,resolveY);
			ShowDiceBar();
		}
		
		}	
			
		}
	}
	
	}
}
