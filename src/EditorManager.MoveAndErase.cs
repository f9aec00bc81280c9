/*
 * Moves and erases pieces on the level editor's object layer. Each cell is held twice: as a
 * "category-type-level-random" string in LevelData.dataObjectsLayer, and as a spawned GameObject
 * in objectsLayer named category_x_y so it can be found again by name. DetectItem parses a cell's
 * string into the detected* fields, which StartMoveItem, DeplaceItem, DestroyItem, DestroyItem2
 * and RestoreIconState then read, so it must run first for the cell being acted on. Erasing
 * returns the piece to the placement budget (mobLevels per level, objNumToPlace per object type),
 * recomputes the player level from the remaining XP, and frees panel or NPC text slots. The other
 * helpers block input until a button is released, and cycle the mob-level or object-type selection
 * with wrap-around, skipping entries with nothing left to place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class EditorManager : MonoBehaviour
{

    /// <summary>
    /// Completes a move: the piece that DetectItem parsed at (detectedBoardX, detectedBoardY) is
    /// removed from there and rebuilt at (boardX, boardY). The old cell is reset to the empty code
    /// before the new cell is written, so a drop on the same cell still ends with the piece stored
    /// there. The toMove marker is destroyed too, and the new GameObject gets the same category_x_y
    /// name, tag and 64-unit grid position in every branch, so later lookups by name find it.
    /// </summary>
    void DeplaceItem()
	{
        AudioController.Play("Place");
		// "0-0-0-1" is the empty-cell code that DestroyItem2 checks for and that both destroy
		// methods write back.
		LevelData.dataObjectsLayer[detectedBoardX, detectedBoardY] = "0-0-0-1";
		Destroy(objectsLayer[detectedBoardX, detectedBoardY]);
		Destroy(toMove);
		// The string keeps the unshifted type code, because the ITEM branch changes detectedType
		// only after this write.
		LevelData.dataObjectsLayer[boardX, boardY] = detectedCat+"-"+detectedType+"-"+detectedLevel+"-"+detectedRandom;
		if (detectedCat == "MOB") {
			int mobIndex = 0;
			// Mob prefabs for types 0 to 5 come three per type, chosen by the level's rapportLevel
			// entry, followed by one prefab per higher type. Example: type 2 with rapportLevel 3
			// gives 2*3+1+2 = 9; type 6 gives 6+13 = 19.
			if (detectedType <= 5) {
                mobIndex = ((detectedType*3)+1) + (LevelData.rapportLevel[detectedLevel] - 1);
			} else {
                mobIndex = detectedType +13;
            }
			objectsLayer[boardX, boardY] = Instantiate(LevelData.mobsPrefabs[mobIndex], transform.position, transform.rotation) as GameObject;
			objectsLayer[boardX, boardY].name = "MOB_"+boardX+"_"+boardY;
			objectsLayer[boardX, boardY].tag = "object";
			objectsLayer [boardX, boardY].transform.position = new Vector3 ((float)(boardX*64),
				(float)(boardY*64),GlobalData.calcZ(boardX,boardY));
			// UpdateRedNumbers receives the zone-adjusted realdetectedLevel, while the data string
			// keeps the zone-local detectedLevel.
			UpdateRedNumbers (objectsLayer [boardX, boardY], realdetectedLevel, detectedType);
			PlaceRandomTag (objectsLayer [boardX, boardY], detectedRandom, boardX, boardY);
		} else if (detectedCat == "ITEM") {
            // Item codes above 23 sit four higher than their prefab index, so code 28 loads
            // itemsPrefabs[24]. This overwrites the detectedType field itself, so the branches
            // below, and any later reader before the next DetectItem, see the shifted value.
            if (detectedType > 23)
                detectedType = detectedType - 4;

            objectsLayer [boardX, boardY] = Instantiate(LevelData.itemsPrefabs[detectedType], transform.position, transform.rotation) as GameObject;
			objectsLayer[boardX, boardY].name = "ITEM_"+boardX+"_"+boardY;
			objectsLayer [boardX, boardY].transform.position = new Vector3 ((float)(boardX*64),
				(float)(boardY*64),GlobalData.calcZ(boardX,boardY));
			objectsLayer[boardX, boardY].tag = "object";
			PlaceRandomTag (objectsLayer [boardX, boardY], detectedRandom, boardX, boardY);
			// Shifted type 23 reopens the text-panel editor with the text for this panel's number,
			// which the piece carries in its 1-based level field (hence the -1).
			if (detectedType == 23)
            {
				EditorManager.panelModif = true;
				EditorManager.infoPanel = GlobalData.panelContent [detectedLevel - 1];
                GlobalData.questionAsk = true;

                panelInfo.SetActive(true);
				canvasPanel.text = EditorManager.infoPanel;
                npcSelected = detectedLevel;
            }
            else if (detectedType == 24)
            {
                EditorManager.npc1Panel = GlobalData.npc1Content[detectedLevel - 1];
                GlobalData.questionAsk = true;

                // The NPC1 record is '#'-separated: main text, first answer label, first reward
                // prefab name, second answer label, second reward prefab name, then the NPC name
                // that selects both the face material and the board sprite. A record with fewer
                // than six fields throws IndexOutOfRangeException.
                string[] npc1ContentFormated = EditorManager.npc1Panel.Split("#"[0]);

                panelNPC1.SetActive(true);
                canvasNPC1.text = npc1ContentFormated[0];
                canvasNPC1Answer1.text = npc1ContentFormated[1];
                canvasNPC1Answer2.text = npc1ContentFormated[3];
                answer1NPC1 = npc1ContentFormated[2];
                answer2NPC1 = npc1ContentFormated[4];
                DefaultNPCName[0] = npc1ContentFormated[5];
                PersoFace[0].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + DefaultNPCName[0]) as Material;
                // Reward previews from an earlier opening are destroyed before the new ones are
                // spawned from Prefabs/Editor/Rewards, parented to their slot and set to local z
                // of -1.
                Destroy(NPC1Choice1);
                Destroy(NPC1Choice2);
                NPC1Choice1 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer1NPC1) as GameObject, panelLocChoice1NPC1.transform.position, transform.rotation) as GameObject;
                NPC1Choice2 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer2NPC1) as GameObject, panelLocChoice2NPC1.transform.position, transform.rotation) as GameObject;
                NPC1Choice1.transform.parent = panelLocChoice1NPC1.transform;
                NPC1Choice1.transform.localPosition = new Vector3(0, 0, -1);
                NPC1Choice2.transform.parent = panelLocChoice2NPC1.transform;
                NPC1Choice2.transform.localPosition = new Vector3(0, 0, -1);

                // npcSelected, npcNum, npcX and npcY record which NPC number, kind and board cell
                // the open panel edits.
                npcSelected = detectedLevel;
                npcNum = 1;
                npcX = boardX;
                npcY = boardY;

                // TrimEnd removes every trailing 'b' from the stored name, so "xb" selects sprite
                // "x" on the placed piece.
                string spriteNameWithoutArrow = DefaultNPCName[0].TrimEnd('b');
                objectsLayer[npcX, npcY].GetComponent<tk2dSprite>().spriteId = 
                objectsLayer[npcX, npcY].GetComponent<tk2dSprite>().GetSpriteIdByName(spriteNameWithoutArrow);
            }
            else if (detectedType == 25)
            {
                EditorManager.npc2Panel = GlobalData.npc2Content[detectedLevel - 1];
                GlobalData.questionAsk = true;

                // Same six-field layout as the NPC1 branch, filling the NPC2 panel and slot 1 of
                // DefaultNPCName and PersoFace.
                string[] npc2ContentFormated = EditorManager.npc2Panel.Split("#"[0]);

                panelNPC2.SetActive(true);
                canvasNPC2.text = npc2ContentFormated[0];
                canvasNPC2Answer1.text = npc2ContentFormated[1];
                canvasNPC2Answer2.text = npc2ContentFormated[3];
                answer1NPC2 = npc2ContentFormated[2];
                answer2NPC2 = npc2ContentFormated[4];
                DefaultNPCName[1] = npc2ContentFormated[5];
                PersoFace[1].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + DefaultNPCName[1]) as Material;
                Destroy(NPC2Choice1);
                Destroy(NPC2Choice2);
                NPC2Choice1 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer1NPC2) as GameObject, panelLocChoice1NPC2.transform.position, transform.rotation) as GameObject;
                NPC2Choice2 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer2NPC2) as GameObject, panelLocChoice2NPC2.transform.position, transform.rotation) as GameObject;
                NPC2Choice1.transform.parent = panelLocChoice1NPC2.transform;
                NPC2Choice1.transform.localPosition = new Vector3(0, 0, -1);
                NPC2Choice2.transform.parent = panelLocChoice2NPC2.transform;
                NPC2Choice2.transform.localPosition = new Vector3(0, 0, -1);

                npcSelected = detectedLevel;
                npcNum = 2;
                npcX = boardX;
                npcY = boardY;

                string spriteNameWithoutArrow = DefaultNPCName[1].TrimEnd('b');
                objectsLayer[npcX, npcY].GetComponent<tk2dSprite>().spriteId =
                objectsLayer[npcX, npcY].GetComponent<tk2dSprite>().GetSpriteIdByName(spriteNameWithoutArrow);
            }
            else if (detectedType == 26)
            {
                EditorManager.npc3Panel = GlobalData.npc3Content[detectedLevel - 1];
                GlobalData.questionAsk = true;

                // NPC kinds 3 to 5 use eight '#'-separated fields: main text, first answer label,
                // first ask text, first reward prefab name, second answer label, second ask text,
                // second reward prefab name, NPC name.
                string[] npc3ContentFormated = EditorManager.npc3Panel.Split("#"[0]);

                panelNPC3.SetActive(true);
                canvasNPC3.text = npc3ContentFormated[0];
                canvasNPC3Answer1.text = npc3ContentFormated[1];
                canvasNPC3Answer2.text = npc3ContentFormated[4];
                canvasNPC3Ask1.text = npc3ContentFormated[2];
                canvasNPC3Ask2.text = npc3ContentFormated[5];
                answer1NPC3 = npc3ContentFormated[3];
                answer2NPC3 = npc3ContentFormated[6];
                DefaultNPCName[2] = npc3ContentFormated[7];
                PersoFace[2].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + DefaultNPCName[2]) as Material;
                Destroy(NPC3Choice1);
                Destroy(NPC3Choice2);
                NPC3Choice1 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer1NPC3) as GameObject, panelLocChoice1NPC3.transform.position, transform.rotation) as GameObject;
                NPC3Choice2 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer2NPC3) as GameObject, panelLocChoice2NPC3.transform.position, transform.rotation) as GameObject;
                NPC3Choice1.transform.parent = panelLocChoice1NPC3.transform;
                NPC3Choice1.transform.localPosition = new Vector3(0, 0, -1);
                NPC3Choice2.transform.parent = panelLocChoice2NPC3.transform;
                NPC3Choice2.transform.localPosition = new Vector3(0, 0, -1);

                npcSelected = detectedLevel;
                npcNum = 3;
                npcX = boardX;
                npcY = boardY;

                string spriteNameWithoutArrow = DefaultNPCName[2].TrimEnd('b');
                objectsLayer[npcX, npcY].GetComponent<tk2dSprite>().spriteId =
                objectsLayer[npcX, npcY].GetComponent<tk2dSprite>().GetSpriteIdByName(spriteNameWithoutArrow);
            }
            else if (detectedType == 27)
            {
                EditorManager.npc4Panel = GlobalData.npc4Content[detectedLevel - 1];
                GlobalData.questionAsk = true;

                // Same eight-field layout as the NPC3 branch, filling the NPC4 panel and slot 3 of
                // DefaultNPCName and PersoFace.
                string[] npc4ContentFormated = EditorManager.npc4Panel.Split("#"[0]);

                panelNPC4.SetActive(true);
                canvasNPC4.text = npc4ContentFormated[0];
                canvasNPC4Answer1.text = npc4ContentFormated[1];
                canvasNPC4Answer2.text = npc4ContentFormated[4];
                canvasNPC4Ask1.text = npc4ContentFormated[2];
                canvasNPC4Ask2.text = npc4ContentFormated[5];
                answer1NPC4 = npc4ContentFormated[3];
                answer2NPC4 = npc4ContentFormated[6];
                DefaultNPCName[3] = npc4ContentFormated[7];
                PersoFace[3].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + DefaultNPCName[3]) as Material;
                Destroy(NPC4Choice1);
                Destroy(NPC4Choice2);
                NPC4Choice1 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer1NPC4) as GameObject, panelLocChoice1NPC4.transform.position, transform.rotation) as GameObject;
                NPC4Choice2 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer2NPC4) as GameObject, panelLocChoice2NPC4.transform.position, transform.rotation) as GameObject;
                NPC4Choice1.transform.parent = panelLocChoice1NPC4.transform;
                NPC4Choice1.transform.localPosition = new Vector3(0, 0, -1);
                NPC4Choice2.transform.parent = panelLocChoice2NPC4.transform;
                NPC4Choice2.transform.localPosition = new Vector3(0, 0, -1);

                npcSelected = detectedLevel;
                npcNum = 4;
                npcX = boardX;
                npcY = boardY;

                string spriteNameWithoutArrow = DefaultNPCName[3].TrimEnd('b');
                objectsLayer[npcX, npcY].GetComponent<tk2dSprite>().spriteId =
                objectsLayer[npcX, npcY].GetComponent<tk2dSprite>().GetSpriteIdByName(spriteNameWithoutArrow);
            }
            else if (detectedType == 28)
            {
                EditorManager.npc5Panel = GlobalData.npc5Content[detectedLevel - 1];
                GlobalData.questionAsk = true;

                // Same eight-field layout again, for the NPC5 panel and slot 4 of DefaultNPCName
                // and PersoFace.
                string[] npc5ContentFormated = EditorManager.npc5Panel.Split("#"[0]);

                panelNPC5.SetActive(true);
                canvasNPC5.text = npc5ContentFormated[0];
                canvasNPC5Answer1.text = npc5ContentFormated[1];
                canvasNPC5Answer2.text = npc5ContentFormated[4];
                canvasNPC5Ask1.text = npc5ContentFormated[2];
                canvasNPC5Ask2.text = npc5ContentFormated[5];
                answer1NPC5 = npc5ContentFormated[3];
                answer2NPC5 = npc5ContentFormated[6];
                DefaultNPCName[4] = npc5ContentFormated[7];
                PersoFace[4].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + DefaultNPCName[4]) as Material;
                Destroy(NPC5Choice1);
                Destroy(NPC5Choice2);
                NPC5Choice1 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer1NPC5) as GameObject, panelLocChoice1NPC5.transform.position, transform.rotation) as GameObject;
                NPC5Choice2 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer2NPC5) as GameObject, panelLocChoice2NPC5.transform.position, transform.rotation) as GameObject;
                NPC5Choice1.transform.parent = panelLocChoice1NPC5.transform;
                NPC5Choice1.transform.localPosition = new Vector3(0, 0, -1);
                NPC5Choice2.transform.parent = panelLocChoice2NPC5.transform;
                NPC5Choice2.transform.localPosition = new Vector3(0, 0, -1);

                npcSelected = detectedLevel;
                npcNum = 5;
                npcX = boardX;
                npcY = boardY;

                string spriteNameWithoutArrow = DefaultNPCName[4].TrimEnd('b');
                objectsLayer[npcX, npcY].GetComponent<tk2dSprite>().spriteId =
                objectsLayer[npcX, npcY].GetComponent<tk2dSprite>().GetSpriteIdByName(spriteNameWithoutArrow);
            }




        } else if (detectedCat == "PLAYER") {
			// The player cell is always rewritten as "PLAYER-0-1-0", dropping any level or random
			// value parsed from the old string, and it gets random tag 0.
			LevelData.dataObjectsLayer [boardX, boardY] =  "PLAYER-0-1-0";
			objectsLayer[boardX, boardY] = Instantiate(LevelData.playerPrefabs[0], transform.position, transform.rotation) as GameObject;
			objectsLayer[boardX, boardY].name = "PLAYER_"+boardX+"_"+boardY;
			objectsLayer[boardX, boardY].tag = "object";
			objectsLayer[boardX, boardY].transform.position = new Vector3 ((float)(boardX*64),
				(float)(boardY*64),GlobalData.calcZ(boardX,boardY));
			PlaceRandomTag (objectsLayer[boardX, boardY], 0, boardX, boardY);
			// GameObject.Find returns only active objects, so "AnimatedFlame" must still be active
			// here or flame is null.
			GameObject flame = GameObject.Find("AnimatedFlame");
			flame.SetActive(false);
            GlobalData.PlayerPosX = boardX;
            GlobalData.PlayerPosY = boardY;
            // InitLevelPlayer runs 0.1 seconds later, after GlobalData.PlayerPosX and PlayerPosY
            // have been set above.
            Invoke("InitLevelPlayer",0.1f);
        }
	}

	/// <summary>
	/// Begins a move of the piece DetectItem found. cantClick stays set until Fire1 is released, a
	/// marker from editorPrefabs[9] is placed 16 units up and right of the piece, and MOB, ITEM or
	/// PLAYER pieces are tinted green until RestoreIconState resets them.
	/// </summary>
	void StartMoveItem()
	{
		StartCoroutine ("WaitForButtonUp");

		toMove = Instantiate (EditorData.editorPrefabs[9]) as GameObject;
		toMove.transform.position = detectedObject.transform.position;
		float xpos = toMove.transform.position.x + 16;
		float ypos = toMove.transform.position.y + 16;
		float zpos = toMove.transform.position.z;
		toMove.transform.position = new Vector3 (xpos, ypos, zpos);

		if (detectedCat == "MOB" || detectedCat == "PLAYER") {
			tk2dSprite sprite = detectedObject.GetComponent<tk2dSprite> ();
			sprite.color = Color.green;
		} else if (detectedCat == "ITEM") {
			tk2dSprite sprite = detectedObject.GetComponent<tk2dSprite> ();
			sprite.color = Color.green;
		}
	}

	/// <summary>
	/// Parses the cell string into the detected* fields read by the other methods, and finds the
	/// matching GameObject by its category_x_y name. realdetectedLevel adds 20 levels per earlier
	/// dungeon zone: level 3 in zone 2 gives 3 + 1*20 = 23. int.Parse throws on any non-integer
	/// field, and a string with fewer than four fields throws IndexOutOfRangeException.
	/// </summary>
	void DetectItem(int valueX, int valueY)
	{
		indexValues = LevelData.dataObjectsLayer[valueX,valueY].Split('-');
		detectedCat = indexValues [0];
		detectedType = int.Parse (indexValues [1]);
		detectedLevel = int.Parse (indexValues [2]);
		realdetectedLevel = detectedLevel + (GlobalData.DUNGEON_ZONE-1) * 20;
		detectedRandom = int.Parse (indexValues [3]);
		detectedBoardX = valueX;
		detectedBoardY = valueY;
		detectedObject = GameObject.Find(detectedCat+"_"+detectedBoardX+"_"+detectedBoardY);
	}

	/// <summary>
	/// Erases the detected piece only when its cell has no tile flag set and holds neither the
	/// empty code nor the player. Otherwise nothing happens, including the Trash and toMove cleanup
	/// at the end. On success the piece goes back to the placement budget, the active tool's texts
	/// are refreshed, and moveState is cleared.
	/// </summary>
	void DestroyItem2()
	{
		
        if (LevelData.dataTilesLayer [detectedBoardX, detectedBoardY] == false && LevelData.dataObjectsLayer [detectedBoardX, detectedBoardY] != "0-0-0-1" && LevelData.dataObjectsLayer [detectedBoardX, detectedBoardY] != "PLAYER-0-1-0")
        {
            AudioController.Play("Trash");
            Destroy(objectsLayer[detectedBoardX, detectedBoardY]);
			LevelData.dataObjectsLayer[detectedBoardX, detectedBoardY] = "0-0-0-1";


            if (detectedCat == "MOB") 
			{
				// Each removed mob adds one back to the count for its zone-local level and takes
				// 10 XP per level off xpReached, so a level-4 mob removes 40.
				mobLevels[detectedLevel-1] = mobLevels[detectedLevel-1] + 1;
				xpReached = xpReached - (detectedLevel * 10);
				// Finds the player level the remaining XP supports. threshold(i) =
				// (i/2)*(60+30(i-1)) = 15i(i+1), giving 30, 90, 180, 300, compared against
				// xpReached minus 10 per boss level. The loop stops after the first threshold
				// above that budget, and i-1 is that i. Example: a budget of 100 computes 30, 90,
				// then 180 > 100, leaving i = 4, so level 3. A budget under 30 gives level 1.
				int i = 1;
				float stock = 1;
				do
				{
					stock = ((i / 2f)*(60+((i-1)*30)));
					++i;
				} while(stock <= (xpReached - (lvlofBoss * 10)));
				lvlXpReached = (i-1) + ((GlobalData.DUNGEON_ZONE - 1) * 20);

                testMobsColor();
                // Only in the mob-count tool does the selection jump to the next level that still
                // has mobs to place, starting from the current level and wrapping round.
                if (activeButton == 3) 		// Mode nb mobs
				{
					refreshMobsColor ();
					checkNextNotEmptyMob ();
					baseLevelSelected = nextNotEmptyMob;
					GameObject clvltext = GameObject.Find ("TextLevelMobs");
					clvltext.GetComponent<tk2dTextMesh>().text = "" + realLevelSelected;
					clvltext.GetComponent<tk2dTextMesh> ().Commit ();
					GameObject ctptext = GameObject.Find ("TextToPlaceMobs");
                    // With limitedItems the text shows what is left to place at the selected
                    // level; otherwise it shows the player level just recomputed.
                    if (limitedItems)
                    {
                        ctptext.GetComponent<tk2dTextMesh>().text = mobLevels[baseLevelSelected - 1] + " TO PLACE";
                        ctptext.GetComponent<tk2dTextMesh>().Commit();
                    }
                    else
                    {
                        ctptext.GetComponent<tk2dTextMesh>().text = "Player lvl " + lvlXpReached;
                        ctptext.GetComponent<tk2dTextMesh>().Commit();
                    }
				}
			} 
			else if (detectedCat == "ITEM") 
			{
				// Same code-to-slot shift as the prefab lookup in DeplaceItem, so code 28
				// increments objNumToPlace[24].
				objNumToPlace[detectedType < 24 ? detectedType : detectedType - 4] = objNumToPlace[detectedType < 24 ? detectedType : detectedType - 4] + 1;

                testObjsColor();
                // Erasing a panel or NPC piece returns its 1-based number (the level field) to the
                // matching free list and clears its text. These checks compare the unshifted codes
                // 23 and 28 to 32 parsed by DetectItem.
                if (detectedType == 23)
                {
                    freePanels.Add(detectedLevel);
					GlobalData.panelContent[detectedLevel - 1] = null;
                }

                if (detectedType == 28)
                {
                    freeNpc1Panels.Add(detectedLevel);
                    GlobalData.npc1Content[detectedLevel - 1] = null;
                }

                if (detectedType == 29)
                {
                    freeNpc2Panels.Add(detectedLevel);
                    GlobalData.npc2Content[detectedLevel - 1] = null;
                }

                if (detectedType == 30)
                {
                    freeNpc3Panels.Add(detectedLevel);
                    GlobalData.npc3Content[detectedLevel - 1] = null;
                }

                if (detectedType == 31)
                {
                    freeNpc4Panels.Add(detectedLevel);
                    GlobalData.npc4Content[detectedLevel - 1] = null;
                }

                if (detectedType == 32)
                {
                    freeNpc5Panels.Add(detectedLevel);
                    GlobalData.npc5Content[detectedLevel - 1] = null;
                }

                // In the per-type object tool the selection moves to the next type with pieces
                // left, from the current type onward and wrapping to 0.
                if (activeButton == 4) 		// Mode nb objs par type
				{
					checkNextNotEmptyObj ();
					objSelected = nextNotEmptyObj;
					refreshObjsColor ();
					GameObject ctptext = GameObject.Find ("TextToPlaceObjs");
                    if (limitedItems)
                    {
                        ctptext.GetComponent<tk2dTextMesh>().text = objNumToPlace[objSelected] + " TO PLACE";
                        ctptext.GetComponent<tk2dTextMesh>().Commit();
                    }
                    else
                    {
                        ctptext.GetComponent<tk2dTextMesh>().text = "Player lvl " + lvlXpReached;
                        ctptext.GetComponent<tk2dTextMesh>().Commit();
                    }
				}
			}

			// The Trash object is found by name and removed together with the move marker, which
			// ends the move state.
			GameObject trash = GameObject.Find ("Trash");
			Destroy (trash);
			Destroy(toMove);
			GlobalData.moveState = false;
		}
	}

	/// <summary>
	/// Erases the piece at (valueX, valueY) with no tile, empty or player check and no sound. It
	/// decides what to return to the budget from the detected* fields, so DetectItem must have
	/// parsed the same cell first. Budget, XP level and free-slot bookkeeping match DestroyItem2,
	/// but the Trash object, toMove and moveState are left untouched.
	/// </summary>
	void DestroyItem(int valueX, int valueY)
	{
		Destroy (objectsLayer[valueX, valueY]);
		LevelData.dataObjectsLayer[valueX, valueY] = "0-0-0-1";

		if (detectedCat == "MOB") 
		{
			mobLevels[detectedLevel-1] = mobLevels[detectedLevel-1] + 1;

            testMobsColor();
            // Same threshold walk as in DestroyItem2: a budget of 200 passes 30, 90 and 180, stops
            // at 300, and gives level 4 before the zone offset.
            xpReached = xpReached - (detectedLevel * 10);
			int i = 1;
			float stock = 1;
			do 
			{
				stock = ((i / 2f)*(60+((i-1)*30)));
				++i;
			} while(stock <= (xpReached - (lvlofBoss * 10)));
			lvlXpReached = i-1;
            lvlXpReached = lvlXpReached + ((GlobalData.DUNGEON_ZONE - 1) * 20);

            if (activeButton == 3) 		// Mode nb mobs
			{
				refreshMobsColor ();
				checkNextNotEmptyMob ();
				baseLevelSelected = nextNotEmptyMob;
				refreshMobsColor ();
				GameObject clvltext = GameObject.Find ("TextLevelMobs");
				clvltext.GetComponent<tk2dTextMesh>().text = "" + realLevelSelected;
				clvltext.GetComponent<tk2dTextMesh> ().Commit ();
				GameObject ctptext = GameObject.Find ("TextToPlaceMobs");
                if (limitedItems)
                {
                    ctptext.GetComponent<tk2dTextMesh>().text = mobLevels[baseLevelSelected - 1] + " TO PLACE";
                    ctptext.GetComponent<tk2dTextMesh>().Commit();
                }
                else
                {
                    ctptext.GetComponent<tk2dTextMesh>().text = "Player lvl " + lvlXpReached;
                    ctptext.GetComponent<tk2dTextMesh>().Commit();
                }
                
            }
		} 
		else if (detectedCat == "ITEM") 
		{
            if (detectedType == 23)
            {
                freePanels.Add(detectedLevel);
				GlobalData.panelContent[detectedLevel-1] = null;
            }
            if (detectedType == 28)
            {
                freeNpc1Panels.Add(detectedLevel);
                GlobalData.npc1Content[detectedLevel - 1] = null;
            }

            if (detectedType == 29)
            {
                freeNpc2Panels.Add(detectedLevel);
                GlobalData.npc2Content[detectedLevel - 1] = null;
            }

            if (detectedType == 30)
            {
                freeNpc3Panels.Add(detectedLevel);
                GlobalData.npc3Content[detectedLevel - 1] = null;
            }

            if (detectedType == 31)
            {
                freeNpc4Panels.Add(detectedLevel);
                GlobalData.npc4Content[detectedLevel - 1] = null;
            }

            if (detectedType == 32)
            {
                freeNpc5Panels.Add(detectedLevel);
                GlobalData.npc5Content[detectedLevel - 1] = null;
            }
            // Codes below 24 map straight to their objNumToPlace slot; higher codes sit four above
            // it.
            if (detectedType < 24)
            {
				objNumToPlace[detectedType] = objNumToPlace[detectedType] + 1;
			}
			else
			{
				objNumToPlace[detectedType-4] = objNumToPlace[detectedType-4] + 1;
			}
			testObjsColor();
			if (activeButton == 4) 		// Mode nb objs par type
			{
				checkNextNotEmptyObj ();
				objSelected = nextNotEmptyObj;
				refreshObjsColor ();
				GameObject ctptext = GameObject.Find ("TextToPlaceObjs");
                if (limitedItems)
                {
                    ctptext.GetComponent<tk2dTextMesh>().text = objNumToPlace[objSelected] + " TO PLACE";
                    ctptext.GetComponent<tk2dTextMesh>().Commit();
                }
                else
                {
                    ctptext.GetComponent<tk2dTextMesh>().text = "Player lvl " + lvlXpReached;
                    ctptext.GetComponent<tk2dTextMesh>().Commit();
                }
            }
		}
	}

	/// <summary>
	/// Removes the green tint that StartMoveItem put on the detected piece. For MOB and PLAYER it
	/// also whitens the second sprite returned by GetComponentsInChildren, which lists the object's
	/// own sprite first, so such pieces need at least two sprites or the index throws.
	/// </summary>
	void RestoreIconState()
	{
        tk2dSprite sprite = detectedObject.GetComponent<tk2dSprite>();
        sprite.color = Color.white;
        if (detectedCat == "MOB" || detectedCat == "PLAYER")
        {
            script = detectedObject.GetComponentsInChildren<tk2dSprite>();
            script[1].color = Color.white;
        }

    }

	/// <summary>
	/// Keeps cantClick set until Fire1 is released. The do-while yields before its first check, so
	/// a release is looked for only from the next frame on, and GetButtonUp is true only in the
	/// frame of the release.
	/// </summary>
	IEnumerator WaitForButtonUp()
	{
		cantClick = true;
		do 
		{
			yield return null;
		}	while (Input.GetButtonUp ("Fire1") == false);
		cantClick = false;
	}

	/// <summary>
	/// Same wait as WaitForButtonUp for any named input button, guarding cantHitKey instead. hitkey
	/// must be a button defined in the input settings, or GetButtonUp throws ArgumentException.
	/// </summary>
	IEnumerator WaitForKeyUp(string hitkey)
	{
		cantHitKey = true;
		do 
		{
			yield return null;
		}	while (Input.GetButtonUp (hitkey) == false);
		cantHitKey = false;
	}

	/// <summary>
	/// Holds cantHitKey for a fixed time instead of waiting for a release, clearing it on the first
	/// frame after 0.01 seconds have passed.
	/// </summary>
	IEnumerator WaitForPan()
	{
		cantHitKey = true;
		yield return new WaitForSeconds(0.01f);
        cantHitKey = false;
	}

	/// <summary>
	/// Finds the first 1-based level from baseLevelSelected up to maxLevel with a nonzero count in
	/// mobLevels, then wraps to levels 1 through baseLevelSelected-1. Example: maxLevel 5,
	/// baseLevelSelected 4 and counts [0,2,0,0,0]; levels 4 and 5 are empty, and the wrap finds
	/// level 2. If every count is zero, nextNotEmptyMob keeps its previous value.
	/// </summary>
	void checkNextNotEmptyMob()
	{
		bool nextExist = false;
		for (int i = baseLevelSelected; i < (maxLevel+1); i++) 
		{
			if (mobLevels [i - 1] != 0) 
			{
				nextNotEmptyMob = i;
				nextExist = true;
				break;
			}
		}
		if (nextExist == false) 
		{
			for (int w = 1; w < baseLevelSelected; w++) 
			{
				if (mobLevels [w - 1] != 0) 
				{
					nextNotEmptyMob = w;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Zero-based counterpart for object types over objNumToPlace: it scans objSelected through
	/// maxObjType-1, then 0 through objSelected-1. nextNotEmptyObj is left unchanged when no type
	/// has pieces left.
	/// </summary>
	void checkNextNotEmptyObj()
	{
		bool nextExist = false;
		for (int i = objSelected; i < maxObjType; i++) 
		{
			if (objNumToPlace [i] != 0) 
			{
				nextNotEmptyObj = i;
				nextExist = true;
				break;
			}
		}
		if (nextExist == false) 
		{
			for (int w = 0; w < objSelected; w++) 
			{
				if (objNumToPlace [w] != 0) 
				{
					nextNotEmptyObj = w;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Steps objSelected to the next type, wrapping from maxObjType-1 to 0, then searches forward
	/// with wrap-around for a type with pieces left and stores it in nextNotEmptyObj. objSelected
	/// itself holds only the raw step. When limitedItems is false the first check passes, so the
	/// result is the stepped index.
	/// </summary>
	void testObjUp()
	{	bool nextExist = false;
		objSelected = objSelected+1 == maxObjType? 0 : objSelected+1;
		for (int i = objSelected; i < maxObjType; i++) 
		{
			if (objNumToPlace [i] != 0 || limitedItems == false) 
			{
				nextNotEmptyObj = i;
				nextExist = true;
				break;
			}
		}
		if (nextExist == false) 
		{
			for (int w = 0; w < objSelected; w++) 
			{
				if (objNumToPlace [w] != 0 || limitedItems == false) 
				{
					nextNotEmptyObj = w;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Downward mirror of testObjUp: it steps back with wrap from 0 to maxObjType-1, scans down to
	/// 0, then scans from the top down to just above objSelected.
	/// </summary>
	void testObjDown()
	{	bool nextExist = false;
		objSelected = objSelected == 0? maxObjType-1 : objSelected - 1;
		for (int i = objSelected; i >= 0; i--) 
		{
			if (objNumToPlace [i] != 0 || limitedItems == false) 
			{
				nextNotEmptyObj = i;
				nextExist = true;
				break;
			}
		}
		if (nextExist == false) 
		{
			for (int w = maxObjType-1; w > objSelected; w--) 
			{
				if (objNumToPlace [w] != 0 || limitedItems == false) 
				{
					nextNotEmptyObj = w;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Steps baseLevelSelected up with wrap from maxLevel to 1, then puts the next level with mobs
	/// left in nextNotEmptyMob, or the stepped level when limitedItems is false. nextNotEmptyMob
	/// first takes the pre-step level, so that level is the result when no level has mobs. Example:
	/// maxLevel 3, level 3, counts [0,0,4]; baseLevelSelected becomes 1 and the scan finds level 3.
	/// </summary>
	void testLvlUp()
	{	bool nextExist = false;
		nextNotEmptyMob = baseLevelSelected;
		baseLevelSelected = baseLevelSelected == maxLevel? 1 : baseLevelSelected+1;
		for (int i = baseLevelSelected; i < (maxLevel+1); i++) 
		{
			if (mobLevels [i - 1] != 0 || limitedItems == false) 
			{
				nextNotEmptyMob = i;
				nextExist = true;
				break;
			}
		}
		if (nextExist == false) 
		{
			// This wrap pass checks counts only. In unlimited mode the first loop already stopped
			// at the stepped level, so the pass runs only with limitedItems set.
			for (int w = 1; w < baseLevelSelected; w++) 
			{
				if (mobLevels [w - 1] != 0) 
				{
					nextNotEmptyMob = w;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Downward mirror of testLvlUp: it steps back with wrap from 1 to maxLevel, scans down to
	/// level 1, then scans from maxLevel down to just above the new level, with the pre-step level
	/// as the fallback.
	/// </summary>
	void testLvlDown()
	{
		nextNotEmptyMob = baseLevelSelected;
		baseLevelSelected = baseLevelSelected == 1? maxLevel : baseLevelSelected - 1;
		bool nextExist = false;
		for (int i = baseLevelSelected; i > 0; i--) 
		{
			if (mobLevels [i - 1] != 0 || limitedItems == false) 
			{
				nextNotEmptyMob = i;
				nextExist = true;
				break;
			}
		}
		if (nextExist == false) 
		{
			for (int w = maxLevel; w > baseLevelSelected; w--) 
			{
				if (mobLevels [w - 1] != 0) 
				{
					nextNotEmptyMob = w;
					break;
				}
			}
		}
	}
}
