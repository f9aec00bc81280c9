/*
 * Runs one fight round with physics dice, reads the dice faces, and sets up or tears down the
 * fight state around them. StartAttack is the entry point. It can first send the player moving
 * toward the target and return, or it resets the per-round modifiers, applies poison and fire
 * ticks, and on the first hit picks the mob and applies opening spells. It then either calls
 * RollDice or resolves the round at once. ThrowDice pushes the dice and schedules SideUp, which
 * reads the faces and then runs CalcDice, ResolveAttack and ShowDiceBar using the
 * resolveX/resolveY that StartAttack stored. RemoveDice clears the fight flags and modifiers and
 * puts the dice back at their rest spots.
 */
using UnityEngine;
using DG.Tweening;
using System;

public partial class GameManagerROGUE : MonoBehaviour {
	
	/// <summary>
	/// Set to zero at the start of every StartAttack round.
	/// </summary>
	int modif_plusheal;
	
    void ThrowDice()
    {
		playerShadow1.SetActive(true);
		playerShadow2.SetActive(true);
		
		// Mob shadows are shown only when aMobX is empty.
		if(aMobX.Count == 0){
			mobShadow1.SetActive(true);
			mobShadow2.SetActive(true);
		}
		
		// Dice 0 and 1 get a direction with x in [-9,-2], y in [0.5,4.5] and z in [-5,-2].
		for (int i = 0; i < 2; i++) {
			// generate a force away from the hand
			Vector3 direction = Vector3.zero + new Vector3(-2 + -7 * UnityEngine.Random.value, 0.5f + 4 * UnityEngine.Random.value, -2 + -3 * UnityEngine.Random.value);
			// Lerp with t = 1 returns direction unchanged, so the dice[i+5] position has no
			// effect. Scaling by -35 to -55 flips the vector, so these dice are pushed toward +x.
			// Example: direction (-2,0.5,-2) normalizes to about (-0.69,0.17,-0.69), and times -35
			// gives about (24,-6,24).
			force[i] = Vector3.Lerp (dice [i + 5].transform.position, direction, 1.0f).normalized * (-35.0f - UnityEngine.Random.value * 20);
			// Ten impulses land in the same frame, so the total push is 300 times force. Each
			// torque component is negative and grows with the die's scale.
			for (int j = 0; j < 10; j++) {
				dice[i].rigidbody.AddForce (force [i] * 30, ForceMode.Impulse);
				dice[i].rigidbody.AddTorque (new Vector3 (-50 * UnityEngine.Random.value * dice[i].transform.localScale.magnitude,
					-50 * UnityEngine.Random.value * dice[i].transform.localScale.magnitude,
					-50 * UnityEngine.Random.value * dice[i].transform.localScale.magnitude), ForceMode.Impulse);
			}
		}
		
		// Mirror of the loop above for dice 2 and 3: x lies in [2,9], so after the sign flip they
		// are pushed toward -x.
		for (int k = 2; k < 4; k++) {
			// generate a force away from the hand
			Vector3 direction = Vector3.zero + new Vector3(2 + 7 * UnityEngine.Random.value, 0.5f + 4 * UnityEngine.Random.value, -2 + -3 * UnityEngine.Random.value);
			force[k] = Vector3.Lerp (dice [k + 5].transform.position, direction, 1.0f).normalized * (-35.0f - UnityEngine.Random.value * 20);
			for (int j = 0; j < 10; j++) {
				dice[k].rigidbody.AddForce (force [k] * 30, ForceMode.Impulse);
				dice[k].rigidbody.AddTorque (new Vector3 (-50 * UnityEngine.Random.value * dice[k].transform.localScale.magnitude,
					-50 * UnityEngine.Random.value * dice[k].transform.localScale.magnitude,
					-50 * UnityEngine.Random.value * dice[k].transform.localScale.magnitude), ForceMode.Impulse);
			}
		}
		
		isRolling = false;
		
		// The faces are read by name-based Invoke after a fixed 1.5 s, whether or not the dice
		// have stopped moving.
		Invoke ("SideUp", 1.5f);
    }
	
	void SideUp (){
		
		int val = -1;

		// Making the dice kinematic freezes them, so the faces read below cannot change
		// afterwards.
		dice [0].rigidbody.isKinematic = true;
		dice [1].rigidbody.isKinematic = true;
		dice [2].rigidbody.isKinematic = true;
		dice [3].rigidbody.isKinematic = true;
		
		// For each die, the face value belongs to whichever of the six local axes has the lowest
		// dot product with (0,0,-1), meaning the axis pointing most toward +Z. Because the test is
		// a strict <, ties keep the earlier face. Example: if transform.right is (0,0,1), up
		// scores 0 and right scores -1, so val becomes 3.
		for (int i = 0; i < 4; i++) {
			float maxDot, testDot;
					
			maxDot = Vector3.Dot (dice[i].transform.up, new Vector3 (0, 0, -1));
			val = 1;
			testDot = Vector3.Dot (-dice[i].transform.up, new Vector3 (0, 0, -1));
			if (testDot < maxDot)
			{
			    val = 2;
			    maxDot = testDot;
			}
			testDot = Vector3.Dot (dice[i].transform.right, new Vector3 (0, 0, -1));
			if (testDot < maxDot)
			{
			    val = 3;
			    maxDot = testDot;
			}
			testDot = Vector3.Dot (-dice[i].transform.right, new Vector3 (0, 0, -1));
			if (testDot < maxDot)
			{
			    val = 4;
			    maxDot = testDot;
			}
			testDot = Vector3.Dot (dice[i].transform.forward, new Vector3 (0, 0, -1));
			if (testDot < maxDot)
			{
			    val = 5;
			    maxDot = testDot;
			}
			testDot = Vector3.Dot (-dice[i].transform.forward, new Vector3 (0, 0, -1));
			if (testDot < maxDot)
			{
			    val = 6;
			    maxDot = testDot;
			}
				
			diceFaceUp[i] = val;
		}
		
		// CalcDice must run before ResolveAttack. ResolveAttack uses the resolveX/resolveY that
		// StartAttack stored before the roll.
		CalcDice ();
		ResolveAttack (resolveX, resolveY);
		ShowDiceBar ();
		
	}
	
	public void RemoveDice (){
		
		fightdetailspot.SetActive(false);
		fightdetailspot2.SetActive(false);
					
		modif_healinfight = false;
		modif_healinfightMob = false;
		
		humanHand.SetActive(false);
		monsterHand.SetActive(false);
		
		secondTap = false;
		
		// The renderers on dice 2 and 3 are re-enabled here so the dice are visible the next time
		// they are activated.
		dice[2].GetComponent<MeshRenderer>().enabled = true;
		dice[3].GetComponent<MeshRenderer>().enabled = true;
		
		icoDamageMob.GetComponent<tk2dSprite>().color = Color.white;
		icoEffectMob.GetComponent<tk2dSprite>().color = Color.white;
		
		dice [4].SetActive (false);
		
		// Dice 2 and 3 are hidden and snapped back to the transforms of dice 7 and 8, which serve
		// as their rest spots.
		for (int d = 2; d < 4; d++){
			dice [d].SetActive (false);
			dice [d].rigidbody.useGravity = true;
			dice [d].transform.position = dice [d + 5].transform.position;
			dice [d].transform.rotation = dice [d + 5].transform.rotation;		
		}
		
		dice[0].rigidbody.useGravity = true;
		// A 0.1 s tween with snapping on, which moves the die to integer coordinates.
		dice[0].transform.DOMove(locDice1.transform.position, 0.1f, true);
		dice[1].rigidbody.useGravity = true;
		dice[1].transform.DOMove(locDice2.transform.position, 0.1f, true);
		
		DRHolder.SetActive(true);
		
		ClickDice.SetActive(true);
		mobShadow1.SetActive(false);
		mobShadow2.SetActive(false);
		playerShadow1.SetActive(true);
		playerShadow2.SetActive(true);
		// With the dice roll display off, the player's dice and their shadows stay hidden between
		// fights.
		if(!GlobalData.showdiceroll){
			ClickDice.SetActive(false);
			playerShadow1.SetActive(false);
			playerShadow2.SetActive(false);
			
			dice[0].SetActive(false);
			dice[1].SetActive(false);
		}
		
		diceBar.SetActive(false);
		
		UIManagerROGUE.inFight = false;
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
		
		// Fresh five-slot arrays clear every per-type modifier at once.
		modif_MobVsType = new int[5];
		modif_PlayerVsType = new int[5];
		
		UIManagerROGUE.Instance.refreshInfo();
		UIManagerROGUE.Instance.UpdatePlayerStats();
		
		TracePath();
		
		ColorRarityPlayer();

		finishingFight = false;
		
		GlobalData.MobPoisoned = false;

		clickDismiss.SetActive(false);
		fondNoirTotalF.SetActive(false);
		
		moreThanOne = false;
	}

	
	public void RemoveDiceDeath(){
		// Without clickdicebar, cleanup runs after 2 s. Otherwise this method only shows the
		// dismiss overlay and does not call RemoveDice.
		if(!GlobalData.clickdicebar){
			Invoke ("RemoveDice", 2f);
		}else{
			clickDismiss.SetActive(true);
			fondNoirTotalF.SetActive(true);
		}			
	}
	
	public void ChangeRatio(float modifo){
		// The base tile counts are divided by modifo. Example: fondCarreauX 10 with modifo 2 gives
		// a scale of 5, so the texture repeats half as often and looks twice as large.
		float finalX = fondCarreauX/modifo;
		float finalY = fondCarreauY/modifo;
		fondcarreau.renderer.material.mainTextureScale = new Vector2(finalX, finalY);
	}
	
	void StartAttack(int movex, int movey){
		// pouet stays true unless the target shares a row or column with the origin within
		// range+1. Example: range 1, origin (3,3), target (3,5): at v = 2, 3+2 == 5, so pouet
		// becomes false.
		bool pouet = true;
		
		if(!inFight){
			// mobAdvance is captured only when no fight is running yet.
			mobAdvance = aMobX.Count;
			cursor.SetActive (false);
		}
		
		if(originPointX == movex){
			for (int v = 1; v <= LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]+1; v++){
				if(originPointY + v == movey || originPointY - v == movey){
					pouet = false;
				}
			}
		}else if (originPointY == movey){
			for (int w = 1; w <= LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]+1; w++){
				if(originPointX + w == movex || originPointX - w == movex){
					pouet = false;
				}
			}
		}
		
		goAttackX = movex;
		goAttackY = movey;
		
		
		// The non-short-circuit & evaluates every condition. When all hold, the player is moved
		// first and the method returns without fighting. moveToFight is left set, so a repeat call
		// takes the else branch.
		if(moreThanOne & !moveToFight & !inFight & pouet & inMovePos.Count != 0 & !attackMe){
			moveToFight = true;
			FinishMovePlayer(smoothMove);
			return;
		}else{
			attackMe = false;
			moveToFight = false;
		}
		
		leechdamage = 0;
		bouncedamage = 0;
		
		reUpPlayerTxt.SetActive(false);
		reUpMobTxt.SetActive(false);
		reUpPlayer = false;
		reUpMob = false;
		
		fightdetailspot.SetActive(false);
		fightdetailspot2.SetActive(false);
			
		if(firstHit){
			UIManagerROGUE.Instance.RefreshInfoFight(movex, movey);
		}
		holderLifeM.SetActive(false);	
		holderLifeP.SetActive(false);	
		modif_plusheal = 0;
		modif_healinfight = false;
		modif_healinfightMob = false;
		
		// The poison tick is applied before the death check below, so poison alone can finish the
		// mob.
		if(GlobalData.MobPoisoned){
			mobdamages = GlobalData.thiefPoison;
			GlobalData.MOB_LIFE -= mobdamages;
			AnimeHitMob(activeMob);
			UIManagerROGUE.Instance.ShowMobDamages(mobdamages);
			ModifLifeMob(mobdamages);
		}
		
		// On later rounds a dead mob is killed and the values reset. firstHit goes back to true so
		// the next fight runs the first-round setup again.
		if(!firstHit & GlobalData.MOB_LIFE <= 0){
			KillTheMob();
			playerdamages = 0;
			mobdamages = 0;
			modifplayer=0;
			modifmob=0;
			firstHit = true;
			return;
		}else{
			finishingFight = false;
		}
		
		playerdamages = 0;
		
		// TestPoison and TestFire may add to playerdamages, which was just zeroed. Any total is
		// then applied as a negative life change.
		TestPoison(1);
		
		TestFire(1);

		if(playerdamages > 0){
			UIManagerROGUE.Instance.UpdatePlayerStats();
			UIManagerROGUE.Instance.ShowPlayerDamages(playerdamages);
			ModifLife(-playerdamages, -1);
		}
		playerdamages = 0;
		
		int spellDamage = 0;
		
		cantRun = true;
		
		GlobalData.boardX = movex;
		GlobalData.boardY = movey;
		
		GlobalData.MOB_LOCX = movex;
		GlobalData.MOB_LOCY = movey;	
		
		if(GlobalData.POWER_Vanish){
			ResetPower();
		}
		
		mobAttakeMe = true;
		
		//modif dice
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
		
		// On the first hit the mob index is found by board position. If nothing matches, numMob
		// keeps its previous value. Later rounds reuse the stored mobInFightNum.
		if(firstHit){
			for(int j = 0; j < listMonsters.Count; j++){
				if(listMonsters[j].locX == movex & listMonsters[j].locY == movey){
					numMob = j;
					GlobalData.mobInFightNum = numMob;
				}
			}
		}else{
			numMob = GlobalData.mobInFightNum;
		}
		
		GlobalData.MOB_LEVEL = listMonsters[numMob].mobBaseLevel;
		GlobalData.MOB_REALLEVEL = listMonsters[numMob].mobLevel;
		GlobalData.MOB_RANK = listMonsters[numMob].mobRank;
		GlobalData.MOB_REALRANK = listMonsters[numMob].realRank;
		GlobalData.MOB_ZONE = listMonsters[numMob].mobZone;
		GlobalData.MOB_TYPE = listMonsters[numMob].mobType;
		GlobalData.MOB_isBOSS = listMonsters[numMob].isBoss;
		
		// The ice spell branch skips the whole dice roll and resolution path below.
		if(GlobalData.IceSpell){
			ResolveIceSpell(movex, movey);
		}else{
			resolveX = movex;
			resolveY = movey;
			
			attackResolved = false;
			
			// testValues fills values, and values[1] is checked further down.
			testValues(movex, movey);
			
			mobdamages = 0;
			playerdamages = 0;
			
			modifplayer=0;
			modifmob=0;
					
			UIManagerROGUE.Instance.refreshInfo();
			
			UIManagerROGUE.inFight = true;
			
			DestroyTagObjects("path");
			
			if(firstHit){
				
				inFight = true;
				
				initFace();
				
				if(GlobalData.POWER_Reach){
					AudioController.Play("PowerSpell");
					ResetPower();
					// Reach is spent on first use, and its added range is taken back here.
					--LevelData.playerRange[GlobalData.PLAYER_CLASSNUM];
				}
		
				
				listMonsters[numMob].mob.SetActive (true);
				listMonsters[numMob].mobStatus.SetActive (false);
						
				if(values[1] == 6 & GlobalData.PLAYER_CLASSNUM != 4){
					Destroy(hiddenObjectsLayer[movex, movey]);
					AudioObject gasp2 = AudioController.Play("Gasp"+ GlobalData.PLAYER_GENDER);
					if(gasp2 != null){
						gasp2.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);	
					}
				}
				
				if(values[1] == 7 & GlobalData.PLAYER_CLASSNUM != 0){
					AudioObject gasp1 = AudioController.Play("Gasp"+ GlobalData.PLAYER_GENDER);
					if(gasp1 != null){
						gasp1.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
					}
				}
				
				toPoison = 0;			
				
				toReplace.Clear();
				toReplaceX.Clear();
				toReplaceY.Clear();
					
				// The player's cell goes first, then any aMobX cells, in reverse order.
				toReplace.Add(LevelData.dataObjectsLayer [GlobalData.PlayerPosX, GlobalData.PlayerPosY]);
				toReplaceX.Add(GlobalData.PlayerPosX);
				toReplaceY.Add(GlobalData.PlayerPosY);
				
				if (attackClicked & aMobX.Count != 0) {
					for (int n = aMobX.Count - 1; n >= 0; n--) {
						toReplace.Add(LevelData.dataObjectsLayer[aMobX[n], aMobY[n]]);
						toReplaceX.Add(aMobX[n]);
						toReplaceY.Add(aMobY[n]);
					}
				}
				ombre.color = new Color(0.85f, 0.07f, 0.07f, 1);
				
				int locAttackX = movex;
				int locAttackY = movey;
			
				activeMob = listMonsters[numMob].mob;
				
				activeMobRarity = listMonsters[numMob].mobRarity;
										
				// Range's integer upper bound is exclusive, so indices are 0–5, or 0–3 for epic.
				// Any other rarity leaves mobDiceChosen unchanged.
				switch(activeMobRarity){
				case 0:
					mobDiceChosen = mobDiceCommon[UnityEngine.Random.Range(0, 6)];
					break;
				case 1:
					mobDiceChosen = mobDiceUnCommon[UnityEngine.Random.Range(0, 6)];
					break;
				case 2:
					mobDiceChosen = mobDiceRare[UnityEngine.Random.Range(0, 6)];
					break;
				case 3:
					mobDiceChosen = mobDiceEpic[UnityEngine.Random.Range(0, 4)];
					break;
				}
								
				// Sprites at indices 0 and 4 are recoloured, so the mob needs at least five
				// tk2dSprite children.
				multiScript2 = activeMob.GetComponentsInChildren<tk2dSprite>();
				if(GlobalData.usePOISON & GlobalData.MOB_TYPE != 4 & GlobalData.MOB_TYPE != 5){
					multiScript2[0].color = new Color(0.3f, 1, 0.3f, 1);
				}
							
				multiScript2[4].color = new Color(0.85f, 0.07f, 0.07f, 1);
						
						
				// Only the first matching case applies: +2 attack for type 5 with BonusUndead, +1
				// for the plant or earth bonus.
				if(GlobalData.MOB_TYPE == 5 & GlobalData.BonusUndead){
					++GlobalData.PLAYER_ATTACK_BONUS;  
					++GlobalData.PLAYER_ATTACK_BONUS;
				}else if(GlobalData.MOB_TYPE == 4 & GlobalData.BonusPlant){
					++GlobalData.PLAYER_ATTACK_BONUS;  
				}else if(GlobalData.MOB_TYPE == 1 & GlobalData.BonusEarth){
					++GlobalData.PLAYER_ATTACK_BONUS;  
				}
				
				firstHit = false;
				
				firstDamage = true;
				
				listMonsters[numMob].mobBar.SetActive(true);
				
				if(!GlobalData.MOB_isBOSS){
					listMonsters[numMob].mobBar.transform.position = new Vector3(activeMob.transform.position.x-31, activeMob.transform.position.y-29, -4);
				}else{
					if(values[1] == 8 | values[1] == 9){
						listMonsters[numMob].mobBar.transform.position = new Vector3(activeMob.transform.position.x-54, activeMob.transform.position.y-54, -4);
					}else{
						listMonsters[numMob].mobBar.transform.position = new Vector3(activeMob.transform.position.x-31, activeMob.transform.position.y-34, -4);	
					}
				}
				
				#region Spells
				// The else-if chain applies at most one spell per first hit, and each deals a
				// percentage of current life. Example: life 57 with Shot does RoundToInt(17.1) =
				// 17, leaving 40.
				if(GlobalData.POWER_Shot){
					AudioController.Play("PowerSpell");
					spellDamage = Mathf.RoundToInt((30f*GlobalData.MOB_LIFE)/100f);
					GlobalData.MOB_LIFE -= spellDamage;
					AnimeHitMob(listMonsters[numMob].mob);
					UIManagerROGUE.Instance.ShowMobDamages(spellDamage);
					ModifLifeMob(spellDamage);
					ResetPower();
				}else if(GlobalData.POWER_DivineLight & GlobalData.MOB_TYPE == 5){
					AudioController.Play("PowerSpell");
					spellDamage = Mathf.RoundToInt((50f*GlobalData.MOB_LIFE)/100f);
					GlobalData.MOB_LIFE -= spellDamage;
					AnimeHitMob(listMonsters[numMob].mob);
					UIManagerROGUE.Instance.ShowMobDamages(spellDamage);
					ModifLifeMob(spellDamage);
					// DivineLight clears its own flag and calls placeBackMini instead of
					// ResetPower.
					GlobalData.POWER_DivineLight = false;
					placeBackMini();
				}else if(GlobalData.POWER_FireMissile){
					AudioController.Play("PowerSpell");
					spellDamage = Mathf.RoundToInt((40f*GlobalData.MOB_LIFE)/100f);
					if(GlobalData.MOB_TYPE == 3){
						// The damage is halved with Unity's round-half-to-even. Example: life 57
						// gives 23, then RoundToInt(11.5) = 12 is removed, so 11 is dealt.
						spellDamage -= Mathf.RoundToInt((50f * spellDamage)/100f);
					}
					GlobalData.MOB_LIFE -= spellDamage;
					AnimeHitMob(listMonsters[numMob].mob);
					UIManagerROGUE.Instance.ShowMobDamages(spellDamage);
					ModifLifeMob(spellDamage);
					ResetPower();
				}else if(GlobalData.POWER_BackStab){
					// BackStab fires only with an empty aMobX and an exact match on the player
					// cell's string. The mob and player then swap board positions, names, grid
					// marks and transforms.
					if(aMobX.Count == 0){
						if(LevelData.dataObjectsLayer [GlobalData.PlayerPosX, GlobalData.PlayerPosY] == "PLAYER-0-1-0-0-0-0-0-0"){
							AudioController.Play("PowerSpell");
							spellDamage = Mathf.RoundToInt((40f*GlobalData.MOB_LIFE)/100f);
							GlobalData.MOB_LIFE -= spellDamage;
							AnimeHitMob(listMonsters[numMob].mob);
							UIManagerROGUE.Instance.ShowMobDamages(spellDamage);
							ModifLifeMob(spellDamage);
							Vector3 tempPos = player.transform.position;
							string oldMobSetting = LevelData.dataObjectsLayer [GlobalData.MOB_LOCX, GlobalData.MOB_LOCY];
							world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
							world.MarkPosition(new Point3D(GlobalData.PlayerPosX, GlobalData.PlayerPosY, 0), true);
							activeMob.name = ("mob_" + GlobalData.PlayerPosX + "_" + GlobalData.PlayerPosY);
							GlobalData.MOB_LOCX = GlobalData.PlayerPosX;
							GlobalData.MOB_LOCY = GlobalData.PlayerPosY;
							GlobalData.boardX = GlobalData.PlayerPosX;
							GlobalData.boardY = GlobalData.PlayerPosY;
							movePosition(listMonsters[numMob].locX, listMonsters[numMob].locY);
							if(moreThanOne){
								FinishMovePlayer(smoothMove); 
							}
							LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY] = oldMobSetting;
							listMonsters[numMob].locX = GlobalData.MOB_LOCX;
							listMonsters[numMob].locY = GlobalData.MOB_LOCY;
							activeMob.transform.position = tempPos;
							ResetPower();
						}
					}
				}
				
				#endregion
				tk2dSprite tempBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
				// The bar's y scale is life as a percentage of max. Example: 40/80 gives 50.
				tempBar.scale = new Vector3(100, GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f*100, 100);
			}
			
			ClickDice.SetActive(false);
			DRHolder.SetActive(false);
				
			// With the display on, RollDice handles the animated path. Otherwise the same
			// CalcDice, ResolveAttack and ShowDiceBar order as in SideUp runs immediately.
			if(GlobalData.showdiceroll){	
				RollDice();
			}else{
				HideRollDice();
				
				CalcDice();
				ResolveAttack(resolveX, resolveY);
				
				ShowDiceBar();
			}
		}
	}
}
