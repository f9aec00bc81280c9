/*
 * Clears fog ("dark") tiles in a 3x3 block around a grid cell, either the player's stored cell or
 * a given one, and applies the side effects of each reveal. For every cell whose dark flag is set,
 * the code destroys its overlay object and spawns a shatter effect at the cell's world position.
 * It then clears the flag, looks up the cell's contents through testValues2 and, when the cell
 * qualifies, reports it to world.MarkPosition, and it heals the player by a per-zone amount while
 * below maximum life. After the nine cells, one healing sound and one discovery sound may play,
 * and nothurt is set true; testQuadDark also charges a one-time fire damage first.
 */
using System.Xml.Serialization;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public partial class GameManagerRPG : MonoBehaviour {

	/// <summary>
	/// Reveals around the player's stored grid position (GlobalData.PlayerPosX/PlayerPosY), and is
	/// the only one of the two methods that applies the pending fire damage. The nine cells are
	/// visited in a fixed order: centre, left, right, then the row yp-1 from left to right, then
	/// the row yp+1 from left to right. Each cell runs the same steps independently.
	/// </summary>
	void testQuadDark()
	{
		int xp = GlobalData.PlayerPosX;
		int yp = GlobalData.PlayerPosY;

		// No bounds check is made on these neighbours: the player cell needs at least one cell of
		// margin on every side of the layer arrays, or an access such as dataDarksLayer[-1, y]
		// throws IndexOutOfRangeException.
		int mx1=xp-1;
		int mx2=xp+1;

		int my1=yp-1;
		int my2=yp+1;

		// Sum of the heal amounts actually applied in this call; it stays 0 when no tile healed or
		// when HealTiles for the zone is 0, and that sum, not a flag, decides the healing sound
		// below.
		int hoo =0;

		// Set by any revealed cell, so the discovery sound plays once per call however many of the
		// nine cells were dark.
		bool spawnNoise=false;

		// The pending fire damage is taken once and the flag cleared, so later calls skip it until
		// firstFireDamages is set again; it comes before any tile healing here, so a heal in this
		// same call can restore part of it.
		if (firstFireDamages == true) {
			// DUNGEON_ZONE is used 1-based: zone 1 reads row 0 of DamageFire, and column 0 holds
			// the amount. No clamp follows this subtraction; life is only clamped if a tile heals
			// below.
			GlobalData.PLAYER_LIFE -= LevelData.DamageFire [GlobalData.DUNGEON_ZONE - 1, 0];
			firstFireDamages = false;
		}

		//...1
		if (LevelData.dataDarksLayer [xp, yp] == true) {
			// Centre cell. Everything in this branch happens only while the dark flag is still
			// set, and the flag is cleared below, so each cell shatters, heals and is marked at
			// most once over all calls.
			spawnNoise=true;
			// DestroyImmediate removes the overlay object right away instead of at the end of the
			// frame, as Destroy would.
			DestroyImmediate(darksLayer[xp,yp]);

			// The effect is created at this object's transform and then moved at once; tile (x, y)
			// sits at world (x*64, y*64), with z fixed at -4.
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(xp*64, yp*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[xp,yp] = false;

			// testValues2 fills the shared fields indexValues2 and values2 for this cell; the test
			// below must read them now, before the next cell's call overwrites them.
			testValues2(xp, yp);
			// The cell goes to world.MarkPosition with false only when dataTilesLayer is false,
			// its kind in indexValues2[0] is neither MOB nor WALL, and it is not an ITEM whose
			// values2[1] lies in 0-5, 8-15 or 28-33. For example an ITEM with values2[1] = 6 is
			// marked, one with 9 is not.
			if (LevelData.dataTilesLayer[xp,yp] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{
				world.MarkPosition(new Point3D(xp,yp, 0), false);
			}

			// Healing needs life strictly below LIFEMAX when this cell is reached; the test is
			// repeated per cell, so once the player reaches the maximum partway through, the
			// remaining cells do not heal.
			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				// Clamp caps life at LIFEMAX and sets the floor at minus the zone's DamageTiles
				// value. Example with HealTiles 3, LIFEMAX 10 and life 9: 9+3 = 12 clamps to 10,
				// while hoo still grows by the full 3.
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				// ModifLifeTile receives the revealed cell's coordinates after life has already
				// been updated.
				ModifLifeTile(xp, yp);
			}
		}
		//...2
		if (LevelData.dataDarksLayer [mx1, yp] == true) {
			// Left neighbour (xp-1, yp); same steps as the centre, and its heal adds to hoo after
			// any heal from the centre.
			spawnNoise=true;
			DestroyImmediate(darksLayer[mx1,yp]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			// Example: a player at (5, 7) puts this effect at world (256, 448).
			anim.transform.position = new Vector3(mx1*64, yp*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[mx1,yp] = false;

			testValues2(mx1, yp);
			if (LevelData.dataTilesLayer[mx1,yp] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{

				world.MarkPosition(new Point3D(mx1,yp, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(mx1, yp);
			}
		}

		//...3
		if (LevelData.dataDarksLayer [mx2, yp] == true) {
			// Right neighbour (xp+1, yp). Example with HealTiles 2, LIFEMAX 10, life 6 and centre
			// and left also dark: centre 6→8, left 8→10, and here 10 is not below 10, so no heal
			// and hoo stays at 4.
			spawnNoise=true;
			DestroyImmediate(darksLayer[mx2,yp]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(mx2*64, yp*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[mx2,yp] = false;

			testValues2(mx2, yp);
			if (LevelData.dataTilesLayer[mx2,yp] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{

				world.MarkPosition(new Point3D(mx2,yp, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(mx2, yp);
			}
		}



		//...4
		if (LevelData.dataDarksLayer [mx1, my1] == true) {
			// Diagonal (xp-1, yp-1), the first cell of the yp-1 row.
			spawnNoise=true;
			DestroyImmediate(darksLayer[mx1,my1]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(mx1*64, my1*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[mx1,my1] = false;

			testValues2(mx1, my1);
			if (LevelData.dataTilesLayer[mx1,my1] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{

				world.MarkPosition(new Point3D(mx1,my1, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				// The negative floor can also raise life: with DamageTiles 4 and life at -6, a
				// heal of 1 gives -5, which the clamp lifts to -4.
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(mx1, my1);
			}
		}



		//...5
		if (LevelData.dataDarksLayer [xp, my1] == true) {
			// Cell (xp, yp-1), placed one tile (64 units) lower in world y than the player.
			spawnNoise=true;
			DestroyImmediate(darksLayer[xp,my1]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(xp*64, my1*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[xp,my1] = false;

			testValues2(xp, my1);
			// ITEM values 6, 7 and 16 to 27 fall outside the excluded ranges, so such cells are
			// still marked.
			if (LevelData.dataTilesLayer[xp,my1] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{

				world.MarkPosition(new Point3D(xp,my1, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(xp, my1);
			}
		}



		//...6
		if (LevelData.dataDarksLayer [mx2, my1] == true) {
			// Diagonal (xp+1, yp-1), the last cell of the yp-1 row.
			spawnNoise=true;
			DestroyImmediate(darksLayer[mx2,my1]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(mx2*64, my1*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[mx2,my1] = false;

			testValues2(mx2, my1);
			if (LevelData.dataTilesLayer[mx2,my1] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{

				world.MarkPosition(new Point3D(mx2,my1, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(mx2, my1);
			}
		}




		//...7
		if (LevelData.dataDarksLayer [mx1, my2] == true) {
			// Diagonal (xp-1, yp+1), the first cell of the yp+1 row.
			spawnNoise=true;
			DestroyImmediate(darksLayer[mx1,my2]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(mx1*64, my2*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[mx1,my2] = false;

			testValues2(mx1, my2);
			if (LevelData.dataTilesLayer[mx1,my2] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{

				world.MarkPosition(new Point3D(mx1,my2, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(mx1, my2);
			}
		}


		//...8
		if (LevelData.dataDarksLayer [xp, my2] == true) {
			// Cell (xp, yp+1), one tile higher in world y than the player.
			spawnNoise=true;
			DestroyImmediate(darksLayer[xp,my2]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(xp*64, my2*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[xp,my2] = false;

			testValues2(xp, my2);
			if (LevelData.dataTilesLayer[xp,my2] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{

				world.MarkPosition(new Point3D(xp,my2, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(xp, my2);
			}
		}


		//...9
		if (LevelData.dataDarksLayer [mx2, my2] == true) {
			// Diagonal (xp+1, yp+1), the last cell visited; only this 3x3 block is read, so dark
			// cells further out stay dark.
			spawnNoise=true;
			DestroyImmediate(darksLayer[mx2,my2]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(mx2*64, my2*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[mx2,my2] = false;

			testValues2(mx2, my2);
			if (LevelData.dataTilesLayer[mx2,my2] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{

				world.MarkPosition(new Point3D(mx2,my2, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(mx2, my2);
			}
		}

		// The healing sound needs both a heal in this call and nothurt true on entry; nothurt is
		// read before it is set true at the end, so a false value on entry silences the sound for
		// this one call only.
		if (hoo != 0 && nothurt == true)
		{
			AudioController.Play("HealingTile");
		}


		// Plays once when any of the nine cells was revealed, even if none of them healed.
		if (spawnNoise == true)
		{
			AudioController.Play("DiscoverDark");
		}


		// Reset to true whether or not anything was revealed or healed.
		nothurt=true;
	}






	/// <summary>
	/// Same nine-cell reveal as testQuadDark, but centred on (goX, goY) instead of the player's
	/// position, and with no fire damage. It still reads and resets nothurt and changes
	/// GlobalData.PLAYER_LIFE, so revealing around any cell can heal the player.
	/// </summary>
	void testQuadDark2(int goX, int goY)
	{
		int xp = goX;
		int yp = goY;

		// The same margin rule holds: goX and goY must be at least one cell in from each edge of
		// the layer arrays.
		int mx1=xp-1;
		int mx2=xp+1;

		int my1=yp-1;
		int my2=yp+1;



		// Accumulates the applied heals exactly as in testQuadDark.
		int hoo =0;

		bool spawnNoise=false;

		//...1
		if (LevelData.dataDarksLayer [xp, yp] == true) {
			// Centre (goX, goY); the steps match the player-centred version, including 64-unit
			// tile spacing and z -4 for the shatter effect.
			spawnNoise=true;
			DestroyImmediate(darksLayer[xp,yp]);

			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(xp*64, yp*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[xp,yp] = false;

			// testValues2 must run just before the test that reads indexValues2 and values2, since
			// those fields hold only the last cell looked up.
			testValues2(xp, yp);
			if (LevelData.dataTilesLayer[xp,yp] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{
				world.MarkPosition(new Point3D(xp,yp, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				// A reveal far from the player heals by the same per-zone amount as one beside the
				// player, within the same clamp range.
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(xp, yp);
			}
		}
		//...2
		if (LevelData.dataDarksLayer [mx1, yp] == true) {
			// Left neighbour (goX-1, goY).
			spawnNoise=true;
			DestroyImmediate(darksLayer[mx1,yp]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(mx1*64, yp*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[mx1,yp] = false;

			testValues2(mx1, yp);
			if (LevelData.dataTilesLayer[mx1,yp] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{
				world.MarkPosition(new Point3D(mx1,yp, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(mx1, yp);
			}
		}

		//...3
		if (LevelData.dataDarksLayer [mx2, yp] == true) {
			// Right neighbour (goX+1, goY).
			spawnNoise=true;
			DestroyImmediate(darksLayer[mx2,yp]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(mx2*64, yp*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[mx2,yp] = false;

			testValues2(mx2, yp);
			if (LevelData.dataTilesLayer[mx2,yp] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{
				world.MarkPosition(new Point3D(mx2,yp, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(mx2, yp);
			}
		}



		//...4
		if (LevelData.dataDarksLayer [mx1, my1] == true) {
			// Diagonal (goX-1, goY-1), the first cell of the goY-1 row.
			spawnNoise=true;
			DestroyImmediate(darksLayer[mx1,my1]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(mx1*64, my1*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[mx1,my1] = false;

			testValues2(mx1, my1);
			if (LevelData.dataTilesLayer[mx1,my1] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{
				world.MarkPosition(new Point3D(mx1,my1, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(mx1, my1);
			}
		}



		//...5
		if (LevelData.dataDarksLayer [xp, my1] == true) {
			// Cell (goX, goY-1).
			spawnNoise=true;
			DestroyImmediate(darksLayer[xp,my1]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(xp*64, my1*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[xp,my1] = false;

			testValues2(xp,my1);
			if (LevelData.dataTilesLayer[xp,my1] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{
				world.MarkPosition(new Point3D(xp,my1, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(xp, my1);
			}
		}



		//...6
		if (LevelData.dataDarksLayer [mx2, my1] == true) {
			// Diagonal (goX+1, goY-1), the last cell of the goY-1 row.
			spawnNoise=true;
			DestroyImmediate(darksLayer[mx2,my1]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(mx2*64, my1*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[mx2,my1] = false;

			testValues2(mx2, my1);
			if (LevelData.dataTilesLayer[mx2,my1] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{
				world.MarkPosition(new Point3D(mx2,my1, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(mx2, my1);
			}
		}




		//...7
		if (LevelData.dataDarksLayer [mx1, my2] == true) {
			// Diagonal (goX-1, goY+1), the first cell of the goY+1 row.
			spawnNoise=true;
			DestroyImmediate(darksLayer[mx1,my2]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(mx1*64, my2*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[mx1,my2] = false;

			testValues2(mx1, my2);
			if (LevelData.dataTilesLayer[mx1,my2] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{
				world.MarkPosition(new Point3D(mx1,my2, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(mx1, my2);
			}
		}


		//...8
		if (LevelData.dataDarksLayer [xp, my2] == true) {
			// Cell (goX, goY+1).
			spawnNoise=true;
			DestroyImmediate(darksLayer[xp,my2]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(xp*64, my2*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[xp,my2] = false;

			testValues2(xp, my2);
			if (LevelData.dataTilesLayer[xp,my2] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{
				world.MarkPosition(new Point3D(xp,my2, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(xp, my2);
			}
		}


		//...9
		if (LevelData.dataDarksLayer [mx2, my2] == true) {
			// Diagonal (goX+1, goY+1), the last cell. When two calls use centres one cell apart,
			// each overlapping cell is revealed only once, because the first call clears its flag.
			spawnNoise=true;
			DestroyImmediate(darksLayer[mx2,my2]);
			GameObject anim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			anim.transform.position = new Vector3(mx2*64, my2*64, -4.0f);
			anim.tag = "shatter";

			LevelData.dataDarksLayer[mx2,my2] = false;

			testValues2(mx2, my2);
			if (LevelData.dataTilesLayer[mx2,my2] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" &&
				!(indexValues2[0]=="ITEM" &&
					(
						(values2[1]>=0 && values2[1]<=5) ||
						(values2[1]>=8 && values2[1]<=15) ||
						(values2[1]>=28 && values2[1]<=33)
					)
				)
			)
			{
				world.MarkPosition(new Point3D(mx2,my2, 0), false);
			}

			if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
			{
				hoo+=LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE += LevelData.HealTiles[GlobalData.DUNGEON_ZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE, -LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1], GlobalData.PLAYER_LIFEMAX);

				ModifLifeTile(mx2, my2);
			}
		}

		// Same sound gating as testQuadDark: at least one heal in this call plus nothurt true on
		// entry.
		if (hoo != 0 && nothurt == true)
		{
			AudioController.Play("HealingTile");
		}


		// One discovery sound per call, however many cells were cleared.
		if (spawnNoise == true)
		{
			AudioController.Play("DiscoverDark");
		}



		// Also resets nothurt, so a following testQuadDark call can play its healing sound.
		nothurt=true;
	}
}
