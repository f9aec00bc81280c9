/*
 * Runs the per-turn monster awareness logic and the player's targeted powers on the tile grid.
 * TestMobStatus moves every monster through a state machine: 0 sleeping, 1 awake, 2 alert, 3
 * hunting. A monster rises a state when the player is adjacent or in a clear straight line, and
 * falls back as its mobRound counter runs out; hunting monsters step toward the player or flag an
 * attack. ShowPower and ResetPower select and clear the active power, and GoActivePower sends a
 * clicked cell to resolvers such as ResolveSleep and ResolveRepulse. Every move updates
 * LevelData.dataObjectsLayer, world.MarkPosition, the object name and the sprite position
 * together, so these stay in step.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class GameManagerROGUE : MonoBehaviour {

	/// <summary>
	/// Makes one pass over listMonsters and advances each monster's state by at most one step per
	/// call. The shared anim field is reused as scratch for whichever monster's status animator is
	/// being changed.
	/// </summary>
	private void TestMobStatus(){
		bool test;
		int varX = 0;
		int varY = 0;
		// Nothing happens while cantRun is set or while the Vanish power is active. No monster
		// changes state, and no round counters tick down.
		if(!cantRun){
			if(!GlobalData.POWER_Vanish){
				for (int i = 0; i < listMonsters.Count; ++i) {
					// A monster whose own cell is dark is skipped entirely, including its
					// countdown. Its state and mobRound stay frozen until its cell is no longer
					// dark.
					if(!LevelData.dataDarksLayer[listMonsters[i].locX,listMonsters[i].locY]){
                        // Each case reads and writes mobState, so a monster promoted here is
                        // handled by its new case only on the next call. A monster woken this turn
                        // cannot also turn alert in the same turn.
                        switch (listMonsters[i].mobState){
                        case 0:
							// Wakes a sleeping monster only when the player stands in one of the
							// four orthogonal neighbour cells. The type filter groups as mobType <
							// 6 || (mobType > 7 && mobType <= 9), so types 0–5, 8 and 9 can wake
							// this way, while 6, 7 and 10 and above never leave state 0 through
							// adjacency.
							if(listMonsters[i].locX-1==GlobalData.PlayerPosX &&
								listMonsters[i].locY==GlobalData.PlayerPosY && 
								listMonsters[i].mobState==0 && 
								(listMonsters[i].mobType<6 || listMonsters[i].mobType>7 && listMonsters[i].mobType<=9)){
                                    
								listMonsters[i].mobState = 1;
								anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
								// mobRound is the number of turns the monster stays awake without
								// seeing the player before it falls back to sleep.
								listMonsters[i].mobRound = GlobalData.NbRoundAwake;
								anim.Play("Awake");
							}else if(listMonsters[i].locX+1==GlobalData.PlayerPosX &&
										listMonsters[i].locY==GlobalData.PlayerPosY &&
                                        listMonsters[i].mobState == 0 &&
                                        (listMonsters[i].mobType<6 || listMonsters[i].mobType>7 && listMonsters[i].mobType<=9)){

								listMonsters[i].mobState = 1;
								anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
								listMonsters[i].mobRound = GlobalData.NbRoundAwake;
								anim.Play("Awake");
							}else if(listMonsters[i].locX==GlobalData.PlayerPosX &&
										listMonsters[i].locY-1==GlobalData.PlayerPosY &&
                                        listMonsters[i].mobState == 0 &&
                                        (listMonsters[i].mobType<6 || listMonsters[i].mobType>7 && listMonsters[i].mobType<=9)){

								listMonsters[i].mobState = 1;
								anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
								listMonsters[i].mobRound = GlobalData.NbRoundAwake;
								anim.Play("Awake");
							}else if(listMonsters[i].locX==GlobalData.PlayerPosX && 
										listMonsters[i].locY+1==GlobalData.PlayerPosY &&
                                        listMonsters[i].mobState == 0 &&
                                        (listMonsters[i].mobType < 6 || listMonsters[i].mobType > 7 && listMonsters[i].mobType <= 9))
                            {
								listMonsters[i].mobState = 1;
								anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
								listMonsters[i].mobRound = GlobalData.NbRoundAwake;
								anim.Play("Awake");
							}
							break;
                        case 1:
                            // Line of sight applies only when the player shares the monster's row
                            // or column. A diagonal or offset position leaves test false and falls
                            // through to the countdown.
                            test = false;
                            if (GlobalData.PlayerPosY == listMonsters[i].locY && GlobalData.PlayerPosX > listMonsters[i].locX){
                                //RIGHT
                                test = true;
                                // The scan covers only the cells strictly between the monster and
                                // the player, so neither end cell affects the result. An adjacent
                                // player gives an empty loop and therefore a clear line.
                                for (int j = listMonsters[i].locX + 1; j < GlobalData.PlayerPosX; j++) {
                                    // A cell blocks sight if its object entry differs from the
                                    // value this code writes into vacated cells, or if it is dark,
                                    // or if its tile-layer flag is true. The loop does not break
                                    // early, but one blocking cell is enough to keep test false.
                                    if (LevelData.dataObjectsLayer[j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" ||
                                        LevelData.dataDarksLayer[j, GlobalData.PlayerPosY] ||
                                        LevelData.dataTilesLayer[j, GlobalData.PlayerPosY]) {
                                        test = false;
                                    }
                                }
                            } else if (GlobalData.PlayerPosY == listMonsters[i].locY && GlobalData.PlayerPosX < listMonsters[i].locX) {
                                //LEFT
                                test = true;
                                for (int j = listMonsters[i].locX - 1; j > GlobalData.PlayerPosX; j--) {
                                    if (LevelData.dataObjectsLayer[j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" ||
                                        LevelData.dataDarksLayer[j, GlobalData.PlayerPosY] ||
                                        LevelData.dataTilesLayer[j, GlobalData.PlayerPosY]) {
                                        test = false;
                                    }
                                }
                            } else if (GlobalData.PlayerPosX == listMonsters[i].locX && GlobalData.PlayerPosY > listMonsters[i].locY) {
                                //DOWN
                                test = true;
                                for (int j = listMonsters[i].locY + 1; j < GlobalData.PlayerPosY; j++) {
                                    if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" ||
                                        LevelData.dataDarksLayer[GlobalData.PlayerPosX, j] ||
                                        LevelData.dataTilesLayer[GlobalData.PlayerPosX, j]) {
                                        test = false;
                                    }
                                }
                            } else if (GlobalData.PlayerPosX == listMonsters[i].locX && GlobalData.PlayerPosY < listMonsters[i].locY) {
                                //UP
                                test = true;
                                for (int j = listMonsters[i].locY - 1; j > GlobalData.PlayerPosY; j--) {
                                    if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" ||
                                        LevelData.dataDarksLayer[GlobalData.PlayerPosX, j] ||
                                        LevelData.dataTilesLayer[GlobalData.PlayerPosX, j]) {
                                        test = false;
                                    }
                                }
                            }
                            // Seeing the player promotes an awake monster to alert and resets its
                            // counter to NbRoundAlert.
                            if (test) {
                                listMonsters[i].mobState = 2;
                                listMonsters[i].mobRound = GlobalData.NbRoundAlert;
                                anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
                                anim.Play("Alert");
                            } else {
                                // The countdown runs only while GlobalData.DRAGON is 0. Any other
                                // value holds awake monsters in state 1 indefinitely.
                                if (GlobalData.DRAGON == 0) {
                                    listMonsters[i].mobRound--;
                                    // The check is exact equality. For example, if NbRoundAwake
                                    // were 3, three turns without sight would take the counter
                                    // 3→2→1→0 and put the monster back to sleep.
                                    if (listMonsters[i].mobRound == 0) {
                                        listMonsters[i].mobState = 0;
                                        anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
                                        anim.Play("Sleeping");
                                    }
                                }
                            }
                            break;
                        // Uses the same straight-line test as state 1. Success promotes the
                        // monster to hunting, and failure runs the same DRAGON-gated countdown
                        // back to sleep, not back to awake.
                        case 2:
                            test = false;
                            if (GlobalData.PlayerPosY == listMonsters[i].locY && GlobalData.PlayerPosX > listMonsters[i].locX){
                                //RIGHT
                                test = true;
                                for (int j = listMonsters[i].locX + 1; j < GlobalData.PlayerPosX; j++) {
                                    if (LevelData.dataObjectsLayer[j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" ||
                                        LevelData.dataDarksLayer[j, GlobalData.PlayerPosY] ||
                                        LevelData.dataTilesLayer[j, GlobalData.PlayerPosY]) {
                                        test = false;
                                    }
                                }
                            } else if (GlobalData.PlayerPosY == listMonsters[i].locY && GlobalData.PlayerPosX < listMonsters[i].locX) {
                                //LEFT
                                test = true;
                                for (int j = listMonsters[i].locX - 1; j > GlobalData.PlayerPosX; j--) {
                                    if (LevelData.dataObjectsLayer[j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" ||
                                        LevelData.dataDarksLayer[j, GlobalData.PlayerPosY] ||
                                        LevelData.dataTilesLayer[j, GlobalData.PlayerPosY]) {
                                        test = false;
                                    }
                                }
                            } else if (GlobalData.PlayerPosX == listMonsters[i].locX && GlobalData.PlayerPosY > listMonsters[i].locY) {
                                //DOWN
                                test = true;
                                for (int j = listMonsters[i].locY + 1; j < GlobalData.PlayerPosY; j++) {
                                    if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" ||
                                        LevelData.dataDarksLayer[GlobalData.PlayerPosX, j] ||
                                        LevelData.dataTilesLayer[GlobalData.PlayerPosX, j]) {
                                        test = false;
                                    }
                                }
                            } else if (GlobalData.PlayerPosX == listMonsters[i].locX && GlobalData.PlayerPosY < listMonsters[i].locY) {
                                //UP
                                test = true;
                                for (int j = listMonsters[i].locY - 1; j > GlobalData.PlayerPosY; j--) {
                                    if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" ||
                                        LevelData.dataDarksLayer[GlobalData.PlayerPosX, j] ||
                                        LevelData.dataTilesLayer[GlobalData.PlayerPosX, j]) {
                                        test = false;
                                    }
                                }
                            }
                            if (test) {
                                listMonsters[i].mobState = 3;
                                // The hunt counter is how many turns the monster keeps chasing
                                // after it loses sight of the player.
                                listMonsters[i].mobRound = GlobalData.NbRoundHunt;
                                anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
                                anim.Play("Hunt");
                            } else {
                                if (GlobalData.DRAGON == 0) {
                                    listMonsters[i].mobRound--;
                                    if (listMonsters[i].mobRound == 0) {
                                        listMonsters[i].mobState = 0;
                                        anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
                                        anim.Play("Sleeping");
                                    }
                                }
                            }
                            break;
                        case 3:
                            test = false;
							// varX/varY are reset before the direction tests, so with no aligned
							// direction the step vector stays (0,0). That case is never used for
							// movement, because test is then false.
							varX = 0;
							varY = 0;
                            if (GlobalData.PlayerPosY == listMonsters[i].locY && GlobalData.PlayerPosX > listMonsters[i].locX) {
                                //RIGHT
                                test = true;
                                for (int j = listMonsters[i].locX + 1; j < GlobalData.PlayerPosX; j++) {
                                    if (LevelData.dataObjectsLayer[j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" ||
                                        LevelData.dataDarksLayer[j, GlobalData.PlayerPosY] ||
                                        LevelData.dataTilesLayer[j, GlobalData.PlayerPosY]) {
                                        test = false;
                                    }
                                }
								// When aligned, varX/varY hold the single-cell step toward the
								// player. For example, with the monster at (4,2) and the player at
								// (7,2), the step is (+1,0).
								varX = 1;
								varY = 0;
                            } else if (GlobalData.PlayerPosY == listMonsters[i].locY && GlobalData.PlayerPosX < listMonsters[i].locX) {
                                //LEFT
                                test = true;
                                for (int j = listMonsters[i].locX - 1; j > GlobalData.PlayerPosX; j--) {
                                    if (LevelData.dataObjectsLayer[j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" ||
                                        LevelData.dataDarksLayer[j, GlobalData.PlayerPosY] ||
                                        LevelData.dataTilesLayer[j, GlobalData.PlayerPosY]) {
                                        test = false;
                                    }
                                }
								varX = -1;
								varY = 0;
                            } else if (GlobalData.PlayerPosX == listMonsters[i].locX && GlobalData.PlayerPosY > listMonsters[i].locY) {
                                //DOWN
                                test = true;
                                for (int j = listMonsters[i].locY + 1; j < GlobalData.PlayerPosY; j++) {
                                    if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" ||
                                        LevelData.dataDarksLayer[GlobalData.PlayerPosX, j] ||
                                        LevelData.dataTilesLayer[GlobalData.PlayerPosX, j]) {
                                        test = false;
                                    }
                                }
								varX = 0;
								varY = 1;
                            } else if (GlobalData.PlayerPosX == listMonsters[i].locX && GlobalData.PlayerPosY < listMonsters[i].locY) {
                                //UP
                                test = true;
                                for (int j = listMonsters[i].locY - 1; j > GlobalData.PlayerPosY; j--) {
                                    if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" ||
                                        LevelData.dataDarksLayer[GlobalData.PlayerPosX, j] ||
                                        LevelData.dataTilesLayer[GlobalData.PlayerPosX, j]) {
                                        test = false;
                                    }
                                }
								varX = 0;
								varY = -1;
                            }
                            if (test) {
								// The player sits exactly one step away, so no move is made.
								// mobAttack is raised and the hunt counter is zeroed.
								if(GlobalData.PlayerPosX==listMonsters[i].locX+varX && GlobalData.PlayerPosY==listMonsters[i].locY+varY){
									listMonsters[i].mobAttack = true;
									// With mobRound at 0, the first later turn without sight
									// decrements it to -1. This meets the <= 0 test and drops the
									// monster to alert at once.
									listMonsters[i].mobRound = 0;
								}else{
                                    // Types 6 and 7 are excluded here, so they hunt and can flag
                                    // attacks but never walk toward the player.
                                    if (listMonsters[i].mobType<6 || listMonsters[i].mobType>7){
                                        // The target cell lies strictly between the monster and
                                        // the player, so the clear-line scan has already confirmed
                                        // it holds the vacated-cell value. The monster's own
                                        // object entry is copied forward before its old cell is
                                        // cleared.
                                        LevelData.dataObjectsLayer[listMonsters[i].locX + varX, listMonsters[i].locY + varY] = LevelData.dataObjectsLayer[listMonsters[i].locX, listMonsters[i].locY];
                                        LevelData.dataObjectsLayer[listMonsters[i].locX, listMonsters[i].locY] = "0-0-0-1-0-0-0-0";
                                        // Frees the old cell and occupies the new one in the world
                                        // grid. This must match the object-layer update above.
                                        world.MarkPosition(new Point3D(listMonsters[i].locX, listMonsters[i].locY, 0), false);
                                        world.MarkPosition(new Point3D(listMonsters[i].locX + varX, listMonsters[i].locY + varY, 0), true);
                                        listMonsters[i].locX = listMonsters[i].locX + varX;
                                        listMonsters[i].locY = listMonsters[i].locY + varY;
                                        // The logical location is updated first, so the tween
                                        // target is the new cell times 64 units. The "movemob" id
                                        // lets DOTween address these tweens as a group.
                                        listMonsters[i].mob.transform.DOMove(new Vector3(listMonsters[i].locX * 64, listMonsters[i].locY * 64, listMonsters[i].mob.transform.position.z), 0.1f, true).SetId("movemob");
                                        // Renames the object so its name keeps encoding its
                                        // current cell, in the same "mob_x_y" form used wherever a
                                        // monster moves.
                                        listMonsters[i].mob.name = "mob_" + (listMonsters[i].locX) + "_" + (listMonsters[i].locY);
										AudioController.Play("MoveMob");
										listMonsters[i].mobAttack = false;
                                    }
                                }
                            } else {
                                // Unlike states 1 and 2, this countdown ignores GlobalData.DRAGON.
                                // The test is <= 0 so the zero left by an attack turn still
                                // triggers.
                                listMonsters[i].mobRound--;
                                if (listMonsters[i].mobRound <= 0) {
                                    listMonsters[i].mobState = 2;
                                    // A hunting monster that loses the player drops only to alert,
                                    // not to sleep, with a fresh NbRoundAlert counter.
                                    listMonsters[i].mobRound = GlobalData.NbRoundAlert;
                                    anim = listMonsters[i].mobStatus.GetComponent<tk2dSpriteAnimator>();
                                    anim.Play("Alert");
                                }
								// mobAttack is cleared on every turn without sight, so a stale
								// attack flag does not carry over.
								listMonsters[i].mobAttack = false;
                            }
                            break;
                        }
                    }
				}
			}
		}
	}

	/// <summary>
	/// Selects power powaa (1–20), lighting the spell button and showing that power's icon. Any
	/// other value leaves only the effects of ResetPower.
	/// </summary>
	private void ShowPower(int powaa){
		// Clears every previous power flag and icon first, so switching powers never stacks
		// effects.
		ResetPower();
		switch(powaa){
		case 1:
			GlobalData.activePower = 1;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			// The icon table is zero-based. For example, powaa 3 sets activePower to 3 and shows
			// numberShowSpell[2].
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 2:
			GlobalData.activePower = 2;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 3:
			GlobalData.activePower = 3;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 4:
			GlobalData.activePower = 4;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 5:
			GlobalData.activePower = 5;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 6:
			GlobalData.activePower = 6;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 7:
			GlobalData.activePower = 7;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 8:
			GlobalData.activePower = 8;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 9:
			GlobalData.activePower = 9;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 10:
			GlobalData.activePower = 10;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 11:
			GlobalData.activePower = 11;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 12:
			GlobalData.activePower = 12;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 13:
			GlobalData.activePower = 13;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 14:
			GlobalData.activePower = 14;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 15:
			GlobalData.activePower = 15;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 16:
			GlobalData.activePower = 16;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 17:
			GlobalData.activePower = 17;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 18:
			GlobalData.activePower = 18;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 19:
			GlobalData.activePower = 19;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		case 20:
			GlobalData.activePower = 20;
			SpellButton.GetComponent<tk2dSprite>().color = Color.white;
			SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
			break;
		}
	}

	/// <summary>
	/// Applies the selected power to the cell (powerX, powerY). It dispatches on the alternate
	/// power when altActivated is set and on the main power otherwise.
	/// </summary>
	private void GoActivePower(int powerX, int powerY){
		if(!altActivated){
			// Only powers 1, 4, 6, 10 and 12 resolve here. Power 11 and every other value do
			// nothing, so any cell effect for them happens elsewhere or not at all.
			switch(GlobalData.activePower){
			case 1:
				ResolveSleep(powerX,powerY);
				break;
			case 4:
				ResolveRepulse(powerX,powerY);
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
			case 11:
				break;
			}
		}else{
			// In alternate mode only 6, 10 and 12 resolve. The same resolvers are used as for the
			// main powers.
			switch(GlobalData.activeAltPower){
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
	}

	/// <summary>
	/// Clears every power-related flag and indicator. Which slot is reset depends on altActivated:
	/// either the main power or the alternate power, never both.
	/// </summary>
	private void ResetPower(){
		CursorParticle.SetActive(false);
		GlobalData.POWER_Reach = false;
		GlobalData.POWER_Regen = false;
		GlobalData.POWER_RegenRound = 0;
		GlobalData.POWER_Shot = false;
		GlobalData.POWER_WizardEye = false;
		GlobalData.POWER_FireMissile = false;
		GlobalData.POWER_Teleport = false;
		// Clearing Vanish here lets TestMobStatus process monsters again from its next call
		// onward.
		GlobalData.POWER_Vanish = false;
		GlobalData.POWER_BackStab = false;
		
		// Player colouring is restored only when a player exists and no fight is running.
		if(player!=null && !inFight){ColorRarityPlayer();}

		GlobalData.PowerSpell = false;
		GlobalData.PowerSpellAttack = false;
		if(!altActivated){
			// The main power is reset to 0 and the spell button is dimmed to 20% alpha, with the
			// selection icon set to sprite 69.
			GlobalData.activePower = 0;
			SpellButton.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.2f);
			SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
		}else{
			// In alternate mode only the alternate selection is cleared. GlobalData.activePower
			// keeps its value, so the main power stays selected.
			altActivated = false;
			GlobalData.activeAltPower = 0;
		}
		powerActivated.SetActive(false);
		altPowerAnim1.SetActive(false);
		altPowerAnim2.SetActive(false);
		altPowerAnim3.SetActive(false);
		// Runs last, after every flag has been cleared.
		initFace();
	}

	/// <summary>
	/// Puts the monster on the given cell to sleep at once, whatever state it was in.
	/// </summary>
	private void ResolveSleep(int mobAtX, int mobAtY){
		AudioController.Play("PowerSpell");
		// Finds the monster by grid position. If several match, the last one wins. If none match,
		// numMob keeps whatever value it held before.
		for (int i = 0; i < listMonsters.Count; ++i) {
			if(listMonsters[i].locX==mobAtX && listMonsters[i].locY==mobAtY){
				numMob = i;
			}
		}

		listMonsters[numMob].mobState = 0;
		// Zeroing mobRound matters, because state 0 does not use the counter until the monster is
		// woken again. Waking sets a fresh value.
		listMonsters[numMob].mobRound = 0;
		anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
		anim.Play("Sleeping");
		// The power is consumed after one use.
		ResetPower();
	}

	/// <summary>
	/// Pushes the targeted monster straight away from the player, up to three cells. This happens
	/// only when the player shares its row or column with a clear line between them, judged by the
	/// same scan TestMobStatus uses.
	/// </summary>
	private void ResolveRepulse(int mobAtX, int mobAtY){
        bool stop = false;
        // varXpos starts at 1 and rises once per loop pass. With the <= 3 bound, the do-while runs
        // at most three times, giving a push of at most three cells.
        int varXpos = 1;
        bool test;

		for (int i = 0; i < listMonsters.Count; ++i) {
			if(listMonsters[i].locX==mobAtX && listMonsters[i].locY==mobAtY){
				numMob = i;
			}
		}

        test = false;
        // Each branch pairs a player-side test with a push in the opposite direction. A player to
        // the left pushes the monster right, and so on for the other sides.
        if (GlobalData.PlayerPosY == listMonsters[numMob].locY && GlobalData.PlayerPosX < listMonsters[numMob].locX) {
            //LEFT
            test = true;
            for (int j = listMonsters[numMob].locX - 1; j > GlobalData.PlayerPosX; j--) {
                if (LevelData.dataObjectsLayer[j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" ||
                    LevelData.dataDarksLayer[j, GlobalData.PlayerPosY] ||
                    LevelData.dataTilesLayer[j, GlobalData.PlayerPosY]) {
                    test = false;
                }
            }
            // Only a clear line leads to a push. A blocked or unaligned target leaves the monster
            // in place.
            if (test) {
                // RIGHT
                do {
                    // Each step needs the next cell to hold the vacated-cell value and a false
                    // tile flag. Darkness is not checked here, unlike the line-of-sight scan.
                    if (LevelData.dataObjectsLayer[listMonsters[numMob].locX+1,listMonsters[numMob].locY]=="0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[listMonsters[numMob].locX + 1, listMonsters[numMob].locY]){
						LevelData.dataObjectsLayer[listMonsters[numMob].locX+1,listMonsters[numMob].locY] = LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY];
						LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY] = "0-0-0-1-0-0-0-0";

						world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
						world.MarkPosition(new Point3D(listMonsters[numMob].locX + 1, listMonsters[numMob].locY, 0), true);

						listMonsters[numMob].locX = listMonsters[numMob].locX+1;
						// The sprite jumps 64 units without a tween. Relative offsets keep it on
						// the cell grid only while it already sits at locX * 64.
						listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x+64,listMonsters[numMob].mob.transform.position.y,listMonsters[numMob].mob.transform.position.z);
                        listMonsters[numMob].mob.name = "mob_" + (listMonsters[numMob].locX) + "_" + (listMonsters[numMob].locY);
						AudioController.Play("MoveMob");
						listMonsters[numMob].mobAttack = false;
					}else{
						// The first blocked cell ends the push. For example, with two free cells
						// then a wall, passes 1 and 2 move the monster and pass 3 stops it, for a
						// net push of two cells.
						stop = true;
					}
					varXpos++;
				}while(!stop && varXpos<=3);
            }
        } else if (GlobalData.PlayerPosY == listMonsters[numMob].locY && GlobalData.PlayerPosX > listMonsters[numMob].locX) {
            //RIGHT
            test = true;
            for (int j = listMonsters[numMob].locX + 1; j < GlobalData.PlayerPosX; j++) {
                if (LevelData.dataObjectsLayer[j, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0" ||
                    LevelData.dataDarksLayer[j, GlobalData.PlayerPosY] ||
                    LevelData.dataTilesLayer[j, GlobalData.PlayerPosY]) {
                    test = false;
                }
            }
            if (test) {
                // LEFT
                do {
                    // Mirror of the rightward push: the same free-cell test, one cell to the left.
                    if (LevelData.dataObjectsLayer[listMonsters[numMob].locX-1,listMonsters[numMob].locY]=="0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[listMonsters[numMob].locX - 1, listMonsters[numMob].locY]){
						LevelData.dataObjectsLayer[listMonsters[numMob].locX-1,listMonsters[numMob].locY] = LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY];
						LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY] = "0-0-0-1-0-0-0-0";

						world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
						world.MarkPosition(new Point3D(listMonsters[numMob].locX - 1, listMonsters[numMob].locY, 0), true);

						listMonsters[numMob].locX = listMonsters[numMob].locX-1;
						listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x-64,listMonsters[numMob].mob.transform.position.y,listMonsters[numMob].mob.transform.position.z);
                        listMonsters[numMob].mob.name = "mob_" + (listMonsters[numMob].locX) + "_" + (listMonsters[numMob].locY);
						AudioController.Play("MoveMob");
						listMonsters[numMob].mobAttack = false;
					}else{
						stop = true;
					}
					varXpos++;
				}while(!stop && varXpos<=3);
            }
        } else if (GlobalData.PlayerPosX == listMonsters[numMob].locX && GlobalData.PlayerPosY < listMonsters[numMob].locY) {
            //UP
            test = true;
            for (int j = listMonsters[numMob].locY - 1; j > GlobalData.PlayerPosY; j--) {
                if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" ||
                    LevelData.dataDarksLayer[GlobalData.PlayerPosX, j] ||
                    LevelData.dataTilesLayer[GlobalData.PlayerPosX, j]) {
                    test = false;
                }
            }
            if (test) {
                // DOWN
                do {
                    // Moving toward a higher locY raises transform y by 64. This matches the locY
                    // * 64 placement used when hunting monsters move.
                    if (LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY+1]=="0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[listMonsters[numMob].locX, listMonsters[numMob].locY + 1]){
						LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY+1] = LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY];
						LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY] = "0-0-0-1-0-0-0-0";

						world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
						world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY + 1, 0), true);

						listMonsters[numMob].locY = listMonsters[numMob].locY+1;
						listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x,listMonsters[numMob].mob.transform.position.y+64,listMonsters[numMob].mob.transform.position.z);
                        listMonsters[numMob].mob.name = "mob_" + (listMonsters[numMob].locX) + "_" + (listMonsters[numMob].locY);
						AudioController.Play("MoveMob");
						listMonsters[numMob].mobAttack = false;
					}else{
						stop = true;
					}
					varXpos++;
				}while(!stop && varXpos<=3);
            }
        } else if (GlobalData.PlayerPosX == listMonsters[numMob].locX && GlobalData.PlayerPosY > listMonsters[numMob].locY) {
            //DOWN
            test = true;
            for (int j = listMonsters[numMob].locY + 1; j < GlobalData.PlayerPosY; j++) {
                if (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, j] != "0-0-0-1-0-0-0-0" ||
                    LevelData.dataDarksLayer[GlobalData.PlayerPosX, j] ||
                    LevelData.dataTilesLayer[GlobalData.PlayerPosX, j]) {
                    test = false;
                }
            }
            if (test) {
                // UP
                do {
                    // Mirror of the downward-index push, stepping locY down by one while the next
                    // cell is free.
                    if (LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY-1]=="0-0-0-1-0-0-0-0" && !LevelData.dataTilesLayer[listMonsters[numMob].locX, listMonsters[numMob].locY - 1]){
						LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY-1] = LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY];
						LevelData.dataObjectsLayer[listMonsters[numMob].locX,listMonsters[numMob].locY] = "0-0-0-1-0-0-0-0";

						world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
						world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY - 1, 0), true);

						listMonsters[numMob].locY = listMonsters[numMob].locY-1;
						listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x,listMonsters[numMob].mob.transform.position.y-64,listMonsters[numMob].mob.transform.position.z);
                        listMonsters[numMob].mob.name = "mob_" + (listMonsters[numMob].locX) + "_" + (listMonsters[numMob].locY);
						AudioController.Play("MoveMob");
						listMonsters[numMob].mobAttack = false;
					}else{
						stop = true;
					}varXpos++;
				}while(!stop && varXpos<=3);
            }
        }

        // The result depends on test, the line-of-sight outcome, and not on whether the monster
        // moved. An aligned target with its first push cell blocked still counts as a success.
        if (!test)
            AudioController.Play("NotGood");
        else {
            AudioController.Play("PowerSpell");
            // A success consumes the power.
            ResetPower();
        }
    }

}
