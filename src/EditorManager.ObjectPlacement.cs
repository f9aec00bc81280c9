/*
 * Handles a click on the editor board by placing either a mob or an item into the clicked cell,
 * depending on typeToMove. Each placement writes a dash-separated record into
 * LevelData.dataObjectsLayer, spawns a prefab into objectsLayer on a 64-unit grid, decrements the
 * remaining count for the selection and refreshes the on-screen labels and colours. Mob placement
 * also recomputes a player level from accumulated xp. Item types 23 to 28 take an id from a free
 * list and open their text or NPC dialog panel. In limited mode, a selection that runs out moves
 * on to whatever checkNextNotEmptyMob or checkNextNotEmptyObj leaves in nextNotEmptyMob or
 * nextNotEmptyObj.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public partial class EditorManager : MonoBehaviour {

	/// <summary>
	/// At most one branch runs per call: mobs need typeToMove 1, items need typeToMove 2, and both
	/// need the cell at boardX, boardY to hold exactly "0-0-0-1". Because the conditions use the
	/// non-short-circuit &amp;, mobLevels[baseLevelSelected-1] is read even when limitedItems is
	/// false, so baseLevelSelected must be at least 1 in every mode.
	/// </summary>
	void PlaceItem () { // Called when we click on the board
		// if there is still mobs to place and we actually clicked on the board, let's Start !
		if ((mobLevels[baseLevelSelected-1] > 0 & typeToMove == 1 & LevelData.dataObjectsLayer[boardX, boardY] == "0-0-0-1") || (!limitedItems & typeToMove == 1 & LevelData.dataObjectsLayer[boardX, boardY] == "0-0-0-1")) {
			AudioController.Play("Place");

			// lvlofBoss tracks the highest base level placed so far, and its xp share is left out
			// of the level calculation below.
			if(baseLevelSelected > lvlofBoss) {
				lvlofBoss = baseLevelSelected;
			}

			// Each mob adds ten xp per base level, so a level 3 mob adds 30.
			xpReached+=baseLevelSelected*10;

			int i = 1;
			float id = 1f;
			
			do {
				// id is the running sum of 30, 60, 90, ... over i terms, giving thresholds of 30,
				// 90, 180 and 300. With 100 xp left after the boss share, 30 and 90 pass, and the
				// loop exits with i at 4, so lvlXpReached becomes 3. With 0 xp it becomes 1.
				id = i / 2f * (60f + (i -1f) * 30f);    
				i++;
			} while(id <= (xpReached - (lvlofBoss*10)));
			lvlXpReached = (i - 1);
			// Each dungeon zone adds 20 levels, so level 3 in zone 2 becomes 23.
			lvlXpReached = lvlXpReached + 20 * (GlobalData.DUNGEON_ZONE - 1);

			int randomTagPos = randomPlace;	

			// Mob 7 always uses tag position 0 and forces the floor tile under it on, then redraws
			// the quad tiles around that cell.
			if(mobSelected == 7) {
				randomTagPos = 0;
				tileToDraw = 1;
				LevelData.dataTilesLayer[boardX, boardY] = true;
				EraseQuadTiles(boardX,boardY);
				DrawQuadTiles(boardX,boardY);
			}

			// The record is MOB-type-baseLevel-tagPos and stores the base level, not the
			// zone-adjusted realLevelSelected.
			LevelData.dataObjectsLayer[boardX, boardY] = "MOB" + "-" + mobSelected + "-" + baseLevelSelected + "-" + randomTagPos;
			mobLevels[baseLevelSelected-1]--;
			testMobsColor();
			// let's fill the tile with the mob/planet we selected, at the right level
			if(mobSelected > 5) {
				// Mobs above 5 have a single prefab at mobSelected+13, so mob 6 uses index 19.
				objectsLayer[boardX, boardY] = Instantiate(LevelData.mobsPrefabs[mobSelected+13], transform.position, transform.rotation) as GameObject;
			} else{
				// Mobs 5 and below use mobSelected*3 plus rapportLevel of the base level, because
				// 1 + (x - 1) equals x. For example, mob 2 with rapportLevel 2 uses index 8.
				objectsLayer[boardX, boardY] = Instantiate(LevelData.mobsPrefabs[(mobSelected*3)+(1 + (LevelData.rapportLevel[baseLevelSelected] -1))], transform.position, transform.rotation) as GameObject;
			}
			objectsLayer[boardX, boardY].name = "MOB_" + boardX + "_" + boardY;
			objectsLayer[boardX, boardY].tag = "object";
			// Cells are 64 units apart, and depth comes from GlobalData.calcZ for the cell.
			objectsLayer[boardX, boardY].transform.position = new Vector3(boardX*64, boardY*64, GlobalData.calcZ(boardX,boardY));
			// The displayed number uses realLevelSelected, while the record keeps the base level.
			UpdateRedNumbers(objectsLayer[boardX, boardY], realLevelSelected, mobSelected);

			PlaceRandomTag(objectsLayer[boardX, boardY], randomTagPos, boardX, boardY);

			// The selection advances automatically only in limited mode and only when activeButton
			// is not 1. When activeButton is 1, neither label below is touched.
			if(mobLevels[baseLevelSelected-1] == 0 & !(activeButton == 1) & limitedItems) { // we placed all the mobs of the selected lvl, let's select the next level now
				checkNextNotEmptyMob();
				baseLevelSelected = nextNotEmptyMob;
				// Level numbers shown to the user are zone-adjusted, so base 3 in zone 2 shows as
				// 23.
				realLevelSelected = baseLevelSelected + (GlobalData.DUNGEON_ZONE - 1)*20;
				// GameObject.Find searches the scene by name on every click and returns null when
				// nothing matches, so these label objects must exist under these exact names.
				GameObject mobLevText = GameObject.Find("TextLevelMobs");
				mobLevText.GetComponent<tk2dTextMesh>().text = "" + realLevelSelected;
				mobLevText.GetComponent<tk2dTextMesh>().Commit();
				GameObject mobToPlace = GameObject.Find("TextToPlaceMobs");
				mobToPlace.GetComponent<tk2dTextMesh>().text = mobLevels[baseLevelSelected-1] + " TO PLACE";
				mobToPlace.GetComponent<tk2dTextMesh>().Commit();
				InitFondDraw();
			}
			else if(!(activeButton == 1)) {
				GameObject mobToPlace = GameObject.Find("TextToPlaceMobs");
				if(limitedItems) {
					mobToPlace.GetComponent<tk2dTextMesh>().text = mobLevels[baseLevelSelected-1] + " TO PLACE";
					mobToPlace.GetComponent<tk2dTextMesh>().Commit();
				} else {
					// Unlimited mode has no count to show, so the label shows the player level
					// computed above.
					mobToPlace.GetComponent<tk2dTextMesh>().text = "Player lvl " + lvlXpReached;
					mobToPlace.GetComponent<tk2dTextMesh>().Commit();
				}
			}

			refreshMobsColor();

		}
		// ITEMS

		if((objNumToPlace[objSelected] > 0 & typeToMove == 2 & LevelData.dataObjectsLayer[boardX, boardY] == "0-0-0-1") || (!limitedItems & typeToMove == 2 & LevelData.dataObjectsLayer[boardX, boardY] == "0-0-0-1")) {
			// objNumToPlace[objSelected] is read even in unlimited mode because of the
			// non-short-circuit &. Text panels (23) and NPCs (24 to 28) can be placed only while
			// their free id list is not empty, and every other object passes. Because && binds
			// tighter than ||, each pair groups as written.
			if((objSelected == 23 && freePanels.Count != 0) || ((objSelected != 23) && (objSelected != 24) && (objSelected != 25) && (objSelected != 26) && (objSelected != 27) && (objSelected != 28) || ((objSelected == 24) && (freeNpc1Panels.Count != 0)) || ((objSelected == 25) && (freeNpc2Panels.Count != 0)) || ((objSelected == 26) && (freeNpc3Panels.Count != 0)) || ((objSelected == 27) && (freeNpc4Panels.Count != 0)) || ((objSelected == 28) && (freeNpc5Panels.Count != 0)))) {

				int randomTagPos = randomPlace;
				typeSelected = 0; // To select the soecific ping panel info
				// Objects above 10 always use tag position 0.
				if(objSelected > 10) {
					randomTagPos = 0;
				}	
				if(objSelected == 23){
					// The id is taken from the front of the list and removed, so no later
					// placement gets the same one. It becomes typeSelected and is stored in the
					// record.
					typeSelected = freePanels[0];
					freePanels.RemoveAt(0);

				}else if(objSelected == 24){
					typeSelected = freeNpc1Panels[0];
					freeNpc1Panels.RemoveAt(0);

				}else if(objSelected == 25){
					typeSelected = freeNpc2Panels[0];
					freeNpc2Panels.RemoveAt(0);

				}else if(objSelected == 26){
					typeSelected = freeNpc3Panels[0];
					freeNpc3Panels.RemoveAt(0);

				}else if(objSelected == 27){
					typeSelected = freeNpc4Panels[0];
					freeNpc4Panels.RemoveAt(0);

				}else if(objSelected == 28){
					typeSelected = freeNpc5Panels[0];
					freeNpc5Panels.RemoveAt(0);

				}
				AudioController.Play("Place");
				if (objSelected < 24 ) {
					// Objects below 24 are stored under their own number, and for types other than
					// 23 to 28 typeSelected stays 0.
					LevelData.dataObjectsLayer[boardX, boardY] = "ITEM" + "-" + (objSelected) + "-" + typeSelected + "-" + randomTagPos;

				}else
				{
					// Objects 24 and up are stored shifted by 4, so NPC 24 is saved as ITEM-28-...
					// Their cell is kept in npcX and npcY for the sprite change below.
					LevelData.dataObjectsLayer[boardX, boardY] = "ITEM" + "-" + (objSelected+4) + "-" + typeSelected + "-" + randomTagPos;
					npcX = boardX;
					npcY = boardY;
				}
				objNumToPlace[objSelected]--;
				testObjsColor();
				// The prefab index is objSelected itself, without the shift of 4 used in the
				// record.
				objectsLayer[boardX, boardY] = Instantiate(LevelData.itemsPrefabs[objSelected], transform.position, transform.rotation) as GameObject;
				objectsLayer[boardX, boardY].name = "ITEM" + "_" + boardX + "_" + boardY;
				objectsLayer[boardX, boardY].tag = "object";
				objectsLayer[boardX, boardY].transform.position = new Vector3(boardX*64, boardY*64, GlobalData.calcZ(boardX,boardY));
				PlaceRandomTag(objectsLayer[boardX, boardY], randomTagPos, boardX, boardY);

				// A text panel clears its previous text, opens panelInfo and raises
				// GlobalData.questionAsk. npcSelected keeps the id taken from freePanels.
				if(objSelected == 23) {
					// Ask for the test/message
					panelModif = false;
					infoPanel = string.Empty;

					GlobalData.questionAsk = true;

					panelInfo.SetActive(true);
					canvasPanel.text = string.Empty;

					npcSelected = typeSelected;

				}else if(objSelected == 24) {
					npc1Panel = string.Empty;
					GlobalData.questionAsk = true;

					panelNPC1.SetActive(true);

					canvasNPC1.text = string.Empty;

					//----- tmp answers
					canvasNPC1Answer1.text = string.Empty;
					canvasNPC1Answer2.text = string.Empty;
					// Each NPC dialog starts with both answers set to "EMPTY-0". The old choice
					// previews are destroyed and replaced with the reward prefab of that name
					// loaded from Resources.
					answer1NPC1 = "EMPTY-0";
					answer2NPC1 = "EMPTY-0";
					Destroy(NPC1Choice1);
					Destroy(NPC1Choice2);
					NPC1Choice1 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer1NPC1) as GameObject, panelLocChoice1NPC1.transform.position, transform.rotation) as GameObject;
					NPC1Choice2 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer2NPC1) as GameObject, panelLocChoice2NPC1.transform.position, transform.rotation) as GameObject;
					// The previews are parented to their slot and placed at local z -1 within it.
					NPC1Choice1.transform.parent = panelLocChoice1NPC1.transform;
					NPC1Choice1.transform.localPosition = new Vector3(0, 0, -1);
					NPC1Choice2.transform.parent = panelLocChoice2NPC1.transform;
					NPC1Choice2.transform.localPosition = new Vector3(0, 0, -1);
					//-----

					npcSelected = typeSelected;
					npcNum = 1;
					// TrimEnd removes every trailing 'b', not just one, before the sprite is
					// looked up by name. The sprite is set on the object at npcX, npcY, which is
					// the one just placed.
					string NPCName = DefaultNPCName[0].TrimEnd(new char[] {'b'});
					objectsLayer[npcX,npcY].GetComponent<tk2dSprite>().spriteId = objectsLayer[npcX,npcY].GetComponent<tk2dSprite>().GetSpriteIdByName(NPCName);

				}else if(objSelected == 25) {
					npc2Panel = string.Empty;
					GlobalData.questionAsk = true;
					panelNPC2.SetActive(true);

					canvasNPC2.text = string.Empty;

					//----- tmp answers
					canvasNPC2Answer1.text = string.Empty;
					canvasNPC2Answer2.text = string.Empty;
					answer1NPC2 = "EMPTY-0";
					answer2NPC2 = "EMPTY-0";
					Destroy(NPC2Choice1);
					Destroy(NPC2Choice2);
					NPC2Choice1 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer1NPC2) as GameObject, panelLocChoice1NPC2.transform.position, transform.rotation) as GameObject;
					NPC2Choice2 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer2NPC2) as GameObject, panelLocChoice2NPC2.transform.position, transform.rotation) as GameObject;
					NPC2Choice1.transform.parent = panelLocChoice1NPC2.transform;
					NPC2Choice1.transform.localPosition = new Vector3(0, 0, -1);
					NPC2Choice2.transform.parent = panelLocChoice2NPC2.transform;
					NPC2Choice2.transform.localPosition = new Vector3(0, 0, -1);
					//-----

					npcSelected = typeSelected;
					npcNum = 2;
					string NPCName = DefaultNPCName[1].TrimEnd(new char[] {'b'});
					objectsLayer[npcX,npcY].GetComponent<tk2dSprite>().spriteId = objectsLayer[npcX,npcY].GetComponent<tk2dSprite>().GetSpriteIdByName(NPCName);

				}else if(objSelected == 26) {
					npc3Panel = string.Empty;
					GlobalData.questionAsk = true;

					panelNPC3.SetActive(true);

					canvasNPC3.text = string.Empty;

					//----- tmp answers
					canvasNPC3Answer1.text = string.Empty;
					canvasNPC3Answer2.text = string.Empty;
					// Unlike NPC 1 and 2, NPC 3 to 5 also clear their two Ask text fields.
					canvasNPC3Ask1.text = string.Empty;
					canvasNPC3Ask2.text = string.Empty;
					answer1NPC3 = "EMPTY-0";
					answer2NPC3 = "EMPTY-0";
					Destroy(NPC3Choice1);
					Destroy(NPC3Choice2);
					NPC3Choice1 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer1NPC3) as GameObject, panelLocChoice1NPC3.transform.position, transform.rotation) as GameObject;
					NPC3Choice2 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer2NPC3) as GameObject, panelLocChoice2NPC3.transform.position, transform.rotation) as GameObject;
					NPC3Choice1.transform.parent = panelLocChoice1NPC3.transform;
					NPC3Choice1.transform.localPosition = new Vector3(0, 0, -1);
					NPC3Choice2.transform.parent = panelLocChoice2NPC3.transform;
					NPC3Choice2.transform.localPosition = new Vector3(0, 0, -1);
					//-----

					npcSelected = typeSelected;
					npcNum = 3;
					string NPCName = DefaultNPCName[2].TrimEnd(new char[] {'b'});
					objectsLayer[npcX,npcY].GetComponent<tk2dSprite>().spriteId = objectsLayer[npcX,npcY].GetComponent<tk2dSprite>().GetSpriteIdByName(NPCName);

				}else if(objSelected == 27) {
					npc4Panel = string.Empty;
					GlobalData.questionAsk = true;

					panelNPC4.SetActive(true);

					canvasNPC4.text = string.Empty;

					//----- tmp answers
					canvasNPC4Answer1.text = string.Empty;
					canvasNPC4Answer2.text = string.Empty;
					canvasNPC4Ask1.text = string.Empty;
					canvasNPC4Ask2.text = string.Empty;
					answer1NPC4 = "EMPTY-0";
					answer2NPC4 = "EMPTY-0";
					Destroy(NPC4Choice1);
					Destroy(NPC4Choice2);
					NPC4Choice1 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer1NPC4) as GameObject, panelLocChoice1NPC4.transform.position, transform.rotation) as GameObject;
					NPC4Choice2 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer2NPC4) as GameObject, panelLocChoice2NPC4.transform.position, transform.rotation) as GameObject;
					NPC4Choice1.transform.parent = panelLocChoice1NPC4.transform;
					NPC4Choice1.transform.localPosition = new Vector3(0, 0, -1);
					NPC4Choice2.transform.parent = panelLocChoice2NPC4.transform;
					NPC4Choice2.transform.localPosition = new Vector3(0, 0, -1);
					//-----

					npcSelected = typeSelected;
					npcNum = 4;
					string NPCName = DefaultNPCName[3].TrimEnd(new char[] {'b'});
					objectsLayer[npcX,npcY].GetComponent<tk2dSprite>().spriteId = objectsLayer[npcX,npcY].GetComponent<tk2dSprite>().GetSpriteIdByName(NPCName);


				}else if(objSelected == 28) {
					npc5Panel = string.Empty;
					GlobalData.questionAsk = true;

					panelNPC5.SetActive(true);

					canvasNPC5.text = string.Empty;

					//----- tmp answers
					canvasNPC5Answer1.text = string.Empty;
					canvasNPC5Answer2.text = string.Empty;
					canvasNPC5Ask1.text = string.Empty;
					canvasNPC5Ask2.text = string.Empty;
					answer1NPC5 = "EMPTY-0";
					answer2NPC5 = "EMPTY-0";
					Destroy(NPC5Choice1);
					Destroy(NPC5Choice2);
					NPC5Choice1 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer1NPC5) as GameObject, panelLocChoice1NPC5.transform.position, transform.rotation) as GameObject;
					NPC5Choice2 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer2NPC5) as GameObject, panelLocChoice2NPC5.transform.position, transform.rotation) as GameObject;
					NPC5Choice1.transform.parent = panelLocChoice1NPC5.transform;
					NPC5Choice1.transform.localPosition = new Vector3(0, 0, -1);
					NPC5Choice2.transform.parent = panelLocChoice2NPC5.transform;
					NPC5Choice2.transform.localPosition = new Vector3(0, 0, -1);
					//-----

					npcSelected = typeSelected;
					npcNum = 5;
					string NPCName = DefaultNPCName[4].TrimEnd(new char[] {'b'});
					objectsLayer[npcX,npcY].GetComponent<tk2dSprite>().spriteId = objectsLayer[npcX,npcY].GetComponent<tk2dSprite>().GetSpriteIdByName(NPCName);

				}


				if(objNumToPlace[objSelected] == 0 & !(activeButton == 1) & limitedItems) {
					
					checkNextNotEmptyObj();
					objSelected = nextNotEmptyObj;

					// The three sprites form a carousel around the new selection and wrap at both
					// ends. With objSelected 0 the left slot shows maxObjType - 1, and with
					// objSelected maxObjType - 1 the right slot shows 0.
					int leftObj = (objSelected == 0) ? maxObjType -1 : objSelected-1;
					obj1.GetComponent<tk2dSprite>().spriteId = numiObj[leftObj];
					obj2.GetComponent<tk2dSprite>().spriteId = numiObj[objSelected];
					int rightObj = (objSelected+1 == maxObjType) ? 0 : objSelected+1;
					obj3.GetComponent<tk2dSprite>().spriteId = numiObj[rightObj];

					GameObject objToPlace = GameObject.Find("TextToPlaceObjs");
					objToPlace.GetComponent<tk2dTextMesh>().text = objNumToPlace[objSelected] + " TO PLACE";
					objToPlace.GetComponent<tk2dTextMesh>().Commit();
				} 
				else if(!(activeButton == 1)) {
					GameObject objToPlace = GameObject.Find("TextToPlaceObjs");
					if(limitedItems) {
						objToPlace.GetComponent<tk2dTextMesh>().text = objNumToPlace[objSelected] + " TO PLACE";
						objToPlace.GetComponent<tk2dTextMesh>().Commit();
					} else {
						// In unlimited mode the object label shows the player level last computed
						// by the mob branch.
						objToPlace.GetComponent<tk2dTextMesh>().text = "Player lvl " + lvlXpReached;
						objToPlace.GetComponent<tk2dTextMesh>().Commit();
					}
					
				}
					// Unlike the mob branch, InitFondDraw runs after every successful item
					// placement, not only when a selection runs out.
					refreshObjsColor();
					InitFondDraw();
			}
		}
	}
}
