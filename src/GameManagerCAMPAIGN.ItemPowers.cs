/*
 * Turns a power or scroll number into its effect on the campaign map. LaunchSpell2 first checks
 * whether input is allowed, then switches on numPower to set GlobalData spell flags, change player
 * or mob stats, spawn a monster, or move the player. Most cases refuse with the "NotGood" sound
 * when a wall, ice or power spell is already armed or when cantRun is set, so an armed targeting
 * power blocks most others. Armed powers are finished by other methods that read those flags. The
 * fight-time variants instead apply damage at once through KillTheMob or ModifLifeMob and end with
 * ResetPower.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
	#region SYSTEMs

	#region POWERS

	/// <summary>
	/// Entry point for powers and scrolls: numPower picks the effect and isScroll lets a scroll
	/// skip the click block. Values with no case, such as 0 or 31, change nothing and play no
	/// sound.
	/// </summary>
	public void LaunchSpell2(int numPower, bool isScroll)
	{
		//bloquage pour les No Power et Auto Prey
		if((!cantClick && !GlobalData.questionAsk) || isScroll)
		{	
			// Until the previous attack has resolved, every power is refused with a sound and no
			// state changes.
			if(!attackResolved)
			{
				AudioController.Play("NotGood");
			}
			else
			{
				switch(numPower)
				{
					//invisibilite temporaire
					case 1:
						// Shared guard for most targeting powers: no wall, ice or power spell may
						// be armed, and cantRun must be false. The power only arms here by setting
						// PowerSpell; the effect comes later from code that reads that flag.
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
						{
							powerActivated.SetActive(true);
							AudioController.Play ("CastSpell");
							if(GlobalData.showCursorEffect)
								ShowParticle(2);
							GlobalData.PowerSpell = true;
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//vaccine
					case 2:
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
						{
							// Vaccine acts as a flag and does not arm PowerSpell. Instead
							// activePower is cleared, placeBackMini runs, and the spell button is
							// dimmed to 20% opacity with the selected sprite switched to id 69.
							GlobalData.POWER_Vaccine = true;
							AudioController.Play ("CastSpell");
							GlobalData.activePower = 0;
							placeBackMini();
							
							SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
							SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;

					//antidote
					case 3:
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
						{
							// Same flow as the vaccine, setting the antidote flag instead.
							GlobalData.POWER_Antidote =  true;
							AudioController.Play ("CastSpell");
							GlobalData.activePower = 0;
							placeBackMini();
							
							SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
							SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;

					//torche 
					case 4:
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
						{
							powerActivated.SetActive(true);
							AudioController.Play ("CastSpell");
							GlobalData.PowerSpell = true;
							if(GlobalData.showCursorEffect)
								ShowParticle(3);
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//tours de portées
					case 5:
						// Unlike most cases, this guard ignores WallSpell and IceSpell. The bonus
						// goes straight into LevelData.playerRange for the current class, so each
						// cast adds one more, e.g. 2 becomes 3. This case does not set PowerSpell.
						if(!GlobalData.PowerSpell && !cantRun)
						{
							GlobalData.POWER_Reach = true;
							AudioController.Play ("CastSpell");
							LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] = LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]+1;
							powerActivated.SetActive(true);
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//shield rush
					case 6:
						// There is no cantRun check here, so shield rush can also be cast while
						// cantRun is set. In that case it resolves at once against the mob at
						// MOB_LOCX, MOB_LOCY.
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
						{
							powerActivated.SetActive(true);
							AudioController.Play ("CastSpell");
							GlobalData.PowerSpell = true;
							if(GlobalData.showCursorEffect)
								ShowParticle(4);
							//si en combat on attaque
							if(cantRun)
							{
								ResolveShieldRush(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);
							}
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//retour Base
					case 7:
						if(!GlobalData.PowerSpell && !cantRun)
						{
							float x = 0;
							float y = 0;
							
							AudioController.Play ("CastSpell");
							
							powerActivated.SetActive(true);
							
							// Moves every monster to z = -5, keeping x and y. BringBackMobs is
							// invoked by name after 3 seconds, so renaming that method breaks the
							// call without a compile error.
							for(int i = 0; i < listMonsters.Count; i++)
							{
								x = listMonsters[i].mob.transform.position.x;
								y = listMonsters[i].mob.transform.position.y;
								listMonsters[i].mob.transform.position = new Vector3(x,y,-5);
							}
							Invoke("BringBackMobs",3);
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//regeneration
					case 8:
						// Covers casting outside combat.
						if(!GlobalData.PowerSpell && !cantRun)
						{
							GlobalData.POWER_Regen = true;
							GlobalData.POWER_RegenRound = 4;
							AudioController.Play ("CastSpell");
							powerActivated.SetActive(true);
						}
						else if(!GlobalData.PowerSpell && inFight)
						{
							GlobalData.POWER_Regen = true;
							GlobalData.POWER_RegenRound = 4;
							AudioController.Play ("CastSpell");
							powerActivated.SetActive(true);
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//shot vital
					case 9:
						// Outside combat the shot is armed as an attack power through
						// PowerSpellAttack rather than PowerSpell.
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
						{
							GlobalData.POWER_Shot = true;
							powerActivated.SetActive(true);
							AudioController.Play ("CastSpell");
							GlobalData.PowerSpellAttack = true;
							if(GlobalData.showCursorEffect)
								ShowParticle(5);
						}
						//si en combat
						else if(!GlobalData.PowerSpell && inFight)
						{
							AudioController.Play ("PowerSpell");
							
							// Damage is 20% of 30% of the mob's max life, rounded twice. With
							// MOB_LIFEMAX 100, RoundToInt gives 30 and CeilToInt(6) gives 6. With
							// 17, RoundToInt(5.1) is 5 and CeilToInt(1.0) is 1. With 1,
							// RoundToInt(0.3) is 0, so no damage is dealt.
							int DamageShot = Mathf.RoundToInt(30f*GlobalData.MOB_LIFEMAX/ 100f);
							DamageShot = Mathf.CeilToInt((DamageShot*20f)/ 100f);
							
							GlobalData.MOB_LIFE -= DamageShot;
							UIManagerCAMPAIGN.Instance.ShowMobDamages(DamageShot);
							
							// A killed mob goes through KillTheMob only; the life bar is rescaled
							// only while the mob survives.
							if(GlobalData.MOB_LIFE <= 0)
							{
								KillTheMob();
							}
							else
							{
								ModifLifeMob(DamageShot);
								
								tk2dSprite myBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
								// The bar's Y scale is the life percentage, e.g. 94 of 100 gives
								// 94. numMob must index the fought monster in listMonsters.
								myBar.scale = new Vector3(100, (GlobalData.MOB_LIFE*1f) / (GlobalData.MOB_LIFEMAX*1f)*1f*100f,100);
							}
							
							// ResetPower ends the in-fight cast whether or not the mob died.
							ResetPower();
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//tumble
					case 10:
						// Same flow as shield rush, using particle 6 and ResolveTumble.
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
						{
							powerActivated.SetActive(true);
							AudioController.Play ("CastSpell");
							GlobalData.PowerSpell = true;
							if(GlobalData.showCursorEffect)
								ShowParticle(6);
							//si en combat on attaque
							if(cantRun)
							{
								ResolveTumble(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);
							}
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//rayon lunatique
					case 11:
						if(!GlobalData.PowerSpell && !cantRun)
						{
							float x1 = 0;
							float y1 = 0;
							
							AudioController.Play ("CastSpell");
							
							powerActivated.SetActive(true);
							
							// Reveals each hidden object that still exists and lifts it to z = -5,
							// skipping null entries. BringBackHidden is invoked by name 3 seconds
							// later.
							for(int i = 0; i < listHidden.Count; i++)
							{
								if(listHidden[i].obj != null)
								{
									listHidden[i].obj.SetActive(true);
									x1 = listHidden[i].obj.transform.position.x;
									y1 = listHidden[i].obj.transform.position.y;
									listHidden[i].obj.transform.position = new Vector3(x1,y1,-5);
								}
							}
							Invoke("BringBackHidden",3);
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//consecration
					case 12:
						// Arms the power exactly like the torch, differing only in particle 7.
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
						{
							powerActivated.SetActive(true);
							AudioController.Play ("CastSpell");
							GlobalData.PowerSpell = true;
							if(GlobalData.showCursorEffect)
								ShowParticle(7);
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;

					//regard santifiant
					case 13:
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
						{
							// Outside combat this acts at once like the vaccine. In a fight it can
							// strike only a mob whose MOB_TYPE is 5.
							GlobalData.POWER_DivineLight = true;
							AudioController.Play ("CastSpell");
							GlobalData.activePower = 0;
							placeBackMini();
							
							SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
							SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
						}
						else if(!GlobalData.PowerSpell && inFight && GlobalData.MOB_TYPE == 5)
						{
							AudioController.Play ("PowerSpell");
							
							// Damage is 20% of 50% of max life: MOB_LIFEMAX 100 gives 50, then 10.
							int DamageShot1= Mathf.RoundToInt(50f*GlobalData.MOB_LIFEMAX/ 100f);
							DamageShot1 = Mathf.CeilToInt((DamageShot1*20f)/ 100f);
							
							GlobalData.MOB_LIFE -= DamageShot1;
							UIManagerCAMPAIGN.Instance.ShowMobDamages(DamageShot1);
							if(GlobalData.MOB_LIFE <= 0)
							{
								KillTheMob();
							}
							else
							{
								ModifLifeMob(DamageShot1);
								
								tk2dSprite myBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
								myBar.scale = new Vector3(100, (GlobalData.MOB_LIFE*1f) / (GlobalData.MOB_LIFEMAX*1f)*1f*100f,100);
							}
							
							ResetPower();
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//benediction
					case 14:
						// No cantRun check, so this can be used in combat. It resolves at once
						// through ResolvePeace and does not set PowerSpell.
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
						{
							powerActivated.SetActive(true);
							AudioController.Play ("Benediction");
							ResolvePeace();
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//oeil de sorcier
					case 15:
						// Arms the wizard eye flag together with PowerSpell, with particle 9.
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
						{
							powerActivated.SetActive(true);
							GlobalData.POWER_WizardEye = true;
							AudioController.Play ("CastSpell");
							if(GlobalData.showCursorEffect)
								ShowParticle(9);
							GlobalData.PowerSpell = true;
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//fire missile
					case 16:
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
						{
							GlobalData.POWER_FireMissile =  true;
							powerActivated.SetActive(true);
							AudioController.Play ("CastSpell");
							if(GlobalData.showCursorEffect)
								ShowParticle(10);
							GlobalData.PowerSpellAttack = true;
						}
						//si en combat
						else if(!GlobalData.PowerSpell && inFight)
						{
							AudioController.Play ("PowerSpell");
							
							// Damage is 20% of 40% of max life. With 100 it is 40, then 8. With
							// 33, RoundToInt(13.2) is 13 and CeilToInt(2.6) is 3.
							int DamageShot2 = Mathf.RoundToInt(40f*GlobalData.MOB_LIFEMAX/ 100f);
							DamageShot2 = Mathf.CeilToInt((DamageShot2*20f)/ 100f);
							
							GlobalData.MOB_LIFE -= DamageShot2;
							UIManagerCAMPAIGN.Instance.ShowMobDamages(DamageShot2);
							if(GlobalData.MOB_LIFE <= 0)
							{
								KillTheMob();
							}
							else
							{
								ModifLifeMob(DamageShot2);
								
								tk2dSprite myBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
								myBar.scale = new Vector3(100, (GlobalData.MOB_LIFE*1f) / (GlobalData.MOB_LIFEMAX*1f)*1f*100f,100);
							}
							
							ResetPower();
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//WarpDoor
					case 17:
						// No cantRun check. This arms POWER_Teleport together with PowerSpell, so
						// the destination is handled by code reading those flags.
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
						{
							powerActivated.SetActive(true);
							GlobalData.POWER_Teleport = true;
							AudioController.Play ("CastSpell");
							if(GlobalData.showCursorEffect)
								ShowParticle(11);
							GlobalData.PowerSpell = true;
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;

					//emmagasineur
					case 18:
						if(!GlobalData.PowerSpell && !cantRun)
						{
							float x1 = 0;
							float y1 = 0;
							
							AudioController.Play ("CastSpell");
							
							powerActivated.SetActive(true);
							
							// Same pattern as the monster and hidden cases, lifting each existing
							// item to z = -5 until BringBackItems is invoked by name after 3
							// seconds.
							for(int i = 0; i < listItems.Count; i++)
							{
								if(listItems[i].obj != null)
								{
									x1 = listItems[i].obj.transform.position.x;
									y1 = listItems[i].obj.transform.position.y;
									listItems[i].obj.transform.position = new Vector3(x1,y1,-5);
								}
							}
							Invoke("BringBackItems",3);
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//disparition
					case 19:
						// No cantRun check. The flag is set before ResolveVanish runs, so that
						// call can see it.
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
						{
							GlobalData.POWER_Vanish = true;
							powerActivated.SetActive(true);
							AudioController.Play ("Benediction");
							ResolveVanish();
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;

					//back stab
					case 20:
						// Same two-branch pattern as the vital shot, using particle 12.
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
						{
							GlobalData.POWER_BackStab = true;
							powerActivated.SetActive(true);
							AudioController.Play ("CastSpell");
							if(GlobalData.showCursorEffect)
								ShowParticle(12);
							GlobalData.PowerSpellAttack = true;
						}
						//si en combat
						else if(!GlobalData.PowerSpell && inFight)
						{
							AudioController.Play ("PowerSpell");
							
							// Uses the same 40% then 20% formula as the fire missile, so
							// MOB_LIFEMAX 100 also gives 8.
							int DamageShot4 = Mathf.RoundToInt(40f*GlobalData.MOB_LIFEMAX/ 100f);
							DamageShot4 = Mathf.CeilToInt((DamageShot4*20f)/ 100f);
							
							GlobalData.MOB_LIFE -= DamageShot4;
							UIManagerCAMPAIGN.Instance.ShowMobDamages(DamageShot4);
							if(GlobalData.MOB_LIFE <= 0)
							{
								KillTheMob();
							}
							else
							{
								ModifLifeMob(DamageShot4);
								
								tk2dSprite myBar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
								myBar.scale = new Vector3(100, (GlobalData.MOB_LIFE*1f) / (GlobalData.MOB_LIFEMAX*1f)*1f*100f,100);
							}
							
							ResetPower();
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//cree sentinel
					case 21:
						// sentinel starts true and turns false once a spawn cell is found, so true
						// means no cell has been chosen yet. Neighbours are tried up, down, right,
						// left, then the four diagonals. The first cell whose object entry equals
						// the shown string and has no tile wins.
						bool sentinel = true;
						int xSpawn = 0;
						int ySpawn = 0;
						
						//up
						if(LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY-1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY-1])
						{
							xSpawn = GlobalData.PlayerPosX;
							ySpawn = GlobalData.PlayerPosY - 1;
							sentinel = false;
						}
						//down
						else if(sentinel && LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY+1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY+1])
						{
							xSpawn = GlobalData.PlayerPosX;
							ySpawn = GlobalData.PlayerPosY+1;
							sentinel = false;
						}
						//right
						else if(sentinel && LevelData.dataObjectsLayer[GlobalData.PlayerPosX+1,GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX+1,GlobalData.PlayerPosY])
						{
							xSpawn = GlobalData.PlayerPosX+1;
							ySpawn = GlobalData.PlayerPosY;
							sentinel = false;
						}
						//left
						else if(sentinel && LevelData.dataObjectsLayer[GlobalData.PlayerPosX-1,GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX-1,GlobalData.PlayerPosY])
						{
							xSpawn = GlobalData.PlayerPosX-1;
							ySpawn = GlobalData.PlayerPosY;
							sentinel = false;
						}
						//topleft
						else if(sentinel && LevelData.dataObjectsLayer[GlobalData.PlayerPosX-1,GlobalData.PlayerPosY+1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX-1,GlobalData.PlayerPosY+1])
						{
							xSpawn = GlobalData.PlayerPosX-1;
							ySpawn = GlobalData.PlayerPosY+1;
							sentinel = false;
						}
						//botright
						else if(sentinel && LevelData.dataObjectsLayer[GlobalData.PlayerPosX+1,GlobalData.PlayerPosY+1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX+1,GlobalData.PlayerPosY+1])
						{
							xSpawn = GlobalData.PlayerPosX+1;
							ySpawn = GlobalData.PlayerPosY+1;
							sentinel = false;
						}
						//topright
						else if(sentinel && LevelData.dataObjectsLayer[GlobalData.PlayerPosX+1,GlobalData.PlayerPosY-1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX+1,GlobalData.PlayerPosY-1])
						{
							xSpawn = GlobalData.PlayerPosX+1;
							ySpawn = GlobalData.PlayerPosY-1;
							sentinel = false;
						}
						//botleft
						else if(sentinel && LevelData.dataObjectsLayer[GlobalData.PlayerPosX-1,GlobalData.PlayerPosY-1] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[GlobalData.PlayerPosX-1,GlobalData.PlayerPosY-1])
						{
							xSpawn = GlobalData.PlayerPosX-1;
							ySpawn = GlobalData.PlayerPosY-1;
							sentinel = false;
						}
						
						// miniDepth1 is one above the player level. sentinelid rebases it per mini
						// zone in steps of 20, e.g. level 24 in mini zone 2 gives 25 - 20 = 5.
						// randomType is 0 to 5 because integer Random.Range excludes the upper
						// bound.
						int miniDepth1 = GlobalData.PLAYER_LEVEL+1;
						int randomType = UnityEngine.Random.Range(0,6);
						
						if(sentinel == false)
						{
							AudioController.Play ("RireDemon");
							// sentinelSet is 1 to 4 and selects the creature prefab folder below.
							int sentinelSet = UnityEngine.Random.Range(1,5);
							int sentinelid = miniDepth1-((GlobalData.DUNGEON_MINIZONE - 1) * 20);
							//MOB
							LevelData.dataObjectsLayer[xSpawn,ySpawn] = "MOB-"+randomType+"-"+sentinelid+"-"+GlobalData.DUNGEON_MINIZONE+"-"+sentinelSet+"-3-12-0";
							int rapport = randomType*3 + 1 + (LevelData.rapportLevel[miniDepth1 - ((GlobalData.DUNGEON_ZONE-1)*20)]-1);
							string VoidType = string.Empty;
							if(GlobalData.VOID)
								VoidType = "Alt";
							
							// Example: set 2, randomType 2 and not VOID load
							// Prefabs/CreaturesZone2/Zone2Type3Mob3. With VOID, Alt is appended.
							// The object is then placed at 64 units per cell, with z from calcZ.
							string PrefabPath = "Prefabs/CreaturesZone"+sentinelSet;
							objectsLayer[xSpawn,ySpawn] = GameObject.Instantiate(Resources.Load ( PrefabPath +"/Zone"+sentinelSet+"Type"+Convert.ToString(randomType+1)+"Mob3"+VoidType) as GameObject, transform.position, transform.rotation) as GameObject;
							objectsLayer[xSpawn,ySpawn].transform.position = new Vector3(xSpawn*64,ySpawn*64, GlobalData.calcZ(xSpawn,ySpawn));
							objectsLayer[xSpawn,ySpawn].name = "mob_"+xSpawn+"_"+ySpawn;
							
							TestRarity(objectsLayer[xSpawn,ySpawn],miniDepth1);
							
							GameObject _activeWeapon = (GameObject) GameObject.Instantiate(LevelData.playerPrefabs[14],objectsLayer[xSpawn,ySpawn].transform.position,transform.rotation) as GameObject;
							
							// The life bar is offset by -31, -29 from the mob and parented to it
							// so it follows the mob. It starts hidden.
							mobLifeBar = GameObject.Instantiate(LevelData.mobsPrefabs[0],objectsLayer[xSpawn,ySpawn].transform.position,transform.rotation) as GameObject;
							mobLifeBar.transform.position = new Vector3(objectsLayer[xSpawn,ySpawn].transform.position.x-31,objectsLayer[xSpawn,ySpawn].transform.position.y-29,-4);
							mobLifeBar.name = "mobLifeBar";
							mobLifeBar.transform.parent = objectsLayer[xSpawn,ySpawn].transform;
							mobLifeBar.SetActive(false);

							
							// mobRarity is read here, after TestRarity has run on the new object.
							// The new monster is last in listMonsters, and the next lines rely on
							// that to reach its status sprite and play Hunt.
							listMonsters.Add(new MonsterR(objectsLayer[xSpawn,ySpawn],xSpawn,ySpawn,randomType,3,3,miniDepth1,miniDepth1-((GlobalData.DUNGEON_MINIZONE - 1) * 20),sentinelSet,3,_activeWeapon,0,false,mobRarity,false,-1,mobLifeBar));
							//ON le met en mode Hunt
							anim = listMonsters[listMonsters.Count-1].mobStatus.GetComponent<tk2dSpriteAnimator>();
							anim.Play("Hunt");
							
							listMonsters[listMonsters.Count-1].mobStatus.transform.parent = objectsLayer[xSpawn,ySpawn].transform;
							listMonsters[listMonsters.Count-1].mobStatus.transform.localPosition = new Vector3(12,21,-2);
							
							// Marks the spawn cell in world and refreshes the red numbers for the
							// new mob, using its rebased depth and type.
							world.MarkPosition( new Point3D(xSpawn, ySpawn, 0), true);
							UpdateRedNumbers(objectsLayer[xSpawn,ySpawn],miniDepth1-((GlobalData.DUNGEON_MINIZONE - 1) * 20), randomType,false);
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
					
					//Pipo Cursed
					case 22:
						// Curses 22 to 25 have no guard of their own. Each shows its curse marker,
						// sets the matching GlobalData.Cursed slot and refreshes the stats panel.
						cursed[0].SetActive(true);
						GlobalData.Cursed[0] = true;
						AudioController.Play ("RireDemon");
						UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
					break;
					case 23:
						cursed[1].SetActive(true);
						GlobalData.Cursed[1] = true;
						AudioController.Play ("RireDemon");
						UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
					break;
					case 24:
						cursed[2].SetActive(true);
						GlobalData.Cursed[2] = true;
						// Halves both max and current life; a second cast halves them again.
						GlobalData.PLAYER_LIFEMAX /=2;
						GlobalData.PLAYER_LIFE /=2;
						AudioController.Play ("RireDemon");
						UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
					break;
					case 25:
						cursed[3].SetActive(true);
						GlobalData.Cursed[3] = true;
						// Halves max and current mana in the same way.
						GlobalData.PLAYER_MANAMAX /=2;
						GlobalData.PLAYER_MANA /=2;
						AudioController.Play ("RireDemon");
						UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
					break;
					
					//Pipo Malus
					case 26:
						// Trap damage is looked up by mini zone at index DUNGEON_MINIZONE - 1.
						GlobalData.PLAYER_LIFE -= LevelData.DamageTraps[GlobalData.DUNGEON_MINIZONE - 1] ;
						AudioObject pitch = AudioController.Play("Ouch"+GlobalData.PLAYER_GENDER);
						// Play may return null, so the pitch is set only when an AudioObject came
						// back. The hurt sound is chosen by gender and pitched by PLAYER_PITCH.
						if(pitch != null)
						{
							pitch.GetComponent<AudioSource>().pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
						}
						UIManagerCAMPAIGN.Instance.UpdateLife();
						UIManagerCAMPAIGN.Instance.UpdateLifeBar();
						UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
						AudioController.Play ("RireDemon");
					break;
					case 27:
						// Cases 27 to 29 each reset one stat to zero: piety, gold or experience.
						GlobalData.PLAYER_PIETY = 0;
						AudioController.Play ("RireDemon");
						UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
					break;
					case 28:
						GlobalData.PLAYER_GOLD = 0;
						AudioController.Play ("RireDemon");
						UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
					break;
					case 29:
						GlobalData.PLAYER_XP = 0;
						AudioController.Play ("RireDemon");
						UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
					break;
					
					//teleportation
					case 30:
						AudioController.Play ("Teleport");
						
						// Free cells are kept in parallel X and Y lists, so one random index picks
						// a matching pair.
						List<int> freeCellX = new List<int>();
						List<int> freeCellY = new List<int>();
						
						//Si en combat on remet le mob en sommeil
						if(inFight)
						{
							// A fight in progress is abandoned here. ColorRarity runs, the sprite
							// tint is set to white, the status plays Sleeping and mobState becomes
							// 1. The current MOB_LIFE is stored so damage dealt so far is kept,
							// and then RemoveDice runs.
							ColorRarity(activeMob,activeMobRarity);
							
							activeMob.GetComponent<tk2dSprite>().color = Color.white;
							
							listMonsters[numMob].mobStatus.SetActive(true);
							anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
							anim.Play("Sleeping");
							listMonsters[numMob].mobState = 1;
							listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;
							
							RemoveDice();
						}
						
						// The scan skips the outer ring of the grid: x runs from 1 to COLUMNS - 2
						// and y from 1 to ROWS - 2.
						for(int x = 1;x < GlobalData.COLUMNS-1;x++)
						{
							for(int y = 1;y < GlobalData.ROWS-1;y++)
							{
								if(LevelData.dataObjectsLayer[x,y] == "0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[x,y])
								{
									freeCellX.Add(x);
									freeCellY.Add(y);
								}
							}
						}
						int rand = UnityEngine.Random.Range(0,freeCellX.Count);
						// The player jumps straight to the chosen cell, then the camera is centred
						// there and the path is redrawn.
						moveDirectPosition(freeCellX[rand],freeCellY[rand]);
						CenterCamera(freeCellX[rand],freeCellY[rand]);
						TracePath();
						AudioController.Play ("RireDemon");
					break;
					
					//Assassin Spell Over
					case -2:
						// Arms WallSpell rather than PowerSpell, which blocks every case that
						// checks WallSpell until it is cleared. It also turns on the cursor
						// particle.
						if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
						{
							AudioController.Play ("CastSpell");
							GlobalData.WallSpell = true;
							CursorParticle.SetActive(true);
							if(GlobalData.showCursorEffect)
								ShowParticle(0);
						}
						else
						{
							AudioController.Play("NotGood");
						}
					break;
				}
			}
		}
	}
	#endregion
	#endregion
}
