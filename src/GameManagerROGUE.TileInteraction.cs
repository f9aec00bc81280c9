/*
 * Resolves a player step onto grid cell (movex, movey) and rebuilds terrain tiles around a point;
 * it also handles the restart and main-menu buttons. takeItem reads the target cell's code into
 * values and the current cell's tag and number into indexTest. It updates the string grid
 * LevelData.dataObjectsLayer and the GameObject grid objectsLayer, and applies the cell's effect:
 * consumables, traps, keyed doors, NPC dialogs, fire, inventory items or teleporters. It then
 * moves the player or cancels the move, and runs a second switch on the same code for sounds, UI
 * and deferred trap or teleport fields. EraseQuadTiles and DrawQuadTiles work on the same four
 * tilesLayer cells, so erasing must come before drawing.
 */
using UnityEngine;

public partial class GameManagerROGUE : MonoBehaviour
{
	private void takeItem (int movex, int movey)
	{
		// Set only by code 33 (fire). After the move, the target cell is then rewritten as a wall
		// and TestFire(1) runs.
		bool setWall = false;
		// Reactivates the target cell's object before any branch below zooms it and destroys it.
		objectsLayer [movex, movey].SetActive(true);
		DestroyTagObjects("path");
		
		float x = (movex)*64;
		float y = (movey)*64;
		bool move = true;
		
		// testValues fills values for the target cell, and values[1] selects every branch below.
		// testIndex fills indexTest for the cell the player is leaving.
		testValues(movex,movey);
		testIndex(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		
		// The cell being left is reset to the empty-floor string unless it holds ITEM 6–10, ITEM
		// 17–23 or WALL 2–3, so temples, shops, traps, teleporters, panels and fire walls stay on
		// the map. Single & does not short-circuit, so indexTest[1] is parsed for every tag and
		// must always be numeric.
		if(!(indexTest[0] == "ITEM" & (int.Parse(indexTest[1]) >=6 & int.Parse(indexTest[1]) <=10)) && 
		   !(indexTest[0] =="ITEM" & (int.Parse(indexTest[1]) >=17 & int.Parse(indexTest[1]) <=23)) &&
		   !(indexTest[0] =="WALL" & (int.Parse(indexTest[1]) >=2 & int.Parse(indexTest[1]) <=3)))
		{
			LevelData.dataObjectsLayer [GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1-0-0-0-0";
		}
		
		
		// This is parsed as values[1] < 6 || (12 | 14 | 16), so it covers codes 0–5 and the three
		// keys. These codes are consumed: the cell becomes the player and its icon is removed.
		if (values [1] < 6 || values [1] == 12 | values [1] == 14 | values [1] == 16) {
			
			int playerx = movex;
			int playery = movey;
			// The player marker string is written into the target cell. Every branch that lets the
			// player through repeats this write.
			LevelData.dataObjectsLayer [playerx, playery] = "PLAYER-0-1-0-0-0-0-0-0";
			
			//TEST ICON AFTER NAKED PLAYER RETURN
			
			GameObject playerIcon = objectsLayer [playerx, playery];
			// The icon gets a ZoomIcon component and is pulled to z -5, in front of the board. It
			// is destroyed one second later, and the map string no longer refers to it.
			ZoomIcon zoom = playerIcon.AddComponent<ZoomIcon> ();
			playerIcon.transform.position = new Vector3 (playerIcon.transform.position.x, playerIcon.transform.position.y, -5);
			Destroy (playerIcon, 1);
			// MarkPosition(..., false) is called on the world for the cell the player now
			// occupies.
			world.MarkPosition (new Point3D (movex, movey, 0), false);
			
		} 
		else if (values [1] == 8) {
			// Code 8 (weakness trap) adds a weakness stack and redraws the face. It lowers the
			// attack bonus by 1 with ResistWeakness and by 2 without it.
			GlobalData.WEAKNESS_FORCE++;
			initFace();
			if(GlobalData.ResistWeakness){
				GlobalData.PLAYER_ATTACK_BONUS--;
			}else{
				GlobalData.PLAYER_ATTACK_BONUS-=2;
			}
			
			// Each bonus point is worth 10% of base plus equipment attack. Example: attack 10,
			// equip 4, bonus -2 gives 14 * -20 / 100 = -2.8, so the total is 14 - 2.8 = 11.2.
			float bonusrestore = ((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP)*(GlobalData.PLAYER_ATTACK_BONUS*10f)/100f);
			GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + bonusrestore;
			
			UIManagerROGUE.Instance.WeaknessMalus();
			
			// Stepping on any damaging trap cancels an active Vanish power through ResetPower.
			if (GlobalData.POWER_Vanish) {
				ResetPower();
			}
			
			world.MarkPosition (new Point3D (movex, movey, 0), false);
			
			int playerx = movex;
			int playery = movey;
			LevelData.dataObjectsLayer [playerx, playery] = "PLAYER-0-1-0-0-0-0-0-0";
			
			//TEST ICON AFTER NAKED PLAYER RETURN
			
			GameObject playerIcon = objectsLayer [playerx, playery];
			ZoomIcon zoom = playerIcon.AddComponent<ZoomIcon> ();
			playerIcon.transform.position = new Vector3 (playerIcon.transform.position.x, playerIcon.transform.position.y, -5);
			Destroy (playerIcon, 1);
			
		} else if (values [1] == 9) {
			
			// Code 9 deals direct trap damage. The table is indexed by DUNGEON_MINIZONE - 1, so
			// minizone 1 reads entry 0 and minizone must be at least 1.
			GlobalData.PLAYER_LIFE -= LevelData.DamageTraps [GlobalData.DUNGEON_MINIZONE - 1];
			GlobalData.statTotalReceive +=  LevelData.DamageTraps [GlobalData.DUNGEON_MINIZONE - 1];
			world.MarkPosition (new Point3D (movex, movey, 0), false);
			
			// KillType 6 is recorded when life reaches zero or below, but the step still completes
			// normally.
			if (GlobalData.PLAYER_LIFE  <= 0) {
				GlobalData.KillType = 6;
			}
			
			int playerx = movex;
			int playery = movey;
			LevelData.dataObjectsLayer [playerx, playery] = "PLAYER-0-1-0-0-0-0-0-0";
			
			//TEST ICON AFTER NAKED PLAYER RETURN
			
			GameObject playerIcon = objectsLayer [playerx, playery];
			ZoomIcon zoom = playerIcon.AddComponent<ZoomIcon> ();
			playerIcon.transform.position = new Vector3 (playerIcon.transform.position.x, playerIcon.transform.position.y, -5);
			Destroy (playerIcon, 1);
			if (GlobalData.POWER_Vanish) {
				ResetPower();
			}
			
		} else if (values [1] == 10) {
			// The index simplifies to 3 * (minizone - 1): minizone 1 reads entry 0 and minizone 2
			// reads entry 3, so only every third entry of DamagePoison is used.
			int currentPoison = LevelData.DamagePoison [1 + 3 * (GlobalData.DUNGEON_MINIZONE - 1) - 1];
			// Poison damage lands only when this zone's poison is stronger than the current
			// POISON_POWER. A weaker or equal poison just refreshes the status below. KillType 5
			// marks death by poison.
			if (currentPoison > GlobalData.POISON_POWER) {
				GlobalData.POISON_POWER = currentPoison;
				GlobalData.PLAYER_LIFE -= LevelData.DamageTrapsPoison [GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.statTotalReceive +=  LevelData.DamageTrapsPoison [GlobalData.DUNGEON_MINIZONE - 1];
				
				if (GlobalData.PLAYER_LIFE  <= 0) {
					GlobalData.KillType = 5;
				}
				
				if (GlobalData.POWER_Vanish) {
					ResetPower();
				}
				
			}
			
			// These steps run whether or not damage was dealt: the player is flagged poisoned, a
			// stack is added, the face is redrawn and POISON_ROUND is reset to the full
			// NbRoundPoison.
			GlobalData.isPoisoned = true; //TO YELLOW UI LIFE BAR ==========!!!!
			GlobalData.POISON_FORCE++;
			initFace();
			GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;
			UIManagerROGUE.Instance.PoisonMalus ();
			world.MarkPosition (new Point3D (movex, movey, 0), false);
			
			int playerx1 = movex;
			int playery1 = movey;
			LevelData.dataObjectsLayer [playerx1, playery1] = "PLAYER-0-1-0-0-0-0-0-0";
			
			//TEST ICON AFTER NAKED PLAYER RETURN
			
			GameObject playerIcon1 = objectsLayer [playerx1, playery1];
			ZoomIcon zoom1 = playerIcon1.AddComponent<ZoomIcon> ();
			playerIcon1.transform.position = new Vector3 (playerIcon1.transform.position.x, playerIcon1.transform.position.y, -5);
			Destroy (playerIcon1, 1);
			
		} else if (values [1] == 24 || values [1] == 25 || values [1] == 26) {
			
			// Codes 24–26 remove the item from the map before the inventory check. With a full
			// inventory the item is gone and only the FireOff sound plays.
			int playerx = movex;
			int playery = movey;
			LevelData.dataObjectsLayer [playerx, playery] = "PLAYER-0-1-0-0-0-0-0-0";
			
			//TEST ICON AFTER NAKED PLAYER RETURN
			
			GameObject playerIcon = objectsLayer [playerx, playery];
			ZoomIcon zoom = playerIcon.AddComponent<ZoomIcon> ();
			playerIcon.transform.position = new Vector3 (playerIcon.transform.position.x, playerIcon.transform.position.y, -5);
			Destroy (playerIcon, 1);
			world.MarkPosition (new Point3D (movex, movey, 0), false);
			
			if (!GlobalData.InventoryFull) {
				AudioController.Play("PickItem");
				// The item type and the cell's third field, values[2], are passed to the
				// inventory.
				InventoryROGUE.Instance.AddItem (values [1],values [2]);
			} else {
				AudioController.Play("FireOff");
			}
			
		} else if (values [1] == 28) {
			// Codes 28–32 open one of five NPC panels and hide the main UI and equipment bars.
			// questionAsk is set while the panel is open.
			AudioController.Play("Read");
			GlobalData.questionAsk = true;
			
			Npc1.SetActive(true);
			Npc1TXT.SetActive(true);
			UIHOLD.SetActive(false);
			EQUIPEHOLD.SetActive(false);
			
			// Fills the NPC panel from the cell's position.
			FillUpNpc1(movex,movey);
			
			// The player stays on the current cell. The no-move branch below therefore also runs,
			// which plays DoorClosed.
			move = false;
			
			// The NPC cell is stored in npcx and npcy.
			npcx = movex;
			npcy = movey;
			
			// In a multi-step move (moreThanOne), the smooth move is finished here.
			if (moreThanOne) {
				FinishMovePlayer (smoothMove);
			}
		} else if (values [1] == 29) {
			AudioController.Play("Read");
			GlobalData.questionAsk = true;
			
			Npc2.SetActive(true);
			Npc2TXT.SetActive(true);
			UIHOLD.SetActive(false);
			EQUIPEHOLD.SetActive(false);
			
			FillUpNpc2(movex,movey);
			
			move = false;
			
			npcx = movex;
			npcy = movey;
			
			if (moreThanOne) {
				FinishMovePlayer (smoothMove);
			}
		} else if (values [1] == 30) {
			AudioController.Play("Read");
			GlobalData.questionAsk = true;
			
			Npc3.SetActive(true);
			Npc3TXT.SetActive(true);
			UIHOLD.SetActive(false);
			EQUIPEHOLD.SetActive(false);
			
			FillUpNpc3(movex,movey);
			
			move = false;
			
			npcx = movex;
			npcy = movey;
			
			if (moreThanOne) {
				FinishMovePlayer (smoothMove);
			}
		} else if (values [1] == 31) {
			AudioController.Play("Read");
			GlobalData.questionAsk = true;
			
			Npc4.SetActive(true);
			Npc4TXT.SetActive(true);
			UIHOLD.SetActive(false);
			EQUIPEHOLD.SetActive(false);
			
			FillUpNpc4(movex,movey);
			
			move = false;
			
			npcx = movex;
			npcy = movey;
			
			if (moreThanOne) {
				FinishMovePlayer (smoothMove);
			}
		} else if (values [1] == 32) {
			AudioController.Play("Read");
			GlobalData.questionAsk = true;
			
			Npc5.SetActive(true);
			Npc5TXT.SetActive(true);
			UIHOLD.SetActive(false);
			EQUIPEHOLD.SetActive(false);
			
			FillUpNpc5(movex,movey);
			
			move = false;
			
			npcx = movex;
			npcy = movey;
			
			if (moreThanOne) {
				FinishMovePlayer (smoothMove);
			}
		} else if (values [1] == 33) {
			
			// Code 33 spawns fire and lets the player through. The PLAYER string written next is
			// replaced by "WALL-2-0-0" after the move, and the check at the top of the method
			// keeps that wall when the player leaves.
			setWall = true;
			CreateFire (movex, movey);
			
			int playerx = movex;
			int playery = movey;
			LevelData.dataObjectsLayer [playerx, playery] = "PLAYER-0-1-0-0-0-0-0-0";
			
			//TEST ICON AFTER NAKED PLAYER RETURN
			
			GameObject playerIcon = objectsLayer [playerx, playery];
			ZoomIcon zoom = playerIcon.AddComponent<ZoomIcon> ();
			playerIcon.transform.position = new Vector3 (playerIcon.transform.position.x, playerIcon.transform.position.y, -5);
			Destroy (playerIcon, 1);
			
		} else if (values [1] == 11) {
			// Doors 11, 13 and 15 need keys from doorsKey[0], [1] and [2]. Those counters are
			// filled by key codes 12, 14 and 16 in the switch below. allDOORS opens any door
			// without spending a key.
			if (GlobalData.doorsKey [0] > 0 || GlobalData.allDOORS) {
				
				if (!GlobalData.allDOORS) {
					GlobalData.doorsKey [0]--;
				}
				// ShowKey takes the key index plus one, so 1–3.
				UIManagerROGUE.Instance.ShowKey (1);
				int playerx = movex;
				int playery = movey;
				
				world.MarkPosition (new Point3D (movex, movey, 0), false);
				
				AudioController.Play("OpenDoor");
				
				LevelData.dataObjectsLayer [playerx, playery] = "PLAYER-0-1-0-0-0-0-0-0";
				
				//TEST ICON AFTER NAKED PLAYER RETURN
				
				GameObject playerIcon = objectsLayer [playerx, playery];
				ZoomIcon zoom = playerIcon.AddComponent<ZoomIcon> ();
				playerIcon.transform.position = new Vector3 (playerIcon.transform.position.x, playerIcon.transform.position.y, -5);
				Destroy (playerIcon, 1);
			} else {
				// Without a key the move is cancelled and the DoorClosed sound plays below.
				move = false;
			}
		} else if (values [1] == 13) {
			if (GlobalData.doorsKey [1] > 0 || GlobalData.allDOORS) {
				if (!GlobalData.allDOORS) {
					GlobalData.doorsKey [1]--;
				}
				UIManagerROGUE.Instance.ShowKey (2);
				int playerx = movex;
				int playery = movey;
				
				world.MarkPosition (new Point3D (movex, movey, 0), false);
				
				AudioController.Play("OpenDoor");
				
				LevelData.dataObjectsLayer [playerx, playery] = "PLAYER-0-1-0-0-0-0-0-0";
				
				//TEST ICON AFTER NAKED PLAYER RETURN
				
				GameObject playerIcon = objectsLayer [playerx, playery];
				ZoomIcon zoom = playerIcon.AddComponent<ZoomIcon> ();
				playerIcon.transform.position = new Vector3 (playerIcon.transform.position.x, playerIcon.transform.position.y, -5);
				Destroy (playerIcon, 1);
			} else {
				move = false;
			}
		} else if (values [1] == 15) {
			if (GlobalData.doorsKey [2] > 0 || GlobalData.allDOORS) {
				if (!GlobalData.allDOORS) {
					GlobalData.doorsKey [2]--;
				}
				UIManagerROGUE.Instance.ShowKey (3);
				int playerx = movex;
				int playery = movey;
				
				world.MarkPosition (new Point3D (movex, movey, 0), false);
				
				AudioController.Play("OpenDoor");
				
				LevelData.dataObjectsLayer [playerx, playery] = "PLAYER-0-1-0-0-0-0-0-0";
				
				//TEST ICON AFTER NAKED PLAYER RETURN
				
				GameObject playerIcon = objectsLayer [playerx, playery];
				ZoomIcon zoom = playerIcon.AddComponent<ZoomIcon> ();
				playerIcon.transform.position = new Vector3 (playerIcon.transform.position.x, playerIcon.transform.position.y, -5);
				Destroy (playerIcon, 1);
			} else {
				move = false;
			}
		}
		
		
		
		// Only cells that were not blocked reach this block: NPCs and locked doors skip it.
		if (move) {  //CAN PLAYER GO THERE ?
			
			
			// The stored position is updated before movePosition and MoveCam run.
			GlobalData.PlayerPosX = movex;
			GlobalData.PlayerPosY = movey;
			
			// Any DOTween tween with id "HitPlayer" is forced to its end before the player moves.
			DG.Tweening.DOTween.Complete("HitPlayer");
			// A multi-step move also has FinishMovePlayer called with the smoothMove setting.
			if (moreThanOne) {
				movePosition (movex, movey);
				FinishMovePlayer (smoothMove);
			} else {
				movePosition (movex, movey);
			}
			
			float lifeLevel = GlobalData.PLAYER_LIFE;

			MoveCam ();
			
			
			testQuadDark ();
			
			// This must follow the move. Otherwise the PLAYER string written by the fire branch
			// would overwrite the wall.
			if (setWall) {
				LevelData.dataObjectsLayer [movex, movey] = "WALL-2-0-0";
				TestFire (1);
			}
			
			// Life text and bar are refreshed after trap damage. indexTest is then re-read for the
			// new position.
			UIManagerROGUE.Instance.UpdateLife();
			UIManagerROGUE.Instance.UpdateLifeBar();
			
			
			testIndex(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		} else {  //NO TELEPORT OR TRIGGER TEST !
			AudioController.Play("DoorClosed");
			if (moreThanOne) {
				FinishMovePlayer (smoothMove);
			}
		}
		
		
		
		// A second switch on the same code runs after the move or refusal. It plays feedback,
		// changes stats and opens shop or temple UI. Traps and teleports here mostly set fields
		// rather than acting at once.
		switch (values [1]) {		
		
		case 0:
			AudioController.Play("PickItem");
			UIManagerROGUE.Instance.TakeSpell ();
			break;
		case 1:
			AudioController.Play("PickItem");
			UIManagerROGUE.Instance.TakeChicken ();
			break;
		case 2:
			AudioController.Play("PickItem");
			UIManagerROGUE.Instance.TakeManaCharm ();
			break;
		case 3:
			AudioController.Play("PickItem");
			// An attack boost raises the base and the total by 1 and counts it in
			// RogueBonusAttack. The weakness formula is not re-run.
			GlobalData.RogueBonusAttack++;
			GlobalData.PLAYER_ATTACK++;
			GlobalData.PLAYER_ATTACK_TOTAL++;
			UIManagerROGUE.Instance.TakeAttackBoost ();
			break;
		case 4:
			AudioController.Play("PickItem");
			GlobalData.RogueBonusDefense++;
			GlobalData.PLAYER_DEFENSE++;
			GlobalData.PLAYER_DEFENSE_TOTAL++;
			UIManagerROGUE.Instance.TakeDefenseBoost ();
			break;
		case 5:
			AudioController.Play("PickItem");
			// Gold is capped at 999. Example: 950 + 80 = 1030, which is clamped to 999.
			GlobalData.PLAYER_GOLD += 80;
			if (GlobalData.PLAYER_GOLD > 999) {
				GlobalData.PLAYER_GOLD = 999;
			}
			UIManagerROGUE.Instance.ShowOverGold();
			break;
		case 6:
			// The temple, shop and panel codes (6, 7 and 23) only open their UI while life is
			// above zero.
			if(GlobalData.PLAYER_LIFE>0){
				AudioController.Play("Temple");
				GlobalData.questionAsk = true;
				UIManagerROGUE.Instance.ShowTemple ();
			}
			break;
		case 7:
			if(GlobalData.PLAYER_LIFE>0){
				AudioController.Play("Shop");
				GlobalData.questionAsk = true;
				UIManagerROGUE.Instance.ShowShop ();
			}
			break;
		case 8:
			
			// The gasp sound is skipped only when the class is 2 and seeTRAPS is true. The sound
			// is pitched from PLAYER_PITCH. Traps 9 and 10 use the same test with classes 3 and 1.
			if (GlobalData.PLAYER_CLASSNUM != 2 || GlobalData.seeTRAPS == false) {
				AudioObject audiox = AudioController.Play("Gasp"+GlobalData.PLAYER_GENDER);
				if(audiox!=null) audiox.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			}
				
			// The hit is not animated here. AnimeHitPlayer, goPlaceEffect and toPlaySound record
			// it.
			AnimeHitPlayer = true; 
			
			goPlaceEffect = 12;
			toPlaySound = 2;
			
			
			
			break;
		case 9:
			
			
			if (GlobalData.PLAYER_CLASSNUM != 3 || GlobalData.seeTRAPS == false) {
				AudioObject audiox = AudioController.Play("Gasp"+GlobalData.PLAYER_GENDER); 
				if(audiox!=null) audiox.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			}
			
			AnimeHitPlayer = true; 
			// toModifLife repeats the DamageTraps entry that was already subtracted from life
			// above.
			toModifLife = LevelData.DamageTraps [GlobalData.DUNGEON_MINIZONE - 1];
			goPlaceEffect = 11;
			toPlaySound = 3;
			break;
		case 10:
			
			if (GlobalData.PLAYER_CLASSNUM != 1 || GlobalData.seeTRAPS == false) {
				AudioObject audiox = AudioController.Play("Gasp"+GlobalData.PLAYER_GENDER); 
				if(audiox!=null) audiox.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			}
				
			AnimeHitPlayer = true; 
			
			goPlaceEffect = 13;
			toPlaySound = 4;
			// This is the poison trap damage value. It is set even when the POISON_POWER test
			// above dealt no damage.
			toModifLife = LevelData.DamageTrapsPoison [GlobalData.DUNGEON_MINIZONE - 1];
			
			break;
		case 12:
			AudioController.Play("PickItem");
			// Keys 12, 14 and 16 add to the counters that doors 11, 13 and 15 spend.
			GlobalData.doorsKey [0]++;
			UIManagerROGUE.Instance.ShowKey (1);
			break;
		case 14:
			AudioController.Play("PickItem");
			GlobalData.doorsKey [1]++;
			UIManagerROGUE.Instance.ShowKey (2);
			break;
		case 16:
			AudioController.Play("PickItem");
			GlobalData.doorsKey [2]++;
			UIManagerROGUE.Instance.ShowKey (3);
			break;
		case 23:
			if(GlobalData.PLAYER_LIFE>0){
				AudioController.Play("Read");
				UIManagerROGUE.Instance.ShowPanel (values [2]);
			}
			break;
		case 17:
			// Teleporter pads come in pairs, and each one targets its partner's index: 17 goes to
			// 1, 18 to 0, 19 to 3, 20 to 2, 21 to 5 and 22 to 4. Each pad is gated by its
			// teleportNA/NB flag. toPlaySound is set to 5 even when the flag is false.
			toPlaySound = 5;
			if (teleport1B) {
				// A single step teleports at once. A multi-step move stores the destination in
				// toGoTeleport instead.
				if (!moreThanOne) {
					GoTeleport (1);
				}else{
					toGoTeleport = 1;
				}
			}
			break;
		case 18:
			toPlaySound = 5;
			if (teleport1A) {
				if (!moreThanOne) {
					GoTeleport (0);
				}else{
					toGoTeleport = 0;
				}
			}
			break;
		case 19:
			toPlaySound = 5;
			if (teleport2B) {
				if (!moreThanOne) {
					GoTeleport (3);
				}else{
					toGoTeleport = 3;
				}
			}
			break;
		case 20:
			toPlaySound = 5;
			if (teleport2A) {
				if (!moreThanOne) {
					GoTeleport (2);
				}else{
					toGoTeleport = 2;
				}
			}
			break;
		case 21:
			toPlaySound = 5;
			if (teleport3B) {
				if (!moreThanOne) {
					GoTeleport (5);
				}else{
					toGoTeleport = 5;
				}
			}
			break;
		case 22:
			toPlaySound = 5;
			if (teleport3A) {
				if (!moreThanOne) {
					GoTeleport (4);
				}else{
					toGoTeleport = 4;
				}
			}
			break;
		case 27:
			// Code 27 moves the player to the next level.
			AudioController.Play("Teleport");
			GoTeleportNextLevel ();
			break;
		}
		
		// Runs for every code, including blocked moves.
		TestMobStatus ();
	}
	
	/// <summary>
	/// The loop's upper bounds are exclusive, so it destroys exactly four entries: (quadX-1..quadX,
	/// quadY-1..quadY). Example: (5,7) clears (4,6), (4,7), (5,6) and (5,7). quadX and quadY must
	/// be at least 1.
	/// </summary>
	private void EraseQuadTiles (int quadX, int quadY)
	{
		for (int i=quadX-1; i<quadX+1; i++) {
			for (int j=quadY-1; j<quadY+1; j++) {
				Destroy (tilesLayer [i, j]);
			}
		}		
	}
	
	/// <summary>
	/// Rebuilds the same four cells as EraseQuadTiles. Each cell's prefab is chosen from its four
	/// corner flags in dataTilesLayer, so reads reach index quadX+1 and quadY+1.
	/// </summary>
	private void DrawQuadTiles (int quadX, int quadY)
	{
		for (int i=quadX-1; i<quadX+1; i++) {
			for (int j=quadY-1; j<quadY+1; j++) {
				
				
				// The corners are read in the order (i,j), (i+1,j), (i,j+1) and (i+1,j+1).
				// Example: only (i+1,j+1) set gives pattern SE only, which uses prefab 1.
				bool northWest = LevelData.dataTilesLayer [i, j];
				bool northEast = LevelData.dataTilesLayer [i + 1, j];
				bool southWest = LevelData.dataTilesLayer [i, j + 1];
				bool southEast = LevelData.dataTilesLayer [i + 1, j + 1];
				
				// Fifteen of the sixteen corner patterns have a prefab, with all four set using
				// prefab 14. All four clear creates nothing and leaves tilesLayer[i,j] as it was.
				if (northWest && !northEast && southWest && southEast) {
					tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [4], transform.position, transform.rotation) as GameObject;
					tilesLayer [i, j].name = "tile_" + i + "_" + j;
					// Each tile is centred in its 64-unit cell, so i = 4 gives x = 288. Depth
					// comes from GlobalData.calcZ.
					tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
					// Each draw overwrites tilesLayer[i,j] without destroying the old object, so
					// EraseQuadTiles must run first.
					tilesLayer [i, j].tag = "tile";
				} else if (!northWest && northEast && southWest && southEast) {
					tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [5], transform.position, transform.rotation) as GameObject;
					tilesLayer [i, j].name = "tile_" + i + "_" + j;
					tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
					tilesLayer [i, j].tag = "tile";
				} else if (northWest && northEast && !southWest && southEast) {
					tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [6], transform.position, transform.rotation) as GameObject;
					tilesLayer [i, j].name = "tile_" + i + "_" + j;
					tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
					tilesLayer [i, j].tag = "tile";
				} else if (northWest && northEast && southWest && !southEast) {
					tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [7], transform.position, transform.rotation) as GameObject;
					tilesLayer [i, j].name = "tile_" + i + "_" + j;
					tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
					tilesLayer [i, j].tag = "tile";
				} else if (!northWest && !northEast && southWest && !southEast) {
					tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [2], transform.position, transform.rotation) as GameObject;
					tilesLayer [i, j].name = "tile_" + i + "_" + j;
					tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
					tilesLayer [i, j].tag = "tile";
				} else if (!northWest && !northEast && !southWest && southEast) {
					tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [1], transform.position, transform.rotation) as GameObject;
					tilesLayer [i, j].name = "tile_" + i + "_" + j;
					tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
					tilesLayer [i, j].tag = "tile";
				} else if (!northWest && northEast && !southWest && !southEast) {
					tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [0], transform.position, transform.rotation) as GameObject;
					tilesLayer [i, j].name = "tile_" + i + "_" + j;
					tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
					tilesLayer [i, j].tag = "tile";
				} else if (northWest && !northEast && !southWest && !southEast) {
					tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [3], transform.position, transform.rotation) as GameObject;
					tilesLayer [i, j].name = "tile_" + i + "_" + j;
					tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
					tilesLayer [i, j].tag = "tile";
				} else if (northWest && !northEast && southWest && !southEast) {
					tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [8], transform.position, transform.rotation) as GameObject;
					tilesLayer [i, j].name = "tile_" + i + "_" + j;
					tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
					tilesLayer [i, j].tag = "tile";
				} else if (!northWest && !northEast && southWest && southEast) {
					tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [9], transform.position, transform.rotation) as GameObject;
					tilesLayer [i, j].name = "tile_" + i + "_" + j;
					tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
					tilesLayer [i, j].tag = "tile";
				} else if (!northWest && northEast && !southWest && southEast) {
					tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [10], transform.position, transform.rotation) as GameObject;
					tilesLayer [i, j].name = "tile_" + i + "_" + j;
					tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
					tilesLayer [i, j].tag = "tile";
				} else if (northWest && northEast && !southWest && !southEast) {
					tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [11], transform.position, transform.rotation) as GameObject;
					tilesLayer [i, j].name = "tile_" + i + "_" + j;
					tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
					tilesLayer [i, j].tag = "tile";
				} else if (!northWest && northEast && southWest && !southEast) {
					// The diagonal patterns NE+SW and NW+SE use prefabs 13 and 12, in that order.
					tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [13], transform.position, transform.rotation) as GameObject;
					tilesLayer [i, j].name = "tile_" + i + "_" + j;
					tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
					tilesLayer [i, j].tag = "tile";
				} else if (northWest && !northEast && !southWest && southEast) {
					tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [12], transform.position, transform.rotation) as GameObject;
					tilesLayer [i, j].name = "tile_" + i + "_" + j;
					tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
					tilesLayer [i, j].tag = "tile";
				} else if (northWest && northEast && southWest && southEast) {
					tilesLayer [i, j] = Instantiate (LevelData.levelPrefabs [14], transform.position, transform.rotation) as GameObject;
					tilesLayer [i, j].name = "tile_" + i + "_" + j;
					tilesLayer [i, j].transform.position = new Vector3 (i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i,j));
					tilesLayer [i, j].tag = "tile";
				}
			}
		}
	}
	
	/// <summary>
	/// Only plays a click and clears questionAsk.
	/// </summary>
	void ToLoad ()
	{
		AudioController.Play("Click");
		GlobalData.questionAsk = false;
	}
	
	/// <summary>
	/// Resets mob life and XP, with XP-to-level back at 15. It then runs PrepReload and reloads the
	/// DungeonBoardRogue scene.
	/// </summary>
	void ToRestart ()
	{
		GlobalData.questionAsk = false;
		AudioController.Play("Click");
		GlobalData.MOB_LIFE = 0;
		GlobalData.PLAYER_XP = 0;
		GlobalData.PLAYER_XPTOLEVEL = 15;
		
		PrepReload ();
		LoadingTXT.SetActive (true);
		Application.LoadLevel ("DungeonBoardRogue");
	}
	
	void ToMainMenu ()
	{
		// ChangeRatio(64) runs first.
		ChangeRatio(64);
		GlobalData.questionAsk = false;
		GlobalData.moveState = false;
		// Inventory, epic items and damaged mobs are prepared before SavePointRogue, so the save
		// point includes them.
		InventoryROGUE.Instance.ConvertInventoryToText ();
		WhereAreMyEpics();
		PlaceDamagedMobs();
		SaveLevel.SavePointRogue();
		GlobalData.newRogueGame = false;
		GlobalData.nextRogueLevel = false;
		
		// loadbackRogue is set, and the current dungeon layers are copied into
		// roguedungeonLayersTXT before SavePlayerPrefs runs.
		GlobalData.loadbackRogue = true;
		
		GlobalData.roguedungeonLayersTXT = GlobalData.dungeonLayersTXT;
		SaveLevel.SavePlayerPrefs();
		// ExistSavePointROGUE is cleared only after SavePlayerPrefs has run, and then the Intro
		// scene loads.
		GlobalData.ExistSavePointROGUE = false;
		
		LoadingTXT.SetActive (true);
		Application.LoadLevel ("Intro");
	}
	
	
}
