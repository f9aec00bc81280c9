/*
 * Builds a level's scene objects from per-cell map data in three passes over the same grid of
 * columns and rows. The first pass only locates the player start, so the second can tell which
 * monsters begin next to it. The second pass creates monsters and items, fills objectsLayer and
 * registers each object in listMonsters, listItems or listHidden. After InitDamagedMobBar, the
 * third pass spawns the player and clears darkness around it. testValues and testValues2 refill
 * the shared indexValues/values and indexValues2/values2 fields for one cell, so every read of
 * those fields must follow the matching call for that same cell.
 */
using UnityEngine;
using DG.Tweening;

public partial class GameManagerRPG : MonoBehaviour {

	/////////////////////////
	public void InitObjects() {// init level's objects + monsters pool 
		// Both loop bounds stop one short, so the last column and the last row are never visited
		// in this pass or in the later ones.
		for (int col = 0; col < GlobalData.COLUMNS-1 ; col++) { 
			for (int row = 0; row < GlobalData.ROWS-1 ; row++) {				
				testValues(col, row);
				
				// If several cells hold PLAYER, the last one scanned wins: the highest column,
				// then the highest row within it.
				if (indexValues[0]  == "PLAYER") {
					GlobalData.PlayerPosX = col;
					GlobalData.PlayerPosY = row;									         
				}
			}
		}

		// Only the monster list is rebuilt here; listItems and listHidden are appended to below
		// and are not cleared by this method.
		listMonsters.Clear ();
	
		poolmax = GlobalData.BOSSLEVEL - 1;			// level_0 to 7 (If BOSS is on lvl 8) or level_0 to 9 (If BOSS is on lvl 10)

		quart = 1;											// monsters of 1st quart level
		// quart is a rounded quarter of poolmax. BOSSLEVEL 10 gives poolmax 9, and 9 / 4f = 2.25
		// rounds to 2. BOSSLEVEL 8 gives 7 / 4f = 1.75, also 2. Below poolmax 4 it stays at 1, so
		// it never drops to 0.
		if (poolmax >= 4) quart = Mathf.RoundToInt (poolmax / 4f);// monsters of 2nd quart level
		


		for (int col = 0; col < GlobalData.COLUMNS-1; col++) { 
			for (int row = 0; row < GlobalData.ROWS-1; row++) {	

				// Clearing the slot first leaves cells with neither MOB nor ITEM at null. This
				// only drops the reference; it does not destroy an object the slot held before.
				objectsLayer[col,row] = null;

				testValues(col, row);


				// In this branch values[1] selects the monster type, and values[2] is both
				// compared against BOSSLEVEL and used to index rapportLevel.
				if (indexValues[0]  == "MOB") {
					
					isBoss = false;
					
					int itemNum = 0;										
					
					// Types 0 to 5 get three prefab slots each, offset by rapportLevel. Type 2
					// with rapportLevel 2 gives 2*3 + 1 + 1 = 8. With rapportLevel from 1 to 3
					// this block fills slots 1 to 18, and types above 5 continue at values[1] +
					// 13, so type 6 gives 19. Slot 0 of mobsPrefabs is reused below as the life
					// bar prefab.
					if (values[1] <= 5) {
						itemNum = (values[1] * 3) + 1 + (LevelData.rapportLevel[values[2]]-1); 
					} else {
						itemNum = (values[1] + 13);
					}

					// A monster becomes a boss once values[2] reaches BOSSLEVEL. Its type goes
					// into the global DUNGEON_BOSSTYPE, so if the map holds more than one boss,
					// the last one scanned wins.
					if (values[2] >= GlobalData.BOSSLEVEL) {
						isBoss = true;
						GlobalData.DUNGEON_BOSSTYPE = values[1];
						// Type 10 ignores itemNum and takes its prefab from slot 22 onward, chosen
						// by values[3]. For example, values[3] = 1 gives slot 23, in both the boss
						// array and the normal array.
						if (values[1] != 10) { 
							objectsLayer[col,row] = Instantiate(LevelData.mobsBossPrefabs[itemNum], transform.position, transform.rotation) as GameObject;	
						} else {
							objectsLayer[col,row] = Instantiate(LevelData.mobsBossPrefabs[22 + values[3]], transform.position, transform.rotation) as GameObject;	
						}
						// Cells are 64 units apart. Bosses sit 6 units higher than normal
						// monsters, and depth always comes from calcZ for the cell.
						objectsLayer[col,row].transform.position = new Vector3(col * 64, row * 64 + 6, GlobalData.calcZ(col, row));
					} else {		
						if (values[1] != 10) { 
							objectsLayer[col,row] = Instantiate(LevelData.mobsPrefabs[itemNum], transform.position, transform.rotation) as GameObject;	
						} else  {
							objectsLayer[col,row] = Instantiate(LevelData.mobsPrefabs[22 + values[3]], transform.position, transform.rotation) as GameObject;	
						}
						objectsLayer[col,row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row));
					}

					// The col_row suffix makes each monster's name unique per cell.
					objectsLayer[col,row].name = "mob_" + col + "_" + row; 


					// The monster's cell is flagged true in world. The player pass below only ever
					// writes false, and it skips any cell whose second read shows a MOB.
					world.MarkPosition(new Point3D(col, row, 0), true);
					UpdateRedNumbers(objectsLayer[col,row], values[2], values[1]);

					// For every class except 4, a type 6 monster starts hidden. An itemsPrefabs[5]
					// object goes into hiddenObjectsLayer at the monster's position, the monster
					// itself is deactivated, and it is queued in listHidden with its cell.
					if (GlobalData.PLAYER_CLASSNUM != 4) {	
						if (values[1] == 6) { 			// if player is not ROGUE and mob = RAT	
							hiddenObjectsLayer[col,row] = Instantiate(LevelData.itemsPrefabs[5], objectsLayer[col,row].transform.position, objectsLayer[col,row].transform.rotation) as GameObject;	
							objectsLayer[col,row].SetActive(false); 
							listHidden.Add(new Hidden(objectsLayer[col,row],col, row));
						} 
					}
					
					// Type 7 is hidden the same way for every class except 0, but no object is
					// placed over it.
					if (GlobalData.PLAYER_CLASSNUM != 0) {	
						if (values[1] == 7) {// if player is not BLUE and mob = BLUE			
							objectsLayer[col,row].SetActive(false); 
							listHidden.Add(new Hidden(objectsLayer[col,row],col, row));
						}
					}


					// TestRarity runs for every monster type except 6 and 7.
					if (values[1] != 7 && values[1] != 6) { 
						TestRarity(objectsLayer[col,row], values[2]);
					}

					// if the monster is next to player
					if ((col - 1 == GlobalData.PlayerPosX & row == GlobalData.PlayerPosY) 
					    | (col + 1 == GlobalData.PlayerPosX & row == GlobalData.PlayerPosY) 
					    | (row - 1 == GlobalData.PlayerPosY & col == GlobalData.PlayerPosX) 
					    | (row + 1 == GlobalData.PlayerPosY & col == GlobalData.PlayerPosX) 
					    && values[1] != 7 && values[1] != 6) { // if the monster isn't blue or rat 
						
						// This branch is reached for a monster directly left of, right of, above
						// or below the player. Single & and | bind tighter than &&, so the
						// condition reads as (any of the four neighbours) && not type 7 && not
						// type 6. Diagonal neighbours and the two hidden types fall through to the
						// sleeping branch.
						GameObject mobSprite = Instantiate(LevelData.playerPrefabs[14],objectsLayer[col,row].transform.position, transform.rotation) as GameObject;
						// anim is a shared field. It stays pointed at this monster's animator so
						// the DRAGON check after the branch can switch the same monster to Alert.
						anim = mobSprite.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Awake");

						mobSprite.transform.parent = objectsLayer[col,row].transform;
						// The local offset (12, 21, -2) is relative to the monster. The sprite
						// moves with its parent, and the negative z draws it in front.
						mobSprite.transform.localPosition = new Vector3 (12, 21, -2);


						// Slot 0 of mobsPrefabs is the life bar. It is placed 31 units left of and
						// 29 units below the monster at z -4, parented so it follows the monster,
						// and left inactive here.
						mobLifeBar = Instantiate(LevelData.mobsPrefabs[0],objectsLayer[col,row].transform.position, transform.rotation) as GameObject;
						mobLifeBar.transform.position = new Vector3 (objectsLayer[col,row].transform.position.x - 31, objectsLayer[col,row].transform.position.y - 29, -4);
						mobLifeBar.name = "mobLifeBar";
						mobLifeBar.transform.parent = objectsLayer[col,row].transform;
						mobLifeBar.SetActive(false); 

						// The 1 after DUNGEON_ZONE, against 0 in the sleeping branch, is the only
						// argument that differs between awake and sleeping monsters.
						listMonsters.Add(new Monster(objectsLayer[col,row],col,row, values[1], LevelData.rapportLevel[values[2]], values[2], 
						                             GlobalData.DUNGEON_ZONE, 1, mobSprite, 0, false, mobRarity, isBoss, -1, mobLifeBar)); // the mob is awake
					} else {

						// The sleeping branch builds the same sprite and life bar; only the
						// animation name and the state argument differ.
						GameObject mobSprite = Instantiate(LevelData.playerPrefabs[14],objectsLayer[col,row].transform.position, transform.rotation) as GameObject;
						anim = mobSprite.GetComponent<tk2dSpriteAnimator>();
						anim.Play("Sleeping");
							

						mobSprite.transform.parent = objectsLayer[col,row].transform;
						mobSprite.transform.localPosition = new Vector3 (12, 21, -2);

						
						mobLifeBar = Instantiate(LevelData.mobsPrefabs[0],objectsLayer[col,row].transform.position, transform.rotation) as GameObject;
						mobLifeBar.transform.position = new Vector3 (objectsLayer[col,row].transform.position.x - 31, objectsLayer[col,row].transform.position.y - 29, -4);
						mobLifeBar.name = "mobLifeBar";
						mobLifeBar.transform.parent = objectsLayer[col,row].transform;
						mobLifeBar.SetActive(false); 	

						listMonsters.Add(new Monster(objectsLayer[col,row],col,row, values[1], LevelData.rapportLevel[values[2]], values[2], 
						                             GlobalData.DUNGEON_ZONE, 0, mobSprite, 0, false, mobRarity, isBoss, -1, mobLifeBar)); // the mob is sleeping
					}

					// When DRAGON is nonzero, every monster except types 8 and 9, awake or asleep
					// and including hidden ones, plays Alert. Its state is set to 2 on the entry
					// just added, which is the last element of listMonsters.
					if (GlobalData.DRAGON != 0 && values[1] != 8 && values[1] != 9) {
						anim.Play("Alert");
						listMonsters[listMonsters.Count - 1].mobState = 2;
					}
					

				
				} else if (indexValues[0]  == "ITEM" & indexValues[1] != "99") {// normal items and armors		

					// ITEM cells whose second field is "99" are skipped and keep a null slot. Type
					// 24 builds a Resources path from the zone tier and the equip entry at
					// values[2], joining its type, rarity and id with no separator.
					if (values[1] == 24) {														
						objectsLayer[col,row] = Instantiate(
							Resources.Load ("Prefabs/Drop/Tier" + GlobalData.DUNGEON_ZONE + "/Drop" + Inventory.equip[values[2]].type + 
							                Inventory.equip[values[2]].rarity + Inventory.equip[values[2]].id) as GameObject, transform.position, transform.rotation) as GameObject;
						// The drop types 24, 25 and 26 sit at plain calcZ depth, while every other
						// item below gets calcZ + 1.
						objectsLayer[col,row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row));
					} else if (values[1] == 25) {  
						// values[2] is 1-based, since KnownPotions is read at values[2] - 1.
						// Potion 3 loads DropPotion0 until KnownPotions[2] is true, and then loads
						// DropPotion3.
						if (!GlobalData.KnownPotions[values[2] - 1]) {
							objectsLayer[col,row] = Instantiate(
								Resources.Load ("Prefabs/Drop/DropPotion0") as GameObject, transform.position, transform.rotation) as GameObject;	
						} else {
							objectsLayer[col,row] = Instantiate(
								Resources.Load ("Prefabs/Drop/DropPotion" + values[2]) as GameObject, transform.position, transform.rotation) as GameObject;	
						}
						objectsLayer[col,row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row));
					} else if (values[1] == 26) {
						// Scrolls follow the same rule against KnownScrolls, with DropScroll0 as
						// the unidentified form.
						if (!GlobalData.KnownScrolls[values[2] - 1]) {
							objectsLayer[col,row] = Instantiate(
								Resources.Load ("Prefabs/Drop/DropScroll0") as GameObject, transform.position, transform.rotation) as GameObject;	
						} else {
							objectsLayer[col,row] = Instantiate(
								Resources.Load ("Prefabs/Drop/DropScroll" + values[2]) as GameObject, transform.position, transform.rotation) as GameObject;	
						}
						objectsLayer[col,row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row));						
					} else if (values[1] == 28) {	// if is NPC1			
						// Types 28 to 33 use itemsPrefabs at values[1] - 4, which is slots 24 to
						// 29. Only type 28 is added to listItems here, because its switch case
						// below only sets its sprite.
						objectsLayer[col,row] = Instantiate(LevelData.itemsPrefabs[values[1] - 4],transform.position, transform.rotation) as GameObject;
						objectsLayer[col,row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row) + 1);
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
					} else if (values[1] == 29) {	// if is NPC2			
						objectsLayer[col,row] = Instantiate(LevelData.itemsPrefabs[values[1] - 4],transform.position, transform.rotation) as GameObject;
						objectsLayer[col,row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row) + 1);
					} else if (values[1] == 30) {	// if is NPC3			
						objectsLayer[col,row] = Instantiate(LevelData.itemsPrefabs[values[1] - 4],transform.position, transform.rotation) as GameObject;
						objectsLayer[col,row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row) + 1);
					} else if (values[1] == 31) {	// if is NPC4			
						objectsLayer[col,row] = Instantiate(LevelData.itemsPrefabs[values[1] - 4],transform.position, transform.rotation) as GameObject;
						objectsLayer[col,row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row) + 1);
					} else if (values[1] == 32) {	// if is NPC5			
						objectsLayer[col,row] = Instantiate(LevelData.itemsPrefabs[values[1] - 4],transform.position, transform.rotation) as GameObject;
						objectsLayer[col,row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row) + 1);
					} else if (values[1] == 33) {	// if is BARRIER			
						objectsLayer[col,row] = Instantiate(LevelData.itemsPrefabs[values[1] - 4],transform.position, transform.rotation) as GameObject;
						objectsLayer[col,row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row) + 1);
					} else {	// if is chest,trap,barrel,exit				
						// Every other type, including 23 and 27, uses the itemsPrefabs slot equal
						// to its type number.
						objectsLayer[col,row] = Instantiate(LevelData.itemsPrefabs[values[1]],transform.position, transform.rotation) as GameObject;
						objectsLayer[col,row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row) + 1);
					}					

					objectsLayer[col,row].name = "item_" + col + "_" + row; 
					
					// NPC description strings are split on this character in the NPC cases below.
					char[] delimiterChars = {'#'};
					 
					// Types with no case here, such as 23 to 27, are placed in the scene but added
					// to neither listItems nor listHidden.
					switch(values[1]) {
	                case 0: // if item is book
						// Only books receive a tag; every other item keeps its prefab's tag.
						objectsLayer[col,row].tag = "book";
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
	                    break;
					case 1: // if item is map
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 2: // if item is chest
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 3: // if item is crate
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 4: // if item is trap		
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 5: // if item is exit	
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 6: // if item is gold
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list 
						break;
					case 7: // if item is door
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list 
						break;
					case 8: // if item is tripwire				
						// A trap is shown when seeTRAPS is set or the class matches: class 2 for
						// tripwires, class 3 for spike traps and class 1 for dart traps. Otherwise
						// it is deactivated and queued in listHidden.
						if (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 2) { 
							listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						} else {
							objectsLayer[col,row].SetActive(false); 
							listHidden.Add(new Hidden(objectsLayer[col,row],col, row));
						}						
						break;
					case 9: // if item is spike trap				
						if (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 3) {
							listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						} else {
							objectsLayer[col,row].SetActive(false); 
							listHidden.Add(new Hidden(objectsLayer[col,row],col, row));
						}						
						break;
					case 10: // if item is dart trap					
						if (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 1) {
							listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						} else {
							objectsLayer[col,row].SetActive(false); 
							listHidden.Add(new Hidden(objectsLayer[col,row],col, row));
						}						
						break;
					case 11: // if item is PORT1
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 12: // if item is PORT2
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 13: // if item is PORT3
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 14: // if item is IDOL
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 15: // if item is crate inside some doom 'n gloom :)))
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 16: // if item is dragonssss barrelllllll
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 17: // if item is teleport1
						// Cases 17 to 22 store their cell in teleportCoord rows 0 to 5, with the
						// column in [n,0] and the row in [n,1]. Each case sets one flag, so rows
						// 0/1, 2/3 and 4/5 form the A/B ends of three pairs. A duplicate teleport
						// overwrites the earlier one's coordinates.
						teleportCoord[0,0] = col;
						teleportCoord[0,1] = row;
						teleport1A = true;
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 18: // if item is teleport2
						teleportCoord[1,0] = col;
						teleportCoord[1,1] = row;
						teleport1B = true;
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 19: // if item is teleport3
						teleportCoord[2,0] = col;
						teleportCoord[2,1] = row;
						teleport2A = true;
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 20: // if item is teleport4
						teleportCoord[3,0] = col;
						teleportCoord[3,1] = row;
						teleport2B = true;
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 21: // if item is teleport5
						teleportCoord[4,0] = col;
						teleportCoord[4,1] = row;
						teleport3A = true;
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 22: // if item is teleport6
						teleportCoord[5,0] = col;
						teleportCoord[5,1] = row;
						teleport3B = true;
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 28: // if item is NPC
						// NPC text rows are picked 1-based by values[2]. The sprite name is field
						// 5 for the first two NPC kinds and field 7 for the other three, so each
						// row needs at least 6 or 8 '#'-separated fields. TrimEnd('b') strips
						// every trailing b, so "guardb" becomes "guard" and "mobb" becomes "mo".
						string[] words = GlobalData.npc1Content[values[2]-1].Split(delimiterChars);
						string segment = words[5].TrimEnd ('b');

						// The sprite ID is looked up by name on the same tk2dSprite it is assigned
						// to.
						objectsLayer[col,row].GetComponent<tk2dSprite>().spriteId = objectsLayer[col,row].GetComponent<tk2dSprite>().GetSpriteIdByName(segment);
						break;
					case 29: // if item is second NPC
						words = GlobalData.npc2Content[values[2]-1].Split(delimiterChars);
						segment = words[5].TrimEnd ('b');
						
						objectsLayer[col,row].GetComponent<tk2dSprite>().spriteId = objectsLayer[col,row].GetComponent<tk2dSprite>().GetSpriteIdByName(segment);
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 30: // if item is third NPC
						words = GlobalData.npc3Content[values[2]-1].Split(delimiterChars);
						segment = words[7].TrimEnd ('b');						

						objectsLayer[col,row].GetComponent<tk2dSprite>().spriteId = objectsLayer[col,row].GetComponent<tk2dSprite>().GetSpriteIdByName(segment);
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						break;
					case 31: // if item is fourth NPC
						words = GlobalData.npc4Content[values[2]-1].Split(delimiterChars);
						segment = words[7].TrimEnd ('b');

						objectsLayer[col,row].GetComponent<tk2dSprite>().spriteId = objectsLayer[col,row].GetComponent<tk2dSprite>().GetSpriteIdByName(segment);
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list						
						break;
					case 32: // if item is fifth NPC
						words = GlobalData.npc5Content[values[2]-1].Split(delimiterChars);
						segment = words[7].TrimEnd ('b');
						
						objectsLayer[col,row].GetComponent<tk2dSprite>().spriteId = objectsLayer[col,row].GetComponent<tk2dSprite>().GetSpriteIdByName(segment);
						listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list						
						break;
					case 33: // if item is BARRIER					
						// The barrier depends on seeTRAPS alone; no class reveals it.
						if (GlobalData.seeTRAPS){ 
							listItems.Add(new Item(objectsLayer[col,row],col, row)); // update our Items list
						} else {
							objectsLayer[col,row].SetActive(false); 
							listHidden.Add(new Hidden(objectsLayer[col,row],col, row));
						}						
						break;
					}

				}
			}
		}


		// Called only once every monster, with its inactive life bar, is in listMonsters.
		InitDamagedMobBar();






		// The third pass spawns the player on the PLAYER cell and reveals the 3x3 block around it.
		bool playerPosOk = false;
		for (int col = 0; col < GlobalData.COLUMNS-1 ; col++) { 
			for (int row = 0; row < GlobalData.ROWS-1 ; row++) {
				testValues(col, row);
				// testValues still drives the PLAYER test, while testValues2 loads the player
				// cell's data that the walkability check below reads.
				testValues2(col, row);
				
				if (indexValues[0]  == "PLAYER") {
					playerPosOk = true;
					// The player uses playerPrefabs[0] and is positioned before being parented
					// under a PlayerHolder from playerPrefabs[16] created at the same spot.
					// Parenting keeps the world position, so the player sits at the holder's
					// origin.
					objectsLayer[col,row] = Instantiate(LevelData.playerPrefabs[0], transform.position, transform.rotation) as GameObject;	
					objectsLayer[col,row].name = "player";
					objectsLayer[col,row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row));					
					

					playerHolder = Instantiate(LevelData.playerPrefabs[16],objectsLayer[col,row].transform.position, transform.rotation) as GameObject;
					playerHolder.name = "PlayerHolder";
					objectsLayer[col,row].transform.parent = playerHolder.transform;
					

					// A player in column 0 or row 0 gives -1 for xLess or yLess, which indexes
					// outside darksLayer and the data arrays.
					int xLess = col-1;
					int xMore = col+1;
					int yLess = row-1;
					int yMore = row+1;

					player = objectsLayer[col,row];

					InitLevelPlayer();
					
					// The player's rarity comes from the chosen dice set for the current class,
					// and it selects the shadow tint from activeMobColor.
					rariplayer = GameRPGData.playerDice[GlobalData.playerDiceSet[GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM]].rarity;
					ombre = GameObject.Find("OmbrePlayer").GetComponent<tk2dSprite>(); 
					ombre.color = activeMobColor[rariplayer];

					

					GlobalData.PlayerPosX = col;
					GlobalData.PlayerPosY = row;

					// Revealing a cell destroys its dark cover object at once and clears its flag
					// in dataDarksLayer.
					DestroyImmediate(darksLayer[col,row]);
		
					LevelData.dataDarksLayer[col,row] = false;

					
					// A cell is marked false in world only when dataTilesLayer is false and the
					// second read shows no MOB, no WALL and no ITEM of types 0 to 5, 8 to 15 or 28
					// to 33. A gold (6) or teleport (17) cell is freed, but a chest (2) is not.
					// Single & evaluates every operand, so values2[1] is read even for non-ITEM
					// cells.
					if (LevelData.dataTilesLayer[col,row] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
					    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
						world.MarkPosition(new Point3D(col, row, 0), false);
					}

					// Each of the eight surrounding cells repeats the same three steps: destroy
					// the dark cover, clear the dark flag, then apply the walkability check.
					DestroyImmediate(darksLayer[xLess,row]);
					
					LevelData.dataDarksLayer[xLess,row] = false;
					// testValues2 has to be refreshed for each neighbour. Without it, the check
					// would reuse the data of the previously read cell.
					testValues2(xLess, row);
					if (LevelData.dataTilesLayer[xLess,row] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
					    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
						world.MarkPosition(new Point3D(xLess, row, 0), false);
					}
					

					DestroyImmediate(darksLayer[xMore,row]);
		
					LevelData.dataDarksLayer[xMore,row] = false;
					testValues2(xMore, row);
					if (LevelData.dataTilesLayer[xMore,row] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
					    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
						world.MarkPosition(new Point3D(xMore, row, 0), false);
					}
					
					
					
					DestroyImmediate(darksLayer[xLess,yLess]);
		
					LevelData.dataDarksLayer[xLess,yLess] = false;
					testValues2(xLess, yLess);
					if (LevelData.dataTilesLayer[xLess,yLess] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
					    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
						world.MarkPosition(new Point3D(xLess, yLess, 0), false);
					}
					
					
					
					DestroyImmediate(darksLayer[col,yLess]);
					
					LevelData.dataDarksLayer[col,yLess] = false;
					testValues2(col, yLess);
					if (LevelData.dataTilesLayer[col,yLess] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
					    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
						world.MarkPosition(new Point3D(col, yLess, 0), false);
					}
					
					
					
					DestroyImmediate(darksLayer[xMore,yLess]);
		
					LevelData.dataDarksLayer[xMore,yLess] = false;
					testValues2(xMore, yLess);
					if (LevelData.dataTilesLayer[xMore,yLess] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
					    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
						world.MarkPosition(new Point3D(xMore, yLess, 0), false);
					}
					
					
					
					DestroyImmediate(darksLayer[xLess,yMore]);
			
					LevelData.dataDarksLayer[xLess,yMore] = false;
					testValues2(xLess, yMore);
					if (LevelData.dataTilesLayer[xLess,yMore] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
					    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
						world.MarkPosition(new Point3D(xLess, yMore, 0), false);
					}
					
					
					
					DestroyImmediate(darksLayer[col,yMore]);
			
					LevelData.dataDarksLayer[col,yMore] = false;
					testValues2(col, yMore);
					if (LevelData.dataTilesLayer[col,yMore] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
					    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
						world.MarkPosition(new Point3D(col, yMore, 0), false);
					}
					
					
					
					DestroyImmediate(darksLayer[xMore,yMore]);		
	
					LevelData.dataDarksLayer[xMore,yMore] = false;
					testValues2(xMore, yMore);
					if (LevelData.dataTilesLayer[xMore,yMore] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
					    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
						world.MarkPosition(new Point3D(xMore, yMore, 0), false);
					}
				}
			}
		}


		// Here PlayerPosX and PlayerPosY still hold the values they had before this method ran,
		// because the first pass only writes them when a PLAYER cell exists.
		if (!playerPosOk) {	// if no PLAYER FAILSTART symbol was found, use savegame cordinate
			int col = GlobalData.PlayerPosX;
			int row = GlobalData.PlayerPosY;
	
				
			playerPosOk = true;
			objectsLayer[col,row] = Instantiate(LevelData.playerPrefabs[0], transform.position, transform.rotation) as GameObject;	
			objectsLayer[col,row].name = "player";
			objectsLayer[col,row].transform.position = new Vector3(col * 64, row * 64, GlobalData.calcZ(col, row));				
		
				
			playerHolder = Instantiate(LevelData.playerPrefabs[16],objectsLayer[col,row].transform.position, transform.rotation) as GameObject;
			playerHolder.name = "PlayerHolder";
			objectsLayer[col,row].transform.parent = playerHolder.transform;
			player = objectsLayer[col,row];
				
					
			int xLess = col-1;
			int xMore = col+1;
			int yLess = row-1;
			int yMore = row+1;

			InitLevelPlayer();
				
			// Unlike the scan branch, this path looks up the shadow but neither sets rariplayer
			// nor recolours it.
			ombre = GameObject.Find("OmbrePlayer").GetComponent<tk2dSprite>();

			GlobalData.PlayerPosX = col;
			GlobalData.PlayerPosY = row;
				
			DestroyImmediate(darksLayer[col,row]);
					
			LevelData.dataDarksLayer[col,row] = false;
				
			
			// No scan loop loaded this cell, so testValues2 must run here before its walkability
			// check.
			testValues2(col, row);
			if (LevelData.dataTilesLayer[col,row] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
			    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
				world.MarkPosition(new Point3D(col, row, 0), false);
			}
				
			// The neighbour reveal matches the scan branch and has the same edge limit: a stored
			// position in column 0 or row 0 yields index -1.
			DestroyImmediate(darksLayer[xLess,row]);
					
			LevelData.dataDarksLayer[xLess,row] = false;
			testValues2(xLess, row);
			if (LevelData.dataTilesLayer[xLess,row] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
			    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
				world.MarkPosition(new Point3D(xLess, row, 0), false);
			}
				
					
			DestroyImmediate(darksLayer[xMore,row]);
					
			LevelData.dataDarksLayer[xMore,row] = false;
			testValues2(xMore, row);
			if (LevelData.dataTilesLayer[xMore,row] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
			    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
				world.MarkPosition(new Point3D(xMore, row, 0), false);
			}		
					
				
			DestroyImmediate(darksLayer[xLess,yLess]);
				
			LevelData.dataDarksLayer[xLess,yLess] = false;
			testValues2(xLess, yLess);
			if (LevelData.dataTilesLayer[xLess,yLess] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
			    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
				world.MarkPosition(new Point3D(xLess, yLess, 0), false);
			}
				
					
			DestroyImmediate(darksLayer[col,yLess]);
					
			LevelData.dataDarksLayer[col,yLess] = false;
			testValues2(col, yLess);
			if (LevelData.dataTilesLayer[col,yLess] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
			    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
				world.MarkPosition(new Point3D(col, yLess, 0), false);
			}
				
					
			DestroyImmediate(darksLayer[xMore,yLess]);
					
			LevelData.dataDarksLayer[xMore,yLess] = false;
			testValues2(xMore, yLess);
			if (LevelData.dataTilesLayer[xMore,yLess] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
			    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
				world.MarkPosition(new Point3D(xMore, yLess, 0), false);
			}
				
					
			DestroyImmediate(darksLayer[xLess,yMore]);
					
			LevelData.dataDarksLayer[xLess,yMore] = false;
			testValues2(xLess, yMore);
			if (LevelData.dataTilesLayer[xLess,yMore] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
			    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
				world.MarkPosition(new Point3D(xLess, yMore, 0), false);
			}
					
					
			DestroyImmediate(darksLayer[col,yMore]);
					
			LevelData.dataDarksLayer[col,yMore] = false;
			testValues2(col, yMore);
			if (LevelData.dataTilesLayer[col,yMore] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
			    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
				world.MarkPosition(new Point3D(col, yMore, 0), false);
			}
					
					
			DestroyImmediate(darksLayer[xMore,yMore]);
				
			LevelData.dataDarksLayer[xMore,yMore] = false;
			testValues2(xMore, yMore);
			if (LevelData.dataTilesLayer[xMore,yMore] == false & indexValues2[0] != "MOB" & indexValues2[0] != "WALL" & !(indexValues2[0] == "ITEM" & values2[1] >= 0 & values2[1] <= 5) 
			    & !(indexValues2[0] == "ITEM" & values2[1] >= 8 & values2[1] <= 15) & !(indexValues2[0] == "ITEM" & values2[1] >= 28 & values2[1] <= 33)) {
				world.MarkPosition(new Point3D(xMore, yMore, 0), false);
			}		

		}

		
	}// end InitObjects
	
	
}
