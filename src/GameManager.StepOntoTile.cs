/*
 * Resolves one player step onto a grid square from the square's numeric code. A first chain of
 * branches decides whether the step is allowed and applies its immediate effects: removing an
 * item, weakness, traps, poison, fire, keyed doors, or NPC dialogs. If the step is allowed, the
 * player's stored position, path animation, camera and life display are updated. If it is refused,
 * the square being left is restored. A second switch then grants pickups, opens temple, shop and
 * panel screens, and sets pending fields (toPlaySound, goPlaceEffect, toModifLife, toGoTeleport)
 * that other code reads. The rest of the class rebuilds 2x2 blocks of wall tiles, runs scene
 * transitions for menu buttons, and spawns floating life numbers above the player.
 */
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// movex and movey index the target square in LevelData.dataObjectsLayer and objectsLayer, so
	/// both must be inside those arrays.
	/// </summary>
	void takeItem (int movex, int movey)
	{
		bool isFired = false;
		// This runs before any branch, so objects tagged "path" are cleared even when the step is
		// refused.
		DestroyTagObjects ("path");
		float cellWidth = (float)movex * 64;
		float cellHeight = (float)movey * 64;
		bool allow = true;
		// The chains below test values[1] as the target square's code and indexTest as the tag and
		// number of the player's current square, as they stand after these two calls.
		testValues (movex, movey);
		testIndex (GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		// The square being left keeps its object only if it is ITEM 6-10, ITEM 17-23 or WALL 2-3.
		// This keeps temples, shops, traps, teleports, panels and fire on the map. Any other
		// square is reset to the empty code "0-0-0-1", and put back if the step is refused.
		string leftSquare = LevelData.dataObjectsLayer [GlobalData.PlayerPosX, GlobalData.PlayerPosY];
		// The non-short-circuit & evaluates int.Parse(indexTest[1]) whatever the tag is, so
		// indexTest[1] must always parse as an integer or this line throws.
		if ((indexTest [0] == "ITEM" & (int.Parse (indexTest [1]) >= 6 & int.Parse (indexTest [1]) <= 10)) || (indexTest [0] == "ITEM" & (int.Parse (indexTest [1]) >= 17 & int.Parse (indexTest [1]) <= 23)) || (indexTest [0] == "WALL" & (int.Parse (indexTest [1]) >= 2 & int.Parse (indexTest [1]) <= 3))) {
		} else {
			LevelData.dataObjectsLayer [GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1";
		}
		// Since | binds tighter than ||, this reads as "code below 6, or 12, 14 or 16": plain
		// pickups and the three keys.
		if (values [1] < 6 || values [1] == 12 | values [1] == 14 | values [1] == 16) {
			//MOVE PLAYER
			int posx = movex;
			int posy = movey;
			LevelData.dataObjectsLayer [posx, posy] = "PLAYER-0-1-0";
			GameObject go = objectsLayer [posx, posy];
			// The slot is rewritten as PLAYER before this, so the data no longer holds the item
			// while its object zooms at z -5 for one second before it is destroyed.
			ZoomIcon res = go.AddComponent<ZoomIcon> ();
			go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, -5f);
			Destroy (go, 1f);
			
			world.MarkPosition (new Point3D (movex, movey, 0), false);
		} else if (values [1] == 8) {
			// Each weakness step costs 1 attack bonus point with ResistWeakness and 2 without it,
			// and each point is worth 10 percent of base attack.
			GlobalData.WEAKNESS_FORCE++;
			initFace ();
			if (GlobalData.ResistWeakness) {
				GlobalData.PLAYER_ATTACK_BONUS--;
			} else {
				GlobalData.PLAYER_ATTACK_BONUS -= 2;
			}
			// Example: attack 50 with bonus -2 gives 50 * (-20) / 100 = -10, so the total is 40.
			float bonus = GlobalData.PLAYER_ATTACK * (GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
			GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + bonus;
			UIManager.Instance.WeaknessMalus ();
			world.MarkPosition (new Point3D (movex, movey, 0), false);
			int posx = movex;
			int posy = movey;
			LevelData.dataObjectsLayer [posx, posy] = "PLAYER-0-1-0";
			GameObject go = objectsLayer [posx, posy];
			ZoomIcon res = go.AddComponent<ZoomIcon> ();
			go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, -5f);
			Destroy (go, 1f);
		} else if (values [1] == 9) {
			// This damage is applied at once, and the second switch stores the same amount in
			// toModifLife. DUNGEON_ZONE must be at least 1.
			GlobalData.PLAYER_LIFE -= LevelData.DamageTraps [GlobalData.DUNGEON_ZONE - 1];
			world.MarkPosition (new Point3D (movex, movey, 0), false);
			int posx = movex;
			int posy = movey;
			LevelData.dataObjectsLayer [posx, posy] = "PLAYER-0-1-0";
			GameObject go = objectsLayer [posx, posy];
			ZoomIcon res = go.AddComponent<ZoomIcon> ();
			go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, -5f);
			Destroy (go, 1f);
		} else if (values [1] == 10) {
			// The index reduces to 3 * (zone - 1), so zone 1 reads entry 0 and zone 2 reads entry
			// 3: the first entry of each group of three.
			int toAddPoisonPower = LevelData.DamagePoison [1 + 3 * (GlobalData.DUNGEON_ZONE - 1) - 1];
			// The power only ever rises. The extra DamageTrapsPoison hit is taken only when this
			// trap is stronger than the poison already active, but the round counter below is
			// reset in every case.
			if (toAddPoisonPower > GlobalData.POISON_POWER) {
				GlobalData.POISON_POWER = toAddPoisonPower;
				GlobalData.PLAYER_LIFE -= LevelData.DamageTrapsPoison [GlobalData.DUNGEON_ZONE - 1];
			}
			GlobalData.isPoisoned = true;
			GlobalData.POISON_FORCE++;
			initFace ();
			GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;
			UIManager.Instance.PoisonMalus ();
			world.MarkPosition (new Point3D (movex, movey, 0), false);
			int posx = movex;
			int posy = movey;
			LevelData.dataObjectsLayer [posx, posy] = "PLAYER-0-1-0";
			GameObject go = objectsLayer [posx, posy];
			ZoomIcon res = go.AddComponent<ZoomIcon> ();
			go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, -5f);
			Destroy (go, 1f);
		} else if (values [1] == 28) {
			AudioController.Play ("Read");
			// The NPC square is never entered. Because allow is false, the refused-step branch
			// below also runs, restoring the left square and playing "DoorClosed". npcx and npcy
			// keep the NPC's square for the dialog code.
			GlobalData.questionAsk = true;
			Npc1.SetActive (true);
			Npc1TXT.SetActive (true);
			UIHOLD.SetActive (false);
			FillUpNpc1 (movex, movey);
			allow = false;
			npcx = movex;
			npcy = movey;
			if(moreThanOne)
			{
				FinishMovePlayer(smoothMove);
			}
		} else if (values [1] == 29) {
			AudioController.Play ("Read");
			GlobalData.questionAsk = true;
			Npc2.SetActive (true);
			Npc2TXT.SetActive (true);
			UIHOLD.SetActive (false);
			FillUpNpc2 (movex, movey);
			allow = false;
			npcx = movex;
			npcy = movey;
			if(moreThanOne)
			{
				FinishMovePlayer(smoothMove);
			}
		} else if (values [1] == 30) {
			AudioController.Play ("Read");
			GlobalData.questionAsk = true;
			Npc3.SetActive (true);
			Npc3TXT.SetActive (true);
			UIHOLD.SetActive (false);
			FillUpNpc3 (movex, movey);
			allow = false;
			npcx = movex;
			npcy = movey;
			if(moreThanOne)
			{
				FinishMovePlayer(smoothMove);
			}
		} else if (values [1] == 31) {
			AudioController.Play ("Read");
			GlobalData.questionAsk = true;
			Npc4.SetActive (true);
			Npc4TXT.SetActive (true);
			FillUpNpc4 (movex, movey);
			UIHOLD.SetActive (false);
			allow = false;
			npcx = movex;
			npcy = movey;
			if(moreThanOne)
			{
				FinishMovePlayer(smoothMove);
			}
		} else if (values [1] == 32) {
			AudioController.Play ("Read");
			GlobalData.questionAsk = true;
			Npc5.SetActive (true);
			Npc5TXT.SetActive (true);
			UIHOLD.SetActive (false);
			FillUpNpc5 (movex, movey);
			allow = false;
			npcx = movex;
			npcy = movey;
			if(moreThanOne)
			{
				FinishMovePlayer(smoothMove);
			}
		} else if (values [1] == 33) {
			// The fire square is taken like an item now and becomes "WALL-2-0-0" only after the
			// move, in the allow branch.
			isFired = true;
			CreateFire (movex, movey);
			int posx = movex;
			int posy = movey;
			LevelData.dataObjectsLayer [posx, posy] = "PLAYER-0-1-0";
			GameObject go = objectsLayer [posx, posy];
			ZoomIcon res = go.AddComponent<ZoomIcon> ();
			go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, -5f);
			Destroy (go, 1f);
		} else if (values [1] == 11) {
			// Doors 11, 13 and 15 each consume one key from doorsKey slots 0, 1 and 2. ShowKey
			// receives the slot plus one.
			if (GlobalData.doorsKey [0] > 0) {
				GlobalData.doorsKey [0]--;
				UIManager.Instance.ShowKey (1);
				//NOW Delete DOOR
				int posx = movex;
				int posy = movey;
				world.MarkPosition (new Point3D (movex, movey, 0), false);
				AudioController.Play ("OpenDoor");
				LevelData.dataObjectsLayer [posx, posy] = "PLAYER-0-1-0";
				GameObject go = objectsLayer [posx, posy];
				ZoomIcon res = go.AddComponent<ZoomIcon> ();
				go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, -5f);
				Destroy (go, 1f);
			} else {
				// Without a key the step is refused, and the left square is restored below.
				allow = false;
			}
		} else if (values [1] == 13) {
			if (GlobalData.doorsKey [1] > 0) {
				GlobalData.doorsKey [1]--;
				UIManager.Instance.ShowKey (2);
				//NOW Delete DOOR
				int posx = movex;
				int posy = movey;
				world.MarkPosition (new Point3D (movex, movey, 0), false);
				AudioController.Play ("OpenDoor");
				LevelData.dataObjectsLayer [posx, posy] = "PLAYER-0-1-0";
				GameObject go = objectsLayer [posx, posy];
				ZoomIcon res = go.AddComponent<ZoomIcon> ();
				go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, -5f);
				Destroy (go, 1f);
			} else {
				allow = false;
			}
		} else if (values [1] == 15) {
			if (GlobalData.doorsKey [2] > 0) {
				GlobalData.doorsKey [2]--;
				UIManager.Instance.ShowKey (3);
				//NOW Delete DOOR
				int posx = movex;
				int posy = movey;
				world.MarkPosition (new Point3D (movex, movey, 0), false);
				AudioController.Play ("OpenDoor");
				LevelData.dataObjectsLayer [posx, posy] = "PLAYER-0-1-0";
				GameObject go = objectsLayer [posx, posy];
				ZoomIcon res = go.AddComponent<ZoomIcon> ();
				go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, -5f);
				Destroy (go, 1f);
			} else {
				allow = false;
			}
		}
		// Codes with no branch above, such as temple, shop, teleports and panels, leave allow
		// true. The player then stands on them without their data or object being replaced.
		if (allow) {
			GlobalData.PlayerPosX = movex;
			GlobalData.PlayerPosY = movey;
			// This finishes at once any DOTween tween with the id "HitPlayer" before the player is
			// moved.
			DG.Tweening.DOTween.Complete ("HitPlayer");
			if(moreThanOne)
			{
				// Index 0 of the path is skipped, and each later square is passed to movePosition
				// in order.
				for(int i = 1; i < aPathX.Count; i++)
				{
					movePosition (aPathX[i], aPathY[i]);
				}
				FinishMovePlayer(smoothMove);
			}
			else{
				movePosition (movex, movey);
			}
			float oldLife = GlobalData.PLAYER_LIFE;
			MoveCam ();
			testQuadDark ();
			// The wall code is written after the move and camera update, so the fire square turns
			// solid only once the player is on it.
			if (isFired) {
				LevelData.dataObjectsLayer [movex, movey] = "WALL-2-0-0";
				TestFire (1);		
			}
			UIManager.Instance.UpdateLife ();
			UIManager.Instance.UpdateLifeBar ();
				
			// indexTest is refreshed for the new position, so later code reads the square now
			// occupied.
			testIndex (GlobalData.PlayerPosX, GlobalData.PlayerPosY);

		} else {
			// The square reset to "0-0-0-1" at the start gets its code back, because the player
			// did not leave.
			LevelData.dataObjectsLayer [GlobalData.PlayerPosX, GlobalData.PlayerPosY] = leftSquare;
			AudioController.Play ("DoorClosed");
			if(moreThanOne)
			{
				FinishMovePlayer(smoothMove);
			}
		}
		// This runs whether or not the step was allowed. The codes that refuse a step (doors
		// without a key, NPCs) have no case here, so nothing further happens for them.
		switch (values [1]) {
		case 0:
			//PROTECTOR
			toPlaySound = 1;
			UIManager.Instance.TakeSpell ();
			break;
		case 1:
			//CHICKEN
			toPlaySound = 1;
			UIManager.Instance.TakeChicken ();
			break;
		case 2:
			//MANA CHARM
			toPlaySound = 1;
			UIManager.Instance.TakeManaCharm ();
			break;
		case 3:
			//ATTACK BOOST
			toPlaySound = 1;
			GlobalData.PLAYER_ATTACK_BONUS++;
			float newBonus = GlobalData.PLAYER_ATTACK * (GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
			GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + newBonus;
			UIManager.Instance.TakeAttackBoost ();
			break;    
		case 4:
			//DEFENSE BOOST
			toPlaySound = 1;
			GlobalData.PLAYER_DEFENSE_BONUS++;
			float newDefenseBonus = GlobalData.PLAYER_DEFENSE * (GlobalData.PLAYER_DEFENSE_BONUS * 10f) / 100f;
			GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE + newDefenseBonus;
			UIManager.Instance.TakeDefenseBoost ();
			break;    
		case 5:
			//GOLD
			toPlaySound = 1;
			// Gold is capped at 999. Example: 950 + 80 = 1030, which is stored as 999.
			GlobalData.PLAYER_GOLD += 80;
			if (GlobalData.PLAYER_GOLD > 999) {
				GlobalData.PLAYER_GOLD = 999;
			}
			UIManager.Instance.ShowOverGold ();
			break;
		case 6:
			//TEMPLE
			if (GlobalData.PLAYER_LIFE > 0) {
				AudioController.Play ("Temple");
				GlobalData.questionAsk = true;
				UIManager.Instance.ShowTemple ();	
			}
			break;
		case 7:
			//SHOP
			if (GlobalData.PLAYER_LIFE > 0) {
				AudioController.Play ("Shop");
				GlobalData.questionAsk = true;
				UIManager.Instance.ShowShop ();
			}
			break;
		case 8:
			//FIRE
			AnimeHitPlayer = true;
			// The fire case only sets animation, effect and sound fields. Its stat changes were
			// applied in the first chain.
			goPlaceEffect = 12;
			toPlaySound = 2;
			break;
		case 9:
			//SPIKE TRAP 
			AnimeHitPlayer = true;
			// This stores the same trap damage already subtracted above, for use by whatever reads
			// toModifLife.
			toModifLife = LevelData.DamageTraps [GlobalData.DUNGEON_ZONE - 1];
			goPlaceEffect = 11;
			toPlaySound = 3;
			UIManager.Instance.UpdatePlayerStats ();
			break;
		case 10:
			//POISON SPIKE TRAP 
			AnimeHitPlayer = true;
			goPlaceEffect = 13;
			toPlaySound = 4;
			// This is stored even when the poison trap did not take life above because the current
			// poison was as strong or stronger.
			toModifLife = LevelData.DamageTrapsPoison [GlobalData.DUNGEON_ZONE - 1];
			break;
		case 12:
			//KEY 1
			toPlaySound = 1;
			GlobalData.doorsKey [0]++;
			UIManager.Instance.ShowKey (1);
			break;
		case 14:
			//KEY 2
			toPlaySound = 1;
			GlobalData.doorsKey [1]++;
			UIManager.Instance.ShowKey (2);
			break;
		case 16:
			//KEY 3
			toPlaySound = 1;
			GlobalData.doorsKey [2]++;
			UIManager.Instance.ShowKey (3);
			break;
		case 23:
			//INFO PANEL
			if (GlobalData.PLAYER_LIFE > 0) {
				AudioController.Play ("Read");
				UIManager.Instance.ShowPanel (values [2]);	
			}
			break;
		case 17:
			//TELEPORT 1
			toPlaySound = 5;
			// Teleports come in pairs: 17 and 18 jump to targets 1 and 0, 19 and 20 to 3 and 2, 21
			// and 22 to 5 and 4, each gated by the flag of its partner. A single step jumps now; a
			// multi-square path defers the jump through toGoTeleport.
			if (teleport1B) {
				if(!moreThanOne)
				{
					GoTeleport (1);
				}
				else
				{
					toGoTeleport = 1;
				}
			}

			break;
		case 18:
			//TELEPORT 1
			toPlaySound = 5;
			if (teleport1A) {
				if(!moreThanOne)
				{
					GoTeleport (0);
				}
				else
				{
					toGoTeleport = 0;
				}
				
			}
			break;
		case 19:
			//TELEPORT 2
			toPlaySound = 5;
			if (teleport2B) {
				if(!moreThanOne)
				{
					GoTeleport (3);
				}
				else
				{
					toGoTeleport = 3;
				}
				
			}
			break;
		case 20:
			//TELEPORT 2
			toPlaySound = 5;
			if (teleport2A) {
				if(!moreThanOne)
				{
					GoTeleport (2);
				}
				else
				{
					toGoTeleport = 2;
				}
				
			}
			break;
		case 21:
			//TELEPORT 3
			toPlaySound = 5;
			if (teleport3B) {
				if(!moreThanOne)
				{
					GoTeleport (5);
				}
				else
				{
					toGoTeleport = 5;
				}
				
			}
			break;
		case 22:
			//TELEPORT 3
			toPlaySound = 5;
			if (teleport3A) {
				if(!moreThanOne)
				{
					GoTeleport (4);
				}
				else
				{
					toGoTeleport = 4;
				}
				
			}
			break;
		default:
			break;
		}
	}
	#region QUAD TILES
	/// <summary>
	/// Both loops run from quad - 1 to quad, so exactly the 2x2 block of tile objects whose
	/// lower-left index is (quadX - 1, quadY - 1) is destroyed.
	/// </summary>
	void EraseQuadTiles (int quadX, int quadY)
	{
		for (int x = quadX - 1; x < quadX + 1; x++) {
			for (int y = quadY - 1; y < quadY + 1; y++) {
				GameObject.Destroy (tilesLayer [x, y]);
			}
		}
	}

	/// <summary>
	/// This rebuilds the same 2x2 block. For each cell it reads four wall flags at (x, y), (x + 1,
	/// y), (x, y + 1) and (x + 1, y + 1), so indices up to quadX and quadY plus one must be valid.
	/// It replaces slots without destroying what was there, so EraseQuadTiles has to run first on
	/// the same quad.
	/// </summary>
	void DrawQuadTiles (int quadX, int quadY)
	{
		for (int x = quadX - 1; x < quadX + 1; x++) {
			for (int y = quadY - 1; y < quadY + 1; y++) {
				bool N = LevelData.dataTilesLayer [x, y];              
				bool N1 = LevelData.dataTilesLayer [x + 1, y];        
				bool N2 = LevelData.dataTilesLayer [x, y + 1];         
				bool N3 = LevelData.dataTilesLayer [x + 1, y + 1];

				// Each branch maps one pattern of the flags N, N1, N2 and N3 to a prefab. 15 of
				// the 16 patterns are listed.
				if (N && !N1 && N2 && N3) {
					tilesLayer [x, y] = Instantiate (LevelData.levelPrefabs [(int)tiles.quad2], transform.position, transform.rotation) as GameObject;
					tilesLayer [x, y].name = "tile_" + x + "_" + y;
					// Adding 32 puts the tile on the corner shared by the four squares it samples,
					// not on the centre of square (x, y).
					tilesLayer [x, y].transform.position = new Vector3 (x * 64 + 32, y * 64 + 32, GlobalData.calcZ (x, y));
					tilesLayer [x, y].tag = "tile";
				} else if (!N && N1 && N2 && N3) {
					tilesLayer [x, y] = Instantiate (LevelData.levelPrefabs [(int)tiles.quad3], transform.position, transform.rotation) as GameObject;
					tilesLayer [x, y].name = "tile_" + x + "_" + y;
					tilesLayer [x, y].transform.position = new Vector3 (x * 64 + 32, y * 64 + 32, GlobalData.calcZ (x, y));
					tilesLayer [x, y].tag = "tile";
				} else if (N && N1 && !N2 && N3) {
					tilesLayer [x, y] = Instantiate (LevelData.levelPrefabs [(int)tiles.quad4], transform.position, transform.rotation) as GameObject;
					tilesLayer [x, y].name = "tile_" + x + "_" + y;
					tilesLayer [x, y].transform.position = new Vector3 (x * 64 + 32, y * 64 + 32, GlobalData.calcZ (x, y));
					tilesLayer [x, y].tag = "tile";
				} else if (N && N1 && N2 && !N3) {
					tilesLayer [x, y] = Instantiate (LevelData.levelPrefabs [(int)tiles.quad5], transform.position, transform.rotation) as GameObject;
					tilesLayer [x, y].name = "tile_" + x + "_" + y;
					tilesLayer [x, y].transform.position = new Vector3 (x * 64 + 32, y * 64 + 32, GlobalData.calcZ (x, y));
					tilesLayer [x, y].tag = "tile";
				} else if (!N && !N1 && N2 && !N3) {
					tilesLayer [x, y] = Instantiate (LevelData.levelPrefabs [(int)tiles.bVwall], transform.position, transform.rotation) as GameObject;
					tilesLayer [x, y].name = "tile_" + x + "_" + y;
					tilesLayer [x, y].transform.position = new Vector3 (x * 64 + 32, y * 64 + 32, GlobalData.calcZ (x, y));
					tilesLayer [x, y].tag = "tile";
				} else if (!N && !N1 && !N2 && N3) {
					tilesLayer [x, y] = Instantiate (LevelData.levelPrefabs [(int)tiles.tLblwall], transform.position, transform.rotation) as GameObject;
					tilesLayer [x, y].name = "tile_" + x + "_" + y;
					tilesLayer [x, y].transform.position = new Vector3 (x * 64 + 32, y * 64 + 32, GlobalData.calcZ (x, y));
					tilesLayer [x, y].tag = "tile";
				} else if (!N && N1 && !N2 && !N3) {
					tilesLayer [x, y] = Instantiate (LevelData.levelPrefabs [(int)tiles.tVwall], transform.position, transform.rotation) as GameObject;
					tilesLayer [x, y].name = "tile_" + x + "_" + y;
					tilesLayer [x, y].transform.position = new Vector3 (x * 64 + 32, y * 64 + 32, GlobalData.calcZ (x, y));
					tilesLayer [x, y].tag = "tile";
				} else if (N && !N1 && !N2 && !N3) {
					tilesLayer [x, y] = Instantiate (LevelData.levelPrefabs [(int)tiles.lVwall], transform.position, transform.rotation) as GameObject;
					tilesLayer [x, y].name = "tile_" + x + "_" + y;
					tilesLayer [x, y].transform.position = new Vector3 (x * 64 + 32, y * 64 + 32, GlobalData.calcZ (x, y));
					tilesLayer [x, y].tag = "tile";
				} else if (N && !N1 && N2 && !N3) {
					tilesLayer [x, y] = Instantiate (LevelData.levelPrefabs [(int)tiles.quad1], transform.position, transform.rotation) as GameObject;
					tilesLayer [x, y].name = "tile_" + x + "_" + y;
					tilesLayer [x, y].transform.position = new Vector3 (x * 64 + 32, y * 64 + 32, GlobalData.calcZ (x, y));
					tilesLayer [x, y].tag = "tile";
				} else if (!N && !N1 && N2 && N3) {
					tilesLayer [x, y] = Instantiate (LevelData.levelPrefabs [(int)tiles.bLRwall], transform.position, transform.rotation) as GameObject;
					tilesLayer [x, y].name = "tile_" + x + "_" + y;
					tilesLayer [x, y].transform.position = new Vector3 (x * 64 + 32, y * 64 + 32, GlobalData.calcZ (x, y));
					tilesLayer [x, y].tag = "tile";
				} else if (!N && N1 && !N2 && N3) {
					tilesLayer [x, y] = Instantiate (LevelData.levelPrefabs [(int)tiles.tRLwall], transform.position, transform.rotation) as GameObject;
					tilesLayer [x, y].name = "tile_" + x + "_" + y;
					tilesLayer [x, y].transform.position = new Vector3 (x * 64 + 32, y * 64 + 32, GlobalData.calcZ (x, y));
					tilesLayer [x, y].tag = "tile";
				} else if (N && N1 && !N2 && !N3) {
					tilesLayer [x, y] = Instantiate (LevelData.levelPrefabs [(int)tiles.lVtRwall], transform.position, transform.rotation) as GameObject;
					tilesLayer [x, y].name = "tile_" + x + "_" + y;
					tilesLayer [x, y].transform.position = new Vector3 (x * 64 + 32, y * 64 + 32, GlobalData.calcZ (x, y));
					tilesLayer [x, y].tag = "tile";
				} else if (!N && N1 && N2 && !N3) {
					tilesLayer [x, y] = Instantiate (LevelData.levelPrefabs [(int)tiles.bVrwall], transform.position, transform.rotation) as GameObject;
					tilesLayer [x, y].name = "tile_" + x + "_" + y;
					tilesLayer [x, y].transform.position = new Vector3 (x * 64 + 32, y * 64 + 32, GlobalData.calcZ (x, y));
					tilesLayer [x, y].tag = "tile";
				} else if (N && !N1 && !N2 && N3) {
					tilesLayer [x, y] = Instantiate (LevelData.levelPrefabs [(int)tiles.bLlwall], transform.position, transform.rotation) as GameObject;
					tilesLayer [x, y].name = "tile_" + x + "_" + y;
					tilesLayer [x, y].transform.position = new Vector3 (x * 64 + 32, y * 64 + 32, GlobalData.calcZ (x, y));
					tilesLayer [x, y].tag = "tile";
				} else if (N && N1 && N2 && N3) {
					tilesLayer [x, y] = Instantiate (LevelData.levelPrefabs [(int)tiles.full], transform.position, transform.rotation) as GameObject;
					tilesLayer [x, y].name = "tile_" + x + "_" + y;
					tilesLayer [x, y].transform.position = new Vector3 (x * 64 + 32, y * 64 + 32, GlobalData.calcZ (x, y));
					tilesLayer [x, y].tag = "tile";
				}
			}	
			
		}
	}
	#endregion
	
	void ToLoad ()
	{
		AudioController.Play ("Click");
		GlobalData.questionAsk = false;
	}
	
	
	/// <summary>
	/// The player level is reset to the first level of the current zone: zone 1 gives 1, and zone 3
	/// gives 1 + 2 * 20 = 41. XP is cleared and the puzzle save point is dropped before the board
	/// scene reloads.
	/// </summary>
	void ToRestart ()
	{
		GlobalData.questionAsk = false;
		AudioController.Play ("Click");
		GlobalData.MOB_LIFE = 0;
		GlobalData.PLAYER_LEVEL = 1 + ((GlobalData.DUNGEON_ZONE - 1) * 20);
		GlobalData.PLAYER_XP = 0;
		GlobalData.PLAYER_XPTOLEVEL = 30;
		PrepReload ();
		GlobalData.ExistSavePointPUZZLE = false;
		GlobalData.ReloadSavePointPUZZLE = false;
		LoadingTXT.SetActive (true);
		Application.LoadLevel ("DungeonBoard");
	}
	
	/// <summary>
	/// The current layers are copied into the puzzle slot and both save-point flags are set before
	/// saving, so that the next board load can resume from this point.
	/// </summary>
	void ToMainMenu ()
	{
		AudioController.Play ("Click");
		ChangeRatio (64f);
		GlobalData.questionAsk = false;
		GlobalData.moveState = false;
		GlobalData.puzzledungeonLayersTXT = GlobalData.dungeonLayersTXT;
		GlobalData.ExistSavePointPUZZLE = true;
		GlobalData.ReloadSavePointPUZZLE = true;
		SaveLevel.SavePoint ();
		SaveLevel.SavePlayerPrefs ();
		LoadingTXT.SetActive (true);
		Application.LoadLevel ("Intro");
	}
	
	/// <summary>
	/// When lastLevelLoad[0] is 0, LevelReached[0] decides instead. If the deciding value is 32 or
	/// more, no scene is loaded, although the loading text has already been shown.
	/// </summary>
	void ToMap ()
	{
		GlobalData.questionAsk = false;
		AudioController.Play ("Click");
		LoadingTXT.SetActive (true);
		if (GlobalData.lastLevelLoad [0] == 0) {
			if (GlobalData.LevelReached [0] < 32) {
				Application.LoadLevel ("SelectLevelPuzzle1");
			}
		} else {
			if (GlobalData.lastLevelLoad [0] < 32) {
				Application.LoadLevel ("SelectLevelPuzzle1");
			}
		}
	}
	
	/// <summary>
	/// The level name is built from the incremented number, so a numberLevelToLoad of 4 becomes
	/// "Level 5".
	/// </summary>
	void ToNextLevel ()
	{
		
		GlobalData.numberLevelToLoad++;
		GlobalData.ExistSavePointPUZZLE = false;
		GlobalData.levelToLoad = "Level " + GlobalData.numberLevelToLoad;
		PrepReload ();
		LoadingTXT.SetActive (true);
		Application.LoadLevel ("DungeonBoard");
	}
	
	
	void ToCancel ()
	{
		AudioController.Play ("SubClick");
		GameObject goQuestion = GameObject.Find ("QUESTION");
		Destroy (goQuestion);
		GlobalData.questionAsk = false;
	}

	/// <summary>
	/// num picks the dialog object by name: num 2 destroys "INFO2". UIHOLD is shown again because
	/// the NPC branches hid it.
	/// </summary>
	void ToCancel2 (int num)
	{
		AudioController.Play ("SubClick");
		GameObject goQuestion = GameObject.Find ("INFO"+num.ToString());
		Destroy (goQuestion);
		GlobalData.questionAsk = false;
		UIHOLD.SetActive (true);
	}
	
	
	/// <summary>
	/// Nothing happens when player is null. type -1 shows only the number. Any other type also
	/// attaches playerPrefabs[3 + type] to the player as a hit effect.
	/// </summary>
	void ModifLife (int life, int type)
	{
		if (player != null) {
			bool lifeInTen = false;
			bool lifeInCent = false;
			// Mathf.Sign returns 1 for zero, so a life change of 0 is drawn in green with the heal
			// prefab.
			string lifeColor = Mathf.Sign (life) == -1 ? "Red" : "Green";
			int pref = lifeColor == "Red" ? (int)inboardamage.dam1 : (int)inboardamage.heal1;
			// counterlife cycles 1, 2, then resets to 0 below, so the spawned names alternate
			// between "lifeNumber1" and "lifeNumber2".
			counterlife++;
			GameObject goLifeNumber = Instantiate (GameData.inBoardPrefabs [pref], player.transform.position, transform.rotation) as GameObject;
			goLifeNumber.transform.position = new Vector3 (player.transform.position.x - 8f, player.transform.position.y + 16f, -10f);
			goLifeNumber.name = "lifeNumber" + counterlife;
			numberName = "lifeNumber" + counterlife;
			// Negative values are made positive so that only digits are drawn. The colour carries
			// the sign.
			life = lifeColor == "Red" ? -life : life;
			if (type != -1) {
				hitPlayer = Instantiate (LevelData.playerPrefabs [3 + type], player.transform.position, transform.rotation) as GameObject;
				hitPlayer.transform.parent = player.transform;
				hitPlayer.transform.localPosition = new Vector3 (0f, 0f, -5f);
				hitPlayer.name = "hitPlayer";
				hitPlayerName = "hitPlayer";
			}
			// Only three digits are split: -123 gives 3, 2 and 1. Values of 1000 or more lose
			// their leading digits, so 1234 shows as 234.
			int life3 = life % 10; 
			int life2 = (life / 10) % 10;
			int life1 = (life / 100) % 10;

			if (life2 < 1) {
				lifeInTen = true;
			}
			if (life1 < 1) {
				lifeInCent = true;
			}
			// Sprites at indices 1 to 3 hold the hundreds, tens and units. Shorter numbers fill
			// from index 1, so 45 puts 4 in [1] and 5 in [2], and 7 puts 7 in [1].
			multiScriptLife = goLifeNumber.GetComponentsInChildren<tk2dSprite> ();
			if (!lifeInCent) {
				int spriteIndex = multiScriptLife [3].GetSpriteIdByName (lifeColor + "Number" + life3);
				multiScriptLife [3].spriteId = spriteIndex;
				int spriteIndex2 = multiScriptLife [2].GetSpriteIdByName (lifeColor + "Number" + life2);
				multiScriptLife [2].spriteId = spriteIndex2;
				int spriteIndex1 = multiScriptLife [1].GetSpriteIdByName (lifeColor + "Number" + life1);
				multiScriptLife [1].spriteId = spriteIndex1;
			} else if (!lifeInTen) {
				int spriteIndex2 = multiScriptLife [2].GetSpriteIdByName (lifeColor + "Number" + life3);
				multiScriptLife [2].spriteId = spriteIndex2;
				int spriteIndex1 = multiScriptLife [1].GetSpriteIdByName (lifeColor + "Number" + life2);
				multiScriptLife [1].spriteId = spriteIndex1;
			} else {
				int spriteIndex1 = multiScriptLife [1].GetSpriteIdByName (lifeColor + "Number" + life3);
				multiScriptLife [1].spriteId = spriteIndex1;
			}
			if (counterlife == 2) {
				counterlife = 0;
			}
		}
	}
}
