/*
 * Turns a numbered power, whether a spell, a scroll or a cursed effect, into its effect on the
 * shared game state. A gate on click locks, pending questions and attack resolution comes first.
 * Many spells only arm a shared GlobalData flag and show powerActivated, and other code acts on
 * that flag later. A few act at once: they deal damage during a fight, raise objects in front for
 * three seconds and then restore them with Invoke, summon a monster next to the player, or
 * teleport the player. Cases 22 to 29 apply curses and losses without checking any spell flag, and
 * most of them then refresh the stats display.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using DG.Tweening;

public partial class GameManagerROGUE : MonoBehaviour {

	///////////////////////////////// LES SORTS /////////////////////////////////////
	


	////////// LANCER SORT ////////
	#region LanceSort
	
	public void LaunchSpell2(int numPower, bool isScroll) { //fonctionne au clic du joueur

		// Because && binds tighter than ||, a scroll skips the cantClick and questionAsk checks,
		// but it is still subject to the attackResolved check below.
		if(!cantClick && GlobalData.questionAsk == false || isScroll == true){
			// This check covers every case, scrolls included, so nothing can be cast while an
			// attack is unresolved.
			if(!attackResolved) {
				AudioController.Play("NotGood");
				return;
			}

			switch(numPower) {
				case 1: //Mana
					// Arming pattern: setting PowerSpell makes the guards of most other cases
					// reject a second cast until the flag is cleared.
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
						powerActivated.SetActive(true);
						AudioController.Play("CastSpell");
						if(GlobalData.showCursorEffect) {
							ShowParticle(2);
						}
						GlobalData.PowerSpell = true;
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 2: //Vaccine
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
						// Vaccine takes effect at once and arms nothing. It sets activePower to 0,
						// calls placeBackMini, dims the spell button to 0.2 alpha and swaps the
						// selected-spell sprite.
						GlobalData.POWER_Vaccine = true;
						AudioController.Play("CastSpell");
						GlobalData.activePower = 0;
						placeBackMini();
						SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
						SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 3: //Antidote
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
						GlobalData.POWER_Antidote = true;
						AudioController.Play("CastSpell");
						GlobalData.activePower = 0;
						placeBackMini();
						SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
						SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 4: //Infravision
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
						powerActivated.SetActive(true);
						AudioController.Play("CastSpell");
						GlobalData.PowerSpell = true;
						if(GlobalData.showCursorEffect) {
							ShowParticle(3);
						}
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 5: //Main longue
					// This guard does not check WallSpell or IceSpell, and it does not check
					// POWER_Reach. Each accepted cast therefore adds one more to the current
					// class's range.
					if(!GlobalData.PowerSpell && !cantRun) {
						GlobalData.POWER_Reach = true;
						AudioController.Play("CastSpell");
						LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]++;
						powerActivated.SetActive(true);
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 6: //Bouclier
					// Unlike the armed spells, the shield is allowed while cantRun is set. In that
					// case it resolves at once against the monster at MOB_LOCX and MOB_LOCY.
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
						powerActivated.SetActive(true);
						AudioController.Play("CastSpell");
						GlobalData.PowerSpell = true;
						if(GlobalData.showCursorEffect) {
							ShowParticle(4);
						}
						if(cantRun) {
							ResolveShieldRush(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
						}
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 7: //tempo
					if(!GlobalData.PowerSpell && !cantRun) {
						
						float x = 0f;
						float y = 0f;
					
						AudioController.Play("CastSpell");
						powerActivated.SetActive(true);
						
						// Only the depth changes, to z -5, with x and y kept. BringBackMobs runs
						// three seconds later by name through Invoke, so renaming that method
						// breaks the restore.
						for(int i = 0; i<listMonsters.Count; i++) {
							x = listMonsters[i].mob.transform.position.x;
							y = listMonsters[i].mob.transform.position.y;
							
							listMonsters[i].mob.transform.position = new Vector3(x, y, -5f);
						}
						Invoke("BringBackMobs", 3f);
					
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 8: //Régén
					// Both branches do the same thing. The second one lets regeneration be recast
					// while cantRun is set, provided a fight is on. The round count is reset to 4,
					// not added to.
					if(!GlobalData.PowerSpell && !cantRun) {
					
						GlobalData.POWER_Regen = true;
						GlobalData.POWER_RegenRound = 4;
					
						AudioController.Play("CastSpell");
						powerActivated.SetActive(true);
						
					} else if(!GlobalData.PowerSpell && inFight){ //si en combat on peut le refaire dans la limite des rounds restant
						GlobalData.POWER_Regen = true;
						GlobalData.POWER_RegenRound = 4;
					
						AudioController.Play("CastSpell");
						powerActivated.SetActive(true);
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 9: //missile magique
					// Outside a fight, the magic missile arms PowerSpellAttack. During a fight,
					// the else branch hits the current monster at once.
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
						GlobalData.POWER_Shot = true;
						powerActivated.SetActive(true);
						AudioController.Play("CastSpell");
						GlobalData.PowerSpellAttack = true;
						if(GlobalData.showCursorEffect) {
							ShowParticle(5);
						}
					} else if(!GlobalData.PowerSpell && inFight) {
						AudioController.Play("PowerSpell");
					
						// Damage is 30% of max life, then 20% of that, rounded up. With
						// MOB_LIFEMAX 200: 60, then 12. With MOB_LIFEMAX 1: 0.3 rounds to 0, so 0
						// damage.
						int damage = (int) Mathf.RoundToInt(30 * GlobalData.MOB_LIFEMAX / 100f); //attaque
						damage = (int) Mathf.CeilToInt(damage * 20 / 100f); //défense
					
						GlobalData.MOB_LIFE -= damage;
						UIManagerROGUE.Instance.ShowMobDamages(damage);
						// On survival, the life bar's y scale becomes the remaining fraction times
						// 100. For example, 150 of 200 gives 75.
						if(GlobalData.MOB_LIFE <= 0) {
							KillTheMob();
						} else {
							ModifLifeMob(damage);
							tk2dSprite temptk2dSprite = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
							temptk2dSprite.scale = new Vector3(100f, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f) * 100f, 100f);
						}
						// ResetPower is called after every instant hit, killing or not.
						ResetPower();
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 10: //Vortex
					// The Vortex follows the shield pattern, but resolves with ResolveTumble when
					// cantRun is set.
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
						powerActivated.SetActive(true);
						AudioController.Play("CastSpell");
						GlobalData.PowerSpell = true;
						if(GlobalData.showCursorEffect) {
							ShowParticle(6);
						}
						if(cantRun) {
							ResolveTumble(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
						}
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 11: //Tempo Item
					if(!GlobalData.PowerSpell && !cantRun) {
					
						float x = 0f;
						float y = 0f;
					
						AudioController.Play("CastSpell");
						powerActivated.SetActive(true);
					
						// Hidden entries are activated as well as raised. Entries whose obj is
						// null are skipped, and BringBackHidden restores them after three seconds.
						for(int i = 0; i<listHidden.Count; i++) {
							if(listHidden[i].obj != null) {
								listHidden[i].obj.SetActive(true);
								x = listHidden[i].obj.transform.position.x;
								y = listHidden[i].obj.transform.position.y;
								listHidden[i].obj.transform.position = new Vector3(x, y, -5f);
							}
						}
						Invoke("BringBackHidden", 3f);
					
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 12: //Enfumage
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
						powerActivated.SetActive(true);
						AudioController.Play("CastSpell");
						GlobalData.PowerSpell = true;
						if(GlobalData.showCursorEffect) {
							ShowParticle(7);
						}
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 13: //Lumière
					// Outside a fight, Light applies at once like Vaccine. During a fight, it only
					// does damage when MOB_TYPE is 5, and any other monster type gets the refusal
					// sound.
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
						
						GlobalData.POWER_DivineLight = true;
						AudioController.Play("CastSpell");
					
						GlobalData.activePower = 0;
						placeBackMini();
						SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
						SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
						
					} else if(!GlobalData.PowerSpell && inFight && GlobalData.MOB_TYPE == 5) {
						AudioController.Play("PowerSpell");
					
						// The attack share here is 50%. With MOB_LIFEMAX 200: 100, then 20 damage.
						int damage = (int) Mathf.RoundToInt(50 * GlobalData.MOB_LIFEMAX / 100f); //attaque
						damage = (int) Mathf.CeilToInt(damage * 20 / 100f); //défense
					
						GlobalData.MOB_LIFE -= damage;
						UIManagerROGUE.Instance.ShowMobDamages(damage);
						if(GlobalData.MOB_LIFE <= 0) {
							KillTheMob();
						} else {
							ModifLifeMob(damage);
							tk2dSprite temptk2dSprite = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
							temptk2dSprite.scale = new Vector3(100f, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f) * 100f, 100f);
						}
						ResetPower();
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 14: //Bénédiction
					// The Benediction guard does not check cantRun, so ResolvePeace can also run
					// during a fight.
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
						
						powerActivated.SetActive(true);
						AudioController.Play("Benediction");
						ResolvePeace();
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 15: //WizardEye
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
						powerActivated.SetActive(true);
						// POWER_WizardEye is set along with PowerSpell, so later code can tell
						// which armed spell is pending.
						GlobalData.POWER_WizardEye = true;
					
						AudioController.Play("CastSpell");
						if(GlobalData.showCursorEffect) {
							ShowParticle(9);
						}
						GlobalData.PowerSpell = true;
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 16: //FireMissile
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
						GlobalData.POWER_FireMissile = true;
						powerActivated.SetActive(true);
						AudioController.Play("CastSpell");
						if(GlobalData.showCursorEffect) {
							ShowParticle(10);
						}
						GlobalData.PowerSpellAttack = true;
					} else if(!GlobalData.PowerSpell && inFight) {
						AudioController.Play("PowerSpell");
					
						int damage = (int) Mathf.RoundToInt(40 * GlobalData.MOB_LIFEMAX / 100f); //attaque
						damage = (int) Mathf.CeilToInt(damage * 20 / 100f); //défense
					
						GlobalData.MOB_LIFE -= damage;
						UIManagerROGUE.Instance.ShowMobDamages(damage);
						if(GlobalData.MOB_LIFE <= 0) {
							KillTheMob();
						} else {
							ModifLifeMob(damage);
							tk2dSprite temptk2dSprite = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
							temptk2dSprite.scale = new Vector3(100f, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f) * 100f, 100f);
						}
						ResetPower();
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 17: //Teleport
					// Teleport has no cantRun check, so it can be armed during a fight.
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
						powerActivated.SetActive(true);
						GlobalData.POWER_Teleport = true;
						AudioController.Play("CastSpell");
						if(GlobalData.showCursorEffect) {
							ShowParticle(11);
						}
						GlobalData.PowerSpell = true;
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 18: //SiphonMana
					if(!GlobalData.PowerSpell && !cantRun) {
					
						float x = 0f;
						float y = 0f;
					
						AudioController.Play("CastSpell");
						powerActivated.SetActive(true);
					
						// The same three-second raise is used here, applied to listItems and
						// restored by BringBackItems. Items whose obj is null are skipped.
						for(int i = 0; i<listItems.Count; i++) {
							if(listItems[i].obj != null) {
								x = listItems[i].obj.transform.position.x;
								y = listItems[i].obj.transform.position.y;
								listItems[i].obj.transform.position = new Vector3(x, y, -5f);
							}
						}
						Invoke("BringBackItems", 3f);
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 19: //levity
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
						
						// POWER_Vanish is set before the call, so it is already true while
						// ResolveVanish runs.
						GlobalData.POWER_Vanish = true;
						powerActivated.SetActive(true);
						AudioController.Play("Benediction");
						ResolveVanish();
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 20: //BackStab
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
						GlobalData.POWER_BackStab = true;
						powerActivated.SetActive(true);
						AudioController.Play("CastSpell");
					
						if(GlobalData.showCursorEffect) {
							ShowParticle(12);
						}
						GlobalData.PowerSpellAttack = true;
					} else if(!GlobalData.PowerSpell && inFight) {
						AudioController.Play("PowerSpell");

						int damage = (int) Mathf.RoundToInt(40 * GlobalData.MOB_LIFEMAX / 100f); //attaque
						damage = (int) Mathf.CeilToInt(damage * 20 / 100f); //défense
					
						GlobalData.MOB_LIFE -= damage;
						UIManagerROGUE.Instance.ShowMobDamages(damage);
						if(GlobalData.MOB_LIFE <= 0) {
							KillTheMob();
						} else {
							ModifLifeMob(damage);
							tk2dSprite temptk2dSprite = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
							temptk2dSprite.scale = new Vector3(100f, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f) * 100f, 100f);
						}
						ResetPower();
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
				case 21: //demon
					// found stays true while no cell has been picked. It becomes false once a
					// neighbour matches the pattern that the code elsewhere labels a free cell,
					// and that cell's tile layer is false.
					bool found = true;
					int _dcase1 = 0;
					int _dcase2 = 0;
	
					// Neighbours are tested in this order: south, north, east, west, north-west,
					// north-east, south-east, south-west. The first match wins.
					if(LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1]) { //case sud
						_dcase1 = GlobalData.PlayerPosX;
						_dcase2 = GlobalData.PlayerPosY - 1;
						found = false;
						
					} else if(found && LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1]) { //case nord
						_dcase1 = GlobalData.PlayerPosX;
						_dcase2 = GlobalData.PlayerPosY + 1;
						found = false;
						
					} else if(found && LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY]) { //case est
						_dcase1 = GlobalData.PlayerPosX + 1;
						_dcase2 = GlobalData.PlayerPosY;
						found = false;
						
					} else if(found && LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY]) { //case ouest
						_dcase1 = GlobalData.PlayerPosX - 1;
						_dcase2 = GlobalData.PlayerPosY;
						found = false;
						
					} else if(found && LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY + 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY + 1]) { //case nord-ouest
						_dcase1 = GlobalData.PlayerPosX - 1;
						_dcase2 = GlobalData.PlayerPosY + 1;
						found = false;
						
					} else if(found && LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY + 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY + 1]) { //case nord-est
						_dcase1 = GlobalData.PlayerPosX + 1;
						_dcase2 = GlobalData.PlayerPosY + 1;
						found = false;
						
					} else if(found && LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY - 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY - 1]) { //case sud-est
						_dcase1 = GlobalData.PlayerPosX + 1;
						_dcase2 = GlobalData.PlayerPosY - 1;
						found = false;
						
					} else if(found && LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY - 1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY - 1]) { //case sud-ouest
						_dcase1 = GlobalData.PlayerPosX - 1;
						_dcase2 = GlobalData.PlayerPosY - 1;
						found = false;
					}
					// The summoned monster is one level above the player. rtype is 0 to 5, because
					// Random.Range with ints excludes the upper bound.
					int rlevel = GlobalData.PLAYER_LEVEL + 1;
					int rtype = UnityEngine.Random.Range(0, 6);
	
					if(!found) {
						
						AudioController.Play("RireDemon");
		
						// The colour is 1 to 4. It selects the creature folder and is also written
						// into the map entry.
						int rcolor = UnityEngine.Random.Range(1, 5); //on determine la couleur du mob (couleur=type de créature)
		
						// The level is made relative to the mini zone, 20 levels per zone. A
						// player at level 44 gives rlevel 45; in mini zone 3 that becomes 45 − 40
						// = 5.
						int rlevelZone3 = rlevel - (GlobalData.DUNGEON_MINIZONE - 1) * 20;
						LevelData.dataObjectsLayer[_dcase1, _dcase2] = "MOB-" + rtype + "-" + rlevelZone3 + "-" + GlobalData.DUNGEON_MINIZONE + "-" + rcolor + "-3-12-0"; //le monstre
		
						int rparts = rtype*3+1+(LevelData.rapportLevel[rlevel-(GlobalData.DUNGEON_ZONE-1)*20]-1);
		
						string alt = string.Empty;
						string path = "Prefabs/CreaturesZone"+rcolor;
		
						if(GlobalData.VOID) {
							alt = "Alt";
						}
						
						// The prefab path is built from colour and type. For example, rcolor 2 and
						// rtype 0 give Prefabs/CreaturesZone2/Zone2Type1Mob3, with Alt appended
						// when VOID is set.
						objectsLayer[_dcase1, _dcase2] = Instantiate(Resources.Load(path + "/Zone" + rcolor + "Type" + (rtype+1) + "Mob3" + alt), transform.position, transform.rotation) as GameObject;
						// Each cell is 64 units wide in x and y. The depth comes from calcZ for
						// that cell.
						objectsLayer[_dcase1, _dcase2].transform.position = new Vector3((_dcase1 * 64), (_dcase2 * 64), GlobalData.calcZ(_dcase1, _dcase2));
						objectsLayer[_dcase1, _dcase2].name="mob_"+_dcase1+"_"+_dcase2;
		
						// mobRarity is read right after TestRarity is called on the new object, in
						// the MonsterR constructor below. Keep this order.
						TestRarity(objectsLayer[_dcase1, _dcase2], rlevel);
		
						GameObject glowmob = Instantiate(LevelData.playerPrefabs[14], objectsLayer[_dcase1, _dcase2].transform.position, transform.rotation) as GameObject;
						// The life bar sits 31 units left and 29 units below the monster at z -4.
						// It is parented so it follows the monster, and it starts hidden.
						mobLifeBar = Instantiate(LevelData.mobsPrefabs[0], objectsLayer[_dcase1, _dcase2].transform.position, transform.rotation) as GameObject;
						mobLifeBar.transform.position = new Vector3(objectsLayer[_dcase1, _dcase2].transform.position.x - 31, objectsLayer[_dcase1, _dcase2].transform.position.y - 29, -4f);
						mobLifeBar.name="mobLifeBar";
						mobLifeBar.transform.parent = objectsLayer[_dcase1, _dcase2].transform;
						mobLifeBar.SetActive(false);
						
						listMonsters.Add(new MonsterR(objectsLayer[_dcase1, _dcase2], _dcase1, _dcase2, rtype, 3, 3, rlevel, rlevelZone3, rcolor, 3, glowmob, 0, false, mobRarity, false, -1, mobLifeBar));
			
						// The new monster is always the last entry in listMonsters, and its status
						// sprite starts on the Hunt animation.
						anim = listMonsters[listMonsters.Count - 1].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Hunt");
		
						listMonsters[listMonsters.Count - 1].mobStatus.transform.parent = objectsLayer[_dcase1, _dcase2].transform;
						listMonsters[listMonsters.Count - 1].mobStatus.transform.localPosition = new Vector3(12, 21, -2);
		
						// The cell is marked in the world grid, so the new monster occupies that
						// position there.
						world.MarkPosition(new Point3D(_dcase1, _dcase2, 0), true);
						UpdateRedNumbers(objectsLayer[_dcase1, _dcase2], rlevelZone3, rtype, false);
					} else {
						AudioController.Play("NotGood");
					}
					break;
				case 22: //Mana perdu
					// The curse cases share a pattern. Each sets a Cursed slot and shows the
					// matching cursed icon at the same index. None of them checks whether it is
					// already active.
					cursed[0].SetActive(true);
					GlobalData.Cursed[0] = true;
					AudioController.Play("RireDemon");
					UIManagerROGUE.Instance.UpdatePlayerStats();
					break;
				case 23: //Bouclier perdu
					cursed[1].SetActive(true);
					GlobalData.Cursed[1] = true;
					AudioController.Play("RireDemon");
					UIManagerROGUE.Instance.UpdatePlayerStats();
					break;
				case 24: //Vie min
					cursed[2].SetActive(true);
					GlobalData.Cursed[2] = true;
					// Max life and current life are halved together, so the player's life ratio is
					// kept. A repeat cast halves them again.
					GlobalData.PLAYER_LIFEMAX /= 2;
					GlobalData.PLAYER_LIFE /= 2;
					AudioController.Play("RireDemon");
					UIManagerROGUE.Instance.UpdatePlayerStats();
					break;
				case 25: //Mana min
					cursed[3].SetActive(true);
					GlobalData.Cursed[3] = true;
					// Max mana and current mana are halved together in the same way.
					GlobalData.PLAYER_MANAMAX /= 2;
					GlobalData.PLAYER_MANA /= 2;
					AudioController.Play("RireDemon");
					UIManagerROGUE.Instance.UpdatePlayerStats();
					break;
				case 26: //Piege
					// Trap damage depends on the mini zone, with mini zone 1 using index 0. Life
					// is only subtracted here, then the three UI refreshes follow.
					GlobalData.PLAYER_LIFE -= LevelData.DamageTraps[GlobalData.DUNGEON_MINIZONE - 1];
					AudioObject audioemit1 = AudioController.Play("Ouch"+GlobalData.PLAYER_GENDER);
					// The pitch is adjusted only when Play returned an audio object.
					if(audioemit1 != null) {
						audioemit1.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
					}
					UIManagerROGUE.Instance.UpdateLife();
					UIManagerROGUE.Instance.UpdateLifeBar();
					UIManagerROGUE.Instance.UpdatePlayerStats();
					AudioController.Play("RireDemon");
					break;
				case 27: //Foi perdu
					// Piety, gold (case 28) and XP (case 29) are set straight to 0, not reduced.
					GlobalData.PLAYER_PIETY = 0;
					AudioController.Play("RireDemon");
					UIManagerROGUE.Instance.UpdatePlayerStats();
					break;
				case 28: //Or perdu
					GlobalData.PLAYER_GOLD = 0;
					AudioController.Play("RireDemon");
					UIManagerROGUE.Instance.UpdatePlayerStats();
					break;
				case 29: //XP perdu
					GlobalData.PLAYER_XP = 0;
					AudioController.Play("RireDemon");
					UIManagerROGUE.Instance.UpdatePlayerStats();
					break;
				case 30: //Bloqué par des monstres
					AudioController.Play("Teleport");
					List<int> allowedCol = new List<int>();
					List<int> allowedLine = new List<int>();
					// When a fight is on, the current monster is returned to sleep first. Its
					// rarity tint and colour are reset, its state is set to 1 and its remaining
					// life is saved, and the dice are removed.
					if(inFight) {
						ColorRarity(activeMob, activeMobRarity); //on enleve la rareté au mob actuel
						activeMob.GetComponent<tk2dSprite>().color = Color.white;
						listMonsters[numMob].mobStatus.SetActive(true) ;	
						anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");	
						listMonsters[numMob].mobState = 1;
						listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;
						RemoveDice();
					}
			
					// The scan skips the outer ring of the map. It collects matching column and
					// row pairs in two parallel lists, so one random index picks one cell.
					for(int col = 1; col < GlobalData.COLUMNS - 1; col++) { 
						for(int line = 1; line < GlobalData.ROWS - 1; line++) {
							if(LevelData.dataObjectsLayer[col, line] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[col, line]) { //case libre 
								allowedCol.Add(col);	
								allowedLine.Add(line);	
							}
						}
					}
					int rpos = UnityEngine.Random.Range(0, allowedCol.Count);
					// The player is moved straight to the chosen cell, then the camera and the
					// path are updated for the new position.
					moveDirectPosition(allowedCol[rpos], allowedLine[rpos]);
					CenterCamera(allowedCol[rpos], allowedLine[rpos]);
					TracePath();
					AudioController.Play("RireDemon");
					break;
				case -2: //sortie du Sort Mur
					// The wall spell sets WallSpell and turns on CursorParticle. That flag is one
					// of the three that most other cases check before they cast.
					if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
						AudioController.Play("CastSpell");
						GlobalData.WallSpell = true;
						CursorParticle.SetActive(true);
						if(GlobalData.showCursorEffect) {
							ShowParticle(0);
						}
					} else {
						AudioController.Play("NotGood"); //bruit gnon gnon
					}
					break;
			}
		}
	}
	#endregion

	
};
