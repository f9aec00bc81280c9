/*
 * Builds the live objects of a campaign level from per-cell data: mobs, items, traps, NPC tiles
 * and the player. InitObjects walks the grid three times. The first pass finds the player's cell,
 * the second spawns mobs and items into objectsLayer and registers them in listMonsters, listItems
 * or listHidden, and the third spawns the player, lifts darkness on the 3x3 block around them and
 * marks free cells in world. Each pass reads a cell through testValues or testValues2, which leave
 * the decoded fields in indexValues/values or indexValues2/values2, so those arrays are scratch
 * state that every call overwrites. On a fresh level the mob fields are rolled and written back to
 * LevelData.dataObjectsLayer; on a loadback they are read from that stored text instead.
 */
using UnityEngine;
using System;
using System.IO.Compression;
using Object = UnityEngine.Object;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
	
	/// <summary>
	/// Reads the LevelData layers and darksLayer as they stand, so those must be filled before the
	/// call. Every pass runs i from 0 to COLUMNS-2 and j from 0 to ROWS-2, so the last column and
	/// the last row are never visited.
	/// </summary>
	public void InitObjects()
	{
	    // The first pass only locates the player, so the mob pass can tell which mobs stand next
	    // to the player before the player object exists.
	    for (int i = 0; i < GlobalData.COLUMNS - 1; i++)
        {
	        for (int j = 0; j < GlobalData.ROWS - 1; j++)
            {
				
				
				// testValues fills indexValues (text fields) and values (numbers) for this cell;
				// everything below reads those arrays, not the cell directly.
				testValues(i,j);

                if (indexValues[0] == "PLAYER")
                {
					
					// If no cell holds PLAYER, PlayerPosX/Y keep the values they had before the
					// call, and the fallback block at the end relies on them.
					GlobalData.PlayerPosX = i;
					GlobalData.PlayerPosY = j;
					
                }
				
				
            }
        }

        // Emptied before the mob pass so it holds only this level's mobs, in spawn order.
        listMonsters.Clear();
		
		// poolmax and quart are fields set here, before any randomLevel call in the next pass.
		poolmax = GlobalData.BOSSLEVEL - 1;
		quart = 1;
		// quart is never below 1: under 4 it stays 1, otherwise poolmax/4 is rounded. BOSSLEVEL 13
		// gives poolmax 12 and quart 3. Mathf.RoundToInt sends halves to the even integer, so
		// poolmax 10 gives 2, not 3.
		if (poolmax >= 4) { 
			quart = Mathf.RoundToInt(poolmax/4f);
		}
		

	    // The second pass spawns mobs and items. Every visited cell is set to null first, so a
	    // cell holding neither keeps no object reference from before.
	    for (int i = 0; i < GlobalData.COLUMNS - 1; i++)
        {
	        for (int j = 0; j < GlobalData.ROWS - 1; j++)
            {
                objectsLayer[i, j] = null;

				
				// Cell data is read again because the first pass left indexValues describing the
				// last cell it visited.
				testValues(i,j);

				// For a MOB cell, values[1] is the mob type and values[2] its level. values[3]
				// picks the prefab for type 10. values[4] to values[7] are zone, prefab variant,
				// rarity and boss flag, matching the order of the string rebuilt below.
				if (indexValues[0] == "MOB")
				{

                // Per-mob defaults. prefabzone stays empty for type 10 on a fresh roll; that type
                // loads from Prefabs/CreaturesNPC and never reads it.
                isBoss = false;
				
				string prefabzone = string.Empty;
				string alt = string.Empty;

                int rarity = 1;
                int mobType = 0;

                // On a fresh level the mob's fields are rolled and stored. On loadback the else
                // branch reads them back unchanged.
                if (GlobalData.loadbackCampaign == false)
                {

                    // Type 10 skips the rolling. Its stored fields are written back as they came
                    // in, and mobZoneOrigin keeps the value left by the previous mob.
                    if (values[1] != 10)
                    {
                        mobZoneOrigin = GlobalData.DUNGEON_ZONE;

                   // For type 7 the tile flag is cleared before the level roll and set back to
                   // true after it, so a type-7 mob cell always leaves this block with
                   // dataTilesLayer true.
                   if (values[1] == 7)
                    {
                        LevelData.dataTilesLayer[i,j] = false;
                    }
						
						 
						// A stored level at or above BOSSLEVEL makes a boss. The flag goes into
						// values[7] so it survives the write-back, and the dungeon records this
						// mob type as its boss type.
						if (values[2] >= GlobalData.BOSSLEVEL)
						{
							isBoss = true;
                            values[7] = 1;
							GlobalData.DUNGEON_BOSSTYPE = values[1];
						}
						else
						{
							// A level below BOSSLEVEL leaves values[7] as it came, so a mob
							// already flagged 1 still gets the extra level below.
							isBoss = false;
						}

                        // A flagged mob ends one level above its roll: randomLevel returning 20
                        // stores 21.
                        if (values[7] == 1)
                        {
                            values[2] = randomLevel(values[2]);
                            values[2]++;
                        }
                        else
                        {
                            values[2] = randomLevel(values[2]);
                        }                        

                        // rapportLevel2 is indexed by the mob-minus-player level gap shifted by 2.
                        // A mob at level 6 against a player at 5 reads index 3, an equal level
                        // reads index 2, and a mob two levels below reads index 0.
                        rarity = LevelData.rapportLevel2[(values[2] - GlobalData.PLAYER_LEVEL) + 2];
						// The folder is named after the zone, and the zone number appears again in
						// the file name built at spawn time.
						prefabzone = "Prefabs/CreaturesZone" + mobZoneOrigin;
						// VOID selects the alternate prefab set by appending Alt to the file name.
						if (GlobalData.VOID) {
							alt = "Alt";
						}
						
						
                    if (values[1] == 7)
                    {
                        LevelData.dataTilesLayer[i,j] = true;
                    }
						
						// mobType follows rarity by default, but types 6 to 9 always use prefab
						// variant 1.
						mobType = rarity;

                        if (values[1] == 6 || values[1] == 7 || values[1] == 8 || values[1] == 9)
                        {
                            mobType = 1;
                        }
						
						
						// These three fields are what the loadback branch reads, so they are
						// stored before the string is built.
						values[4] = mobZoneOrigin;
						values[5] = mobType;
						values[6] = rarity;
						
						

                    }
					
							// Serialises the mob as
							// MOB-type-level-variant-zone-mobType-rarity-boss, for example
							// MOB-3-12-0-2-1-1-0. A later loadback then finds the same rolled
							// values instead of rolling again.
							LevelData.dataObjectsLayer[i,j] = "MOB-" +values[1]+"-"+values[2]+"-"+values[3]+ "-" +values[4] + "-" + values[5]+ "-" + values[6] + "-"+values[7];
						

                }
                else
                {
						// On loadback the zone, prefab variant and rarity stored at generation
						// time are reused. Types 8 and 9 take the dungeon's base zone instead of
						// the stored one.
						mobZoneOrigin = values[4];
						

                        if (values[1] == 8 || values[1] == 9)
                        {
                            mobZoneOrigin = GlobalData.DUNGEON_BASEZONE;
                        }
						
                        mobType = values[5];
                        rarity = values[6];
						
                        prefabzone = "Prefabs/CreaturesZone" + mobZoneOrigin;
						    
						if (GlobalData.VOID) {
							alt = "Alt";
						}
						
						// On loadback the boss state comes only from the stored flag, not from a
						// comparison with BOSSLEVEL.
						if (values[7] == 1)
						{
							isBoss = true;
							GlobalData.DUNGEON_BOSSTYPE = values[1] ;
						}	
						else
						{
							isBoss = false;
						}
						
						
				}
				
				// Bosses load the same path as normal mobs with Boss inserted before the Alt
				// suffix. For zone 2, type 3, mobType 1, not VOID, this gives
				// Prefabs/CreaturesZone2/Zone2Type4Mob1Boss. The prefab's Type number is the mob
				// type plus one.
				if (isBoss) {
					
                    if (values[1] != 10)
                    {
                        objectsLayer[i, j] =
                            Instantiate(
                                Resources.Load(prefabzone + "/Zone" + mobZoneOrigin + "Type" + (values[1] + 1) + "Mob" +
                                               mobType + "Boss" + alt),
                                transform.position, transform.rotation) as GameObject;
                    }
                    else
                    {
                        // Type 10 ignores the zone and uses values[3] as the prefab number, for
                        // example Type11Mob2Boss.
                        objectsLayer[i, j] =
                            Instantiate(Resources.Load("Prefabs/CreaturesNPC/Type11Mob" + values[3] + "Boss"),
                                transform.position, transform.rotation) as GameObject;
                    }
					
					// Each cell is 64 units wide. Bosses sit 6 units higher than normal mobs, and
					// depth comes from GlobalData.calcZ for the cell.
					objectsLayer[i,j].transform.position = new Vector3(i*64, j*64+6, GlobalData.calcZ(i,j));
					
					
				} else {
				
                    if (values[1] != 10)
                    {
                        objectsLayer[i, j] =
                            Instantiate(
                                Resources.Load(prefabzone + "/Zone" + mobZoneOrigin + "Type" + (values[1] + 1) + "Mob" +
                                               mobType + alt), transform.position, transform.rotation) as GameObject;
                    }
                    else
                    {
                        objectsLayer[i, j] =
                            Instantiate(Resources.Load("Prefabs/CreaturesNPC/Type11Mob" + values[3]), transform.position,
                                transform.rotation) as GameObject;
                    }
					
					// Normal mobs sit exactly on the cell's 64-unit grid point.
					objectsLayer[i,j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j));
					
				}
					
					
					((GameObject) objectsLayer[i, j]).name = "mob_" + i + "_" + j;
					
					// The mob's cell is marked true in world. The player pass below marks only
					// cells free of walls, mobs and certain item types, and marks them false.
					world.MarkPosition( new Point3D( i, j, 0 ), true);
					
					
					// Receives the final level, including the roll and any boss bonus on a fresh
					// level, together with the type and boss state.
					UpdateRedNumbers(objectsLayer[i, j], values[2],  values[1], isBoss);
					
					
					// Type 6 stays hidden for every class except 4. A placeholder from
					// itemsPrefabs[5] is placed at the mob's spot in hiddenObjectsLayer, and the
					// mob itself is deactivated and queued in listHidden.
					if (GlobalData.PLAYER_CLASSNUM != 4 && values[1] == 6) //UNCOMMON / CLOAKER
					{
						hiddenObjectsLayer[i, j] = Instantiate(LevelData.itemsPrefabs[5], objectsLayer[i, j].transform.position, objectsLayer[i, j].transform.rotation) as GameObject;
						objectsLayer[i, j].SetActive(false);
						listHidden.Add(new Hidden(objectsLayer[i, j], i, j));
					}
					
					// Type 7 is hidden for every class except 0 and gets no placeholder object.
					if (GlobalData.PLAYER_CLASSNUM != 0 && values[1] == 7) //RARE / MYSTERIOUS
					{
						objectsLayer[i, j].SetActive(false);
						listHidden.Add(new Hidden(objectsLayer[i, j], i, j));
					}
					

                    // TestRarity is skipped for types 6 and 7.
                    if (values[1] != 7 && values[1] != 6) { TestRarity(objectsLayer[i, j], values[2]); }

					// A mob starts awake only when it touches the player orthogonally. Diagonal
					// neighbours and types 6 and 7 start asleep. With the player at (5,5), a mob
					// at (4,5) wakes but one at (4,4) sleeps.
					if (((((i - 1) == GlobalData.PlayerPosX) & (j == GlobalData.PlayerPosY)) ||
					    (((i + 1) == GlobalData.PlayerPosX) & (j == GlobalData.PlayerPosY)) ||
					    (((j - 1) == GlobalData.PlayerPosY) & (i == GlobalData.PlayerPosX)) ||
					    (((j + 1) == GlobalData.PlayerPosY) & (i == GlobalData.PlayerPosX)))
                        
						 && values[1] != 7 && values[1] != 6) //SI MOB A PROXIMITE DU PERSO
           				 {

                        // The state indicator is parented to the mob at a fixed local offset so it
                        // moves with the mob.
                        GameObject playerAwakePrefab =  Instantiate(LevelData.playerPrefabs[(int) PLAYER.AWAKE], objectsLayer[i, j].transform.position, transform.rotation) as GameObject;
                        anim = playerAwakePrefab.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Awake");
                        playerAwakePrefab.transform.parent = objectsLayer[i, j].transform;
                        playerAwakePrefab.transform.localPosition = new Vector3(12, 21, -2);

                        // The life bar is placed 31 units left of and 29 below the mob at z -4,
                        // then parented to it and left inactive.
                        mobLifeBar = Instantiate(LevelData.mobsPrefabs[0], objectsLayer[i, j].transform.position, transform.rotation) as GameObject;
                        mobLifeBar.transform.position = new Vector3(objectsLayer[i, j].transform.position.x - 31, objectsLayer[i, j].transform.position.y - 29, -4);
                        ((GameObject)mobLifeBar).name = "mobLifeBar";
                        mobLifeBar.transform.parent = objectsLayer[i, j].transform;
                        mobLifeBar.SetActive(false);
                        // The eighth argument is the level relative to the mini-zone, level minus
                        // (DUNGEON_MINIZONE-1)*20: level 45 in mini-zone 3 gives 5. The 1 after
                        // mobZoneOrigin is the only argument that differs from the sleeping
                        // branch, which passes 0.
                        listMonsters.Add(new MonsterR(objectsLayer[i, j], i, j, values[1], values[5], rarity, values[2], (values[2] - ((GlobalData.DUNGEON_MINIZONE-1) * 20)), mobZoneOrigin, 1, playerAwakePrefab, 0, false, mobRarity, isBoss, -1, mobLifeBar));
					}
           			else
					{

                        // Sleeping mobs use the same AWAKE prefab and differ only in playing the
                        // Sleeping animation.
                        GameObject playerSleepPrefab =  Instantiate(LevelData.playerPrefabs[(int) PLAYER.AWAKE], objectsLayer[i, j].transform.position, transform.rotation) as GameObject;
                        anim = playerSleepPrefab.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                        playerSleepPrefab.transform.parent = objectsLayer[i, j].transform;
                        playerSleepPrefab.transform.localPosition = new Vector3(12, 21, -2);


                        mobLifeBar = Instantiate(LevelData.mobsPrefabs[0], objectsLayer[i, j].transform.position, transform.rotation) as GameObject;
                        mobLifeBar.transform.position = new Vector3(objectsLayer[i, j].transform.position.x - 31, objectsLayer[i, j].transform.position.y - 29, -4);
                        ((GameObject)mobLifeBar).name = "mobLifeBar";
                        mobLifeBar.transform.parent = objectsLayer[i, j].transform;
                        mobLifeBar.SetActive(false);
                        // Same registration as the awake branch, with 0 in place of 1 and the
                        // sleeping indicator.
                        listMonsters.Add(new MonsterR(objectsLayer[i, j], i, j, values[1], values[5], rarity, values[2], (values[2] - ((GlobalData.DUNGEON_MINIZONE - 1) * 20)), mobZoneOrigin, 0, playerSleepPrefab,0, false, mobRarity, isBoss, -1, mobLifeBar));
					}	

					
					// When DRAGON is nonzero, every mob except types 8 and 9 starts alerted. anim
					// still holds this mob's indicator, and the last entry of listMonsters is this
					// mob, so both lines act on it.
					if (GlobalData.DRAGON != 0 && values[1] != 8 && values[1] != 9) {
						anim.Play("Alert");
					listMonsters[listMonsters.Count-1].mobState =2;
					}
					
					
				}
				
				else if (indexValues[0] == "ITEM" & indexValues[1] != "99")
				{
                    // Items whose second text field is 99 never reach here, so their cell stays
                    // null. values[1] is the item type, and values[2] selects the entry within
                    // that type.
                    if (values[1] == 24) //EQUIPMENTS
					{
                        // Equipment looks up InventoryCAMPAIGN.equip by values[2] and builds the
                        // drop path from the current zone's tier folder plus that entry's type,
                        // rarity and id.
                        objectsLayer[i, j] = Instantiate(Resources.Load("Prefabs/Drop/Tier" + GlobalData.DUNGEON_ZONE + "/Drop" + InventoryCAMPAIGN.equip[values[2]].type + InventoryCAMPAIGN.equip[values[2]].rarity + InventoryCAMPAIGN.equip[values[2]].id), transform.position, transform.rotation) as GameObject;
						// Items sit one unit higher in z than a mob or the player at the same
						// cell.
						objectsLayer[i,j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j) + 1);
					}
                    else if (values[1] == 25) //POTIONS
                    {
                        // values[2] is 1-based here: potion 3 reads KnownPotionsCampaign[2].
                        // Unknown potions all share the DropPotion0 look, and known ones load
                        // DropPotion followed by their number.
                        if (!GlobalData.KnownPotionsCampaign[values[2] - 1]) //TU CONNAIS PAS
                        {
                            objectsLayer[i, j] = Instantiate(Resources.Load("Prefabs/Drop/DropPotion0" ), transform.position, transform.rotation) as GameObject;                              
                        }
                        else
                        {
                            objectsLayer[i, j] = Instantiate(Resources.Load("Prefabs/Drop/DropPotion" + values[2]), transform.position, transform.rotation) as GameObject;                              
                        }
                        objectsLayer[i,j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j) + 1);
                    }
                    else if (values[1] == 26) //SCROLLS
                    {
                        // Scrolls follow the potion rule, using KnownScrollsCampaign.
                        if (!GlobalData.KnownScrollsCampaign[values[2] - 1]) //TU CONNAIS PAS
                        {
                            objectsLayer[i, j] = Instantiate(Resources.Load("Prefabs/Drop/DropScroll0"), transform.position, transform.rotation) as GameObject;                              
                        }
                        else
                        {
                            objectsLayer[i, j] = Instantiate(Resources.Load("Prefabs/Drop/DropScroll" + values[2]), transform.position, transform.rotation) as GameObject;                              
                        }
                        objectsLayer[i,j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j) + 1);
                    }
					else if (values[1] == 27) //RETURN SCROLL
                    {
					  // Type 27 always loads the same Teleport4 prefab, whatever values[2] holds.
					  objectsLayer[i, j] = Instantiate(Resources.Load("Prefabs/Items/Teleport4"), transform.position, transform.rotation) as GameObject;
					
						objectsLayer[i,j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j) + 1);
						
					}
					else if (values[1] == 28) //NPC TILE 1
                    {
					  // Types 28 to 33 take their prefab four slots lower in itemsPrefabs, so type
					  // 28 uses itemsPrefabs[24] and type 33 uses itemsPrefabs[29].
					  objectsLayer[i, j] = Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i,j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j) + 1);
					}
					else if (values[1] == 29) //NPC TILE 2
                    {
					  objectsLayer[i, j] = Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i,j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j) + 1);
					}
					else if (values[1] == 30) //NPC TILE 3
                    {
					  objectsLayer[i, j] = Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i,j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j) + 1);
					}
					else if (values[1] == 31) //NPC TILE 4
                    {
					  objectsLayer[i, j] = Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i,j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j) + 1);
					}
					else if (values[1] == 32) //NPC TILE 5
                    {
					  objectsLayer[i, j] = Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i,j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j) + 1);
					}
					
					else if (values[1] == 33)
                    {
					  objectsLayer[i, j] = Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i,j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j) + 1);
					}
					else {
					// Every type not handled above, including 0 to 23, indexes itemsPrefabs
					// directly by its type number.
					objectsLayer[i, j] = Instantiate(LevelData.itemsPrefabs[values[1]], transform.position, transform.rotation) as GameObject;
					objectsLayer[i,j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j) + 1);
					}
					
					((GameObject) objectsLayer[i, j]).name = "item_" + i + "_" + j;
					
                    // NPC content entries are '#'-separated fields; the NPC cases below split on
                    // this.
                    char[] splitchar = {'#'};
					
				// The switch only decides registration. Types with no case, such as 23 to 27, keep
				// their spawned object but join neither listItems nor listHidden.
				switch (values[1]) {
					case 0: //LIFE BOOK
						// Only type 0 gets a tag; the other plain item types are just listed.
						objectsLayer[i, j].tag = "book";
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 1:
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 2:
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 3:
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 4: 
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 5: 
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 6: 
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 7: 
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
						
					// Each trap type is visible to one class even without seeTRAPS: the hole to
					// class 2, the spike to class 3 and the mage trap to class 1. Otherwise the
					// trap is deactivated and goes to listHidden instead of listItems.
					case 8: //TRAP HOLE
						if (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 2) { //AFFICHE
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						} else { //INVISIBLE
						objectsLayer[i, j].SetActive(false);
						listHidden.Add(new Hidden(objectsLayer[i, j],i, j));
						}
						break;
					case 9: //TRAP SPIKE
						if (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 3) { //AFFICHE
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						} else { //INVISIBLE
						objectsLayer[i, j].SetActive(false);
						listHidden.Add(new Hidden(objectsLayer[i,j],i, j));
						}
						break;
					case 10: //TRAP MAGE
						if (GlobalData.seeTRAPS || GlobalData.PLAYER_CLASSNUM == 1) { //AFFICHE
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						} else { //INVISIBLE
						objectsLayer[i, j].SetActive(false);
						listHidden.Add(new Hidden(objectsLayer[i, j],i, j));
						}
						break;
					case 11: 
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 12:
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 13:
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 14:
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 15:
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 16:
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
						
					// Teleport ends store their cell in teleportCoord, one row per end: rows 0 and
					// 1 for the hunter pair, 2 and 3 for mage, 4 and 5 for warrior. Column 0 holds
					// x and column 1 holds y, and the matching flag is raised.
					case 17: //TRAP HUNTER TP A
						teleportCoord[0,0] = i;
						teleportCoord[0,1] = j;
						teleport1A=true;
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 18: //TRAP HUNTER TP B
						teleportCoord[1,0] = i;
						teleportCoord[1,1] = j;
						teleport1B=true;
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 19: //TRAP MAGE TP A
						teleportCoord[2,0] = i;
						teleportCoord[2,1] = j;
						teleport2A=true;
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 20: //TRAP MAGE TP B
						teleportCoord[3,0] = i;
						teleportCoord[3,1] = j;
						teleport2B=true;
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 21: //TRAP WARRIOR TP A
						teleportCoord[4,0] = i;
						teleportCoord[4,1] = j;
						teleport3A=true;
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 22: //TRAP WARRIOR TP B
						teleportCoord[5,0] = i;
						teleportCoord[5,1] = j;
						teleport3B=true;
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					case 28: //NPC
						String[] sprite;
                
                        // values[2] is the 1-based entry in npc1Content. Field 5 names the sprite,
                        // with every trailing 'b' removed by TrimEnd, so "guardb" becomes "guard".
                        sprite = GlobalData.npc1Content[values[2]-1].Split(splitchar);
                        String spritename = sprite[5].TrimEnd(new char[]{'b'});                        
                        // The sprite id is looked up by name on the spawned object's own
                        // tk2dSprite collection.
                        objectsLayer[i, j].GetComponent<tk2dSprite>().spriteId = objectsLayer[i, j].GetComponent<tk2dSprite>().GetSpriteIdByName(spritename);
						
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;		
						
					case 29: //NPC
						 
						// Same lookup as type 28, using npc2Content.
						sprite = GlobalData.npc2Content[values[2]-1].Split(splitchar);
                        spritename = sprite[5].TrimEnd(new char[]{'b'});                        
                        objectsLayer[i, j].GetComponent<tk2dSprite>().spriteId = objectsLayer[i, j].GetComponent<tk2dSprite>().GetSpriteIdByName(spritename);
						
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					// NPC types 30 to 32 take the sprite name from field 7 instead of field 5.
					case 30: //NPC
						sprite = GlobalData.npc3Content[values[2]-1].Split(splitchar);
                        spritename = sprite[7].TrimEnd(new char[]{'b'});                        
                        objectsLayer[i, j].GetComponent<tk2dSprite>().spriteId = objectsLayer[i, j].GetComponent<tk2dSprite>().GetSpriteIdByName(spritename);
						
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					
					case 31: //NPC
						sprite = GlobalData.npc4Content[values[2]-1].Split(splitchar);
                        spritename = sprite[7].TrimEnd(new char[]{'b'});                        
                        objectsLayer[i, j].GetComponent<tk2dSprite>().spriteId = objectsLayer[i, j].GetComponent<tk2dSprite>().GetSpriteIdByName(spritename);
						

						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;
					
					case 32: //NPC
						sprite = GlobalData.npc5Content[values[2]-1].Split(splitchar);
                        spritename = sprite[7].TrimEnd(new char[]{'b'});                      
                        objectsLayer[i, j].GetComponent<tk2dSprite>().spriteId = objectsLayer[i, j].GetComponent<tk2dSprite>().GetSpriteIdByName(spritename);
						
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						break;

                    // Type 33 is shown only with seeTRAPS; no class sees it otherwise.
                    case 33:
					    if (GlobalData.seeTRAPS) { //AFFICHE
						listItems.Add(new Item(objectsLayer[i, j], i, j));
						} else { //INVISIBLE
						    objectsLayer[i, j].SetActive(false);
						    listHidden.Add(new Hidden(objectsLayer[i,j],i, j));
				        }
				        break;
				    }
              
                }
            }
        }
		// Runs after every mob of the level has been added to listMonsters.
		InitDamagedMobBar();
		
		// The third pass spawns the player and opens the player's surroundings. mapplayeralive
		// records whether any cell held PLAYER.
		bool mapplayeralive = false;

	    for (int i = 0; i < GlobalData.COLUMNS - 1; i++)
        {
		    for (int j = 0; j < GlobalData.ROWS - 1; j++)
            {
				
				// testValues2 fills indexValues2/values2 for the cell. The free-cell checks below
				// read only those, and each neighbour gets its own testValues2 call before its
				// check.
				testValues(i,j);
				testValues2(i,j);

                if (indexValues[0] == "PLAYER")
                {
					mapplayeralive = true;
                    // The player entity goes into objectsLayer at its cell and is then parented
                    // under a separate holder object.
                    objectsLayer[i, j] = Instantiate(LevelData.playerPrefabs[(int) PLAYER.ENTITY], transform.position, transform.rotation) as GameObject;
					objectsLayer[i, j].name = "player";
					objectsLayer[i,j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j));
					
					

					
					playerHolder = Instantiate(LevelData.playerPrefabs[(int)PLAYER.HOLDER], objectsLayer[i,j].transform.position, transform.rotation) as GameObject;
					((GameObject)playerHolder).name = "PlayerHolder";
					
                    objectsLayer[i, j].transform.parent = playerHolder.transform;
					
				                        // These are the bounds of the 3x3 block around the player
				                        // that gets revealed.
				                        int aInf = i - 1;
                        int aSup = i + 1;
                        int bInf = j - 1;
                        int bSup = j + 1;
                        // player must be set before InitLevelPlayer runs.
                        player = objectsLayer[i, j];
					InitLevelPlayer(); //INIT ANIMS
					// The player's rarity comes from the dice chosen for its class in the selected
					// set. It indexes the same colour table as mobs to tint the player's shadow.
					rariplayer = GameRPGData.playerDice[GlobalData.playerDiceSet[GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM]].rarity;
        
                    ombre = GameObject.Find("OmbrePlayer").GetComponent<tk2dSprite>();
					ombre.color = activeMobColor[rariplayer] ;
					
					// The position is re-stored from this pass so it matches the cell where the
					// player was spawned.
					GlobalData.PlayerPosX = i;
                    GlobalData.PlayerPosY = j;

                    // Each of the nine cells has its darkness object destroyed and its dark flag
                    // cleared. It is then marked false in world only if its tile flag is false and
                    // it is not a MOB, a WALL, or an ITEM of types 0 to 5, 8 to 15 or 27 to 33. An
                    // item of type 16, for instance, still lets its cell be marked.
                    Object.DestroyImmediate(darksLayer[i, j]);
                    LevelData.dataDarksLayer[i, j] = false;

					// The centre check uses the testValues2 call made at the top of this cell.
					if (LevelData.dataTilesLayer[i,j] == false && indexValues2[0] != "MOB" 
						&& indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0  && values2[1] <= 5 )
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15 ) 
						&& !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33) ) //SI PAS UN MUR ET PAS UN MOB
					{
                        world.MarkPosition(new Point3D(i, j, 0), false);
					}

                    // The remaining blocks repeat the reveal and check for the left and right
                    // cells, then the three cells in row j-1 and the three in row j+1, each
                    // refreshing indexValues2 first.
                    Object.DestroyImmediate(darksLayer[aInf, j]);
                    LevelData.dataDarksLayer[aInf, j] = false;

					testValues2(aInf,j);

                    if (LevelData.dataTilesLayer[aInf, j] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5)
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15)
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33)) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(aInf, j, 0), false);
                    }

                    Object.DestroyImmediate(darksLayer[aSup, j]);
                    LevelData.dataDarksLayer[aSup, j] = false;

					testValues2(aSup,j);
					
					if (LevelData.dataTilesLayer[aSup, j] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5)
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15)
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33)) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(aSup, j, 0), false);
                    }

                    Object.DestroyImmediate(darksLayer[aInf, bInf]);
                    LevelData.dataDarksLayer[aInf, bInf] = false;

					testValues2(aInf,bInf);

                    if (LevelData.dataTilesLayer[aInf, bInf] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15 )
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33) ) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(aInf, bInf, 0), false);
                    }

                    Object.DestroyImmediate(darksLayer[i, bInf]);
                    LevelData.dataDarksLayer[i, bInf] = false;

					testValues2(i,bInf);

                    if (LevelData.dataTilesLayer[i, bInf] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8  && values2[1] <= 15 )
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33) ) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(i, bInf, 0), false);
                    }

                    Object.DestroyImmediate(darksLayer[aSup, bInf]);
                    LevelData.dataDarksLayer[aSup, bInf] = false;

					testValues2(aSup,bInf);

                    if (LevelData.dataTilesLayer[aSup, bInf] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8  && values2[1] <= 15)
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33) ) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(aSup, bInf, 0), false);
                    }

                    Object.DestroyImmediate(darksLayer[aInf, bSup]);
                    LevelData.dataDarksLayer[aInf, bSup] = false;

					testValues2(aInf,bSup);

                    if (LevelData.dataTilesLayer[aInf, bSup] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL" 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15 ) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33) ) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(aInf, bSup, 0), false);
                    }

                    Object.DestroyImmediate(darksLayer[i, bSup]);
                    LevelData.dataDarksLayer[i, bSup] = false;

					testValues2(i,bSup);

                    if (LevelData.dataTilesLayer[i, bSup] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33) ) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(i, bSup, 0), false);
                    }

                    Object.DestroyImmediate(darksLayer[aSup, bSup]);
                    LevelData.dataDarksLayer[aSup, bSup] = false;

					testValues2(aSup,bSup);

                    if (LevelData.dataTilesLayer[aSup, bSup] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5)
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33)) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(aSup, bSup, 0), false);
                    }
                }
				
            }
        }
		
		// When no cell held PLAYER, the player is built at GlobalData.PlayerPosX/Y. Since the
		// first pass found no player either, these values date from before this call.
		if (!mapplayeralive) {
			//BLOC DE CODE PERMETTANT DE CREER SUR LE LIEU D'ARRIVEE UN PLAYER QUI AURAIT DISPARU
			//DETRUIT A LA MAIN PAR EXEMPLE
			
			int xx = GlobalData.PlayerPosX;
                    int yy = GlobalData.PlayerPosY;
			
					mapplayeralive = true;
                    // Same steps as the main player block, applied at (xx, yy).
                    objectsLayer[xx, yy] = Instantiate(LevelData.playerPrefabs[(int) PLAYER.ENTITY], transform.position, transform.rotation) as GameObject;
					((GameObject)objectsLayer[xx, yy]).name = "player";
					objectsLayer[xx,yy].transform.position = new Vector3(xx*64, yy*64, GlobalData.calcZ(xx,yy));
					
					

					
					playerHolder = Instantiate(LevelData.playerPrefabs[(int)PLAYER.HOLDER], objectsLayer[xx,yy].transform.position, transform.rotation) as GameObject;
					((GameObject)playerHolder).name = "PlayerHolder";
					
					objectsLayer[xx,yy].transform.parent = playerHolder.transform;
					
				                        int aInf = xx - 1;
                        int aSup = xx + 1;
                        int bInf = yy - 1;
                        int bSup = yy + 1;
                        // player is set before InitLevelPlayer, as in the main block.
                        player = objectsLayer[xx, yy];
					InitLevelPlayer(); //INIT ANIMS
					rariplayer = GameRPGData.playerDice[GlobalData.playerDiceSet[GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM]].rarity;
        
                    ombre = GameObject.Find("OmbrePlayer").GetComponent<tk2dSprite>();
					ombre.color = activeMobColor[rariplayer] ;
					
					GlobalData.PlayerPosX = xx;
                    GlobalData.PlayerPosY = yy;

                    Object.DestroyImmediate(darksLayer[xx, yy]);
                    LevelData.dataDarksLayer[xx, yy] = false;

					// No testValues2 call has run for this cell yet, so one is made here before
					// the centre check.
					testValues2(xx, yy);
					if (LevelData.dataTilesLayer[xx,yy] == false && indexValues2[0] != "MOB" 
						&& indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0  && values2[1] <= 5 )
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15 ) 
						&& !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33) ) //SI PAS UN MUR ET PAS UN MOB
					{
                        world.MarkPosition(new Point3D(xx, yy, 0), false);
					}

                    // Same nine-cell reveal and free-cell marking as above, around (xx, yy).
                    Object.DestroyImmediate(darksLayer[aInf, yy]);
                    LevelData.dataDarksLayer[aInf, yy] = false;

					testValues2(aInf,yy);

                    if (LevelData.dataTilesLayer[aInf, yy] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5)
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15)
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33)) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(aInf, yy, 0), false);
                    }

                    Object.DestroyImmediate(darksLayer[aSup, yy]);
                    LevelData.dataDarksLayer[aSup, yy] = false;

					testValues2(aSup,yy);
					
					if (LevelData.dataTilesLayer[aSup, yy] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5)
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15)
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33)) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(aSup, yy, 0), false);
                    }

                    Object.DestroyImmediate(darksLayer[aInf, bInf]);
                    LevelData.dataDarksLayer[aInf, bInf] = false;

					testValues2(aInf,bInf);

                    if (LevelData.dataTilesLayer[aInf, bInf] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15 )
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33) ) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(aInf, bInf, 0), false);
                    }

                    Object.DestroyImmediate(darksLayer[xx, bInf]);
                    LevelData.dataDarksLayer[xx, bInf] = false;

					testValues2(xx,bInf);

                    if (LevelData.dataTilesLayer[xx, bInf] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8  && values2[1] <= 15 )
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33) ) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(xx, bInf, 0), false);
                    }

                    Object.DestroyImmediate(darksLayer[aSup, bInf]);
                    LevelData.dataDarksLayer[aSup, bInf] = false;

					testValues2(aSup,bInf);

                    if (LevelData.dataTilesLayer[aSup, bInf] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8  && values2[1] <= 15)
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33) ) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(aSup, bInf, 0), false);
                    }

                    Object.DestroyImmediate(darksLayer[aInf, bSup]);
                    LevelData.dataDarksLayer[aInf, bSup] = false;

					testValues2(aInf,bSup);

                    if (LevelData.dataTilesLayer[aInf, bSup] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL" 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15 ) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33) ) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(aInf, bSup, 0), false);
                    }

                    Object.DestroyImmediate(darksLayer[xx, bSup]);
                    LevelData.dataDarksLayer[xx, bSup] = false;

					testValues2(xx,bSup);

                    if (LevelData.dataTilesLayer[xx, bSup] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33) ) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(xx, bSup, 0), false);
                    }

                    Object.DestroyImmediate(darksLayer[aSup, bSup]);
                    LevelData.dataDarksLayer[aSup, bSup] = false;

					testValues2(aSup,bSup);

                    if (LevelData.dataTilesLayer[aSup, bSup] == false && indexValues2[0] != "MOB"
                        && indexValues2[0] != "WALL"
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 0 && values2[1] <= 5)
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 8 && values2[1] <= 15) 
                        && !(indexValues2[0] == "ITEM" && values2[1] >= 27 && values2[1] <= 33)) //SI PAS UN MUR ET PAS UN MOB
                    {
                        world.MarkPosition(new Point3D(aSup, bSup, 0), false);
                    }
			
			
			
		}

    }
	
	
	
} //CLASS
