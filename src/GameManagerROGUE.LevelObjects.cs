/*
 * Builds the live objects of a roguelike level from the per-cell strings in
 * LevelData.dataObjectsLayer. It does this in three grid passes that share the scratch arrays
 * filled by testValues and testValues2. The first pass only records the PLAYER cell, so the second
 * pass can tell which monsters start next to the player. The second pass instantiates monsters and
 * items; on a fresh level it re-rolls monster data and writes it back into the cell string, and on
 * a loaded-back level it reads that stored data. The third pass creates the player, lifts the
 * darkness on the 3x3 block around it and unmarks the free cells of that block in world.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class GameManagerROGUE : MonoBehaviour
{
	/// <summary>
	/// Every pass scans columns 0 to COLUMNS-2 and rows 0 to ROWS-2, so the last column and the
	/// last row are never visited. testValues(col, row) must be called before indexValues and
	/// values are read, because those arrays are reused for every cell.
	/// </summary>
	public void InitObjects ()
	{
		// tests si le joueur est là
		for (int col = 0; col < GlobalData.COLUMNS - 1; col++) {
			for (int row = 0; row < GlobalData.ROWS - 1; row++) {
				testValues (col, row);
				// This first pass only sets PlayerPosX/Y, so the adjacency test in the monster
				// pass has a position to compare against; if several cells say PLAYER, the last
				// one scanned wins.
				if (indexValues [0] == "PLAYER") {
					GlobalData.PlayerPosX = col;
					GlobalData.PlayerPosY = row;
				}
			}
		}

		// generation des MOBS d'abord, selon un ratio de puissance de ce que le joueur a eu jusquà present

		// CREATURES layer	
		listMonsters.Clear ();
		// poolmax is BOSSLEVEL - 1, and quart is a quarter of it, rounded, with a floor of 1. With
		// BOSSLEVEL 13, poolmax is 12 and quart is RoundToInt(3.0) = 3; with BOSSLEVEL 4, poolmax
		// is 3, which is below 4, so quart stays 1.
		poolmax = GlobalData.BOSSLEVEL - 1;
		quart = 1;
		if (poolmax >= 4) {
			quart = Mathf.RoundToInt (poolmax / 4f);
		}
		for (int col = 0; col < GlobalData.COLUMNS - 1; col++) {
			for (int row = 0; row < GlobalData.ROWS - 1; row++) {
				// Each cell's object slot is cleared before the cell is read, so any cell that
				// gets no prefab in this pass is left holding null.
				objectsLayer [col, row] = null;
				testValues (col, row);
				if (indexValues [0] == "MOB") {
					isBoss = false;
					string mobZone = string.Empty;
					string alt = string.Empty;
					int typ = 1;
					int varnb = 0;
					// Fresh level: type, level, rank and colour variant are rolled here and
					// written back into the cell string at the end of this branch. A reload
					// (loadbackRogue) then takes the else branch and rebuilds the same monster
					// from fields 4 to 7 without rolling again.
					if (!GlobalData.loadbackRogue) {
						if (values [1] == 7) {
							// For type 7 the tile's walking flag is switched off during the rolls
							// below and switched back on after them; at that point it is set to
							// true whatever it held before.
							LevelData.dataTilesLayer [col, row] = false; //cancel walking flag
						}
						// A monster whose stored level is at least BOSSLEVEL becomes the boss:
						// field 7 is set to 1, and DUNGEON_BOSSTYPE takes the type as read, before
						// any type re-roll below.
						if (values [2] >= GlobalData.BOSSLEVEL) {
							isBoss = true;
							values [7] = 1;
							GlobalData.DUNGEON_BOSSTYPE = values [1];
						} else {
							isBoss = false;
						}
						if (GlobalData.rogueNumberLevelToLoad != 30 && GlobalData.rogueNumberLevelToLoad != 61 && GlobalData.rogueNumberLevelToLoad != 92 && GlobalData.rogueNumberLevelToLoad != 123 && GlobalData.rogueNumberLevelToLoad != 124) { //pas en mode boss
							// Minizones below 4 use the general type table, 4 uses the dragon
							// table and 5 the demon table; for any other minizone the stored type
							// is kept.
							if (GlobalData.DUNGEON_MINIZONE < 4) {
								values [1] = randomType (values [1]); //choose mob type random
							} else if (GlobalData.DUNGEON_MINIZONE == 4) {
								values [1] = randomTypeDragon (values [1]); //choose mob type random
							} else if (GlobalData.DUNGEON_MINIZONE == 5) {
								values [1] = randomTypeDemon (values [1]); //choose mob type random
							}
							// Random.Range with int bounds excludes the maximum, so a type 5
							// monster on level 0 becomes a type 0 to 4. The string written here is
							// replaced again once the band fields are known.
							if (GlobalData.actualRogueLevel == 0 & values [1] == 5) { //no void mob on first level
								values [1] = Random.Range (0, 5); //choose mob type random
								LevelData.dataObjectsLayer [col, row] = "MOB-" + values [1] + "-" + values [2] + "-" + values [3] + "-0-0-0-0";
							}
						}
						// The level is re-rolled for every monster, and a boss gets one more level
						// on top of the roll, so a roll of 20 yields 21.
						if (values [7] == 1) {
							values [2] = randomLevel (values [2]); //select level suite a chaque runs, en boss lvl minium 20
							values [2]++;
						} else {
							values [2] = randomLevel (values [2]); //select level suite a chaque runs
						}
						// randomRank starts from rank 1; its result sets both the colour variant
						// below and the typ passed to MonsterR.
						typ = randomRank (typ); //select sort of mob

						// Types 8 and 9 always load from the dungeon's base zone folder; other
						// types keep mobZoneOrigin as the field currently holds it.
						if (values [1] == 8 || values [1] == 9) {
							mobZoneOrigin = GlobalData.DUNGEON_BASEZONE;
						}
		
						mobZone = "Prefabs/CreaturesZone" + mobZoneOrigin;
						// With GlobalData.VOID set, every monster prefab name built below gets the
						// "Alt" suffix.
						if (GlobalData.VOID) {
							alt = "Alt";
						}
		
						if (values [1] == 7) {
							LevelData.dataTilesLayer [col, row] = true; //re-assign walking flag
						}
						// selon le type generique div par zone
						if (typ == 1 || typ == 4 || typ == 7 || typ == 10) {
							varnb = 1;
						}
						if (typ == 2 || typ == 5 || typ == 8 || typ == 11) {
							varnb = 2;
						}
						if (typ == 3 || typ == 6 || typ == 9 || typ == 12) {
							varnb = 3;
						}
						//no color variations for 6,7,8,9
						if (values [1] == 6 || values [1] == 7 || values [1] == 8 || values [1] == 9) {
							varnb = 1;
						}
						//store band info locally
						values [4] = mobZoneOrigin;
						values [5] = varnb;
						values [6] = typ;
						// Layout is MOB-type-level-field3-zone-variant-rank-bossflag; type 2,
						// level 14, field3 0, zone 1, variant 3, rank 6 and no boss give
						// "MOB-2-14-0-1-3-6-0".
						LevelData.dataObjectsLayer [col, row] = "MOB-" + values [1] + "-" + values [2] + "-" + values [3] + "-" + values [4] + "-" + values [5] + "-" + values [6] + "-" + values [7];
					} else {
						// Reload: the band info comes straight from the saved string, except that
						// types 8 and 9 again point to the base zone. The boss flag in field 7
						// decides isBoss here instead of the level test.
						mobZoneOrigin = values [4];
						if (values [1] == 8 || values [1] == 9) {
							mobZoneOrigin = GlobalData.DUNGEON_BASEZONE;
						}
						varnb = values [5];
						typ = values [6];
						
						mobZone = "Prefabs/CreaturesZone" + mobZoneOrigin;
						if (GlobalData.VOID) {
							alt = "Alt";
						}
						if (values [7] == 1) {
							isBoss = true;
							GlobalData.DUNGEON_BOSSTYPE = values [1];
						} else {
							isBoss = false;
						}
					}
					//instanciation des monstres et bosses
					if (isBoss) {
						// The prefab name adds 1 to the type index. Zone 2, type 3 and variant 2
						// with VOID set give "Prefabs/CreaturesZone2/Zone2Type4Mob2BossAlt" for a
						// boss, and the same without "Boss" otherwise.
						string path = mobZone + "/Zone" + mobZoneOrigin + "Type" + (values [1] + 1) + "Mob" + varnb + "Boss" + alt; //typeraritycolor
						objectsLayer [col, row] = Instantiate (Resources.Load (mobZone + "/Zone" + mobZoneOrigin + "Type" + (values [1] + 1) + "Mob" + varnb + "Boss" + alt) as GameObject, transform.position, transform.rotation) as GameObject; //à partir de z=1000
						// Cells are 64 units apart and depth comes from calcZ; a boss sits 6 units
						// higher than a regular monster.
						objectsLayer [col, row].transform.position = new Vector3 (col * 64, row * 64 + 6, GlobalData.calcZ (col, row));
					} else {
						string path = mobZone + "/Zone" + mobZoneOrigin + "Type" + (values [1] + 1) + "Mob" + varnb + alt; //typeraritycolor
						objectsLayer [col, row] = Instantiate (Resources.Load (mobZone + "/Zone" + mobZoneOrigin + "Type" + (values [1] + 1) + "Mob" + varnb + alt) as GameObject, transform.position, transform.rotation) as GameObject; //à partir de z=1000					
						objectsLayer [col, row].transform.position = new Vector3 (col * 64, row * 64, GlobalData.calcZ (col, row));
					}
					
					// The mob_col_row name records the starting cell.
					objectsLayer [col, row].name = "mob_" + col + "_" + row;
					world.MarkPosition (new Point3D (col, row, 0), true); // on enregistre le mob pour eviter spawn coin indesirable meme si cache par nuage					
					// UpdateRedNumbers gets the rolled level, the type and the boss flag of the
					// monster just created.
					UpdateRedNumbers (objectsLayer [col, row], values [2], values [1], isBoss);

					//hidden objects instanciation, but first hide only for object in room
					if (GlobalData.PLAYER_CLASSNUM != 4 && values [1] == 6) {
						hiddenObjectsLayer [col, row] = Instantiate (LevelData.itemsPrefabs [5], objectsLayer [col, row].transform.position, objectsLayer [col, row].transform.rotation) as GameObject; //the web
						objectsLayer [col, row].SetActive (false);
						listHidden.Add (new Hidden (objectsLayer [col, row], col, row));
					}
					// For every class except 0, a type 7 monster is switched off and listed as
					// hidden, with no cover object.
					if (GlobalData.PLAYER_CLASSNUM != 0 && values [1] == 7) {
						objectsLayer [col, row].SetActive (false);
						listHidden.Add (new Hidden (objectsLayer [col, row], col, row));
					}
					// TestRarity runs only for types other than 6 and 7; MonsterR below receives
					// mobRarity as it stands after this point.
					if (values [1] != 7 & values [1] != 6) {
						TestRarity (objectsLayer [col, row], values [2]);
					}
					// on ajoute les variables a la liste des monstres
					if (((col - 1 == GlobalData.PlayerPosX) & (row == GlobalData.PlayerPosY)) | ((col + 1 == GlobalData.PlayerPosX) & (row == GlobalData.PlayerPosY)) | ((row - 1 == GlobalData.PlayerPosY) & (col == GlobalData.PlayerPosX)) | ((row + 1 == GlobalData.PlayerPosY) & (col == GlobalData.PlayerPosX)) && values [1] != 7 && values [1] != 6) { //adjacent
						GameObject eye = Instantiate (LevelData.playerPrefabs [14], objectsLayer [col, row].transform.position, transform.rotation) as GameObject;
						anim = eye.GetComponent<tk2dSpriteAnimator> ();
						anim.Play ("Awake");
						eye.transform.parent = objectsLayer [col, row].transform;
						// The eye is parented to the monster at a fixed local offset of (12, 21)
						// with local z -2.
						eye.transform.localPosition = new Vector3 (12, 21, -2);
						
						mobLifeBar = Instantiate (LevelData.mobsPrefabs [0], objectsLayer [col, row].transform.position, transform.rotation) as GameObject;//mobLifebar
						// The life bar is placed 31 units left of and 29 below the monster at z
						// -4, parented to it, and starts hidden.
						mobLifeBar.transform.position = new Vector3 (objectsLayer [col, row].transform.position.x - 31, objectsLayer [col, row].transform.position.y - 29, -4);
						mobLifeBar.name = "mobLifeBar";						
						mobLifeBar.transform.parent = objectsLayer [col, row].transform;
						mobLifeBar.SetActive (false);

						// The eighth argument is the level within the minizone: level 45 in
						// minizone 3 gives 45 - 2*20 = 5.
						listMonsters.Add (new MonsterR (objectsLayer [col, row], col, row, values [1], values [5], typ, values [2], (values [2] - ((GlobalData.DUNGEON_MINIZONE - 1) * 20)), mobZoneOrigin, 1, eye, 0, false, mobRarity, isBoss, -1, mobLifeBar));
					} else {
						GameObject eye = Instantiate (LevelData.playerPrefabs [14], objectsLayer [col, row].transform.position, transform.rotation) as GameObject;
						anim = eye.GetComponent<tk2dSpriteAnimator> ();
						// Other monsters start asleep, with the same eye and life bar setup.
						anim.Play ("Sleeping");
						eye.transform.parent = objectsLayer [col, row].transform;
						eye.transform.localPosition = new Vector3 (12, 21, -2);
						
						mobLifeBar = Instantiate (LevelData.mobsPrefabs [0], objectsLayer [col, row].transform.position, transform.rotation) as GameObject;//mobLifebar
						mobLifeBar.transform.position = new Vector3 (objectsLayer [col, row].transform.position.x - 31, objectsLayer [col, row].transform.position.y - 29, -4);
						mobLifeBar.name = "mobLifeBar";						
						mobLifeBar.transform.parent = objectsLayer [col, row].transform;
						mobLifeBar.SetActive (false);

						listMonsters.Add (new MonsterR (objectsLayer [col, row], col, row, values [1], values [5], typ, values [2], (values [2] - ((GlobalData.DUNGEON_MINIZONE - 1) * 20)), mobZoneOrigin, 0, eye, 0, false, mobRarity, isBoss, -1, mobLifeBar));
					}
					//debug MOB en alarme demarrage Dragon
					if (GlobalData.DRAGON != 0 && values [1] != 8 && values [1] != 9) {
						anim.Play ("Alert");					
						listMonsters [listMonsters.Count - 1].mobState = 2;
					}
				} else if (indexValues [0] == "ITEM" & indexValues [1] != "99") {
					//remplace a la volé pour affichage:
					if (GlobalData.actualRogueLevel == 0 & values [1] == 8) {
						// On level 0 an item of type 8 is shown and stored as type 9 instead.
						values [1] = 9; //no known trap on first level
						LevelData.dataObjectsLayer [col, row] = "ITEM-9-0-1-0-0-0-0";
					}
					if (values [1] == 23) {
						// Type 23 gets no object, and its cell string is replaced so that later
						// reads of this cell no longer find an ITEM tag.
						LevelData.dataObjectsLayer [col, row] = "0-0-0-1-0-0-0-0";
					} else {						
						// Only the first type 3 item met in scan order keeps its type; later ones
						// become type 1. Type 4 works the same way, turning into type 2.
						// onlyOneAttack and onlyOneDefense are not reset in this method.
						if (values [1] == 3 & !onlyOneAttack) {
							onlyOneAttack = true;
						} else if (values [1] == 3 & onlyOneAttack) {
							values [1] = 1;
						}
					
						if (values [1] == 4 & !onlyOneDefense) {
							onlyOneDefense = true;
						} else if (values [1] == 4 & onlyOneDefense) {
							values [1] = 2;
						}

						if (values [1] == 24) {
							// Type 24 is an equipment drop: values[2] indexes
							// InventoryROGUE.equip, and the prefab name joins that entry's type,
							// rarity and id under the Tier folder of the current DUNGEON_ZONE.
							// Drops sit one cell higher than other items, at y + 64.
							objectsLayer [col, row] = Instantiate (Resources.Load ("Prefabs/Drop/Tier" + GlobalData.DUNGEON_ZONE + "/Drop" + InventoryROGUE.equip [values [2]].type + InventoryROGUE.equip [values [2]].rarity + InventoryROGUE.equip [values [2]].id) as GameObject, transform.position, transform.rotation) as GameObject;
							objectsLayer [col, row].transform.position = new Vector3 (col * 64, row * 64 + 64, GlobalData.calcZ (col, row) + 1);
						} else if (values [1] == 25) {
							// values[2] is 1-based here, so potion 3 checks KnownPotionsRogue[2];
							// an unknown potion shows the generic DropPotion0 prefab. Scrolls
							// below follow the same rule with KnownScrollsRogue and DropScroll0.
							if (!GlobalData.KnownPotionsRogue [values [2] - 1]) {
								objectsLayer [col, row] = Instantiate (Resources.Load ("Prefabs/Drop/DropPotion0") as GameObject, transform.position, transform.rotation) as GameObject;
							} else {
								objectsLayer [col, row] = Instantiate (Resources.Load ("Prefabs/Drop/DropPotion" + values [2]) as GameObject, transform.position, transform.rotation) as GameObject;
							}
							objectsLayer [col, row].transform.position = new Vector3 (col * 64, row * 64 + 64, GlobalData.calcZ (col, row) + 1);
						} else if (values [1] == 26) {
							if (!GlobalData.KnownScrollsRogue [values [2] - 1]) {
								objectsLayer [col, row] = Instantiate (Resources.Load ("Prefabs/Drop/DropScroll0") as GameObject, transform.position, transform.rotation) as GameObject;
							} else {
								objectsLayer [col, row] = Instantiate (Resources.Load ("Prefabs/Drop/DropScroll" + values [2]) as GameObject, transform.position, transform.rotation) as GameObject;
							}
							objectsLayer [col, row].transform.position = new Vector3 (col * 64, row * 64 + 64, GlobalData.calcZ (col, row) + 1);
						} else if (values [1] == 27) {
							// Type 27 uses a fixed teleport prefab.
							objectsLayer [col, row] = Instantiate (Resources.Load ("Prefabs/Items/Teleport4") as GameObject, transform.position, transform.rotation) as GameObject;
							objectsLayer [col, row].transform.position = new Vector3 (col * 64, row * 64, GlobalData.calcZ (col, row) + 1);
						//for npc objects
						} else if (values [1] == 28) {
							// Items 28 to 33 use the prefab at value - 4.
							objectsLayer [col, row] = Instantiate (LevelData.itemsPrefabs [values [1] - 4], transform.position, transform.rotation) as GameObject;
							objectsLayer [col, row].transform.position = new Vector3 (col * 64, row * 64, GlobalData.calcZ (col, row) + 1);
						} else if (values [1] == 29) {
							objectsLayer [col, row] = Instantiate (LevelData.itemsPrefabs [values [1] - 4], transform.position, transform.rotation) as GameObject;
							objectsLayer [col, row].transform.position = new Vector3 (col * 64, row * 64, GlobalData.calcZ (col, row) + 1);
						} else if (values [1] == 30) {
							objectsLayer [col, row] = Instantiate (LevelData.itemsPrefabs [values [1] - 4], transform.position, transform.rotation) as GameObject;
							objectsLayer [col, row].transform.position = new Vector3 (col * 64, row * 64, GlobalData.calcZ (col, row) + 1);
						} else if (values [1] == 31) {
							objectsLayer [col, row] = Instantiate (LevelData.itemsPrefabs [values [1] - 4], transform.position, transform.rotation) as GameObject;
							objectsLayer [col, row].transform.position = new Vector3 (col * 64, row * 64, GlobalData.calcZ (col, row) + 1);
						} else if (values [1] == 32) {
							objectsLayer [col, row] = Instantiate (LevelData.itemsPrefabs [values [1] - 4], transform.position, transform.rotation) as GameObject;
							objectsLayer [col, row].transform.position = new Vector3 (col * 64, row * 64, GlobalData.calcZ (col, row) + 1);
						} else if (values [1] == 33) {
							objectsLayer [col, row] = Instantiate (LevelData.itemsPrefabs [values [1] - 4], transform.position, transform.rotation) as GameObject;
							objectsLayer [col, row].transform.position = new Vector3 (col * 64, row * 64, GlobalData.calcZ (col, row) + 1);
						} else {
							// All other types index itemsPrefabs directly by their value; every
							// item is placed at calcZ + 1.
							objectsLayer [col, row] = Instantiate (LevelData.itemsPrefabs [values [1]], transform.position, transform.rotation) as GameObject;
							objectsLayer [col, row].transform.position = new Vector3 (col * 64, row * 64, GlobalData.calcZ (col, row) + 1);
						}
						objectsLayer [col, row].name = "item_" + col + "_" + row;
						// '#' separates the fields of the npc content strings read in cases 28 to
						// 32.
						char[] tabulator1 = new char[] {'#'};
			
						// Each case that registers the object adds it to listItems. Types 24, 25
						// and 26 have no case, so their objects are created but not added to any
						// list here.
						switch (values [1]) {	
						case 0:
							// Type 0 is the only item given a tag here.
							objectsLayer [col, row].tag = "book";
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 1: //MASSACRE
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 2: //VENGEANCE
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 3://SHARPNESS
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 4://TANKINESS
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 5://DIGIT
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 6://NIRVANA
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 7://ESCAPING BOMB
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 8://UNSTABLE FLASK
							// Types 8, 9 and 10 are visible when seeTRAPS is on or the player has
							// class 2, 3 or 1 respectively; otherwise they are switched off and
							// kept in listHidden. Type 33 follows the same rule with seeTRAPS
							// alone.
							if (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 2) { //test ranger only
								listItems.Add (new Item (objectsLayer [col, row], col, row));
							} else {
								objectsLayer [col, row].SetActive (false);
								listHidden.Add (new Hidden (objectsLayer [col, row], col, row));
							}						
							break;
						case 9://SCROLL GAMBLING
							if (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 3) { //test sorcerer only
								listItems.Add (new Item (objectsLayer [col, row], col, row));
							} else {
								objectsLayer [col, row].SetActive (false);
								listHidden.Add (new Hidden (objectsLayer [col, row], col, row));
							}
							break;
						case 10://SCARAB STIMULATOR
							if (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 1) { //test paladin only
								listItems.Add (new Item (objectsLayer [col, row], col, row));
							} else {
								objectsLayer [col, row].SetActive (false);
								listHidden.Add (new Hidden (objectsLayer [col, row], col, row));
							}
							break;
						case 11://FAST FORWARD
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 12://COOLDOWN
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 13://RECHARGE
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 14://REVIVAL
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 15://DICE ROGUE
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 16://WORLD DICE
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 17: //TELEPORT1A
							// Types 17 to 22 store column and row in rows 0 to 5 of teleportCoord,
							// as A/B pairs for teleporters 1, 2 and 3, and raise the matching
							// flag.
							teleportCoord [0, 0] = col;
							teleportCoord [0, 1] = row;
							teleport1A = true;
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 18:
							teleportCoord [1, 0] = col;
							teleportCoord [1, 1] = row;
							teleport1B = true;
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 19:
							teleportCoord [2, 0] = col;
							teleportCoord [2, 1] = row;
							teleport2A = true;
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 20:
							teleportCoord [3, 0] = col;
							teleportCoord [3, 1] = row;
							teleport2B = true;
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 21:
							teleportCoord [4, 0] = col;
							teleportCoord [4, 1] = row;
							teleport3A = true;
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 22:
							teleportCoord [5, 0] = col;
							teleportCoord [5, 1] = row;
							teleport3B = true;
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 27:
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							// Type 27 also marks its cell in world, as the monsters do.
							world.MarkPosition (new Point3D (col, row, 0), true); 
							break;				
						//npcs
						case 28:
							// values[2] picks the 1-based entry of npc1Content. Field 5, with
							// trailing 'b' characters trimmed, is the sprite name, so "guardb"
							// selects "guard"; TrimEnd removes every trailing 'b', turning "webb"
							// into "we".
							string[] split1 = GlobalData.npc1Content [values [2] - 1].Split (tabulator1);
							string txt1 = split1 [5].TrimEnd (new char[]{ 'b' });
							objectsLayer [col, row].GetComponent<tk2dSprite> ().spriteId = objectsLayer [col, row].GetComponent<tk2dSprite> ().GetSpriteIdByName (txt1);
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 29:		
							split1 = GlobalData.npc2Content [values [2] - 1].Split (tabulator1);
							txt1 = split1 [5].TrimEnd (new char[]{ 'b' });
							objectsLayer [col, row].GetComponent<tk2dSprite> ().spriteId = objectsLayer [col, row].GetComponent<tk2dSprite> ().GetSpriteIdByName (txt1);
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 30:		
							split1 = GlobalData.npc3Content [values [2] - 1].Split (tabulator1);
							// npc3 to npc5 take the sprite name from field 7 instead of field 5.
							txt1 = split1 [7].TrimEnd (new char[]{ 'b' });
							objectsLayer [col, row].GetComponent<tk2dSprite> ().spriteId = objectsLayer [col, row].GetComponent<tk2dSprite> ().GetSpriteIdByName (txt1);
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 31:		
							split1 = GlobalData.npc4Content [values [2] - 1].Split (tabulator1);
							txt1 = split1 [7].TrimEnd (new char[]{ 'b' });
							objectsLayer [col, row].GetComponent<tk2dSprite> ().spriteId = objectsLayer [col, row].GetComponent<tk2dSprite> ().GetSpriteIdByName (txt1);
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 32:		
							split1 = GlobalData.npc5Content [values [2] - 1].Split (tabulator1);
							txt1 = split1 [7].TrimEnd (new char[]{ 'b' });
							objectsLayer [col, row].GetComponent<tk2dSprite> ().spriteId = objectsLayer [col, row].GetComponent<tk2dSprite> ().GetSpriteIdByName (txt1);
							listItems.Add (new Item (objectsLayer [col, row], col, row));
							break;
						case 33: //digging pit
							if (GlobalData.seeTRAPS) {
								listItems.Add (new Item (objectsLayer [col, row], col, row));
							} else {
								objectsLayer [col, row].SetActive (false);
								listHidden.Add (new Hidden (objectsLayer [col, row], col, row));
							}
							break;

						}
					}
				}
			}
		}
		// InitDamagedMobBar runs once all monsters are in listMonsters.
		InitDamagedMobBar ();
		// nofind turns true once a PLAYER cell has been built in the pass below. If it stays
		// false, the block after the loop builds the player at the stored PlayerPosX/Y.
		bool nofind = false;
		for (int col = 0; col < GlobalData.COLUMNS - 1; col++) {
			for (int row = 0; row < GlobalData.ROWS - 1; row++) {
				testValues (col, row);
				// testValues2 fills indexValues2 and values2; the centre check below uses these
				// values from the player's own cell, and testValues2 is called again for each
				// neighbour.
				testValues2 (col, row);
				if (indexValues [0] == "PLAYER") {
					nofind = true;
					// The player prefab is parented under a holder object created at the same
					// position.
					objectsLayer [col, row] = Instantiate (LevelData.playerPrefabs [0], transform.position, transform.rotation) as GameObject;
					objectsLayer [col, row].name = "player";
					objectsLayer [col, row].transform.position = new Vector3 (col * 64, row * 64, GlobalData.calcZ (col, row));

					playerHolder = Instantiate (LevelData.playerPrefabs [16], objectsLayer [col, row].transform.position, transform.rotation) as GameObject;
					playerHolder.name = "PlayerHolder";
					objectsLayer [col, row].transform.parent = playerHolder.transform;

					// The eight neighbours use col ± 1 and row ± 1, so the player's cell needs a
					// neighbour on every side for these indexes to stay within darksLayer and the
					// data arrays.
					int offB = col - 1;
					int offR = col + 1;
					int offU = row - 1;
					int offD = row + 1;
					// player is assigned before InitLevelPlayer runs.
					player = objectsLayer [col, row];
					InitLevelPlayer ();
			
					// The player's shadow takes its colour from activeMobColor, indexed by the
					// rarity of the dice chosen for this class in the current set.
					rariplayer = GameRPGData.playerDice [GlobalData.playerDiceSet [GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM]].rarity;
					ombre = GameObject.Find ("OmbrePlayer").GetComponent<tk2dSprite> ();
					ombre.color = activeMobColor [rariplayer];
					
					// PlayerPosX/Y are rewritten with the cell where the player was actually
					// built.
					GlobalData.PlayerPosX = col;
					GlobalData.PlayerPosY = row;
					
					//on demasque la zone autour du joueur
					
					DestroyImmediate (darksLayer [col, row]);
					LevelData.dataDarksLayer [col, row] = false;
					// A revealed cell is unmarked in world only when its walking flag is false and
					// it holds no MOB, no WALL and no ITEM of type 0 to 5, 8 to 15 or 27 to 33.
					// Cells holding those stay marked, as the monster pass set them.
					if (!LevelData.dataTilesLayer [col, row] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
						world.MarkPosition (new Point3D (col, row, 0), false);
					}
					
					// Each neighbour goes through the same steps: destroy its dark overlay, clear
					// its dataDarksLayer flag, then load its values into indexValues2/values2
					// before the test.
					DestroyImmediate (darksLayer [offB, row]);
					LevelData.dataDarksLayer [offB, row] = false;
					testValues2 (offB, row);
					if (!LevelData.dataTilesLayer [offB, row] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
						world.MarkPosition (new Point3D (offB, row, 0), false);
					}
					
					DestroyImmediate (darksLayer [offR, row]);
					LevelData.dataDarksLayer [offR, row] = false;
					testValues2 (offR, row);
					if (!LevelData.dataTilesLayer [offR, row] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
						world.MarkPosition (new Point3D (offR, row, 0), false);
					}
					
					DestroyImmediate (darksLayer [offB, offU]);
					LevelData.dataDarksLayer [offB, offU] = false;
					testValues2 (offB, offU);
					if (!LevelData.dataTilesLayer [offB, offU] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
						world.MarkPosition (new Point3D (offB, offU, 0), false);
					}

					DestroyImmediate (darksLayer [col, offU]);
					LevelData.dataDarksLayer [col, offU] = false;
					testValues2 (col, offU);
					if (!LevelData.dataTilesLayer [col, offU] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
						world.MarkPosition (new Point3D (col, offU, 0), false);
					}
					
					DestroyImmediate (darksLayer [offR, offU]);
					LevelData.dataDarksLayer [offR, offU] = false;
					testValues2 (offR, offU);
					if (!LevelData.dataTilesLayer [offR, offU] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
						world.MarkPosition (new Point3D (offR, offU, 0), false);
					}

					DestroyImmediate (darksLayer [offB, offD]);
					LevelData.dataDarksLayer [offB, offD] = false;
					testValues2 (offB, offD);
					if (!LevelData.dataTilesLayer [offB, offD] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
						world.MarkPosition (new Point3D (offB, offD, 0), false);
					}

					DestroyImmediate (darksLayer [col, offD]);
					LevelData.dataDarksLayer [col, offD] = false;
					testValues2 (col, offD);
					if (!LevelData.dataTilesLayer [col, offD] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
						world.MarkPosition (new Point3D (col, offD, 0), false);
					}
					
					DestroyImmediate (darksLayer [offR, offD]);
					LevelData.dataDarksLayer [offR, offD] = false;
					testValues2 (offR, offD);
					if (!LevelData.dataTilesLayer [offR, offD] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
						world.MarkPosition (new Point3D (offR, offD, 0), false);
					}
				}
			}
		}
		// Fallback when no PLAYER cell was found: the player is built at the position kept in
		// GlobalData, with the same setup and 3x3 reveal as in the loop.
		if (!nofind) { //player mal defini
			int col = GlobalData.PlayerPosX;
			int row = GlobalData.PlayerPosY;
			nofind = true;
			objectsLayer [col, row] = Instantiate (LevelData.playerPrefabs [0], transform.position, transform.rotation) as GameObject;
			objectsLayer [col, row].name = "player";
			objectsLayer [col, row].transform.position = new Vector3 (col * 64, row * 64, GlobalData.calcZ (col, row));

			playerHolder = Instantiate (LevelData.playerPrefabs [16], objectsLayer [col, row].transform.position, transform.rotation) as GameObject;
			playerHolder.name = "PlayerHolder";
			objectsLayer [col, row].transform.parent = playerHolder.transform;

			int offB = col - 1;
			int offR = col + 1;
			int offU = row - 1;
			int offD = row + 1;
			player = objectsLayer [col, row];
			InitLevelPlayer ();
			
			rariplayer = GameRPGData.playerDice [GlobalData.playerDiceSet [GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM]].rarity;
			ombre = GameObject.Find ("OmbrePlayer").GetComponent<tk2dSprite> ();
			ombre.color = activeMobColor [rariplayer];
			
			GlobalData.PlayerPosX = col;
			GlobalData.PlayerPosY = row;
			
			//on demasque la zone autour du joueur
			
			DestroyImmediate (darksLayer [col, row]);
			LevelData.dataDarksLayer [col, row] = false;
			// testValues2 is called for the centre cell here, since indexValues2 still holds the
			// last cell the loop scanned.
			testValues2 (col, row);
			if (!LevelData.dataTilesLayer [col, row] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
				world.MarkPosition (new Point3D (col, row, 0), false);
			}
			
			// The neighbour reveals below repeat the loop version step for step.
			DestroyImmediate (darksLayer [offB, row]);
			LevelData.dataDarksLayer [offB, row] = false;
			testValues2 (offB, row);
			if (!LevelData.dataTilesLayer [offB, row] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
				world.MarkPosition (new Point3D (offB, row, 0), false);
			}
			
			DestroyImmediate (darksLayer [offR, row]);
			LevelData.dataDarksLayer [offR, row] = false;
			testValues2 (offR, row);
			if (!LevelData.dataTilesLayer [offR, row] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
				world.MarkPosition (new Point3D (offR, row, 0), false);
			}
			
			DestroyImmediate (darksLayer [offB, offU]);
			LevelData.dataDarksLayer [offB, offU] = false;
			testValues2 (offB, offU);
			if (!LevelData.dataTilesLayer [offB, offU] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
				world.MarkPosition (new Point3D (offB, offU, 0), false);
			}

			DestroyImmediate (darksLayer [col, offU]);
			LevelData.dataDarksLayer [col, offU] = false;
			testValues2 (col, offU);
			if (!LevelData.dataTilesLayer [col, offU] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
				world.MarkPosition (new Point3D (col, offU, 0), false);
			}
			
			DestroyImmediate (darksLayer [offR, offU]);
			LevelData.dataDarksLayer [offR, offU] = false;
			testValues2 (offR, offU);
			if (!LevelData.dataTilesLayer [offR, offU] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
				world.MarkPosition (new Point3D (offR, offU, 0), false);
			}

			DestroyImmediate (darksLayer [offB, offD]);
			LevelData.dataDarksLayer [offB, offD] = false;
			testValues2 (offB, offD);
			if (!LevelData.dataTilesLayer [offB, offD] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
				world.MarkPosition (new Point3D (offB, offD, 0), false);
			}

			DestroyImmediate (darksLayer [col, offD]);
			LevelData.dataDarksLayer [col, offD] = false;
			testValues2 (col, offD);
			if (!LevelData.dataTilesLayer [col, offD] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
				world.MarkPosition (new Point3D (col, offD, 0), false);
			}
			
			DestroyImmediate (darksLayer [offR, offD]);
			LevelData.dataDarksLayer [offR, offD] = false;
			testValues2 (offR, offD);
			if (!LevelData.dataTilesLayer [offR, offD] & indexValues2 [0] != "MOB" & indexValues2 [0] != "WALL" & !(indexValues2 [0] == "ITEM" & values2 [1] >= 0 & values2 [1] <= 5) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 8 & values2 [1] <= 15) & !(indexValues2 [0] == "ITEM" & values2 [1] >= 27 & values2 [1] <= 33)) {
				world.MarkPosition (new Point3D (offR, offD, 0), false);
			}
		}
	}
}
