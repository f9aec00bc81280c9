/*
 * Moves the player across the grid map, handles wall breaking and clears the dark cells (fog)
 * around a position, with grid cells mapped to world units at 64 per cell. movePosition and
 * moveDirectPosition reset the object-layer entry of the cell being left and mark the entered cell
 * for the player, unless either cell holds certain ITEM or WALL kinds, then call testQuadDark.
 * movePosition animates the player; moveDirectPosition places it at once. destroyWall runs as two
 * calls tracked by goDestroyWall: the first charges wall damage and moves the player, and the
 * second clears the wall tile and plays the hit feedback. With WallSpell set, destroyWall removes
 * the wall at once without damage. goPlace clears the darks of the 3x3 block around a cell through
 * testQuadDark2, which heals the player for each dark cleared.
 */
using UnityEngine;
using System.Xml.Serialization;
using DG.Tweening;

public partial class GameManagerROGUE : MonoBehaviour {
	
	/// <summary>
	/// Clears every dark cell in the 3x3 block centred on (goX, goY), in this order: centre, left,
	/// right, then the row below and the row above, each from left to right, and plays at most one
	/// heal sound and one discovery sound for the whole block.
	/// </summary>
	void testQuadDark2(int goX, int goY) {
		int procX = goX, procY = goY;
		// The layer arrays are read at ±1 around the cell, so every caller must pass a cell with a
		// neighbour on each side inside those arrays.
		int procX_Left = procX - 1;
		int procX_Right = procX + 1;
		int procY_Down = procY - 1;
		int procY_Up = procY + 1;
		
		// Adds up the heal granted in this call; it is only used to decide whether the heal sound
		// plays.
		int toHeal = 0;
		bool somethingDarks = false;
		
		// Each of the nine blocks below follows the same steps for its own cell; only the
		// coordinates differ.
		if (LevelData.dataDarksLayer[procX, procY]) {
			somethingDarks = true;
			// The dark's GameObject is removed at once rather than at the end of the frame.
			DestroyImmediate(darksLayer[procX, procY]);
			GameObject hitdarksfend = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			// The effect sits at the cell's world position (64 units per cell) with z = -4, and is
			// tagged "shatter".
			hitdarksfend.transform.position = new Vector3(procX * 64, procY * 64, -4);
			hitdarksfend.tag = "shatter";
			// Clearing the flag means a later call finds no dark here and does nothing for this
			// cell.
			LevelData.dataDarksLayer[procX, procY] = false;
			// testValues2 fills indexValues2 and values2 for this cell, and the condition below
			// reads them.
			testValues2(procX, procY);
			// The position is passed to world.MarkPosition with false only if the cell has no tile
			// and its object is not a MOB or a WALL, and not an ITEM whose values2[1] is in 0–5,
			// 8–15 or 27–33.
			if (!LevelData.dataTilesLayer[procX, procY] & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new Point3D(procX, procY, 0), false);
			}
			// The heal is tested again for each cell, so it stops once life reaches the maximum:
			// with life 8 of 10 and a heal of 3, the first dark brings life to 10 and the later
			// darks in the block add nothing.
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				toHeal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				// The zone number is 1-based, so it is reduced by one to index the table; the
				// result is clamped to the range from minus the zone's DamageTiles value up to
				// PLAYER_LIFEMAX, so 8 + 3 becomes 10 when the maximum is 10.
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + ((LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1])), -(LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1]), GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(procX, procY);
			}
		}
		// Same steps as the centre block, for the cell to the left.
		if (LevelData.dataDarksLayer[procX_Left, procY]) {
			somethingDarks = true;
			DestroyImmediate(darksLayer[procX_Left, procY]);
			GameObject hitdarksfend = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			hitdarksfend.transform.position = new Vector3(procX_Left * 64, procY * 64, -4);
			hitdarksfend.tag = "shatter";
			LevelData.dataDarksLayer[procX_Left, procY] = false;
			testValues2(procX_Left, procY);
			if (!LevelData.dataTilesLayer[procX_Left, procY] & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new Point3D(procX_Left, procY, 0), false);
			}
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				toHeal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + ((LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1])), -(LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1]), GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(procX_Left, procY);
			}
		}
		if (LevelData.dataDarksLayer[procX_Right, procY]) {
			somethingDarks = true;
			DestroyImmediate(darksLayer[procX_Right, procY]);
			GameObject hitdarksfend = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			hitdarksfend.transform.position = new Vector3(procX_Right * 64, procY * 64, -4);
			hitdarksfend.tag = "shatter";
			LevelData.dataDarksLayer[procX_Right, procY] = false;
			testValues2(procX_Right, procY);
			if (!LevelData.dataTilesLayer[procX_Right, procY] & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new Point3D(procX_Right, procY, 0), false);
			}
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				toHeal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + ((LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1])), -(LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1]), GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(procX_Right, procY);
			}
		}
		// The three cells of the row below, from left to right.
		if (LevelData.dataDarksLayer[procX_Left, procY_Down]) {
			somethingDarks = true;
			DestroyImmediate(darksLayer[procX_Left, procY_Down]);
			GameObject hitdarksfend = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			hitdarksfend.transform.position = new Vector3(procX_Left * 64, procY_Down * 64, -4);
			hitdarksfend.tag = "shatter";
			LevelData.dataDarksLayer[procX_Left, procY_Down] = false;
			testValues2(procX_Left, procY_Down);
			if (!LevelData.dataTilesLayer[procX_Left, procY_Down] & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new Point3D(procX_Left, procY_Down, 0), false);
			}
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				toHeal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + ((LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1])), -(LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1]), GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(procX_Left, procY_Down);
			}
		}
		if (LevelData.dataDarksLayer[procX, procY_Down]) {
			somethingDarks = true;
			DestroyImmediate(darksLayer[procX, procY_Down]);
			GameObject hitdarksfend = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			hitdarksfend.transform.position = new Vector3(procX * 64, procY_Down * 64, -4);
			hitdarksfend.tag = "shatter";
			LevelData.dataDarksLayer[procX, procY_Down] = false;
			testValues2(procX, procY_Down);
			if (!LevelData.dataTilesLayer[procX, procY_Down] & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new Point3D(procX, procY_Down, 0), false);
			}
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				toHeal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + ((LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1])), -(LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1]), GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(procX, procY_Down);
			}
		}
		if (LevelData.dataDarksLayer[procX_Right, procY_Down]) {
			somethingDarks = true;
			DestroyImmediate(darksLayer[procX_Right, procY_Down]);
			GameObject hitdarksfend = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			hitdarksfend.transform.position = new Vector3(procX_Right * 64, procY_Down * 64, -4);
			hitdarksfend.tag = "shatter";
			LevelData.dataDarksLayer[procX_Right, procY_Down] = false;
			testValues2(procX_Right, procY_Down);
			if (!LevelData.dataTilesLayer[procX_Right, procY_Down] & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new Point3D(procX_Right, procY_Down, 0), false);
			}
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				toHeal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + ((LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1])), -(LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1]), GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(procX_Right, procY_Down);
			}
		}
		// The three cells of the row above, from left to right.
		if (LevelData.dataDarksLayer[procX_Left, procY_Up]) {
			somethingDarks = true;
			DestroyImmediate(darksLayer[procX_Left, procY_Up]);
			GameObject hitdarksfend = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			hitdarksfend.transform.position = new Vector3(procX_Left * 64, procY_Up * 64, -4);
			hitdarksfend.tag = "shatter";
			LevelData.dataDarksLayer[procX_Left, procY_Up] = false;
			testValues2(procX_Left, procY_Up);
			if (!LevelData.dataTilesLayer[procX_Left, procY_Up] & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new Point3D(procX_Left, procY_Up, 0), false);
			}
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				toHeal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + ((LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1])), -(LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1]), GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(procX_Left, procY_Up);
			}
		}
		if (LevelData.dataDarksLayer[procX, procY_Up]) {
			somethingDarks = true;
			DestroyImmediate(darksLayer[procX, procY_Up]);
			GameObject hitdarksfend =Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			hitdarksfend.transform.position = new Vector3(procX * 64, procY_Up * 64, -4);
			hitdarksfend.tag = "shatter";
			LevelData.dataDarksLayer[procX, procY_Up] = false;
			testValues2(procX, procY_Up);
			if (!LevelData.dataTilesLayer[procX, procY_Up] & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new Point3D(procX, procY_Up, 0), false);
			}
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				toHeal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + ((LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1])), -(LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1]), GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(procX,procY_Up);
			}
		}
		if (LevelData.dataDarksLayer[procX_Right, procY_Up]) {
			somethingDarks = true;
			DestroyImmediate(darksLayer[procX_Right, procY_Up]);
			GameObject hitdarksfend = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			hitdarksfend.transform.position = new Vector3(procX_Right  * 64, procY_Up * 64, -4);
			hitdarksfend.tag = "shatter";
			LevelData.dataDarksLayer[procX_Right, procY_Up] = false;
			testValues2(procX_Right, procY_Up);
			if (!LevelData.dataTilesLayer[procX_Right, procY_Up] & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5)) & !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15)) 
			    & !(indexValues2[0] == "ITEM" & (values2[1] >= 27 & values2[1] <= 33))) {
				world.MarkPosition(new Point3D(procX_Right, procY_Up, 0), false);
			}
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
				toHeal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + ((LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1])), -(LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1]), GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(procX_Right,procY_Up);
			}
		}
		// The heal sound needs both some heal granted and nothurt set.
		if (toHeal != 0 & nothurt) {
			AudioController.Play ("HealingTile");
		}
		if (somethingDarks) {
			AudioController.Play("DiscoverDark");
		}
		// nothurt is set back to true, so a false value mutes the heal sound of only one call.
		nothurt = true;
	}
	
	/// <summary>
	/// Moves the player to (movex, movey) in one step, with no animation, then updates the camera
	/// and any pending hit animation.
	/// </summary>
	void moveDirectPosition(int movex, int movey) {
		// When cantClick is set, the whole move is skipped, but the camera update and the hit
		// animation below still run.
		if (!GameManagerROGUE.cantClick) {
			AudioController.Play("BruitsdePas");
			DestroyTagObjects("path");
			float oldLife = GlobalData.PLAYER_LIFE;
			// Grid coordinates become world coordinates at 64 units per cell.
			float theX = movex * 64;
			float theY = movey * 64;
			// testIndex fills indexTest for a cell. Because & evaluates both sides,
			// int.Parse(indexTest[1]) runs for every kind of object, so that field must always
			// hold an integer.
			testIndex(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
			if (!(indexTest[0] == "ITEM" & (int.Parse(indexTest[1]) >= 6 & int.Parse(indexTest[1]) <= 10)) 
			    & !(indexTest[0] == "ITEM" & (int.Parse(indexTest[1]) >= 17 & int.Parse(indexTest[1]) <= 23)) & !(indexTest[0] == "WALL" 
			 	& (int.Parse(indexTest[1]) >= 2 & int.Parse(indexTest[1]) <= 3))) {
				// The cell being left gets the fixed entry unless it holds an ITEM of kind 6–10 or
				// 17–23 or a WALL of kind 2–3; those entries are left as they are.
				LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1-0-0-0-0";
			}
			testIndex(movex, movey);
			if (!(indexTest[0] == "ITEM" & (int.Parse(indexTest[1]) >= 6 & int.Parse(indexTest[1]) <= 10)) 
			    & !(indexTest[0] == "ITEM" & (int.Parse(indexTest[1]) >= 17 & int.Parse(indexTest[1]) <= 23)) 
			    & !(indexTest[0] == "WALL" & (int.Parse(indexTest[1]) >= 2 & int.Parse(indexTest[1]) <= 3))) {
				// The entered cell is marked as holding the player, with the same exceptions.
				LevelData.dataObjectsLayer[movex, movey] = "PLAYER-0-1-0-0-0-0-0-0";
			}
			int movestepx = 0;
			int movestepy = 0;
			if (movex > GlobalData.PlayerPosX) {
				movestepx = 1;
			}
			if (movex < GlobalData.PlayerPosX) {
				movestepx = -1;
			}
			if (movey > GlobalData.PlayerPosY) {
				movestepy = 1;
			}
			if (movey < GlobalData.PlayerPosY) {
				movestepy = -1;
			}
			// The stored player position changes only after both cells have been tested, because
			// the first test reads the old position.
			GlobalData.PlayerPosX = movex;
			GlobalData.PlayerPosY = movey;
			// Any running "HitPlayer" or "move" tweens are completed first, so they cannot move
			// the holder after it is placed directly.
			DOTween.Complete("HitPlayer");
			DOTween.Complete("move");
			playerHolder.transform.position = new Vector3(theX, theY, GlobalData.calcZ(movex, movey));
			// Reveals around the new position; the life display is refreshed afterwards, so it
			// shows any change made during the reveal.
			testQuadDark ();
			UIManagerROGUE.Instance.UpdateLife();
			UIManagerROGUE.Instance.UpdateLifeBar ();
		}
			// Either centres the camera on the player or lets MoveCam position it, depending on
			// the cameraPlayer setting.
			if (GlobalData.cameraPlayer) {
				CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
			} else {
				MoveCam ();
			}
			// A pending hit animation plays once, and its flag is cleared first so it does not
			// play again on the next move.
			if (AnimeHitPlayer) {
				AnimeHitPlayer = false;
				AnimeHit(player);
			}
	}

	/// <summary>
	/// Updates the map and the stored position like moveDirectPosition, but moves the player with
	/// an animation. It does not update the camera or the life display.
	/// </summary>
	void movePosition(int movex, int movey) {
		if (!GameManagerROGUE.cantClick) {
			AudioController.Play("BruitsdePas");
			DestroyTagObjects("path");
			float oldLife = GlobalData.PLAYER_LIFE;
			float theX = movex * 64;
			float theY = movey * 64;
			testIndex(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
			if (!(indexTest[0] == "ITEM" & (int.Parse(indexTest[1]) >= 6 & int.Parse(indexTest[1]) <= 10)) 
			    & !(indexTest[0] == "ITEM" & (int.Parse(indexTest[1]) >= 17 & int.Parse(indexTest[1]) <= 23)) & !(indexTest[0] == "WALL" 
			 	& (int.Parse(indexTest[1]) >= 2 & int.Parse(indexTest[1]) <= 3))) {
				LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1-0-0-0-0";
			}
			testIndex(movex, movey);
			if (!(indexTest[0] == "ITEM" & (int.Parse(indexTest[1]) >= 6 & int.Parse(indexTest[1]) <= 10)) 
			    & !(indexTest[0] == "ITEM" & (int.Parse(indexTest[1]) >= 17 & int.Parse(indexTest[1]) <= 23)) 
			    & !(indexTest[0] == "WALL" & (int.Parse(indexTest[1]) >= 2 & int.Parse(indexTest[1]) <= 3))) {
				LevelData.dataObjectsLayer[movex, movey] = "PLAYER-0-1-0-0-0-0-0-0";
			}
			GlobalData.PlayerPosX = movex;
			GlobalData.PlayerPosY = movey;
			DOTween.Complete("HitPlayer");
			DOTween.Complete("move");
			// ContinueMovePlayer is used when moreThanOne is set; otherwise SingleMovePlayer is
			// used with the smoothMove setting.
			if (moreThanOne) {
				ContinueMovePlayer(new Vector3(theX, theY, GlobalData.calcZ(movex, movey)));
			} else {
				SingleMovePlayer(new Vector3(theX, theY, GlobalData.calcZ(movex, movey)), smoothMove);
			}
			// Reveals around the new position and then checks the mobs' state.
			testQuadDark ();
			TestMobStatus ();
		}
	}

	// The first pass's wall damage, shown by the second pass: CheckHitPlayer resets toModifLife in between.
	private int wallDamage;

	/// <summary>
	/// Breaks the wall at (movex, movey). Without WallSpell it takes two calls, switched by
	/// goDestroyWall; with WallSpell it is a single call.
	/// </summary>
	void destroyWall(int movex, int movey) {
		AudioController.Play("DestroyWall");
		UIManagerROGUE.Instance.wallActivated.SetActive(false);
		CursorParticle.SetActive(false);
		float oldLife = GlobalData.PLAYER_LIFE;
		float theX = movex * 64;
		float theY = movey * 64;
		int hitPlayer = 0;
		// Resets the player's current cell with the same exceptions as the move methods. This runs
		// on every call, before a branch is chosen.
		testIndex(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		if (!(indexTest[0] == "ITEM" & (int.Parse(indexTest[1]) >= 6 & int.Parse(indexTest[1]) <= 10)) 
		    & !(indexTest[0] == "ITEM" & (int.Parse(indexTest[1]) >= 17 & int.Parse(indexTest[1]) <= 23)) 
		    & !(indexTest[0] == "WALL" 
		    & (int.Parse(indexTest[1]) >= 2 & int.Parse(indexTest[1]) <= 3))) {
				LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1-0-0-0-0";
		}
		// First call: stores the target cell, takes the damage and moves the player onto the wall
		// cell.
		if (!GlobalData.WallSpell & !goDestroyWall) {
			goDestroyX = movex;
			goDestroyY = movey;
			// Players of any class other than 1 take the zone's full DamageTiles value, and it is
			// added to statTotalReceive.
			if (GlobalData.PLAYER_CLASSNUM != 1) {
				hitPlayer = LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.PLAYER_LIFE -= LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1];
				GlobalData.statTotalReceive += LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1];
			} else {
				if (!GlobalData.BonusWalls) {
					// For class 1 without BonusWalls, with DamageTiles = 10: hitPlayer is
					// RoundToInt(3.0) = 3, and life drops by 10 - 3 = 7.
					hitPlayer = Mathf.RoundToInt(LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] * 0.3f);
					GlobalData.PLAYER_LIFE -= (LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] - Mathf.RoundToInt(LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] * 0.3f));
				} else {
					// With BonusWalls, integer division halves the damage: 7 gives 3.
					hitPlayer = LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] / 2;
					GlobalData.PLAYER_LIFE -= LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] / 2;
					GlobalData.statTotalReceive += LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] / 2;
				}
			}
			// movePosition does the move only when cantClick is not set.
			movePosition(movex, movey);
			if (moreThanOne) {
				FinishMovePlayer(smoothMove);
			}
			// The damage is kept in wallDamage, because hitPlayer is local and resets to 0 on the
			// next call.
			toModifLife = hitPlayer;
			wallDamage = hitPlayer;
			// The next call without WallSpell takes the second branch. That branch uses the
			// coordinates it is given, not goDestroyX and goDestroyY.
			goDestroyWall = true;
		} else if (!GlobalData.WallSpell & goDestroyWall) {
			// Second call: the wall cell becomes a player cell with no tile, and its neighbouring
			// tiles are erased and drawn again.
			goDestroyWall = false;
			LevelData.dataObjectsLayer[movex, movey] = "PLAYER-0-1-0-0-0-0-0-0";
			LevelData.dataTilesLayer[movex, movey] = false;
			world.MarkPosition(new Point3D(movex, movey, 0), false);
			// Erasing comes before drawing so the quad is redrawn from the updated dataTilesLayer.
			EraseQuadTiles(movex, movey);
			DrawQuadTiles(movex, movey);
			GlobalData.PlayerPosX = movex;
			GlobalData.PlayerPosY = movey;
			DOTween.Complete("HitPlayer");
			// nothurt is cleared before testQuadDark runs.
			nothurt = false;
			testQuadDark ();
			MoveCam ();
			UIManagerROGUE.Instance.UpdateLife();
			UIManagerROGUE.Instance.UpdateLifeBar ();
			// The hit feedback is shown only while the player is still alive. It shows wallDamage,
			// because toModifLife may have been reset between the two calls.
			if (GlobalData.PLAYER_LIFE > 0 & !GlobalData.WallSpell) {
				UIManagerROGUE.Instance.ShowPlayerDamages(wallDamage);
				// The hurt sound is chosen by appending PLAYER_GENDER to its name, and its pitch
				// is changed only if a sound object was returned.
				AudioObject ouch = AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
				AnimeHitPlayer = true;
				AnimeHit(player);
				if (ouch != null) {
					ouch.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
				}
				// The hit effect is parented to the player at local z = -5 and named "hitPlayer",
				// and hitPlayerName records that name.
				GameObject hitplayerHolder =Instantiate(LevelData.playerPrefabs[3], player.transform.position, transform.rotation) as GameObject;
				hitplayerHolder.transform.parent = player.transform;
				hitplayerHolder.transform.localPosition = new Vector3(0, 0, -5);
				hitplayerHolder.name = "hitPlayer";
				hitPlayerName = "hitPlayer";
				TestMobStatus ();
			}
		} else {//if is walleffect
			// WallSpell branch: the wall is removed in one call, with no damage and no player
			// move, and WallSpell is cleared so the spell is used once.
			GameObject walleffect = Instantiate(GameData.effectsPrefabs[0], transform.position, transform.rotation) as GameObject;
			walleffect.transform.position = new Vector3(theX, theY, -4);
			walleffect.name = "WallEffect";
			AudioController.Play("WallSpell");
			// The flame is looked up by its scene name "WallFlame".
			GameObject wallflame = GameObject.Find("WallFlame");
			Destroy(wallflame);
			GlobalData.WallSpell = false;
			LevelData.dataTilesLayer[movex, movey] = false;
			world.MarkPosition(new Point3D(movex, movey, 0), false);
			EraseQuadTiles(movex, movey);
			DrawQuadTiles(movex, movey);
		}
	}

	/// <summary>
	/// Reveals the 3x3 block around (movex, movey) without moving the player.
	/// </summary>
	void goPlace(int movex, int movey) {
		float oldLife = GlobalData.PLAYER_LIFE;
		testQuadDark2(movex, movey);
	}
	
}
