/*
 * Runs the monsters' awareness cycle and the player's selectable powers on the grid held in
 * LevelData. TestMobStatus moves each monster on an undarkened cell at most one step along a
 * sleep, awake, alert, hunt ladder, using straight sight lines along a row or column. A hunting
 * monster either flags an attack or steps one cell toward the player. ShowPower selects a power,
 * GoActivePower sends a targeted cell to that power's resolver, and ResetPower clears all power
 * state. ResolveSleep and ResolveRepulse find their target through the shared numMob field and
 * call ResetPower only when the power took effect.
 */
using UnityEngine;
using DG.Tweening;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
	/// <summary>
	/// Each monster advances at most one state per call, because the switch reads mobState once; a
	/// monster woken in this call is not tested for sight until the next call. Monsters are handled
	/// in list order, and a hunter's step rewrites dataObjectsLayer at once, so a later monster's
	/// sight line in the same call already sees the new position.
	/// </summary>
	void TestMobStatus ()
	{
		// Nothing changes while cantRun is set or Vanish is active; ResetPower clears
		// POWER_Vanish, so ending the power lets the cycle resume.
		if (!cantRun && !GlobalData.POWER_Vanish) {
			// Unit step toward the player, filled only in the hunting case, which resets it to 0,0
			// first so a monster out of line with the player keeps a zero offset.
			System.Int32 monstX = 0;
			System.Int32 monstY = 0;
			for (System.Int32 i = 0; i < listMonsters.Count; i++) {
				// A monster standing on a darkened cell is skipped entirely: it neither wakes,
				// counts down nor moves.
				if (LevelData.dataDarksLayer [listMonsters [i].locX, listMonsters [i].locY] == false) {
					// mobState ladder: 0 sleeping, 1 awake, 2 alert, 3 hunting, each entered with
					// its matching animation. mobRound counts the unseen turns left before the
					// monster falls back.
					switch (listMonsters [i].mobState) {
						case 0:
							// A sleeper wakes only when the player is on one of the four
							// orthogonally adjacent cells, not a diagonal. Since & binds tighter
							// than ||, the type test reads mobType < 6 || (mobType >= 8 & mobType
							// <= 9), so types 6, 7 and 10 upward never wake this way. Example: a
							// monster at (4,3) wakes with the player at (3,3), (5,3), (4,2) or
							// (4,4).
							if (listMonsters [i].locX - 1 == GlobalData.PlayerPosX & listMonsters [i].locY == GlobalData.PlayerPosY & listMonsters [i].mobState == 0 & (listMonsters [i].mobType < 6 || listMonsters [i].mobType >= 8 & listMonsters [i].mobType <= 9)) {
								listMonsters [i].mobState = 1;
								anim = listMonsters [i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
								// The awake countdown starts at NbRoundAwake and is decremented in
								// case 1 on each turn the player stays out of sight.
								listMonsters [i].mobRound = GlobalData.NbRoundAwake;
								anim.Play ("Awake");
							} else if (listMonsters [i].locX + 1 == GlobalData.PlayerPosX & listMonsters [i].locY == GlobalData.PlayerPosY & listMonsters [i].mobState == 0 & (listMonsters [i].mobType < 6 || listMonsters [i].mobType >= 8 & listMonsters [i].mobType <= 9)) {
								listMonsters [i].mobState = 1;
								anim = listMonsters [i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
								listMonsters [i].mobRound = GlobalData.NbRoundAwake;
								anim.Play ("Awake");
							} else if (listMonsters [i].locX == GlobalData.PlayerPosX & listMonsters [i].locY - 1 == GlobalData.PlayerPosY & listMonsters [i].mobState == 0 & (listMonsters [i].mobType < 6 || listMonsters [i].mobType >= 8 & listMonsters [i].mobType <= 9)) {
								listMonsters [i].mobState = 1;
								anim = listMonsters [i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
								listMonsters [i].mobRound = GlobalData.NbRoundAwake;
								anim.Play ("Awake");
							} else if (listMonsters [i].locX == GlobalData.PlayerPosX & listMonsters [i].locY + 1 == GlobalData.PlayerPosY & listMonsters [i].mobState == 0 & (listMonsters [i].mobType < 6 || listMonsters [i].mobType >= 8 & listMonsters [i].mobType <= 9)) {
								listMonsters [i].mobState = 1;
								anim = listMonsters [i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
								listMonsters [i].mobRound = GlobalData.NbRoundAwake;
								anim.Play ("Awake");
							}
							break;
						case 1:
							// Sight test: true only when the player shares the monster's row or
							// column and every cell strictly between them has no tile, is not
							// darkened and holds the object value that a moving monster leaves
							// behind. An adjacent player gives an empty loop and counts as seen. A
							// player on the monster's own cell matches no branch and is not seen.
							System.Boolean mobTestAwake = false;
							if (GlobalData.PlayerPosY == listMonsters [i].locY & GlobalData.PlayerPosX > listMonsters [i].locX) {
								mobTestAwake = true;
								for (System.Int32 j = listMonsters [i].locX + 1; j < GlobalData.PlayerPosX; j++) {
									// The scan does not stop at a block; any single blocked cell
									// leaves the result false.
									if (LevelData.dataObjectsLayer [j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [j, GlobalData.PlayerPosY] == true || LevelData.dataTilesLayer [j, GlobalData.PlayerPosY] == true) {
										mobTestAwake = false;
									}
								}
							} else if (GlobalData.PlayerPosY == listMonsters [i].locY & GlobalData.PlayerPosX < listMonsters [i].locX) {
								mobTestAwake = true;
								for (System.Int32 j = listMonsters [i].locX - 1; j > GlobalData.PlayerPosX; j--) {
									if (LevelData.dataObjectsLayer [j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [j, GlobalData.PlayerPosY] == true || LevelData.dataTilesLayer [j, GlobalData.PlayerPosY] == true) {
										mobTestAwake = false;
									}
								}
							} else if (GlobalData.PlayerPosX == listMonsters [i].locX & GlobalData.PlayerPosY > listMonsters [i].locY) {
								mobTestAwake = true;
								for (System.Int32 j = listMonsters [i].locY + 1; j < GlobalData.PlayerPosY; j++) {
									if (LevelData.dataObjectsLayer [GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [GlobalData.PlayerPosX, j] == true || LevelData.dataTilesLayer [GlobalData.PlayerPosX, j] == true) {
										mobTestAwake = false;
									}
								}
							} else if (GlobalData.PlayerPosX == listMonsters [i].locX & GlobalData.PlayerPosY < listMonsters [i].locY) {
								mobTestAwake = true;
								for (System.Int32 j = listMonsters [i].locY - 1; j > GlobalData.PlayerPosY; j--) {
									if (LevelData.dataObjectsLayer [GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [GlobalData.PlayerPosX, j] == true || LevelData.dataTilesLayer [GlobalData.PlayerPosX, j] == true) {
										mobTestAwake = false;
									}
								}
							}
							// Seen: promote to alert with a fresh NbRoundAlert countdown.
							if (mobTestAwake == true) {
								listMonsters [i].mobState = 2;
								listMonsters [i].mobRound = GlobalData.NbRoundAlert;
								anim = listMonsters [i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
								anim.Play ("Alert");
							} else {
								// While GlobalData.DRAGON is nonzero the countdown is frozen, so
								// the monster stays awake. Otherwise, with a countdown of 2, two
								// unseen turns bring it to 0 and the monster goes back to sleep.
								if (GlobalData.DRAGON == 0)
								{
									listMonsters [i].mobRound = listMonsters [i].mobRound - 1;
									if (listMonsters [i].mobRound == 0) {
										listMonsters [i].mobState = 0;
										anim = listMonsters [i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
										anim.Play ("Sleeping");
									}
								}
							}
							break;
						case 2:
							// Same sight test as the awake case; success promotes the monster to
							// hunting with an NbRoundHunt countdown.
							System.Boolean mobHunt = false;
							if (GlobalData.PlayerPosY == listMonsters [i].locY & GlobalData.PlayerPosX > listMonsters [i].locX) {
								mobHunt = true;
								for (System.Int32 j = listMonsters [i].locX + 1; j < GlobalData.PlayerPosX; j++) {
									if (LevelData.dataObjectsLayer [j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [j, GlobalData.PlayerPosY] == true || LevelData.dataTilesLayer [j, GlobalData.PlayerPosY] == true) {
										mobHunt = false;
									}
								}
							} else if (GlobalData.PlayerPosY == listMonsters [i].locY & GlobalData.PlayerPosX < listMonsters [i].locX) {
								mobHunt = true;
								for (System.Int32 j = listMonsters [i].locX - 1; j > GlobalData.PlayerPosX; j--) {
									if (LevelData.dataObjectsLayer [j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [j, GlobalData.PlayerPosY] == true || LevelData.dataTilesLayer [j, GlobalData.PlayerPosY] == true) {
										mobHunt = false;
									}
								}
							} else if (GlobalData.PlayerPosX == listMonsters [i].locX & GlobalData.PlayerPosY > listMonsters [i].locY) {
								mobHunt = true;
								for (System.Int32 j = listMonsters [i].locY + 1; j < GlobalData.PlayerPosY; j++) {
									if (LevelData.dataObjectsLayer [GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [GlobalData.PlayerPosX, j] == true || LevelData.dataTilesLayer [GlobalData.PlayerPosX, j] == true) {
										mobHunt = false;
									}
								}
							} else if (GlobalData.PlayerPosX == listMonsters [i].locX & GlobalData.PlayerPosY < listMonsters [i].locY) {
								mobHunt = true;
								for (System.Int32 j = listMonsters [i].locY - 1; j > GlobalData.PlayerPosY; j--) {
									if (LevelData.dataObjectsLayer [GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [GlobalData.PlayerPosX, j] == true || LevelData.dataTilesLayer [GlobalData.PlayerPosX, j] == true) {
										mobHunt = false;
									}
								}
							}
							if (mobHunt == true) {
								listMonsters [i].mobState = 3;
								listMonsters [i].mobRound = GlobalData.NbRoundHunt;
								anim = listMonsters [i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
								anim.Play ("Hunt");
							} else {
								// On failing sight, an alert monster whose countdown reaches 0
								// drops straight to sleep, not back to awake; the DRAGON freeze
								// applies here too.
								if (GlobalData.DRAGON == 0)
								{
									listMonsters [i].mobRound = listMonsters [i].mobRound - 1;
									if (listMonsters [i].mobRound == 0) {
										listMonsters [i].mobState = 0;
										anim = listMonsters [i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
										anim.Play ("Sleeping");
									}
								}
							}
							break;
						case 3:
							// Hunting repeats the sight test and also records the unit step from
							// monster to player in monstX/monstY. A player at larger x gives
							// (1,0); a player at smaller y gives (0,-1).
							System.Boolean mobAttack = false;
							monstX = 0;
							monstY = 0;
							if (GlobalData.PlayerPosY == listMonsters [i].locY & GlobalData.PlayerPosX > listMonsters [i].locX) {
								mobAttack = true;
								for (System.Int32 j = listMonsters [i].locX + 1; j < GlobalData.PlayerPosX; j++) {
									if (LevelData.dataObjectsLayer [j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [j, GlobalData.PlayerPosY] == true || LevelData.dataTilesLayer [j, GlobalData.PlayerPosY] == true) {
										mobAttack = false;
									}
								}
								// The offset is stored whatever the scan found, but it is only
								// used when mobAttack stays true.
								monstX = 1;
								monstY = 0;
							} else if (GlobalData.PlayerPosY == listMonsters [i].locY & GlobalData.PlayerPosX < listMonsters [i].locX) {
								mobAttack = true;
								for (System.Int32 j = listMonsters [i].locX - 1; j > GlobalData.PlayerPosX; j--) {
									if (LevelData.dataObjectsLayer [j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [j, GlobalData.PlayerPosY] == true || LevelData.dataTilesLayer [j, GlobalData.PlayerPosY] == true) {
										mobAttack = false;
									}
								}
								monstX = -1;
								monstY = 0;
							} else if (GlobalData.PlayerPosX == listMonsters [i].locX & GlobalData.PlayerPosY > listMonsters [i].locY) {
								mobAttack = true;
								for (System.Int32 j = listMonsters [i].locY + 1; j < GlobalData.PlayerPosY; j++) {
									if (LevelData.dataObjectsLayer [GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [GlobalData.PlayerPosX, j] == true || LevelData.dataTilesLayer [GlobalData.PlayerPosX, j] == true) {
										mobAttack = false;
									}
								}
								monstX = 0;
								monstY = 1;
							} else if (GlobalData.PlayerPosX == listMonsters [i].locX & GlobalData.PlayerPosY < listMonsters [i].locY) {
								mobAttack = true;
								for (System.Int32 j = listMonsters [i].locY - 1; j > GlobalData.PlayerPosY; j--) {
									if (LevelData.dataObjectsLayer [GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [GlobalData.PlayerPosX, j] == true || LevelData.dataTilesLayer [GlobalData.PlayerPosX, j] == true) {
										mobAttack = false;
									}
								}
								monstX = 0;
								monstY = -1;
							}
							if (mobAttack == true) {
								// When the player is the very next cell in that direction, the
								// monster sets its mobAttack flag and zeroes mobRound instead of
								// moving.
								if (GlobalData.PlayerPosX == listMonsters [i].locX + monstX & GlobalData.PlayerPosY == listMonsters [i].locY + monstY) {
									listMonsters [i].mobAttack = true;
									listMonsters [i].mobRound = 0;
								} else if (listMonsters [i].mobType < 6 || listMonsters [i].mobType >= 8) {
									// The step copies the monster's object string into the new
									// cell and writes the empty value into the old one. It then
									// clears the old mark and sets the new one in world before
									// changing locX/locY; both MarkPosition calls rely on the old
									// coordinates plus the offset.
									LevelData.dataObjectsLayer [listMonsters [i].locX + monstX, listMonsters [i].locY + monstY] = LevelData.dataObjectsLayer [listMonsters [i].locX, listMonsters [i].locY];
									LevelData.dataObjectsLayer [listMonsters [i].locX, listMonsters [i].locY] = "0-0-0-1-0-0-0-0";
									world.MarkPosition (new Point3D (listMonsters [i].locX, listMonsters [i].locY, 0), false);
									world.MarkPosition (new Point3D (listMonsters [i].locX + monstX, listMonsters [i].locY + monstY, 0), true);
									listMonsters [i].locX = listMonsters [i].locX + monstX;
									listMonsters [i].locY = listMonsters [i].locY + monstY;
									// Grid cells are 64 world units apart. The tween moves the
									// monster to locX*64, locY*64 over 0.1 s with snapping, keeps
									// the current z, and carries the DOTween id "movemob".
									listMonsters [i].mob.transform.DOMove (new Vector3 (listMonsters [i].locX * 64, listMonsters [i].locY * 64, listMonsters [i].mob.transform.position.z), 0.1f, true).SetId ("movemob");
									// The GameObject name is rebuilt as mob_X_Y so it matches the
									// new cell.
									listMonsters [i].mob.name = "mob_" + listMonsters [i].locX + "_" + listMonsters [i].locY;
									AudioController.Play ("MoveMob");
									listMonsters [i].mobAttack = false;
								}
							} else {
								// A hunter that loses sight counts down from NbRoundHunt. At 0 or
								// below it falls back to alert with a fresh NbRoundAlert, not to
								// sleep, and DRAGON does not freeze this countdown.
								listMonsters [i].mobRound = listMonsters [i].mobRound - 1;
								if (listMonsters [i].mobRound <= 0) {
									listMonsters [i].mobState = 2;
									listMonsters [i].mobRound = GlobalData.NbRoundAlert;
									anim = listMonsters [i].mobStatus.GetComponent<tk2dSpriteAnimator> ();
									anim.Play ("Alert");
								}
								// Losing sight also clears any pending attack flag.
								listMonsters [i].mobAttack = false;
							}
							break;
					}
				}
			}
		}
	}



	/// <summary>
	/// Selects power powaa, 1 to 20. ResetPower runs first to clear flags and overlays left by the
	/// previous power. The call then sets activePower, makes the spell button fully opaque and
	/// shows the icon numberShowSpell[powaa - 1]; for example, powaa 3 reads index 2, so case 20
	/// needs at least 20 entries. Any other value leaves only what ResetPower produced. If alt mode
	/// was on, ResetPower leaves alt mode without clearing activePower, and this call then
	/// overwrites it.
	/// </summary>
	private void ShowPower (System.Int32 powaa)
	{
		ResetPower ();
		switch (powaa) {
			case 1:
				GlobalData.activePower = 1;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 2:
				GlobalData.activePower = 2;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 3:
				GlobalData.activePower = 3;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 4:
				GlobalData.activePower = 4;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 5:
				GlobalData.activePower = 5;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 6:
				GlobalData.activePower = 6;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 7:
				GlobalData.activePower = 7;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 8:
				GlobalData.activePower = 8;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 9:
				GlobalData.activePower = 9;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 10:
				GlobalData.activePower = 10;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 11:
				GlobalData.activePower = 11;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 12:
				GlobalData.activePower = 12;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 13:
				GlobalData.activePower = 13;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 14:
				GlobalData.activePower = 14;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 15:
				GlobalData.activePower = 15;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 16:
				GlobalData.activePower = 16;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 17:
				GlobalData.activePower = 17;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 18:
				GlobalData.activePower = 18;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 19:
				GlobalData.activePower = 19;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			case 20:
				GlobalData.activePower = 20;
				SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
				SpellSelected.GetComponent<tk2dSprite> ().spriteId = this.numberShowSpell [GlobalData.activePower - 1];
				break;
			default:
				break;
		}
	}


	/// <summary>
	/// Applies the selected targeted power to cell (powerX, powerY). In normal mode only powers 1,
	/// 4, 6, 10 and 12 have a resolver. In alt mode activeAltPower is read instead, and only 6, 10
	/// and 12 are handled. Any other id does nothing and leaves the power selected.
	/// </summary>
	private void GoActivePower(System.Int32 powerX, System.Int32 powerY)
	{
		if (!altActivated) {
			switch (GlobalData.activePower) {
				case 1:
					ResolveSleep (powerX, powerY);
					break;
				case 4:
					ResolveRepulse (powerX, powerY);
					break;
				case 6:
					ResolveShieldRush (powerX, powerY);
					break;
				case 10:
					ResolveTumble (powerX, powerY);
					break;
				case 12:
					ResolveReincarnate (powerX, powerY);
					break;
			}
		} else {
			switch (GlobalData.activeAltPower) {
				case 6:
					ResolveShieldRush (powerX, powerY);
					break;
				case 10:
					ResolveTumble (powerX, powerY);
					break;
				case 12:
					ResolveReincarnate (powerX, powerY);
					break;
			}
		}
	}

	/// <summary>
	/// Clears every power effect flag and the regen counter. This also ends Vanish, which lets
	/// TestMobStatus run again.
	/// </summary>
	private void ResetPower ()
	{
		CursorParticle.SetActive (false);
		GlobalData.POWER_Reach = false;
		GlobalData.POWER_Regen = false;
		GlobalData.POWER_RegenRound = 0;
		GlobalData.POWER_Shot = false;
		GlobalData.POWER_WizardEye = false;
		GlobalData.POWER_FireMissile = false;
		GlobalData.POWER_Teleport = false;
		GlobalData.POWER_Vanish = false;
		GlobalData.POWER_BackStab = false;
		// The player's rarity colour is reapplied only when a player exists and no fight is
		// running.
		if ((player != null) & !inFight) {
			ColorRarityPlayer ();
		}
		GlobalData.PowerSpell = false;
		GlobalData.PowerSpellAttack = false;
		// Outside alt mode the main selection is cleared and the button is dimmed to 20% alpha
		// with icon sprite 69. In alt mode only the alt selection is cleared, so activePower
		// survives this reset and only a second call clears it.
		if (!altActivated) {
			GlobalData.activePower = 0;
			SpellButton.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0.2f);
			SpellSelected.GetComponent<tk2dSprite> ().spriteId = 69;
		} else {
			altActivated = false;
			GlobalData.activeAltPower = 0;
		}
		// All power overlays are hidden in both modes before initFace runs.
		powerActivated.SetActive (false);
		altPowerAnim1.SetActive (false);
		altPowerAnim2.SetActive (false);
		altPowerAnim3.SetActive (false);
		initFace ();
	}

	/// <summary>
	/// Puts the monster on (mobAtX, mobAtY) to sleep with a zero countdown, then clears the power.
	/// The search does not stop at the first match, so with two monsters on one cell the last one
	/// in the list is chosen. The index is kept in the shared field numMob, which the following
	/// lines read.
	/// </summary>
	private void ResolveSleep (System.Int32 mobAtX, System.Int32 mobAtY)
	{
		AudioController.Play ("PowerSpell");
		for (System.Int32 i = 0; i < listMonsters.Count; i++) {
			if (listMonsters [i].locX == mobAtX & listMonsters [i].locY == mobAtY) {
				numMob = i;
			}
		}
		listMonsters [numMob].mobState = 0;
		// With state 0 and mobRound 0, the monster wakes again only through the adjacency test in
		// TestMobStatus.
		listMonsters [numMob].mobRound = 0;
		anim = listMonsters [numMob].mobStatus.GetComponent<tk2dSpriteAnimator> ();
		anim.Play ("Sleeping");
		ResetPower ();
	}

	/// <summary>
	/// Pushes the targeted monster straight away from the player by up to three cells. It needs the
	/// monster to share the player's row or column with a clear line between them, judged by the
	/// same object, dark and tile test as TestMobStatus. Success plays PowerSpell and calls
	/// ResetPower. A target out of line or behind a block plays NotGood and leaves the power
	/// selected for another try.
	/// </summary>
	private void ResolveRepulse (System.Int32 mobAtX, System.Int32 mobAtY)
	{
		System.Boolean testWall = false;
		// limiteMax starts at 1 and the loop runs while it is at most 3, so at most three pushes
		// happen, one each at 1, 2 and 3.
		System.Int32 limiteMax = 1;
		System.Boolean mobMoved;
		for (System.Int32 i = 0; i < listMonsters.Count; i++) {
			if (listMonsters [i].locX == mobAtX & listMonsters [i].locY == mobAtY) {
				numMob = i;
			}
		}
		mobMoved = false;
		// Player at smaller x: push toward larger x.
		if (GlobalData.PlayerPosY == listMonsters [numMob].locY & GlobalData.PlayerPosX < listMonsters [numMob].locX) {
			mobMoved = true;
			for (System.Int32 j = listMonsters [numMob].locX - 1; j > GlobalData.PlayerPosX; j--) {
				if (LevelData.dataObjectsLayer [j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [j, GlobalData.PlayerPosY] ||
					LevelData.dataTilesLayer [j, GlobalData.PlayerPosY]) {
					mobMoved = false;
				}
			}
			if (mobMoved) {
				do {
					// Each push needs the next cell to hold the empty object value and no tile;
					// the destination's darkness is not checked. The first blocked cell sets
					// testWall and ends the loop. Example: monster at (5,2), player at (2,2),
					// (4,2) and (3,2) clear, tile at (7,2): the monster moves to (6,2), then
					// stops.
					if ((LevelData.dataObjectsLayer [listMonsters [numMob].locX + 1, listMonsters [numMob].locY] == "0-0-0-1-0-0-0-0" &&
						!LevelData.dataTilesLayer [listMonsters [numMob].locX + 1, listMonsters [numMob].locY])) {
						LevelData.dataObjectsLayer [listMonsters [numMob].locX + 1, listMonsters [numMob].locY] = LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY];
						LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY] = "0-0-0-1-0-0-0-0";
						world.MarkPosition (new Point3D (listMonsters [numMob].locX, listMonsters [numMob].locY, 0), false);
						world.MarkPosition (new Point3D (listMonsters [numMob].locX + 1, listMonsters [numMob].locY, 0), true);
						listMonsters [numMob].locX = listMonsters [numMob].locX + 1;
						// Unlike the hunting step, this sets the position directly by 64 units
						// with no tween, so the jump is instant.
						listMonsters [numMob].mob.transform.position = new Vector3 (listMonsters [numMob].mob.transform.position.x +
							64f, listMonsters [numMob].mob.transform.position.y, listMonsters [numMob].mob.transform.position.z);
						listMonsters [numMob].mob.name = "mob_" + listMonsters [numMob].locX + "_" + listMonsters [numMob].locY;
						AudioController.Play ("MoveMob");
						listMonsters [numMob].mobAttack = false;
					} else {
						testWall = true;
					}
					limiteMax = limiteMax + 1;
				} while (testWall != true & limiteMax <= 3);
			}
		} else if (GlobalData.PlayerPosY == listMonsters [numMob].locY & GlobalData.PlayerPosX > listMonsters [numMob].locX) {
			mobMoved = true;
			for (System.Int32 j = listMonsters [numMob].locX + 1; j < GlobalData.PlayerPosX; j++) {
				if (LevelData.dataObjectsLayer [j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [j, GlobalData.PlayerPosY] ||
					LevelData.dataTilesLayer [j, GlobalData.PlayerPosY]) {
					mobMoved = false;
				}
			}
			if (mobMoved) {
				do {
					if ((LevelData.dataObjectsLayer [listMonsters [numMob].locX - 1, listMonsters [numMob].locY] == "0-0-0-1-0-0-0-0" &&
						!LevelData.dataTilesLayer [listMonsters [numMob].locX - 1, listMonsters [numMob].locY])) {
						LevelData.dataObjectsLayer [listMonsters [numMob].locX - 1, listMonsters [numMob].locY] = LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY];
						LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY] = "0-0-0-1-0-0-0-0";
						world.MarkPosition (new Point3D (listMonsters [numMob].locX, listMonsters [numMob].locY, 0), false);
						world.MarkPosition (new Point3D (listMonsters [numMob].locX - 1, listMonsters [numMob].locY, 0), true);
						listMonsters [numMob].locX = listMonsters [numMob].locX - 1;
						listMonsters [numMob].mob.transform.position = new Vector3 (listMonsters [numMob].mob.transform.position.x - 
							64f, listMonsters [numMob].mob.transform.position.y, listMonsters [numMob].mob.transform.position.z);
						listMonsters [numMob].mob.name = "mob_" + listMonsters [numMob].locX + "_" + listMonsters [numMob].locY;
						AudioController.Play ("MoveMob");
						listMonsters [numMob].mobAttack = false;
					} else {
						testWall = true;
					}
					limiteMax = limiteMax + 1;
				} while (testWall != true & limiteMax <= 3);
			}
		} else if (GlobalData.PlayerPosX == listMonsters [numMob].locX & GlobalData.PlayerPosY < listMonsters [numMob].locY) {
			mobMoved = true;
			for (System.Int32 j = listMonsters [numMob].locY - 1; j > GlobalData.PlayerPosY; j--) {
				if (LevelData.dataObjectsLayer [GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [GlobalData.PlayerPosX, j] ||
					LevelData.dataTilesLayer [GlobalData.PlayerPosX, j]) {
					mobMoved = false;
				}
			}
			if (mobMoved) {
				do {
					if ((LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY + 1] == "0-0-0-1-0-0-0-0" &&
						!LevelData.dataTilesLayer [listMonsters [numMob].locX, listMonsters [numMob].locY + 1])) {
						LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY + 1] = LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY];
						LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY] = "0-0-0-1-0-0-0-0";
						world.MarkPosition (new Point3D (listMonsters [numMob].locX, listMonsters [numMob].locY, 0), false);
						world.MarkPosition (new Point3D (listMonsters [numMob].locX, listMonsters [numMob].locY + 1, 0), true);
						listMonsters [numMob].locY = listMonsters [numMob].locY + 1;
						listMonsters [numMob].mob.transform.position = new Vector3 (listMonsters [numMob].mob.transform.position.x, 
							listMonsters [numMob].mob.transform.position.y + 64f, listMonsters [numMob].mob.transform.position.z);
						listMonsters [numMob].mob.name = "mob_" + listMonsters [numMob].locX + "_" + listMonsters [numMob].locY;
						AudioController.Play ("MoveMob");
						listMonsters [numMob].mobAttack = false;
					} else {
						testWall = true;
					}
					limiteMax = limiteMax + 1;
				} while (testWall != true & limiteMax <= 3);
			}
		} else if (GlobalData.PlayerPosX == listMonsters [numMob].locX & GlobalData.PlayerPosY > listMonsters [numMob].locY) {
			mobMoved = true;
			for (System.Int32 j = listMonsters [numMob].locY + 1; j < GlobalData.PlayerPosY; j++) {
				if (LevelData.dataObjectsLayer [GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" || LevelData.dataDarksLayer [GlobalData.PlayerPosX, j] ||
					LevelData.dataTilesLayer [GlobalData.PlayerPosX, j]) {
					mobMoved = false;
				}
			}
			if (mobMoved) {
				do {
					if ((LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY - 1] == "0-0-0-1-0-0-0-0" &&
						!LevelData.dataTilesLayer [listMonsters [numMob].locX, listMonsters [numMob].locY - 1])) {
						LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY - 1] = LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY];
						LevelData.dataObjectsLayer [listMonsters [numMob].locX, listMonsters [numMob].locY] = "0-0-0-1-0-0-0-0";
						world.MarkPosition (new Point3D (listMonsters [numMob].locX, listMonsters [numMob].locY, 0), false);
						world.MarkPosition (new Point3D (listMonsters [numMob].locX, listMonsters [numMob].locY - 1, 0), true);
						listMonsters [numMob].locY = listMonsters [numMob].locY - 1;
						listMonsters [numMob].mob.transform.position = new Vector3 (listMonsters [numMob].mob.transform.position.x, 
							listMonsters [numMob].mob.transform.position.y - 64f, listMonsters [numMob].mob.transform.position.z);
						listMonsters [numMob].mob.name = "mob_" + listMonsters [numMob].locX + "_" + listMonsters [numMob].locY;
						AudioController.Play ("MoveMob");
						listMonsters [numMob].mobAttack = false;
					} else {
						testWall = true;
					}
					limiteMax = limiteMax + 1;
				} while (testWall != true & limiteMax <= 3);
			}
		}
		// mobMoved reflects only the sight-line test. A target already against a wall still counts
		// as a success and uses up the power without moving.
		if (!mobMoved) {
			AudioController.Play ("NotGood");
		} else {
			AudioController.Play ("PowerSpell");
			ResetPower ();
		}
	}
}
