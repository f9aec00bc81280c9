/*
 * Handles the campaign's dice powers and the sprite digits that display damage and life.
 * LaunchSpell reads GlobalData.activePower, asks for a second click to confirm, and then either
 * sets a GlobalData power flag for a later move or attack to use, or resolves the power at once.
 * ResolveIceSpell and DamageMobWithPower both lower GlobalData.MOB_LIFE for the monster at
 * listMonsters[numMob], rescale its life bar, and call KillTheMob when life reaches zero or below.
 * ResolveIceSpell also sets up fight state on the first hit (cantRun, firstHit, the toReplace
 * lists), and other fight code reads that state.
 */
using UnityEngine;

public partial class GameManagerCAMPAIGN : MonoBehaviour {
	
	void ClickDismiss(){
		// Does nothing unless the dice bar accepts clicks and a fight is finishing.
		if(GlobalData.clickdicebar && finishingFight){
			AudioController.Play("Slide");
			RemoveDice();
		}
	}
	
	/// <summary>
	/// Applies the ice spell to the monster on tile (movex, movey). On the first hit it also opens
	/// the fight, and while cantRun is true it ends by calling StartAttack on the same tile.
	/// </summary>
	void ResolveIceSpell(int movex, int movey){
		GlobalData.IceSpell = false;
		UIManagerCAMPAIGN.Instance.iceActivated.SetActive(false);
		CursorParticle.SetActive(false);
		
		// The last monster on the tile wins. If no monster matches, numMob keeps its previous
		// value.
		for(int m = 0; m < listMonsters.Count; m++){
			if(listMonsters[m].locX == movex && listMonsters[m].locY == movey){
				numMob = m;
			}
		}
		
		testValues(movex, movey);
		mobdamages = 0;
		playerdamages = 0;
		modifplayer = 0;
		modifmob = 0;
		UIManagerCAMPAIGN.Instance.refreshInfo();
		DestroyTagObjects("path");
		
		// Only the first hit records the tiles to restore after the fight: the player's tile
		// first, then the attacker tiles in reverse order of aMobX. It also sets cantRun, which is
		// what sends the end of this method into StartAttack.
		if(firstHit){
			cantRun = true;
			toPoison = 0;
			toReplace.Clear();
			toReplaceX.Clear();
			toReplaceY.Clear();
			toReplace.Add(LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY]);
			toReplaceX.Add(GlobalData.PlayerPosX);
			toReplaceY.Add(GlobalData.PlayerPosY);
			
			if(attackClicked && aMobX.Count != 0){
				for(int b = aMobX.Count - 1; b >= 0; b--){
					toReplace.Add(LevelData.dataObjectsLayer[aMobX[b], aMobY[b]]);
					toReplaceX.Add(aMobX[b]);
					toReplaceY.Add(aMobY[b]);
				}
			}
			
			ombre.color = new Color(0.85f, 0.07f, 0.07f, 1f);
			activeMob = listMonsters[numMob].mob;
			multiScript2 = activeMob.GetComponentsInChildren<tk2dSprite>();
			// Mob types 4 and 5 never get the green poison tint. Child sprite 4 gets the same red
			// as the shadow.
			if(GlobalData.usePOISON && GlobalData.MOB_TYPE != 4 && GlobalData.MOB_TYPE != 5){
				multiScript2[0].color = new Color(0.3f, 1f, 0.3f, 1f);
			}
			multiScript2[4].color = new Color(0.85f, 0.07f, 0.07f, 1f);
			firstHit = false;
			firstDamage = true;
			listMonsters[numMob].mobBar.SetActive(true);
		}
		
		AudioController.Play("IceSpell");
		// activeMob is only assigned inside the firstHit block, so later hits reuse the monster
		// picked on the first hit.
		AnimeHitMob(activeMob);
		GameObject iceFlame = GameObject.Find("IceFlame");
		Destroy(iceFlame);
		GlobalData.IceSpell = false;
		
		GameObject iceEffect = Instantiate(GameData.effectsPrefabs[2], activeMob.transform.position, transform.rotation) as GameObject;
		iceEffect.transform.position = new Vector3(activeMob.transform.position.x, activeMob.transform.position.y, -4f);
		iceEffect.name = "IceSpellEffect";
		
		// Example: a table entry of 10 with spellTaken 5 gives 12. The bonus adds round(2.4) = 2,
		// giving 14. Mob type 3 then loses round(7.0) = 7, leaving 7.
		int spellDamages = LevelData.DamageFrozeBlast[GlobalData.DUNGEON_MINIZONE - 1] + GlobalData.spellTaken - 3;
		if(GlobalData.BonusSpell){
			spellDamages += Mathf.RoundToInt(20f * spellDamages / 100f);
		}
		if(GlobalData.MOB_TYPE == 3){
			spellDamages -= Mathf.RoundToInt(50f * spellDamages / 100f);
		}
		
		GlobalData.MOB_LIFE -= spellDamages;
		GlobalData.statTotalDamages += spellDamages;
		UIManagerCAMPAIGN.Instance.ShowMobDamages(spellDamages);
		// ModifLifeMob below still runs after KillTheMob, with the same damage value.
		if(GlobalData.MOB_LIFE <= 0){
			KillTheMob();
		}
		ModifLifeMob(spellDamages);
		
		if(listMonsters[numMob].mobBar != null){
			tk2dSprite lifeBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
			// Integer life is multiplied by 1f before dividing so the percentage isn't truncated.
			// It is clamped at 0 because the life can go below zero.
			float percent = GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 100f;
			if(percent < 0f){
				percent = 0f;
			}
			lifeBar.scale = new Vector3(100f, percent, 100f);
		}
		
		if(cantRun){
			StartAttack(movex, movey);
		}
	}
	
	/// <summary>
	/// Writes totaldamages into the text mesh and into three digit sprites, dam1 to dam3 from left
	/// to right. Index 10 of bigNumber fills any unused slot. The dam2 null check skips all work,
	/// including the text update.
	/// </summary>
	void UpdateDamageNumbers(GameObject dam1, GameObject dam2, GameObject dam3, tk2dTextMesh textou, int totaldamages, int type){
		if(dam2 != null){
			textou.text = "" + totaldamages;
			textou.Commit();
			
			int units = totaldamages % 10;
			int tens = totaldamages / 10 % 10;
			// hundreds is taken modulo 10, so values of 1000 or more show only their lowest three
			// digits (for example, 1234 shows 234).
			int hundreds = totaldamages / 100 % 10;
			
			if(totaldamages >= 100){
				dam3.GetComponent<tk2dSprite>().spriteId = bigNumber[units];
				dam2.GetComponent<tk2dSprite>().spriteId = bigNumber[tens];
				dam1.GetComponent<tk2dSprite>().spriteId = bigNumber[hundreds];
			} else if(totaldamages >= 10){
				// Two-digit values are left-aligned when type is 0 and right-aligned otherwise.
				// Example: 47 with type 0 gives 4, 7, filler; with type 1 it gives filler, 4, 7.
				if(type == 0){
					dam1.GetComponent<tk2dSprite>().spriteId = bigNumber[tens];
					dam2.GetComponent<tk2dSprite>().spriteId = bigNumber[units];
					dam3.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
				} else {
					dam1.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
					dam2.GetComponent<tk2dSprite>().spriteId = bigNumber[tens];
					dam3.GetComponent<tk2dSprite>().spriteId = bigNumber[units];
				}
			} else {
				// A single digit always sits in the middle slot, dam2.
				dam1.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
				dam2.GetComponent<tk2dSprite>().spriteId = bigNumber[units];
				dam3.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
			}
		}
	}
	
	/// <summary>
	/// Writes totalife into five slots using the bigNumberG digits, with sprite 90 placed just
	/// before the first digit and sprite 91 just after the last. The group shifts so that the units
	/// digit stays in dam2 or dam3. Example: 56 gives 90, 5, 6, 91, filler.
	/// </summary>
	void UpdateLifeNumbers(GameObject dam0, GameObject dam1, GameObject dam2, GameObject dam3, GameObject dam4, int totalife){
		if(dam2 != null){
			int units = totalife % 10;
			int tens = totalife / 10 % 10;
			int hundreds = totalife / 100 % 10;
			
			if(totalife >= 100){
				dam4.GetComponent<tk2dSprite>().spriteId = 91;
				dam3.GetComponent<tk2dSprite>().spriteId = bigNumberG[units];
				dam2.GetComponent<tk2dSprite>().spriteId = bigNumberG[tens];
				dam1.GetComponent<tk2dSprite>().spriteId = bigNumberG[hundreds];
				dam0.GetComponent<tk2dSprite>().spriteId = 90;
			} else if(totalife >= 10){
				dam4.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
				dam3.GetComponent<tk2dSprite>().spriteId = 91;
				dam2.GetComponent<tk2dSprite>().spriteId = bigNumberG[units];
				dam1.GetComponent<tk2dSprite>().spriteId = bigNumberG[tens];
				dam0.GetComponent<tk2dSprite>().spriteId = 90;
			} else {
				// For one digit the group moves right by one slot: filler in dam0, then 90, the
				// digit in dam2, then 91, then filler in dam4.
				dam4.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
				dam3.GetComponent<tk2dSprite>().spriteId = 91;
				dam2.GetComponent<tk2dSprite>().spriteId = bigNumberG[units];
				dam1.GetComponent<tk2dSprite>().spriteId = 90;
				dam0.GetComponent<tk2dSprite>().spriteId = bigNumber[10];
			}
		}
	}
	
	/// <summary>
	/// Fires the selected dice power. The first valid click only tints the button green. The second
	/// click clears the tint and runs the power's case.
	/// </summary>
	void LaunchSpell(){
		// These blocked states return silently. The two checks below play the "NotGood" sound
		// instead.
		if(cantClick || GlobalData.questionAsk || altActivated){
			return;
		}
		
		if(GlobalData.activePower == 0 || !attackResolved){
			AudioController.Play("NotGood");
			return;
		}
		
		if(!dicePowerCliked){
			dicePowerCliked = true;
			DicePowerSprite.color = new Color(0.57f, 0.93f, 0.36f, 1f);
			AudioController.Play("Slide");
			return;
		}
		
		dicePowerCliked = false;
		DicePowerSprite.color = Color.white;
		
		// Most powers refuse to start while the wall, ice or power spell is already pending.
		// cantRun, which the first hit of a fight sets, blocks most of them during a fight.
		bool noSpellActive = !GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell;
		
		// Values with no case, such as 14, only reset the button and do nothing else.
		switch(GlobalData.activePower){
		case 1:
			// Cases 1, 4 and 12 arm a targeted power through GlobalData.PowerSpell. If that isn't
			// allowed, the dice power is given back through RestoreDicePower.
			if(noSpellActive && !cantRun){
				powerActivated.SetActive(true);
				AudioController.Play("CastSpell");
				if(GlobalData.showCursorEffect){
					ShowParticle(2);
				}
				GlobalData.PowerSpell = true;
			} else {
				RestoreDicePower();
			}
			break;
		case 2:
			if(noSpellActive && !cantRun){
				// Vaccine, Antidote and Divine Light take effect as flags and are used up at once
				// through ConsumePower.
				GlobalData.POWER_Vaccine = true;
				AudioController.Play("CastSpell");
				ConsumePower();
			} else {
				AudioController.Play("NotGood");
			}
			break;
		case 3:
			if(noSpellActive && !cantRun){
				GlobalData.POWER_Antidote = true;
				AudioController.Play("CastSpell");
				ConsumePower();
			} else {
				AudioController.Play("NotGood");
			}
			break;
		case 4:
			if(noSpellActive && !cantRun){
				powerActivated.SetActive(true);
				AudioController.Play("CastSpell");
				if(GlobalData.showCursorEffect){
					ShowParticle(3);
				}
				GlobalData.PowerSpell = true;
			} else {
				RestoreDicePower();
			}
			break;
		case 5:
			// The POWER_Reach check lets the range bonus for the current class be added only once.
			if(!GlobalData.PowerSpell && !cantRun && !GlobalData.POWER_Reach){
				GlobalData.POWER_Reach = true;
				AudioController.Play("CastSpell");
				LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]++;
				powerActivated.SetActive(true);
			} else if(GlobalData.POWER_Reach){
				AudioController.Play("NotGood");
			} else {
				GlobalData.POWER_Reach = false;
				RestoreDicePower();
			}
			break;
		case 6:
			// Cases 6 and 10 also work during a fight. There they resolve at once against the
			// monster's stored location.
			if(noSpellActive){
				powerActivated.SetActive(true);
				AudioController.Play("CastSpell");
				if(GlobalData.showCursorEffect){
					ShowParticle(4);
				}
				GlobalData.PowerSpell = true;
				if(cantRun){
					ResolveShieldRush(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
				}
			} else {
				RestoreDicePower();
			}
			break;
		case 7:
			if(!GlobalData.PowerSpell && !cantRun){
				AudioController.Play("CastSpell");
				powerActivated.SetActive(true);
				// Pulling the monsters to z = -5 brings them to the front. BringBackMobs is
				// invoked after 3 seconds, and cases 11 and 18 do the same for hidden objects and
				// items.
				for(int m = 0; m < listMonsters.Count; m++){
					Vector3 mobPos = listMonsters[m].mob.transform.position;
					listMonsters[m].mob.transform.position = new Vector3(mobPos.x, mobPos.y, -5f);
				}
				Invoke("BringBackMobs", 3f);
			} else {
				AudioController.Play("NotGood");
			}
			break;
		case 8:
			// Unlike the others, Regen may be cast during a fight when inFight is set. It lasts 4
			// rounds.
			if(!GlobalData.PowerSpell && (!cantRun || inFight)){
				GlobalData.POWER_Regen = true;
				GlobalData.POWER_RegenRound = 4;
				AudioController.Play("CastSpell");
				powerActivated.SetActive(true);
			} else {
				AudioController.Play("NotGood");
			}
			break;
		case 9:
			// Cases 9, 16 and 20 arm an attack modifier outside a fight. Inside a fight they
			// instead deal 30%, 40% and 40% of max life through DamageMobWithPower. Otherwise both
			// flags are cleared and the power is restored.
			if(noSpellActive && !GlobalData.PowerSpellAttack && !cantRun){
				GlobalData.POWER_Shot = true;
				powerActivated.SetActive(true);
				AudioController.Play("CastSpell");
				if(GlobalData.showCursorEffect){
					ShowParticle(5);
				}
				GlobalData.PowerSpellAttack = true;
			} else if(!GlobalData.PowerSpell && inFight){
				AudioController.Play("PowerSpell");
				DamageMobWithPower(30f);
			} else {
				GlobalData.PowerSpellAttack = false;
				GlobalData.POWER_Shot = false;
				RestoreDicePower();
			}
			break;
		case 10:
			if(noSpellActive){
				powerActivated.SetActive(true);
				AudioController.Play("CastSpell");
				if(GlobalData.showCursorEffect){
					ShowParticle(6);
				}
				GlobalData.PowerSpell = true;
				if(cantRun){
					ResolveTumble(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
				}
			} else {
				RestoreDicePower();
			}
			break;
		case 11:
			if(!GlobalData.PowerSpell && !cantRun){
				AudioController.Play("CastSpell");
				powerActivated.SetActive(true);
				for(int h = 0; h < listHidden.Count; h++){
					if(listHidden[h].obj != null){
						listHidden[h].obj.SetActive(true);
						Vector3 hiddenPos = listHidden[h].obj.transform.position;
						listHidden[h].obj.transform.position = new Vector3(hiddenPos.x, hiddenPos.y, -5f);
					}
				}
				Invoke("BringBackHidden", 3f);
			} else {
				AudioController.Play("NotGood");
			}
			break;
		case 12:
			if(noSpellActive && !cantRun){
				powerActivated.SetActive(true);
				AudioController.Play("CastSpell");
				if(GlobalData.showCursorEffect){
					ShowParticle(7);
				}
				GlobalData.PowerSpell = true;
			} else {
				RestoreDicePower();
			}
			break;
		case 13:
			if(noSpellActive && !cantRun){
				GlobalData.POWER_DivineLight = true;
				AudioController.Play("CastSpell");
				ConsumePower();
			} else if(!GlobalData.PowerSpell && inFight && GlobalData.MOB_TYPE == 5){
				AudioController.Play("PowerSpell");
				DamageMobWithPower(50f);
			} else {
				AudioController.Play("NotGood");
			}
			break;
		case 15:
			if(noSpellActive && !cantRun){
				powerActivated.SetActive(true);
				GlobalData.POWER_WizardEye = true;
				AudioController.Play("CastSpell");
				if(GlobalData.showCursorEffect){
					ShowParticle(9);
				}
				GlobalData.PowerSpell = true;
			} else {
				GlobalData.POWER_WizardEye = false;
				RestoreDicePower();
			}
			break;
		case 16:
			if(noSpellActive && !GlobalData.PowerSpellAttack && !cantRun){
				GlobalData.POWER_FireMissile = true;
				powerActivated.SetActive(true);
				AudioController.Play("CastSpell");
				if(GlobalData.showCursorEffect){
					ShowParticle(10);
				}
				GlobalData.PowerSpellAttack = true;
			} else if(!GlobalData.PowerSpell && inFight){
				AudioController.Play("PowerSpell");
				DamageMobWithPower(40f);
			} else {
				GlobalData.PowerSpellAttack = false;
				GlobalData.POWER_FireMissile = false;
				RestoreDicePower();
			}
			break;
		case 17:
			if(noSpellActive){
				powerActivated.SetActive(true);
				GlobalData.POWER_Teleport = true;
				AudioController.Play("CastSpell");
				if(GlobalData.showCursorEffect){
					ShowParticle(11);
				}
				GlobalData.PowerSpell = true;
			} else {
				GlobalData.POWER_Teleport = false;
				RestoreDicePower();
			}
			break;
		case 18:
			if(!GlobalData.PowerSpell && !cantRun){
				AudioController.Play("CastSpell");
				powerActivated.SetActive(true);
				for(int it = 0; it < listItems.Count; it++){
					if(listItems[it].obj != null){
						Vector3 itemPos = listItems[it].obj.transform.position;
						listItems[it].obj.transform.position = new Vector3(itemPos.x, itemPos.y, -5f);
					}
				}
				Invoke("BringBackItems", 3f);
			} else {
				AudioController.Play("NotGood");
			}
			break;
		case 19:
			// Vanish ignores cantRun and resolves immediately.
			if(noSpellActive){
				GlobalData.POWER_Vanish = true;
				powerActivated.SetActive(true);
				AudioController.Play("Benediction");
				ResolveVanish();
			} else {
				AudioController.Play("NotGood");
			}
			break;
		case 20:
			if(noSpellActive && !GlobalData.PowerSpellAttack && !cantRun){
				GlobalData.POWER_BackStab = true;
				powerActivated.SetActive(true);
				AudioController.Play("CastSpell");
				if(GlobalData.showCursorEffect){
					ShowParticle(12);
				}
				GlobalData.PowerSpellAttack = true;
			} else if(!GlobalData.PowerSpell && inFight){
				AudioController.Play("PowerSpell");
				DamageMobWithPower(40f);
			} else {
				GlobalData.PowerSpellAttack = false;
				GlobalData.POWER_BackStab = false;
				RestoreDicePower();
			}
			break;
		}
	}
	
	// Uses up the selected power and greys out the spell button
	void ConsumePower(){
		// Setting activePower to 0 makes any further LaunchSpell click play "NotGood" until a new
		// power is selected.
		GlobalData.activePower = 0;
		placeBackMini();
		SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
		SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
	}
	
	// Deals a share of the mob's max life as damage during a fight
	void DamageMobWithPower(float percentOfMaxLife){
		// The percentage is taken of max life and then cut to 20%, rounding up. Example: max life
		// 120 at 30% gives 36, then ceil(7.2) = 8.
		int powerDamages = Mathf.RoundToInt(percentOfMaxLife * GlobalData.MOB_LIFEMAX / 100f);
		powerDamages = Mathf.CeilToInt(powerDamages * 20f / 100f);
		// This targets the monster at numMob, which an earlier hit selected. Unlike the ice spell,
		// it doesn't add to statTotalDamages.
		GlobalData.MOB_LIFE -= powerDamages;
		UIManagerCAMPAIGN.Instance.ShowMobDamages(powerDamages);
		if(GlobalData.MOB_LIFE <= 0){
			KillTheMob();
		} else {
			ModifLifeMob(powerDamages);
			tk2dSprite lifeBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
			lifeBar.scale = new Vector3(100f, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 100f, 100f);
		}
		// ResetPower runs whether or not the monster died.
		ResetPower();
	}
}
