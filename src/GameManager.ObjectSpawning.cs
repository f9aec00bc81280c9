/*
 * Builds the level's live objects from the per-cell layer data and handles per-frame tap and
 * cancel input for GameManager. InitObjects makes three passes over the grid, each reading one
 * cell at a time through testValues into the shared indexValues and values fields. The first pass
 * records the player cell in GlobalData. The second instantiates mobs and items into objectsLayer
 * and records teleport endpoints. The third builds the player, clears darkness in the 3x3 block
 * around it and updates the path grid in world; if no player cell exists, a player is spawned at
 * the position GlobalData already holds.
 */
using UnityEngine;
using System;

public partial class GameManager : MonoBehaviour {

	/* ---------------------------------------------------------------------
	 * Modify objects and declare in objectsLayer[i,j] array
	 * --------------------------------------------------------------------- */
	public void InitObjects()
	{
		// Check player start position
		for (int i = 0; i < GlobalData.COLUMNS - 1; i ++)
		{
			// Both loops stop at COLUMNS-2 and ROWS-2, so the last column and last row are never
			// scanned; all three passes use the same bounds.
			for (int j = 0; j < GlobalData.ROWS - 1; j ++)
			{
				// Refreshes the shared indexValues/values for cell (i,j); the test below reads
				// those fields, so it must follow this call.
				testValues(i, j);
				if (indexValues[0] == "PLAYER")
				{
					// If several cells hold PLAYER, the last one scanned wins, which is the
					// highest i and, within it, the highest j.
					GlobalData.PlayerPosX = i;
					GlobalData.PlayerPosY = j;
				}
			}
		}
		
		// Create mobs_item_teleport_npc
		for (int i = 0; i < GlobalData.COLUMNS - 1; i ++)
		{
			for (int j = 0; j < GlobalData.ROWS - 1; j ++)
			{
				testValues(i, j);

				// For mobs, values[1] picks the mob kind, values[2] is compared with BOSSLEVEL and
				// indexes rapportLevel, and values[3] picks a variant when the kind is 10.
				if (indexValues[0] == "MOB") 
				{
					int mobCounter = 0;
					if (values[1] <= 5)
					{
						// Kinds 0 to 5 are spaced three prefab slots apart and offset by
						// rapportLevel[values[2]]-1; for example, kind 2 with a rapport of 2 gives
						// 2*3+1+1 = 8. Kinds above 5 map to values[1]+13, so kind 7 gives 20.
						mobCounter = (values[1]*3)+1 + (LevelData.rapportLevel[values[2]]-1);
					}
					else mobCounter = values[1]+13;
					
					// At or above BOSSLEVEL the boss prefab array is used and the mob is raised 6
					// units on y. The kind is written to DUNGEON_BOSSTYPE, and with several boss
					// cells the last one scanned wins.
					if (values[2] >= GlobalData.BOSSLEVEL) 
					{
						// Kind 10 ignores mobCounter and uses index 22+values[3]; for example,
						// values[3]=1 gives prefab 23. The same rule applies in the non-boss
						// branch.
						if (values[1] != 10)
							objectsLayer[i , j] = Instantiate(LevelData.mobsBossPrefabs[mobCounter], transform.position, transform.rotation) as GameObject;
						else
							objectsLayer[i , j] = Instantiate(LevelData.mobsBossPrefabs[22+values[3]], transform.position, transform.rotation) as GameObject;
						
						// Cells are 64 units apart on x and y; depth comes from GlobalData.calcZ
						// for the cell.
						objectsLayer[i , j].transform.position = new Vector3(i*64, (j*64)+6, GlobalData.calcZ(i,j));
						GlobalData.DUNGEON_BOSSTYPE = values[1];
					} 
					else 
					{
						if (values[1] != 10)
							objectsLayer[i , j] = Instantiate(LevelData.mobsPrefabs[mobCounter], transform.position, transform.rotation) as GameObject;
						else
							objectsLayer[i , j] = Instantiate(LevelData.mobsPrefabs[22+values[3]], transform.position, transform.rotation) as GameObject;
						
						objectsLayer[i , j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j));
					}
					// The name carries the cell coordinates, so cell (4,7) gives mob_4_7.
					objectsLayer[i , j].name = "mob_" + i + "_" + j;
					// Mob cells are marked true in world, while the player pass below marks free
					// cells around the player with false.
					world.MarkPosition(new Point3D(i, j, 0), true);
					UpdateRedNumbers(objectsLayer[i,j], values[2], values[1]);
				} 
				else if (indexValues[0] == "ITEM")
				{
					// Item déplacé
					if (values[1] == 28)
					{
						// Item kinds 28 to 33 use the prefab four slots lower, so 28 maps to
						// itemsPrefabs[24] and 33 to itemsPrefabs[29]; every other kind uses its
						// own index. All items sit one z unit above calcZ.
						objectsLayer[i , j] = Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i , j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j)+1);
					}
					else if (values[1] == 29)
					{
						objectsLayer[i , j] = Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i , j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j)+1);
					}
					else if (values[1] == 30)
					{
						objectsLayer[i , j] = Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i , j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j)+1);
					}
					else if (values[1] == 31)
					{
						objectsLayer[i , j] = Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i , j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j)+1);
					}
					else if (values[1] == 32)
					{
						objectsLayer[i , j] = Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i , j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j)+1);
					}
					else if (values[1] == 33)
					{
						objectsLayer[i , j] = Instantiate(LevelData.itemsPrefabs[values[1]-4], transform.position, transform.rotation) as GameObject;
						objectsLayer[i , j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j)+1);
					}
					else
					{
						objectsLayer[i , j] = Instantiate(LevelData.itemsPrefabs[values[1]], transform.position, transform.rotation) as GameObject;
						objectsLayer[i , j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j)+1);
					}
					
					// The '#' separator is used only by the NPC cases below, which split a content
					// record into fields.
					char[] splitArray = "#".ToCharArray();
					
					switch (values[1])
					{
						case 0: 
							objectsLayer[i , j].tag = "book";
							break;
						// Kinds 17 to 22 form three teleport pairs. Each stores its cell in its
						// own teleportCoord row (17 uses row 0, 22 uses row 5) and sets its
						// matching flag, and a second item of the same kind overwrites that row.
						case 17: 
							teleportCoord[0,0] = i;
							teleportCoord[0,1] = j;
							teleport1A = true;
							break;
						case 18: 
							teleportCoord[1,0] = i;
							teleportCoord[1,1] = j;
							teleport1B = true;
							break;
						case 19: 
							teleportCoord[2,0] = i;
							teleportCoord[2,1] = j;
							teleport2A = true;
							break;
						case 20: 
							teleportCoord[3,0] = i;
							teleportCoord[3,1] = j;
							teleport2B = true;
							break;
						case 21: 
							teleportCoord[4,0] = i;
							teleportCoord[4,1] = j;
							teleport3A = true;
							break;
						case 22: 
							teleportCoord[5,0] = i;
							teleportCoord[5,1] = j;
							teleport3B = true;
							break;
						// NPC kinds 28 to 32 each read from their own npcNContent list, using
						// values[2] as a 1-based index, so values[2]=1 reads entry 0. The sprite
						// name is field 5 for kinds 28 and 29 and field 7 for kinds 30 to 32;
						// TrimEnd strips every trailing 'b', and the result replaces the prefab's
						// tk2dSprite id. Kind 33 has no case here and keeps its prefab sprite.
						case 28: 
							string[] npc1 = GlobalData.npc1Content[values[2]-1].Split(splitArray);
							string idSprite = npc1[5].TrimEnd('b');
							objectsLayer[i , j].GetComponent<tk2dSprite>().spriteId = objectsLayer[i , j].GetComponent<tk2dSprite>().GetSpriteIdByName(idSprite);
							break;	
						case 29: 
							npc1 = GlobalData.npc2Content[values[2]-1].Split(splitArray);
							idSprite = npc1[5].TrimEnd('b');
							objectsLayer[i , j].GetComponent<tk2dSprite>().spriteId = objectsLayer[i , j].GetComponent<tk2dSprite>().GetSpriteIdByName(idSprite);
							break;	
						case 30: 
							npc1 = GlobalData.npc3Content[values[2]-1].Split(splitArray);
							idSprite = npc1[7].TrimEnd('b');
							objectsLayer[i , j].GetComponent<tk2dSprite>().spriteId = objectsLayer[i , j].GetComponent<tk2dSprite>().GetSpriteIdByName(idSprite);
							break;	
						case 31: 
							npc1 = GlobalData.npc4Content[values[2]-1].Split(splitArray);
							idSprite = npc1[7].TrimEnd('b');
							objectsLayer[i , j].GetComponent<tk2dSprite>().spriteId = objectsLayer[i , j].GetComponent<tk2dSprite>().GetSpriteIdByName(idSprite);
							break;	
						case 32: 
							npc1 = GlobalData.npc5Content[values[2]-1].Split(splitArray);
							idSprite = npc1[7].TrimEnd('b');
							objectsLayer[i , j].GetComponent<tk2dSprite>().spriteId = objectsLayer[i , j].GetComponent<tk2dSprite>().GetSpriteIdByName(idSprite);
							break;	
					}
				}
			}
		}
		
		// Set once a PLAYER cell is built in the third pass; if it stays false, the fallback after
		// the pass spawns the player.
		bool playerHere = false;
		
		// Create player
		for (int i = 0; i < GlobalData.COLUMNS - 1; i ++)
		{
			for (int j = 0; j < GlobalData.ROWS - 1; j ++)
			{
				testValues(i, j);
				testValues2(i, j);
							
				// Create Player
				if (indexValues[0] == "PLAYER")
				{
					playerHere = true;
					
					// Load player
					objectsLayer[i , j] = Instantiate(LevelData.playerPrefabs[0], transform.position, transform.rotation) as GameObject;
					objectsLayer[i , j].name = "player";
					objectsLayer[i , j].transform.position = new Vector3(i*64, j*64, GlobalData.calcZ(i,j));
					
					// playerPrefabs[16] is instantiated at the player's position as a holder.
					// Because the player is parented after it is positioned, assigning
					// transform.parent keeps its world position.
					playerHolder = Instantiate(LevelData.playerPrefabs[16], objectsLayer[i , j].transform.position, transform.rotation) as GameObject;
					playerHolder.name = "PlayerHolder";
					objectsLayer[i , j].transform.parent = playerHolder.transform;
					
					// Create other obscurers <- indexValues2 test
					int p1x = i - 1;
					// The neighbour indices i±1 and j±1 are used directly, so the player cell must
					// be at least one cell away from each edge of darksLayer and the data layers.
					int p2x = i + 1;
					int p1y = j - 1;
					int p2y = j + 1;
					
					// The OmbrePlayer lookup comes after InitLevelPlayer. GameObject.Find returns
					// only an active object already in the scene, and GetComponent on a null
					// result would throw.
					InitLevelPlayer();
					ombre = GameObject.Find("OmbrePlayer").GetComponent<tk2dSprite>();
					
					// Overwrites the first-pass values with the cell where the player was actually
					// built.
					GlobalData.PlayerPosX = i;
					GlobalData.PlayerPosY = j;
					
					// ================ Check dark and wall ================
					
					// Actual pos
					DestroyImmediate(darksLayer[i , j]);
					// Each of the nine cells in the 3x3 block gets the same treatment. Its dark
					// object is destroyed at once rather than at frame end and its dark flag is
					// cleared. It is marked false in world only if it has no tile in
					// dataTilesLayer and holds no mob, no wall and no item of kinds 0–5, 8–15 or
					// 28–33. Items 6, 7, 16–27 and above 33 do not block the mark; a teleport
					// (kind 17) cell is still marked.
					LevelData.dataDarksLayer[i , j] = false;
					
					// For the player's own cell, indexValues2/values2 still hold the result of the
					// testValues2 call at the top of this iteration.
					if (LevelData.dataTilesLayer[i , j] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
					    )
					world.MarkPosition(new Point3D(i, j, 0), false); 
					
					// ======================================================
					
					// Dark 1
					DestroyImmediate(darksLayer[p1x , j]);
					LevelData.dataDarksLayer[p1x , j] = false;
					// Each neighbour refreshes the shared indexValues2/values2 for its own cell
					// before the check, because they still hold the previous cell's data.
					testValues2(p1x, j);
					
					if (LevelData.dataTilesLayer[p1x , j] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
					    )
					world.MarkPosition(new Point3D(p1x, j, 0), false);
					
					// Dark 2
					DestroyImmediate(darksLayer[p2x , j]);
					LevelData.dataDarksLayer[p2x , j] = false;
					testValues2(p2x, j);
					
					if (LevelData.dataTilesLayer[p2x , j] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
					    )
					world.MarkPosition(new Point3D(p2x, j, 0), false);
					
					// Dark 3
					DestroyImmediate(darksLayer[p1x , p1y]);
					LevelData.dataDarksLayer[p1x , p1y] = false;
					// Diagonal cells are cleared as well, so the whole 3x3 block around the player
					// is revealed.
					testValues2(p1x, p1y);
					
					if (LevelData.dataTilesLayer[p1x , p1y] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
					    )
					world.MarkPosition(new Point3D(p1x, p1y, 0), false);

					// Dark 4
					DestroyImmediate(darksLayer[i , p1y]);
					LevelData.dataDarksLayer[i , p1y] = false;
					testValues2(i, p1y);
					
					if (LevelData.dataTilesLayer[i , p1y] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
					    )
					world.MarkPosition(new Point3D(i, p1y, 0), false);
					
					// Dark 5
					DestroyImmediate(darksLayer[p2x , p1y]);
					LevelData.dataDarksLayer[p2x , p1y] = false;
					testValues2(p2x, p1y);
					
					if (LevelData.dataTilesLayer[p2x , p1y] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
					    )
					world.MarkPosition(new Point3D(p2x, p1y, 0), false);
					
					// Dark 6
					DestroyImmediate(darksLayer[p1x , p2y]);
					LevelData.dataDarksLayer[p1x , p2y] = false;
					testValues2(p1x, p2y);
					
					if (LevelData.dataTilesLayer[p1x , p2y] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
					    )
					world.MarkPosition(new Point3D(p1x, p2y, 0), false);
					
					// Dark 7
					DestroyImmediate(darksLayer[i , p2y]);
					LevelData.dataDarksLayer[i , p2y] = false;
					testValues2(i, p2y);
					
					if (LevelData.dataTilesLayer[i , p2y] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
					    )
					world.MarkPosition(new Point3D(i, p2y, 0), false);
					
					// Dark 8
					DestroyImmediate(darksLayer[p2x , p2y]);
					LevelData.dataDarksLayer[p2x , p2y] = false;
					testValues2(p2x, p2y);
					
					if (LevelData.dataTilesLayer[p2x , p2y] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
					    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
					    )
					world.MarkPosition(new Point3D(p2x, p2y, 0), false);
					
				}
			}
		}
		
		if (!playerHere) // Manque de joueur, donc on en crée un au point de spawn
		{
			// Uses whatever PlayerPosX/Y GlobalData held before InitObjects ran. Pass one writes
			// them only when a PLAYER cell exists, and in that case this branch is never reached,
			// because the first and third passes scan the same cells.
			int pX = GlobalData.PlayerPosX;
			int pY = GlobalData.PlayerPosY;
			
			playerHere = true;
			
			// Load player
			objectsLayer[pX , pY] = Instantiate(LevelData.playerPrefabs[0], transform.position, transform.rotation) as GameObject;
			// Unlike the main path, no PlayerHolder is created here, so the player has no parent.
			objectsLayer[pX , pY].name = "player";
			objectsLayer[pX , pY].transform.position = new Vector3(pX*64, pY*64, GlobalData.calcZ(pX,pY));
			
			// World
			int p1x = pX - 1;
			int p2x = pX + 1;
			int p1y = pY - 1;
			int p2y = pY + 1;
			
			InitLevelPlayer();
			ombre = GameObject.Find("OmbrePlayer").GetComponent<tk2dSprite>();
			
			GlobalData.PlayerPosX = pX;
			GlobalData.PlayerPosY = pY;
			
			// Actual pos
			DestroyImmediate(darksLayer[pX , pY]);
			LevelData.dataDarksLayer[pX , pY] = false;
			// The player's own cell is tested explicitly here, because no testValues2 call for it
			// precedes this branch.
			testValues2(pX, pY);
			
			if (LevelData.dataTilesLayer[pX , pY] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
			    )
			world.MarkPosition(new Point3D(pX, pY, 0), false);
			
			// Dark 1
			DestroyImmediate(darksLayer[p1x , pY]);
			LevelData.dataDarksLayer[p1x , pY] = false;
			testValues2(p1x, pY);
			
			if (LevelData.dataTilesLayer[p1x , pY] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
			    )
			world.MarkPosition(new Point3D(p1x, pY, 0), false);
			
			// Dark 2
			DestroyImmediate(darksLayer[p2x , pY]);
			LevelData.dataDarksLayer[p2x , pY] = false;
			testValues2(p2x, pY);
			
			if (LevelData.dataTilesLayer[p2x , pY] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
			    )
			world.MarkPosition(new Point3D(p2x, pY, 0), false);
			
			// Dark 3
			DestroyImmediate(darksLayer[p1x , p1y]);
			LevelData.dataDarksLayer[p1x , p1y] = false;
			testValues2(p1x, p1y);
			
			if (LevelData.dataTilesLayer[p1x , p1y] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
			    )
			world.MarkPosition(new Point3D(p1x, p1y, 0), false);

			// Dark 4
			DestroyImmediate(darksLayer[pX , p1y]);
			LevelData.dataDarksLayer[pX , p1y] = false;
			testValues2(pX, p1y);
			
			if (LevelData.dataTilesLayer[pX , p1y] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
			    )
			world.MarkPosition(new Point3D(pX, p1y, 0), false);
			
			// Dark 5
			DestroyImmediate(darksLayer[p2x , p1y]);
			LevelData.dataDarksLayer[p2x , p1y] = false;
			testValues2(p2x, p1y);
			
			if (LevelData.dataTilesLayer[p2x , p1y] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
			    )
			world.MarkPosition(new Point3D(p2x, p1y, 0), false);
			
			// Dark 6
			DestroyImmediate(darksLayer[p1x , p2y]);
			LevelData.dataDarksLayer[p1x , p2y] = false;
			testValues2(p1x, p2y);
			
			if (LevelData.dataTilesLayer[p1x , p2y] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
			    )
			world.MarkPosition(new Point3D(p1x, p2y, 0), false);
			
			// Dark 7
			DestroyImmediate(darksLayer[pX , p2y]);
			LevelData.dataDarksLayer[pX , p2y] = false;
			testValues2(pX, p2y);
			
			if (LevelData.dataTilesLayer[pX , p2y] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
			    )
			world.MarkPosition(new Point3D(pX, p2y, 0), false);
			
			// Dark 8
			DestroyImmediate(darksLayer[p2x , p2y]);
			LevelData.dataDarksLayer[p2x , p2y] = false;
			testValues2(p2x, p2y);
			
			if (LevelData.dataTilesLayer[p2x , p2y] == false && indexValues2[0] != "MOB" && indexValues2[0] != "WALL" 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) 
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15))
			    && !(indexValues2[0] == "ITEM" && (values2[1] >= 28 && values2[1] <= 33))
			    )
			world.MarkPosition(new Point3D(p2x, p2y, 0), false);
		}
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// Tap
		On_SimpleTap();

		// The cancel handler runs only when no question is open and neither click nor key input is
		// locked. GetButton is true on every frame the button is held, not just the first.
		if (!GlobalData.questionAsk && !cantClick && !cantHitKey && Input.GetButton("Cancel"))
		{
			if (GlobalData.GameMode == "EDITOR")
			{
				// The ratio, the ReloadTested flag and the loading text are all set before
				// LoadLevel, so they are in place when the Editor scene is requested.
				ChangeRatio(64);
				GlobalData.ReloadTested = true;
				LoadingTXT.SetActive(true);
				Application.LoadLevel("Editor");
			}
			else
			{
				MainMenu();
				// WaitForKeyUp is started with the same button name after MainMenu runs. As a
				// coroutine it returns at once, and Update continues this frame.
				StartCoroutine(WaitForKeyUp("Cancel"));
			}
		}
	}

}
