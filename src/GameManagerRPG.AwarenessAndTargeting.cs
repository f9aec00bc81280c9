/*
 * Runs each monster's awareness cycle on every call, and handles choosing and applying the
 * player's active power. TestMobStatus moves each monster through four numbered states: asleep,
 * awake, alert and hunting. Sight is tested in straight lines against the object, dark and tile
 * layers, and mobRound counts down to drop a monster back when the player is out of sight. A
 * hunting monster steps one cell toward the player, or flags an attack when next to it, and each
 * move updates LevelData.dataObjectsLayer, the world's marks, the loc fields, the transform and
 * the GameObject name together. ShowPower and ResetPower keep the selected-power globals and HUD
 * sprites in line, and GoActivePower sends a target cell to a resolver; the Sleep and Repulse
 * resolvers find the monster by cell through the shared numMob field.
 */
using System;
using UnityEngine;
using DG.Tweening;

public partial class GameManagerRPG : MonoBehaviour
{
	/// <summary>
	/// The switch reads mobState once per monster, so a monster rises at most one state per call
	/// and a new state is only acted on by the next call. Example: an eligible sleeping monster
	/// beside the player becomes state 1 now, and it can reach state 2 only on a later call in
	/// which it sees the player.
	/// </summary>
	private void TestMobStatus()
	{
		// While cantRun or the Vanish power is set, no monster wakes, rises a state, moves or
		// counts down its rounds.
		if (cantRun || GlobalData.POWER_Vanish)
		{
			return;
		}
		int dirX = 0;
		int dirY = 0;
		bool playerInSight;
		for (int i = 0; i < listMonsters.Count; i++)
		{
			// A monster standing on a dark cell is skipped, so its state and mobRound stay as they
			// are until that cell is no longer dark.
			if (LevelData.dataDarksLayer[listMonsters[i].locX, listMonsters[i].locY])
			{
				continue;
			}
			switch (listMonsters[i].mobState)
			{
			case 0:
				// The four branches check the cells at x-1, x+1, y-1 and y+1 from the monster for
				// the player, so only orthogonal neighbours count and diagonals never wake it.
				// Waking also needs mobType below 6, or exactly 8 or 9, so types 6, 7 and any
				// above 9 stay asleep however close the player is.
				if (listMonsters[i].locX - 1 == GlobalData.PlayerPosX & listMonsters[i].locY == GlobalData.PlayerPosY & listMonsters[i].mobState == 0 && (listMonsters[i].mobType < 6 || (listMonsters[i].mobType >= 8 && listMonsters[i].mobType <= 9)))
				{
					listMonsters[i].mobState = 1;
					anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
					listMonsters[i].mobRound = GlobalData.NbRoundAwake;
					anim.Play("Awake");
				}
				else if (listMonsters[i].locX + 1 == GlobalData.PlayerPosX & listMonsters[i].locY == GlobalData.PlayerPosY & listMonsters[i].mobState == 0 && (listMonsters[i].mobType < 6 || (listMonsters[i].mobType >= 8 && listMonsters[i].mobType <= 9)))
				{
					listMonsters[i].mobState = 1;
					anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
					listMonsters[i].mobRound = GlobalData.NbRoundAwake;
					anim.Play("Awake");
				}
				else if (listMonsters[i].locX == GlobalData.PlayerPosX & listMonsters[i].locY - 1 == GlobalData.PlayerPosY & listMonsters[i].mobState == 0 && (listMonsters[i].mobType < 6 || (listMonsters[i].mobType >= 8 && listMonsters[i].mobType <= 9)))
				{
					listMonsters[i].mobState = 1;
					anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
					listMonsters[i].mobRound = GlobalData.NbRoundAwake;
					anim.Play("Awake");
				}
				else
				{
					// The y+1 neighbour is written as a negated test: it leaves the switch unless
					// the player is on that cell and the type is eligible, which is the same rule
					// as the three branches above.
					if (!(listMonsters[i].locX == GlobalData.PlayerPosX & listMonsters[i].locY + 1 == GlobalData.PlayerPosY & listMonsters[i].mobState == 0) || (listMonsters[i].mobType >= 6 && (listMonsters[i].mobType < 8 || listMonsters[i].mobType > 9)))
					{
						break;
					}
					listMonsters[i].mobState = 1;
					anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
					listMonsters[i].mobRound = GlobalData.NbRoundAwake;
					anim.Play("Awake");
				}
				break;
			case 1:
				// Sight exists only along the monster's own row or column, toward the player. Each
				// cell strictly between them must hold "0-0-0-1", the value written into a cell a
				// monster leaves, and must be neither dark nor a tile. A player on the next cell
				// makes the loop range empty, so sight is true. A blocker clears the flag but does
				// not stop the loop.
				playerInSight = false;
				if (GlobalData.PlayerPosY == listMonsters[i].locY & GlobalData.PlayerPosX > listMonsters[i].locX)
				{
					playerInSight = true;
					for (int x = listMonsters[i].locX + 1; x < GlobalData.PlayerPosX; x++)
					{
						if (LevelData.dataObjectsLayer[x, GlobalData.PlayerPosY] != "0-0-0-1" || LevelData.dataDarksLayer[x, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[x, GlobalData.PlayerPosY])
						{
							playerInSight = false;
						}
					}
				}
				else if (GlobalData.PlayerPosY == listMonsters[i].locY & GlobalData.PlayerPosX < listMonsters[i].locX)
				{
					playerInSight = true;
					for (int x = listMonsters[i].locX - 1; x > GlobalData.PlayerPosX; x--)
					{
						if (LevelData.dataObjectsLayer[x, GlobalData.PlayerPosY] != "0-0-0-1" || LevelData.dataDarksLayer[x, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[x, GlobalData.PlayerPosY])
						{
							playerInSight = false;
						}
					}
				}
				else if (GlobalData.PlayerPosX == listMonsters[i].locX & GlobalData.PlayerPosY > listMonsters[i].locY)
				{
					playerInSight = true;
					for (int y = listMonsters[i].locY + 1; y < GlobalData.PlayerPosY; y++)
					{
						if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, y] != "0-0-0-1" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, y] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, y])
						{
							playerInSight = false;
						}
					}
				}
				else if (GlobalData.PlayerPosX == listMonsters[i].locX & GlobalData.PlayerPosY < listMonsters[i].locY)
				{
					playerInSight = true;
					for (int y = listMonsters[i].locY - 1; y > GlobalData.PlayerPosY; y--)
					{
						if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, y] != "0-0-0-1" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, y] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, y])
						{
							playerInSight = false;
						}
					}
				}
				// Seeing the player promotes the monster to alert and starts a fresh NbRoundAlert
				// count.
				if (playerInSight)
				{
					listMonsters[i].mobState = 2;
					listMonsters[i].mobRound = GlobalData.NbRoundAlert;
					anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
					anim.Play("Alert");
				}
				else if (GlobalData.DRAGON == 0)
				{
					// The countdown runs only while GlobalData.DRAGON is 0; otherwise an awake
					// monster that loses sight stays awake. Example: with NbRoundAwake 3, the
					// count goes 2, 1, 0 over the next three calls without sight, and the monster
					// is put back to sleep on the third.
					listMonsters[i].mobRound--;
					if (listMonsters[i].mobRound == 0)
					{
						listMonsters[i].mobState = 0;
						anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}
				}
				break;
			// State 2 repeats the state 1 sight test. Seeing the player again starts the hunt with
			// NbRoundHunt, and running out of rounds drops the monster straight to sleep (state
			// 0), not to state 1.
			case 2:
				playerInSight = false;
				if (GlobalData.PlayerPosY == listMonsters[i].locY & GlobalData.PlayerPosX > listMonsters[i].locX)
				{
					playerInSight = true;
					for (int x = listMonsters[i].locX + 1; x < GlobalData.PlayerPosX; x++)
					{
						if (LevelData.dataObjectsLayer[x, GlobalData.PlayerPosY] != "0-0-0-1" || LevelData.dataDarksLayer[x, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[x, GlobalData.PlayerPosY])
						{
							playerInSight = false;
						}
					}
				}
				else if (GlobalData.PlayerPosY == listMonsters[i].locY & GlobalData.PlayerPosX < listMonsters[i].locX)
				{
					playerInSight = true;
					for (int x = listMonsters[i].locX - 1; x > GlobalData.PlayerPosX; x--)
					{
						if (LevelData.dataObjectsLayer[x, GlobalData.PlayerPosY] != "0-0-0-1" || LevelData.dataDarksLayer[x, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[x, GlobalData.PlayerPosY])
						{
							playerInSight = false;
						}
					}
				}
				else if (GlobalData.PlayerPosX == listMonsters[i].locX & GlobalData.PlayerPosY > listMonsters[i].locY)
				{
					playerInSight = true;
					for (int y = listMonsters[i].locY + 1; y < GlobalData.PlayerPosY; y++)
					{
						if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, y] != "0-0-0-1" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, y] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, y])
						{
							playerInSight = false;
						}
					}
				}
				else if (GlobalData.PlayerPosX == listMonsters[i].locX & GlobalData.PlayerPosY < listMonsters[i].locY)
				{
					playerInSight = true;
					for (int y = listMonsters[i].locY - 1; y > GlobalData.PlayerPosY; y--)
					{
						if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, y] != "0-0-0-1" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, y] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, y])
						{
							playerInSight = false;
						}
					}
				}
				if (playerInSight)
				{
					listMonsters[i].mobState = 3;
					listMonsters[i].mobRound = GlobalData.NbRoundHunt;
					anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
					anim.Play("Hunt");
				}
				else if (GlobalData.DRAGON == 0)
				{
					listMonsters[i].mobRound--;
					if (listMonsters[i].mobRound == 0)
					{
						listMonsters[i].mobState = 0;
						anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
					}
				}
				break;
			case 3:
				playerInSight = false;
				// Hunting also needs the unit step toward the player, so the direction is cleared
				// for each monster and set by whichever row or column branch matches.
				dirX = 0;
				dirY = 0;
				if (GlobalData.PlayerPosY == listMonsters[i].locY & GlobalData.PlayerPosX > listMonsters[i].locX)
				{
					playerInSight = true;
					for (int x = listMonsters[i].locX + 1; x < GlobalData.PlayerPosX; x++)
					{
						if (LevelData.dataObjectsLayer[x, GlobalData.PlayerPosY] != "0-0-0-1" || LevelData.dataDarksLayer[x, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[x, GlobalData.PlayerPosY])
						{
							playerInSight = false;
						}
					}
					dirX = 1;
					dirY = 0;
				}
				else if (GlobalData.PlayerPosY == listMonsters[i].locY & GlobalData.PlayerPosX < listMonsters[i].locX)
				{
					playerInSight = true;
					for (int x = listMonsters[i].locX - 1; x > GlobalData.PlayerPosX; x--)
					{
						if (LevelData.dataObjectsLayer[x, GlobalData.PlayerPosY] != "0-0-0-1" || LevelData.dataDarksLayer[x, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[x, GlobalData.PlayerPosY])
						{
							playerInSight = false;
						}
					}
					dirX = -1;
					dirY = 0;
				}
				else if (GlobalData.PlayerPosX == listMonsters[i].locX & GlobalData.PlayerPosY > listMonsters[i].locY)
				{
					playerInSight = true;
					for (int y = listMonsters[i].locY + 1; y < GlobalData.PlayerPosY; y++)
					{
						if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, y] != "0-0-0-1" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, y] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, y])
						{
							playerInSight = false;
						}
					}
					dirX = 0;
					dirY = 1;
				}
				else if (GlobalData.PlayerPosX == listMonsters[i].locX & GlobalData.PlayerPosY < listMonsters[i].locY)
				{
					playerInSight = true;
					for (int y = listMonsters[i].locY - 1; y > GlobalData.PlayerPosY; y--)
					{
						if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, y] != "0-0-0-1" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, y] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, y])
						{
							playerInSight = false;
						}
					}
					dirX = 0;
					dirY = -1;
				}
				if (playerInSight)
				{
					// When the player is on the next cell, the monster flags mobAttack and sets
					// mobRound to 0 instead of moving. If the player then leaves its sight, the
					// next decrement gives -1, which the <= 0 test below catches, and the monster
					// drops straight to alert.
					if (GlobalData.PlayerPosX == listMonsters[i].locX + dirX && GlobalData.PlayerPosY == listMonsters[i].locY + dirY)
					{
						listMonsters[i].mobAttack = true;
						listMonsters[i].mobRound = 0;
					}
					else if (listMonsters[i].mobType < 6 || listMonsters[i].mobType >= 8)
					{
						// Only types below 6, or 8 and above, move; types 6 and 7 that see the
						// player neither move, attack nor count down. The target cell is not
						// tested again here: the player is at least two cells away on this path,
						// so the next cell lies between them and has already passed the sight
						// test. The monster's object string moves to the new cell, the old cell
						// gets "0-0-0-1", and the world marks move with it, so later sight checks
						// agree with the layer.
						LevelData.dataObjectsLayer[listMonsters[i].locX + dirX, listMonsters[i].locY + dirY] = LevelData.dataObjectsLayer[listMonsters[i].locX, listMonsters[i].locY];
						LevelData.dataObjectsLayer[listMonsters[i].locX, listMonsters[i].locY] = "0-0-0-1";
						this.world.MarkPosition(new GameManagerRPG.Point3D(listMonsters[i].locX, listMonsters[i].locY, 0), false);
						this.world.MarkPosition(new GameManagerRPG.Point3D(listMonsters[i].locX + dirX, listMonsters[i].locY + dirY, 0), true);
						listMonsters[i].locX += dirX;
						listMonsters[i].locY += dirY;
						// Grid cells are 64 world units apart. The tween reaches loc*64 in 0.1 s
						// with snapping on, keeps the current z, and carries the id "movemob".
						// Example: a monster stepping from (3,5) to (4,5) tweens to (256, 320).
						listMonsters[i].mob.transform.DOMove(new Vector3(listMonsters[i].locX * 64, listMonsters[i].locY * 64, listMonsters[i].mob.transform.position.z), 0.1f, true).SetId("movemob");
						// The name holds the cell as mob_x_y, so it is rebuilt after every move.
						listMonsters[i].mob.name = "mob_" + listMonsters[i].locX + "_" + listMonsters[i].locY;
						AudioController.Play("MoveMob");
						listMonsters[i].mobAttack = false;
					}
				}
				else
				{
					// Out of sight, the hunt counts down whatever DRAGON is. When the count runs
					// out, the monster falls back to alert (state 2) with a fresh NbRoundAlert,
					// not to sleep. mobAttack is cleared in both cases.
					listMonsters[i].mobRound--;
					if (listMonsters[i].mobRound <= 0)
					{
						listMonsters[i].mobState = 2;
						listMonsters[i].mobRound = GlobalData.NbRoundAlert;
						anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Alert");
					}
					listMonsters[i].mobAttack = false;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Selects power powaa. ResetPower runs first, so no earlier power's flags or indicators
	/// survive.
	/// </summary>
	private void ShowPower(int powaa)
	{
		ResetPower();
		switch (powaa)
		{
		case 1:
			GlobalData.activePower = 1;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			// For 1 to 20, the number goes into activePower, the spell button is drawn at full
			// opacity, and the icon is taken from numberShowSpell at index powaa - 1; power 3, for
			// example, uses numberShowSpell[2]. Any other value selects nothing beyond what
			// ResetPower left.
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 2:
			GlobalData.activePower = 2;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 3:
			GlobalData.activePower = 3;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 4:
			GlobalData.activePower = 4;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 5:
			GlobalData.activePower = 5;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 6:
			GlobalData.activePower = 6;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 7:
			GlobalData.activePower = 7;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 8:
			GlobalData.activePower = 8;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 9:
			GlobalData.activePower = 9;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 10:
			GlobalData.activePower = 10;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 11:
			GlobalData.activePower = 11;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 12:
			GlobalData.activePower = 12;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 13:
			GlobalData.activePower = 13;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 14:
			GlobalData.activePower = 14;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 15:
			GlobalData.activePower = 15;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 16:
			GlobalData.activePower = 16;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 17:
			GlobalData.activePower = 17;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 18:
			GlobalData.activePower = 18;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 19:
			GlobalData.activePower = 19;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		case 20:
			GlobalData.activePower = 20;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
			break;
		}
	}

	/// <summary>
	/// Applies the selected power to the target cell (powerX, powerY). This method never calls
	/// ResetPower itself.
	/// </summary>
	private void GoActivePower(int powerX, int powerY)
	{
		// Without an alt power it acts only on activePower 1, 4, 6, 10 and 12; any other value
		// does nothing.
		if (!altActivated)
		{
			switch (GlobalData.activePower)
			{
			case 1:
				ResolveSleep(powerX, powerY);
				break;
			case 4:
				ResolveRepulse(powerX, powerY);
				break;
			case 6:
				ResolveShieldRush(powerX, powerY);
				break;
			case 10:
				ResolveTumble(powerX, powerY);
				break;
			case 12:
				ResolveReincarnate(powerX, powerY);
				break;
			}
			return;
		}
		// With altActivated it acts only on activeAltPower 6, 10 and 12.
		switch (GlobalData.activeAltPower)
		{
		case 6:
			ResolveShieldRush(powerX, powerY);
			break;
		case 10:
			ResolveTumble(powerX, powerY);
			break;
		case 12:
			ResolveReincarnate(powerX, powerY);
			break;
		}
	}

	/// <summary>
	/// Clears every per-power flag and zeroes the regen round count. Clearing Vanish lets
	/// TestMobStatus run again.
	/// </summary>
	private void ResetPower()
	{
		CursorParticle.SetActive(false);
		GlobalData.POWER_Reach = false;
		GlobalData.POWER_Regen = false;
		GlobalData.POWER_RegenRound = 0;
		GlobalData.POWER_Shot = false;
		GlobalData.POWER_WizardEye = false;
		GlobalData.POWER_FireMissile = false;
		GlobalData.POWER_Teleport = false;
		GlobalData.POWER_Vanish = false;
		GlobalData.POWER_BackStab = false;
		// The player's rarity colouring is restored only when a player exists and no fight is
		// running.
		if ((UnityEngine.Object)player != (UnityEngine.Object)null & !inFight)
		{
			ColorRarityPlayer();
		}
		GlobalData.PowerSpell = false;
		GlobalData.PowerSpellAttack = false;
		// An active alt power is cancelled on its own, leaving activePower and the spell button as
		// they were. Without one, activePower returns to 0 and the button fades to 20 % opacity
		// with spriteId 69.
		if (!altActivated)
		{
			GlobalData.activePower = 0;
			SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
			SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
		}
		else
		{
			altActivated = false;
			GlobalData.activeAltPower = 0;
		}
		// The power indicators are hidden and initFace runs whichever branch was taken.
		powerActivated.SetActive(false);
		altPowerAnim1.SetActive(false);
		altPowerAnim2.SetActive(false);
		altPowerAnim3.SetActive(false);
		initFace();
	}

	/// <summary>
	/// Puts the monster on the target cell back to sleep. It is set to state 0 with mobRound 0, so
	/// it stays asleep until TestMobStatus wakes it again by adjacency.
	/// </summary>
	private void ResolveSleep(int mobAtX, int mobAtY)
	{
		AudioController.Play("PowerSpell");
		// The index goes into the shared numMob field, and if several monsters match the cell, the
		// last one wins.
		for (int i = 0; i < listMonsters.Count; i++)
		{
			if (listMonsters[i].locX == mobAtX & listMonsters[i].locY == mobAtY)
			{
				numMob = i;
			}
		}
		listMonsters[numMob].mobState = 0;
		listMonsters[numMob].mobRound = 0;
		anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
		anim.Play("Sleeping");
		// The sound has already played and ResetPower runs every time, so the power is always
		// spent.
		ResetPower();
	}

	/// <summary>
	/// Pushes the monster on the target cell straight away from the player by up to three cells.
	/// This works only when the two share a row or column and the sight line between them is clear,
	/// under the same rule as TestMobStatus.
	/// </summary>
	private void ResolveRepulse(int mobAtX, int mobAtY)
	{
		bool blocked = false;
		// step counts attempts; starting at 1 with the loop running while step <= 3 gives at most
		// three pushes. Example: player at (2,5), monster at (4,5), (3,5) clear, (5,5) and (6,5)
		// free and (7,5) occupied. The first two attempts move the monster to (6,5), and the third
		// finds (7,5) blocked and stops.
		int step = 1;
		bool inSight;
		for (int i = 0; i < listMonsters.Count; i++)
		{
			if (listMonsters[i].locX == mobAtX & listMonsters[i].locY == mobAtY)
			{
				numMob = i;
			}
		}
		inSight = false;
		// The player is on the lower-x side, so this push goes toward +x; each branch below
		// likewise pushes opposite to the player.
		if (GlobalData.PlayerPosY == listMonsters[numMob].locY & GlobalData.PlayerPosX < listMonsters[numMob].locX)
		{
			inSight = true;
			for (int x = listMonsters[numMob].locX - 1; x > GlobalData.PlayerPosX; x--)
			{
				if (LevelData.dataObjectsLayer[x, GlobalData.PlayerPosY] != "0-0-0-1" || LevelData.dataDarksLayer[x, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[x, GlobalData.PlayerPosY])
				{
					inSight = false;
				}
			}
			if (inSight)
			{
				do
				{
					// A push checks only the next cell's object string and tile flag, not
					// darkness, and the first failed cell ends the push.
					if (LevelData.dataObjectsLayer[listMonsters[numMob].locX + 1, listMonsters[numMob].locY] == "0-0-0-1" && !LevelData.dataTilesLayer[listMonsters[numMob].locX + 1, listMonsters[numMob].locY])
					{
						LevelData.dataObjectsLayer[listMonsters[numMob].locX + 1, listMonsters[numMob].locY] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
						LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1";
						this.world.MarkPosition(new GameManagerRPG.Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
						this.world.MarkPosition(new GameManagerRPG.Point3D(listMonsters[numMob].locX + 1, listMonsters[numMob].locY, 0), true);
						listMonsters[numMob].locX++;
						// Unlike a hunting step, a push moves the transform 64 units at once with
						// no tween, so several cells are covered in a single frame.
						listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x + 64f, listMonsters[numMob].mob.transform.position.y, listMonsters[numMob].mob.transform.position.z);
						listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;
						AudioController.Play("MoveMob");
						listMonsters[numMob].mobAttack = false;
					}
					else
					{
						blocked = true;
					}
					// step also rises on a blocked attempt, but blocked alone is enough to end the
					// loop.
					step++;
				}
				while (!blocked && step <= 3);
			}
		}
		else if (GlobalData.PlayerPosY == listMonsters[numMob].locY & GlobalData.PlayerPosX > listMonsters[numMob].locX)
		{
			inSight = true;
			for (int x = listMonsters[numMob].locX + 1; x < GlobalData.PlayerPosX; x++)
			{
				if (LevelData.dataObjectsLayer[x, GlobalData.PlayerPosY] != "0-0-0-1" || LevelData.dataDarksLayer[x, GlobalData.PlayerPosY] || LevelData.dataTilesLayer[x, GlobalData.PlayerPosY])
				{
					inSight = false;
				}
			}
			if (inSight)
			{
				do
				{
					if (LevelData.dataObjectsLayer[listMonsters[numMob].locX - 1, listMonsters[numMob].locY] == "0-0-0-1" && !LevelData.dataTilesLayer[listMonsters[numMob].locX - 1, listMonsters[numMob].locY])
					{
						LevelData.dataObjectsLayer[listMonsters[numMob].locX - 1, listMonsters[numMob].locY] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
						LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1";
						this.world.MarkPosition(new GameManagerRPG.Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
						this.world.MarkPosition(new GameManagerRPG.Point3D(listMonsters[numMob].locX - 1, listMonsters[numMob].locY, 0), true);
						listMonsters[numMob].locX--;
						listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x - 64f, listMonsters[numMob].mob.transform.position.y, listMonsters[numMob].mob.transform.position.z);
						listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;
						AudioController.Play("MoveMob");
						listMonsters[numMob].mobAttack = false;
					}
					else
					{
						blocked = true;
					}
					step++;
				}
				while (!blocked && step <= 3);
			}
		}
		else if (GlobalData.PlayerPosX == listMonsters[numMob].locX & GlobalData.PlayerPosY < listMonsters[numMob].locY)
		{
			inSight = true;
			for (int y = listMonsters[numMob].locY - 1; y > GlobalData.PlayerPosY; y--)
			{
				if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, y] != "0-0-0-1" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, y] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, y])
				{
					inSight = false;
				}
			}
			if (inSight)
			{
				do
				{
					if (LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY + 1] == "0-0-0-1" && !LevelData.dataTilesLayer[listMonsters[numMob].locX, listMonsters[numMob].locY + 1])
					{
						LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY + 1] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
						LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1";
						this.world.MarkPosition(new GameManagerRPG.Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
						this.world.MarkPosition(new GameManagerRPG.Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY + 1, 0), true);
						listMonsters[numMob].locY++;
						listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x, listMonsters[numMob].mob.transform.position.y + 64f, listMonsters[numMob].mob.transform.position.z);
						listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;
						AudioController.Play("MoveMob");
						listMonsters[numMob].mobAttack = false;
					}
					else
					{
						blocked = true;
					}
					step++;
				}
				while (!blocked && step <= 3);
			}
		}
		else if (GlobalData.PlayerPosX == listMonsters[numMob].locX & GlobalData.PlayerPosY > listMonsters[numMob].locY)
		{
			inSight = true;
			for (int y = listMonsters[numMob].locY + 1; y < GlobalData.PlayerPosY; y++)
			{
				if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, y] != "0-0-0-1" || LevelData.dataDarksLayer[GlobalData.PlayerPosX, y] || LevelData.dataTilesLayer[GlobalData.PlayerPosX, y])
				{
					inSight = false;
				}
			}
			if (inSight)
			{
				do
				{
					if (LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY - 1] == "0-0-0-1" && !LevelData.dataTilesLayer[listMonsters[numMob].locX, listMonsters[numMob].locY - 1])
					{
						LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY - 1] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
						LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1";
						this.world.MarkPosition(new GameManagerRPG.Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
						this.world.MarkPosition(new GameManagerRPG.Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY - 1, 0), true);
						listMonsters[numMob].locY--;
						listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x, listMonsters[numMob].mob.transform.position.y - 64f, listMonsters[numMob].mob.transform.position.z);
						listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;
						AudioController.Play("MoveMob");
						listMonsters[numMob].mobAttack = false;
					}
					else
					{
						blocked = true;
					}
					step++;
				}
				while (!blocked && step <= 3);
			}
		}
		// When the monster is not in line with the player, or the sight line is blocked, the power
		// fails: "NotGood" plays and the method returns without ResetPower, so the power stays
		// selected.
		if (!inSight)
		{
			AudioController.Play("NotGood");
			return;
		}
		// Once sight was clear, the power is spent and reset even if the first cell was blocked
		// and the monster never moved.
		AudioController.Play("PowerSpell");
		ResetPower();
	}
}
