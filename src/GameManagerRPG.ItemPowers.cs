/*
 * Applies a numbered power to the dungeon game through one switch in LaunchSpell2, whether it
 * comes from a cast or a scroll. Most positive powers do one of two things. Out of combat they arm
 * a pending effect by setting GlobalData flags such as PowerSpell, PowerSpellAttack, WallSpell or
 * a POWER_ flag, and show the powerActivated indicator. While the player is held in a fight, some
 * of them damage the current mob at once and call ResetPower. Cases 21 to 30 spawn a monster,
 * apply curses, drain stats or teleport the player. State is shared through static GlobalData and
 * LevelData fields and the listMonsters, listHidden and listItems lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class GameManagerRPG : MonoBehaviour {

    /// <summary>
    /// Once both gates below pass, a rejection plays the NotGood sound and changes no state. A
    /// number with no matching case does nothing at all.
    /// </summary>
    public void LaunchSpell2(int numPower, bool isScroll) {
		// A scroll skips the click lock and the pending-question check. Otherwise both must be
		// clear, or the call returns with no sound.
		if ((!cantClick && !GlobalData.questionAsk) || isScroll) {
			// Nothing is cast until the previous attack has resolved, and this holds for scrolls
			// too.
			if(!attackResolved) {
				AudioController.Play ("NotGood");
			} else {
				switch (numPower) {
					case 1:
						// This is the usual guard: no wall, ice or power spell is pending, and
						// cantRun is not set. Setting PowerSpell below makes the same guard in
						// other cases reject further casts until PowerSpell is cleared again.
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
							powerActivated.SetActive (true);
							AudioController.Play ("CastSpell");
							// Each case picks its own particle index: 2 here, 3 for case 4, up to
							// 12 for case 20, and 0 for the ice wall. The particle only shows when
							// the cursor effect option is on.
							if(GlobalData.showCursorEffect) ShowParticle (2);
							GlobalData.PowerSpell = true;
						} else {
							AudioController.Play ("NotGood");
						}
						break;
						// on utilise un vaccin
					case 2:
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
							// Vaccine, antidote and case 13 act through a POWER_ flag instead of a
							// pending PowerSpell. They also clear activePower, call placeBackMini
							// and dim the spell button to 20% alpha.
							GlobalData.POWER_Vaccine = true;
							AudioController.Play ("CastSpell");
							GlobalData.activePower = 0;
							placeBackMini ();
							SpellButton.GetComponent<tk2dSprite> ().color = new Color (1.0f, 1.0f, 1.0f, 0.2f);
							SpellSelected.GetComponent<tk2dSprite> ().spriteId = 69;
						} else {
							AudioController.Play ("NotGood");
						}
						break;
						// on utilise un anitdote
					case 3:
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
							GlobalData.POWER_Antidote = true;
							AudioController.Play ("CastSpell");
							GlobalData.activePower = 0;
							placeBackMini ();
							SpellButton.GetComponent<tk2dSprite> ().color = new Color (1.0f, 1.0f, 1.0f, 0.2f);
							SpellSelected.GetComponent<tk2dSprite> ().spriteId = 69;
						} else {
							AudioController.Play ("NotGood");
						}
						break;
					case 4:
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
							powerActivated.SetActive (true);
							AudioController.Play ("CastSpell");
							GlobalData.PowerSpell = true;
							if(GlobalData.showCursorEffect) ShowParticle (3);
						} else {
							AudioController.Play ("NotGood");
						}
						break;
					case 5:
						// Reach checks only PowerSpell and cantRun, so it can be cast while a wall
						// or ice spell is pending.
						if (!GlobalData.PowerSpell && !cantRun) {
							GlobalData.POWER_Reach = true;
							AudioController.Play ("CastSpell");
							// Adds one to the range stored for the player's current class. Each
							// further cast adds another one, and this method sets no upper limit.
							LevelData.playerRange [GlobalData.PLAYER_CLASSNUM] = LevelData.playerRange [GlobalData.PLAYER_CLASSNUM] + 1;
							powerActivated.SetActive (true);
						} else {
							AudioController.Play ("NotGood");
						}
						break;
						// on jette un bouclier de protection
					case 6:
						// The shield skips the cantRun check. It always arms PowerSpell, and when
						// the player is already held it resolves at once against the mob at
						// MOB_LOCX, MOB_LOCY.
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
							powerActivated.SetActive (true);
							AudioController.Play ("CastSpell");
							GlobalData.PowerSpell = true;
							if(GlobalData.showCursorEffect) ShowParticle (4);
							if (cantRun) {
								ResolveShieldRush (GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
							}
						} else {
							AudioController.Play ("NotGood");
						}
						break;
					case 7:
						if (!GlobalData.PowerSpell && !cantRun) {
							float px = 0.0f;
							float py = 0.0f;
							AudioController.Play ("CastSpell");
							powerActivated.SetActive (true);
							// Each monster keeps its x and y and moves to z = -5. BringBackMobs is
							// called by name 3 seconds later, so renaming that method stops the
							// restore without any compile error.
							for (int i = 0; i < listMonsters.Count; i++) {
								px = listMonsters [i].mob.transform.position.x;
								py = listMonsters [i].mob.transform.position.y;
								listMonsters [i].mob.transform.position = new Vector3 (px, py, -5.0f);
							}
							Invoke ("BringBackMobs", 3.0f);
						} else {
							AudioController.Play ("NotGood");
						}
						break;
					case 8:
						// Both branches arm regen for 4 rounds. The second branch is reached only
						// when cantRun is set, and it then needs an active fight. So regen works
						// both in and out of combat, but never over a pending PowerSpell.
						if (!GlobalData.PowerSpell && !cantRun) {
							GlobalData.POWER_Regen = true;
							GlobalData.POWER_RegenRound = 4;
							AudioController.Play ("CastSpell");
							powerActivated.SetActive (true);
						} else if (!GlobalData.PowerSpell && inFight) {
							GlobalData.POWER_Regen = true;
							GlobalData.POWER_RegenRound = 4;
							AudioController.Play ("CastSpell");
							powerActivated.SetActive (true);
						} else {
							AudioController.Play ("NotGood");
						}
						break;
					case 9:
						// Out of combat the shot is armed as a pending attack spell through
						// PowerSpellAttack.
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
							GlobalData.POWER_Shot = true;
							powerActivated.SetActive (true);
							AudioController.Play ("CastSpell");
							GlobalData.PowerSpellAttack = true;
							if(GlobalData.showCursorEffect) ShowParticle (5);
						} else if (!GlobalData.PowerSpell && inFight) {
							AudioController.Play ("PowerSpell");
							// Damage is 30% of the mob's max life, rounded, then 20% of that,
							// rounded up. With MOB_LIFEMAX 200 that is 60, then 12.
							int dam = Mathf.RoundToInt (30f * GlobalData.MOB_LIFEMAX / 100f);
							dam = Mathf.CeilToInt (dam * 20f / 100f);
							GlobalData.MOB_LIFE -= dam;
							UIManagerRPG.Instance.ShowMobDamages(dam);
							// A kill goes through KillTheMob. Otherwise ModifLifeMob gets the
							// damage and the bar of the mob at numMob is rescaled.
							if (GlobalData.MOB_LIFE <= 0) {
								KillTheMob ();
							} else {
								ModifLifeMob (dam);
								tk2dSprite spa = listMonsters [numMob].mobBar.transform.GetComponent<tk2dSprite> ();
								// The bar's height scale is remaining life as a percentage, with
								// width and depth fixed at 100. For example, 150 of 200 gives 75.
								// The 1f factors force float division.
								spa.scale = new Vector3 (100, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f) * 100, 100);
							}
							// ResetPower ends the cast after immediate damage, whether the mob
							// died or not.
							ResetPower ();
						} else {
							AudioController.Play ("NotGood");
						}
						break;
						// sort d'attaque qui saute au sol
					case 10:
						// Like the shield, the tumble skips the cantRun check and resolves at once
						// on the current mob when the player is already held.
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
							powerActivated.SetActive (true);
							AudioController.Play ("CastSpell");
							GlobalData.PowerSpell = true;
							if(GlobalData.showCursorEffect) ShowParticle (6);
							if (cantRun) {
								ResolveTumble (GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
							}
						} else {
							AudioController.Play ("NotGood");
						}
						break;
						// Lance un sort qui rend visible tous les passages cachés
					case 11:
						if (!GlobalData.PowerSpell && !cantRun) {
							float px = 0.0f;
							float py = 0.0f;
							AudioController.Play ("CastSpell");
							powerActivated.SetActive (true);
							// Hidden objects are switched on and pulled to z = -5, and null
							// entries are skipped. BringBackHidden restores them after 3 seconds.
							for (int i = 0; i < listHidden.Count; i++) {
								if (listHidden[i].obj != null) {
									listHidden[i].obj.SetActive(true);
									px = listHidden[i].obj.transform.position.x;
									py = listHidden[i].obj.transform.position.y;
									listHidden[i].obj.transform.position = new Vector3(px, py, -5f);
								}
							}
							Invoke("BringBackHidden", 3.0f);
						} else {
							AudioController.Play ("NotGood");
						}
						break;
						// Jette un sort de protection des maléfices
					case 12:
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
							powerActivated.SetActive (true);
							AudioController.Play ("CastSpell");
							GlobalData.PowerSpell = true;
							if(GlobalData.showCursorEffect) ShowParticle (7);
						} else {
							AudioController.Play ("NotGood");
						}
						break;
						// Jette un sort qui soigne un maléfice et met un boost
					case 13:
						// Out of combat this behaves like the vaccine: it sets a flag, clears
						// activePower and dims the button.
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
							GlobalData.POWER_DivineLight = true;
							AudioController.Play ("CastSpell");
							GlobalData.activePower = 0;
							placeBackMini ();
							SpellButton.GetComponent<tk2dSprite> ().color = new Color (1.0f, 1.0f, 1.0f, 0.2f);
							SpellSelected.GetComponent<tk2dSprite> ().spriteId = 69;
						} else if (!GlobalData.PowerSpell && inFight && GlobalData.MOB_TYPE == 5) {
							AudioController.Play ("PowerSpell");
							int dam = Mathf.RoundToInt (50f * GlobalData.MOB_LIFEMAX / 100f);
							dam = Mathf.CeilToInt (dam * 20f / 100f);
							GlobalData.MOB_LIFE -= dam;
							UIManagerRPG.Instance.ShowMobDamages(dam);
							if (GlobalData.MOB_LIFE <= 0) {
								KillTheMob ();
							} else {
								ModifLifeMob (dam);
								tk2dSprite spa = listMonsters [numMob].mobBar.transform.GetComponent<tk2dSprite> ();
								spa.scale = new Vector3 (100, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f) * 100, 100);
							}
							ResetPower ();
						} else {
							AudioController.Play ("NotGood");
						}
						break;
					case 14:
						// Peace skips the cantRun check, resolves at once and does not set
						// PowerSpell itself.
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
							powerActivated.SetActive (true);
							AudioController.Play ("Benediction");
							ResolvePeace ();
						} else {
							AudioController.Play ("NotGood");
						}
						break;
						// Lance le sort oeil du sorcier
					case 15:
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
							powerActivated.SetActive (true);
							GlobalData.POWER_WizardEye = true;
							AudioController.Play ("CastSpell");
							if(GlobalData.showCursorEffect) ShowParticle (9);
							GlobalData.PowerSpell = true;
						} else {
							AudioController.Play ("NotGood");
						}
						break;
					case 16:
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
							GlobalData.POWER_FireMissile = true;
							powerActivated.SetActive (true);
							AudioController.Play ("CastSpell");
							if(GlobalData.showCursorEffect) ShowParticle (10);
							GlobalData.PowerSpellAttack = true;
						} else if (!GlobalData.PowerSpell && inFight) {
							AudioController.Play ("PowerSpell");
							int dam = Mathf.RoundToInt (40f * GlobalData.MOB_LIFEMAX / 100f);
							dam = Mathf.CeilToInt (dam * 20f / 100f);
							GlobalData.MOB_LIFE -= dam;
							UIManagerRPG.Instance.ShowMobDamages(dam);
							if (GlobalData.MOB_LIFE <= 0) {
								KillTheMob ();
							} else {
								ModifLifeMob (dam);
								tk2dSprite spa = listMonsters [numMob].mobBar.transform.GetComponent<tk2dSprite> ();
								spa.scale = new Vector3 (100, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f) * 100, 100);
							}
							ResetPower ();
						} else {
							AudioController.Play ("NotGood");
						}
						break;
						// Lance un sort qui permet de pas avoir d'attaque de gardiens à la fin
					case 17:
						// There is no cantRun check, so this can be armed while the player is held
						// in a fight as well.
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
							powerActivated.SetActive (true);
							GlobalData.POWER_Teleport = true;
							AudioController.Play ("CastSpell");
							if(GlobalData.showCursorEffect) ShowParticle (11);
							GlobalData.PowerSpell = true;
						} else {
							AudioController.Play ("NotGood");
						}
						break;
						//Jette un sort qui fait apparaitre tous les items dispos
					case 18:
						if (!GlobalData.PowerSpell && !cantRun) {
							float px = 0.0f;
							float py = 0.0f;
							AudioController.Play ("CastSpell");
							powerActivated.SetActive (true);
							// Unlike case 11, items are not activated, only pulled to z = -5 when
							// present. BringBackItems restores them after 3 seconds.
							for (int i = 0; i < listItems.Count; i++) {
								if (listItems[i].obj != null) {
									px = listItems[i].obj.transform.position.x;
									py = listItems[i].obj.transform.position.y;
									listItems[i].obj.transform.position = new Vector3(px, py, -5f);
								}
							}
							Invoke("BringBackItems", 3.0f);
						} else {
							AudioController.Play ("NotGood");
						}
						break;
						// Jette un sort qui permet de se cacher automatiquement dans le combat
					case 19:
						// Vanish sets its flag and resolves at once without setting PowerSpell,
						// and it skips the cantRun check.
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
							GlobalData.POWER_Vanish = true;
							powerActivated.SetActive (true);
							AudioController.Play ("Benediction");
							ResolveVanish ();
						} else {
							AudioController.Play ("NotGood");
						}
						break;
						// Sort d'attaque qui fait des critiques souvent
					case 20:
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
							GlobalData.POWER_BackStab = true;
							powerActivated.SetActive (true);
							AudioController.Play ("CastSpell");
							if(GlobalData.showCursorEffect) ShowParticle (12);
							GlobalData.PowerSpellAttack = true;
						} else if (!GlobalData.PowerSpell && inFight) {
							AudioController.Play ("PowerSpell");
							int dam = Mathf.RoundToInt (40f * GlobalData.MOB_LIFEMAX / 100f);
							dam = Mathf.CeilToInt (dam * 20f / 100f);
							GlobalData.MOB_LIFE -= dam;
							UIManagerRPG.Instance.ShowMobDamages(dam);
							if (GlobalData.MOB_LIFE <= 0) {
								KillTheMob ();
							} else {
								ModifLifeMob (dam);
								tk2dSprite spa = listMonsters [numMob].mobBar.transform.GetComponent<tk2dSprite> ();
								spa.scale = new Vector3 (100, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f) * 100, 100);
							}
							ResetPower ();
						} else {
							AudioController.Play ("NotGood");
						}
						break;
						// on invoque un autre monstre
					case 21: {
						bool nomob = true;
						int px = 0;
						int py = 0;
						// Searches the neighbouring cells for the first one whose object entry
						// equals the marker string and whose tile flag is false. The order is (x,
						// y-1), (x, y+1), (x+1, y), (x-1, y), then (x-1, y+1), (x+1, y+1), (x+1,
						// y-1), (x-1, y-1). px and py keep the first match.
						if (LevelData.dataObjectsLayer [GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == "0-0-0-1" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1]) {
							px = GlobalData.PlayerPosX;
							py = GlobalData.PlayerPosY - 1;
							nomob = false;
						} else if (nomob && LevelData.dataObjectsLayer [GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == "0-0-0-1" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1]) {
							px = GlobalData.PlayerPosX;
							py = GlobalData.PlayerPosY + 1;
							nomob = false;
						} else if (nomob && LevelData.dataObjectsLayer [GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == "0-0-0-1" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY]) {
							px = GlobalData.PlayerPosX + 1;
							py = GlobalData.PlayerPosY;
							nomob = false;
						} else if (nomob && LevelData.dataObjectsLayer [GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == "0-0-0-1" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY]) {
							px = GlobalData.PlayerPosX - 1;
							py = GlobalData.PlayerPosY;
							nomob = false;
						} else if (nomob && LevelData.dataObjectsLayer [GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY + 1] == "0-0-0-1" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY + 1]) {
							px = GlobalData.PlayerPosX - 1;
							py = GlobalData.PlayerPosY + 1;
							nomob = false;
						} else if (nomob && LevelData.dataObjectsLayer [GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY + 1] == "0-0-0-1" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY + 1]) {
							px = GlobalData.PlayerPosX + 1;
							py = GlobalData.PlayerPosY + 1;
							nomob = false;
						} else if (nomob && LevelData.dataObjectsLayer [GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY - 1] == "0-0-0-1" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY - 1]) {
							px = GlobalData.PlayerPosX + 1;
							py = GlobalData.PlayerPosY - 1;
							nomob = false;
						} else if (nomob && LevelData.dataObjectsLayer [GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY - 1] == "0-0-0-1" && !LevelData.dataTilesLayer [GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY - 1]) {
							px = GlobalData.PlayerPosX - 1;
							py = GlobalData.PlayerPosY - 1;
							nomob = false;
						}
						// zone is one above the player level, and zone2 rebases it at 20 levels
						// per dungeon zone. For example, level 24 in dungeon zone 2 gives zone 25
						// and zone2 5.
						int zone = GlobalData.PLAYER_LEVEL + 1;
						// The integer overload of Random.Range excludes its upper bound, so the
						// type is 0 to 5.
						int type = UnityEngine.Random.Range (0, 6);
						if (!nomob) {
							AudioController.Play ("RireDemon");
							int zone2 = zone - ((GlobalData.DUNGEON_ZONE - 1) * 20);
							// Rewrites the cell's object entry as MOB-type-zone2-minizone, so the
							// level data records the new monster.
							LevelData.dataObjectsLayer [px, py] = "MOB-" + type + "-" + zone2 + "-" + GlobalData.DUNGEON_MINIZONE;
							// The prefab index allows three prefabs per type starting at 1, offset
							// by the rapportLevel entry for zone2 minus one. For example, type 2
							// with a rapportLevel of 2 picks prefab 8.
							int idmob = ((type * 3) + 1) + (LevelData.rapportLevel [zone - ((GlobalData.DUNGEON_ZONE - 1) * 20)] - 1);
							objectsLayer [px, py] = Instantiate (LevelData.mobsPrefabs [idmob], transform.position, transform.rotation) as GameObject;
							// Grid cells are 64 units apart, and depth comes from GlobalData.calcZ
							// for that cell.
							objectsLayer [px, py].transform.position = new Vector3 (px * 64, py * 64, GlobalData.calcZ (px, py));
							objectsLayer [px, py].name = "mob_" + px + "_" + py;
							TestRarity (objectsLayer [px, py], zone);
							GameObject anim2 = Instantiate (LevelData.playerPrefabs [14], objectsLayer [px, py].transform.position, transform.rotation) as GameObject;
							// The life bar is offset by -31, -29 at z -4 and parented to the new
							// monster, so it follows it. It starts hidden.
							mobLifeBar = Instantiate (LevelData.mobsPrefabs [0], objectsLayer [px, py].transform.position, transform.rotation) as GameObject;
							mobLifeBar.transform.position = new Vector3 (objectsLayer [px, py].transform.position.x - 31, objectsLayer [px, py].transform.position.y - 29, -4.0f);
							mobLifeBar.name = "mobLifeBar";
							mobLifeBar.transform.parent = objectsLayer [px, py].transform;
							mobLifeBar.SetActive (false);
							listMonsters.Add (new Monster (objectsLayer [px, py], px, py, type, LevelData.rapportLevel [zone - ((GlobalData.DUNGEON_ZONE - 1) * 20)], zone2, GlobalData.DUNGEON_MINIZONE, 3, anim2, 0, false, mobRarity, false, -1, mobLifeBar));
							// The new monster's status sprite plays Hunt and is attached at a
							// fixed local offset on the monster.
							anim = listMonsters [listMonsters.Count - 1].mobStatus.GetComponent<tk2dSpriteAnimator> ();
							anim.Play ("Hunt");
							listMonsters [listMonsters.Count - 1].mobStatus.transform.parent = objectsLayer [px, py].transform;
							listMonsters [listMonsters.Count - 1].mobStatus.transform.localPosition = new Vector3 (12f, 21f, -2f);
							world.MarkPosition (new Point3D (px, py, 0), true);
							UpdateRedNumbers (objectsLayer [px, py], zone - ((GlobalData.DUNGEON_ZONE - 1) * 20), type);
						} else {
							AudioController.Play ("NotGood");
						}
						break;
						}
						// Malheur sort de l'anti vie
					case 22:
						// Curses 22 to 25 each show the cursed icon with the same index they set
						// in GlobalData.Cursed. Cases 21 to 30 check none of the spell guards,
						// only the two outer gates.
						cursed [0].SetActive (true);
						GlobalData.Cursed [0] = true;
						AudioController.Play ("RireDemon");
						UIManagerRPG.Instance.UpdatePlayerStats ();
						break;
						// Malheur bras brisé
					case 23:
						cursed [1].SetActive (true);
						GlobalData.Cursed [1] = true;
						AudioController.Play ("RireDemon");
						UIManagerRPG.Instance.UpdatePlayerStats ();
						break;
						// Malheur point de vie diminué de moitié
					case 24:
						cursed [2].SetActive (true);
						GlobalData.Cursed [2] = true;
						// Max and current life are both halved, so their ratio stays about the
						// same.
						GlobalData.PLAYER_LIFEMAX /= 2;
						GlobalData.PLAYER_LIFE /= 2;
						AudioController.Play ("RireDemon");
						UIManagerRPG.Instance.UpdatePlayerStats ();
						break;
						// Malheur points de magie diminués de moitié
					case 25:
						cursed [3].SetActive (true);
						GlobalData.Cursed [3] = true;
						GlobalData.PLAYER_MANAMAX /= 2;
						GlobalData.PLAYER_MANA /= 2;
						AudioController.Play ("RireDemon");
						UIManagerRPG.Instance.UpdatePlayerStats ();
						break;
						// touché par un piège  rire démoniaque
					case 26:
						// Trap damage is looked up by dungeon zone, with zone 1 reading index 0.
						GlobalData.PLAYER_LIFE -= LevelData.DamageTraps [GlobalData.DUNGEON_ZONE - 1];
						AudioObject aout2 = AudioController.Play ("Ouch" + GlobalData.PLAYER_GENDER);
						// Play can return null, so the pitch is only set when a sound object came
						// back.
						if (aout2 != null) {
							aout2.audio.pitch = AudioObject.TransformPitch (GlobalData.PLAYER_PITCH);
						}
						UIManagerRPG.Instance.UpdateLife ();
						UIManagerRPG.Instance.UpdateLifeBar ();
						UIManagerRPG.Instance.UpdatePlayerStats ();
						AudioController.Play ("RireDemon");
						break;
						// Malheur le joueur perd sa dévotion rire démoniaque
					case 27:
						GlobalData.PLAYER_PIETY = 0;
						AudioController.Play ("RireDemon");
						UIManagerRPG.Instance.UpdatePlayerStats ();
						break;
						// Malheur le joueur perd son or
					case 28:
						GlobalData.PLAYER_GOLD = 0;
						AudioController.Play ("RireDemon");
						UIManagerRPG.Instance.UpdatePlayerStats ();
						break;
						// Malheur le joueur perd son expérience
					case 29:
						GlobalData.PLAYER_XP = 0;
						AudioController.Play ("RireDemon");
						UIManagerRPG.Instance.UpdatePlayerStats ();
						break;
						// Malheur on est téléporté
					case 30:
						AudioController.Play ("Teleport");
						List<int> listx = new List<int> ();
						List<int> listy = new List<int> ();
						// Teleporting out of a fight puts the active mob back to sleep with
						// mobState 1 and restores its rarity colour. The mob keeps the current
						// MOB_LIFE, so damage already dealt persists, and the dice are removed.
						if (inFight) {
							ColorRarity (activeMob, activeMobRarity);
							activeMob.GetComponent<tk2dSprite> ().color = Color.white;
							listMonsters [numMob].mobStatus.SetActive (true);
							anim = listMonsters [numMob].mobStatus.GetComponent<tk2dSpriteAnimator> ();
							anim.Play ("Sleeping");
							listMonsters [numMob].mobState = 1;
							listMonsters [numMob].mobLife = GlobalData.MOB_LIFE;
							RemoveDice ();
						}
						// Candidates are interior cells only, skipping the outer border, that
						// match the marker string with the tile flag false. One is then picked
						// uniformly at random.
						for (int i = 1; i < GlobalData.COLUMNS - 1; i++) {
							for (int j = 1; j < GlobalData.ROWS - 1; j++) {
								if (LevelData.dataObjectsLayer [i, j] == "0-0-0-1" && !LevelData.dataTilesLayer [i, j]) {
									listx.Add (i);
									listy.Add (j);
								}
							}
						}
						int tir = UnityEngine.Random.Range (0, listx.Count);
						// The player is moved straight to the chosen cell, the camera is recentred
						// there, then TracePath runs from the new position.
						moveDirectPosition (listx [tir], listy [tir]);
						CenterCamera (listx [tir], listy [tir]);
						TracePath ();
						AudioController.Play ("RireDemon");
						break;
						// pose un mur de glace
					case -2:
						// The ice wall arms WallSpell and always turns on CursorParticle. Particle
						// 0 only appears when the cursor effect option is on.
						if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
							AudioController.Play ("CastSpell");
							GlobalData.WallSpell = true;
							CursorParticle.SetActive (true);
							if(GlobalData.showCursorEffect) ShowParticle (0);
						} else {
							AudioController.Play ("NotGood");
						}
						break;
				}
			}
		}
	}
}
