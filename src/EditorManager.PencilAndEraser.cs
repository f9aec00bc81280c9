/*
 * Runs the level editor's pencil, eraser and item tools. Each method first calls detectLocation to
 * get the snapped board cell. While the primary button is held inside the editable screen area, it
 * then edits three per-cell grids in LevelData. The tile grid holds a bool, the special grid an
 * int (0 for none, 1 and 2 for walls that also write a WALL string, 3 for a marker that leaves the
 * object grid alone), and the object grid a string where "0-0-0-1" counts as empty. After every
 * grid write, an EraseQuad/DrawQuad pair rebuilds that cell's sprites. Moving an object takes two
 * clicks, which share GlobalData.moveState, toMove and detectedBoardX/Y with detectLocation.
 */
using UnityEngine;
using DG.Tweening;

public partial class EditorManager : MonoBehaviour {

	//DRAW TILES
	void DrawTiles() {
		
		// detectLocation must run first, because it refreshes boardX/boardY, which every array
		// index below uses. It keeps them within 1..COLUMNS-2 and 1..ROWS-2.
		detectLocation();
		
		// The three mouse tests keep clicks out of the screen area at or past dontGoX and outside
		// the band between dontGoY2 and dontGoY. detectLocation only updates the cell under the
		// same test, so the cell used here is always a fresh one.
		if (Input.GetButton("Fire1") && Input.mousePosition.x < dontGoX && Input.mousePosition.y < dontGoY && Input.mousePosition.y > dontGoY2) {		
			// Drawing branch. Only a cell with no tile and an object string of "0-0-0-1" can be
			// drawn on, and only while no question is open and no move is in progress. tileToDraw
			// then picks what gets written.
			if (!LevelData.dataTilesLayer[boardX, boardY] && LevelData.dataObjectsLayer[boardX, boardY] == "0-0-0-1" && !GlobalData.questionAsk && !GlobalData.moveState) {

				// Tool 1 only sets the tile flag, so the special and object grids of the cell keep
				// their values.
				if (tileToDraw == 1) {

						LevelData.dataTilesLayer[boardX, boardY] = true;
						AudioController.Play("Draw");
						// The grid write above comes first because Erase then Draw rebuild the
						// cell's sprites from the updated grid. Swapping the order would redraw
						// the old state.
						EraseQuadTiles(boardX, boardY); DrawQuadTiles(boardX, boardY);
						StartCoroutine("WaitForButtonUp");
				
				 } else if (tileToDraw == 2 && LevelData.dataSpecialTilesLayer[boardX, boardY] != 3) {
					
						// Walls 1 and 2 are written to both grids. The WALL string fills the
						// object cell, so the object-empty tests elsewhere treat the wall as
						// occupying it. A cell already marked 3 refuses both wall types.
						LevelData.dataObjectsLayer[boardX, boardY] = "WALL-1-0-0";
						LevelData.dataSpecialTilesLayer[boardX, boardY] = 1;
						AudioController.Play("Draw");
						EraseQuadWalls(boardX, boardY, 1); DrawQuadWalls(boardX, boardY, 1);
						StartCoroutine("WaitForButtonUp");
					
				 } else if (tileToDraw == 3 && LevelData.dataSpecialTilesLayer[boardX, boardY] != 3) {
				 
					LevelData.dataObjectsLayer[boardX, boardY] = "WALL-2-0-0";
					LevelData.dataSpecialTilesLayer[boardX, boardY] = 2;
					AudioController.Play("Draw");
					EraseQuadWalls(boardX, boardY, 2); DrawQuadWalls(boardX, boardY, 2);
					StartCoroutine("WaitForButtonUp");
			 
				 } else if (tileToDraw == 4) {
				 
					// Tool 4 only stores 3 in the special grid. The object grid is left as it was,
					// so the marker can share a cell with an object.
					LevelData.dataSpecialTilesLayer[boardX, boardY] = 3;
					AudioController.Play("Draw");
					EraseQuadWalls(boardX, boardY, 3); DrawQuadWalls(boardX, boardY, 3);
					StartCoroutine("WaitForButtonUp");
				 
				 }
					
			} else if (LevelData.dataSpecialTilesLayer[boardX, boardY] == 0 && !GlobalData.questionAsk && !GlobalData.moveState && tileToDraw == 4) {
					
					// Reached when the cell is not empty (it has a tile or an object) and has
					// special value 0. Tool 4 can still stamp marker 3 here, which the empty-cell
					// branch above would not reach.
					LevelData.dataSpecialTilesLayer[boardX, boardY] = 3;
				 	AudioController.Play("Draw");
				 	EraseQuadWalls(boardX, boardY, 3); DrawQuadWalls(boardX, boardY, 3);
				 	StartCoroutine("WaitForButtonUp");
				
			} else if (!LevelData.dataTilesLayer[boardX, boardY] && (LevelData.dataSpecialTilesLayer[boardX, boardY] == 0 || LevelData.dataSpecialTilesLayer[boardX, boardY] == 3) && LevelData.dataObjectsLayer[boardX, boardY] != "0-0-0-1" && !GlobalData.moveState && !cantClick && !GlobalData.questionAsk && deplaceMode) {
				
				// First click of a move, with deplaceMode on. DetectItem reads the object on the
				// clicked cell, and setting moveState makes detectLocation carry toMove with the
				// mouse until a second click lands.
				DetectItem(boardX, boardY);
				GlobalData.moveState = true;
				StartMoveItem();
				StartCoroutine("WaitForButtonUp");

			} else if (!LevelData.dataTilesLayer[boardX, boardY] && (LevelData.dataSpecialTilesLayer[boardX, boardY] == 0 || LevelData.dataSpecialTilesLayer[boardX, boardY] == 3) && LevelData.dataObjectsLayer[boardX, boardY] != "0-0-0-1" && !GlobalData.moveState && !cantClick && !GlobalData.questionAsk && !deplaceMode) {
				// With deplaceMode off, clicking an object calls ToggleRandom on it. The exception
				// is when DetectItem reports category ITEM with a type above 10, which only plays
				// the refusal sound. For example, type 11 is refused and type 10 toggles.
				DetectItem(boardX, boardY);
				
				if (detectedCat == "ITEM" && detectedType > 10) {
					
					 AudioController.Play("NotGood");
				} else {
					 ToggleRandom();
				}
				
			} else if (!LevelData.dataTilesLayer[boardX, boardY] && (LevelData.dataSpecialTilesLayer[boardX, boardY] == 0 || LevelData.dataSpecialTilesLayer[boardX, boardY] == 3 || LevelData.dataSpecialTilesLayer[boardX, boardY] == 3) && LevelData.dataObjectsLayer[boardX, boardY] == "0-0-0-1" && GlobalData.moveState && !cantClick && !GlobalData.questionAsk) {
				//Deplace objects
				DeplaceItem();
				// Clearing moveState after DeplaceItem stops detectLocation from dragging toMove.
				// The cursor was made fully transparent during the drag, so its colour is set back
				// to activeColor here.
				GlobalData.moveState = false;
				cursor.GetComponent<tk2dSprite>().color = activeColor;
				StartCoroutine("WaitForButtonUp");
			
			} else if (!LevelData.dataTilesLayer[boardX, boardY] && (LevelData.dataSpecialTilesLayer[boardX, boardY] == 0 || LevelData.dataSpecialTilesLayer[boardX, boardY] == 3)&& boardX == detectedBoardX && boardY == detectedBoardY && GlobalData.moveState && !cantClick && !GlobalData.questionAsk) {
				
				// Cancelling a move by clicking the origin cell. This branch is only reached when
				// the origin cell still holds its object, because an empty cell is taken by the
				// DeplaceItem branch above. No grid is written here, and only the dragged copy is
				// destroyed.
				RestoreIconState();
				Destroy(toMove);
				GlobalData.moveState = false;
				StartCoroutine("WaitForButtonUp");
			}
		
		}
		
	}
	

	//DRAW TILES OF 4
	void DrawTiles4() {
	
		// Applies the DrawTiles rules to the 2x2 block of this cell and its +1 neighbours in x and
		// y. Because detectLocation caps boardX at COLUMNS-2 and boardY at ROWS-2, the +1 indices
		// always fall inside the grids.
		detectLocation();
			
		if (Input.GetButton("Fire1") && Input.mousePosition.x < dontGoX && Input.mousePosition.y < dontGoY && Input.mousePosition.y > dontGoY2) {
		
			//1st Block
			if (!LevelData.dataTilesLayer[boardX, boardY] && LevelData.dataObjectsLayer[boardX, boardY] == "0-0-0-1" && !GlobalData.questionAsk && !GlobalData.moveState) {
				// Each of the four cells is tested and written separately, so a block that is
				// partly filled still gets its free cells drawn.
				if (tileToDraw == 1) {

						LevelData.dataTilesLayer[boardX, boardY] = true;
						AudioController.Play("Draw");
						EraseQuadTiles(boardX, boardY); DrawQuadTiles(boardX, boardY);
						StartCoroutine("WaitForButtonUp");
				
				} else if (tileToDraw == 2 && LevelData.dataSpecialTilesLayer[boardX, boardY] != 3) {
					
						LevelData.dataObjectsLayer[boardX, boardY] = "WALL-1-0-0";
						LevelData.dataSpecialTilesLayer[boardX, boardY] = 1;
						AudioController.Play("Draw");
						EraseQuadWalls(boardX, boardY, 1); DrawQuadWalls(boardX, boardY, 1);
						StartCoroutine("WaitForButtonUp");
					
				} else if (tileToDraw == 3 && LevelData.dataSpecialTilesLayer[boardX, boardY] != 3) {
				 
					LevelData.dataObjectsLayer[boardX, boardY] = "WALL-2-0-0";
					LevelData.dataSpecialTilesLayer[boardX, boardY] = 2;
					AudioController.Play("Draw");
					EraseQuadWalls(boardX, boardY, 2); DrawQuadWalls(boardX, boardY, 2);
					StartCoroutine("WaitForButtonUp");
			 
				 } else if (tileToDraw == 4) {
				 
					LevelData.dataSpecialTilesLayer[boardX, boardY] = 3;
					AudioController.Play("Draw");
					EraseQuadWalls(boardX, boardY, 3); DrawQuadWalls(boardX, boardY, 3);
					StartCoroutine("WaitForButtonUp");
				 
				 }
					
			} else if (LevelData.dataSpecialTilesLayer[boardX, boardY] == 0 && !GlobalData.questionAsk && !GlobalData.moveState && tileToDraw == 4) {
					
					LevelData.dataSpecialTilesLayer[boardX, boardY] = 3;
				 	AudioController.Play("Draw");
				 	EraseQuadWalls(boardX, boardY, 3); DrawQuadWalls(boardX, boardY, 3);
					StartCoroutine("WaitForButtonUp");
				
			}
			
			
			
			//2dn Block
			if (!LevelData.dataTilesLayer[boardX+1, boardY] && LevelData.dataObjectsLayer[boardX+1, boardY] == "0-0-0-1" && !GlobalData.questionAsk && !GlobalData.moveState && (boardX+2 < GlobalData.COLUMNS)) {
				// The +1 column is only drawn on the empty-cell branch when boardX+2 < COLUMNS.
				// For example, with 20 columns and boardX 18, column 19 (the outermost column) is
				// skipped.
				if (tileToDraw == 1) {

						LevelData.dataTilesLayer[boardX+1, boardY] = true;
						AudioController.Play("Draw");
						// Tile drawing on this cell does not start WaitForButtonUp here. The
						// method starts it once at the end on every call.
						EraseQuadTiles(boardX+1, boardY); DrawQuadTiles(boardX+1, boardY);
				
				} else if (tileToDraw == 2 && LevelData.dataSpecialTilesLayer[boardX+1, boardY] != 3) {
					
						LevelData.dataObjectsLayer[boardX+1, boardY] = "WALL-1-0-0";
						LevelData.dataSpecialTilesLayer[boardX+1, boardY] = 1;
						AudioController.Play("Draw");
						EraseQuadWalls(boardX+1, boardY, 1); DrawQuadWalls(boardX+1, boardY, 1);
						StartCoroutine("WaitForButtonUp");
					
				} else if (tileToDraw == 3 && LevelData.dataSpecialTilesLayer[boardX+1, boardY] != 3) {
				 
					LevelData.dataObjectsLayer[boardX+1, boardY] = "WALL-2-0-0";
					LevelData.dataSpecialTilesLayer[boardX+1, boardY] = 2;
					AudioController.Play("Draw");
					EraseQuadWalls(boardX+1, boardY, 2); DrawQuadWalls(boardX+1, boardY, 2);
					StartCoroutine("WaitForButtonUp");
			 
				 } else if (tileToDraw == 4) {
				 
					LevelData.dataSpecialTilesLayer[boardX+1, boardY] = 3;
					AudioController.Play("Draw");
					EraseQuadWalls(boardX+1, boardY, 3); DrawQuadWalls(boardX+1, boardY, 3);
					StartCoroutine("WaitForButtonUp");
				 
				 }
			
			} else if (LevelData.dataSpecialTilesLayer[boardX+1, boardY] == 0 && !GlobalData.questionAsk && !GlobalData.moveState && tileToDraw == 4) {
					
					LevelData.dataSpecialTilesLayer[boardX+1, boardY] = 3;
				 	AudioController.Play("Draw");
				 	EraseQuadWalls(boardX+1, boardY, 3); DrawQuadWalls(boardX+1, boardY, 3);
					StartCoroutine("WaitForButtonUp");
				
			}
			
			
			//3rd Block
			if (!LevelData.dataTilesLayer[boardX, boardY+1] && LevelData.dataObjectsLayer[boardX, boardY+1] == "0-0-0-1" && !GlobalData.questionAsk && !GlobalData.moveState && (boardY+2 < GlobalData.ROWS)) {
				// The +1 row uses the matching limit boardY+2 < ROWS. For example, with 15 rows
				// and boardY 13, row 14 is left untouched.
				if (tileToDraw == 1) {

						LevelData.dataTilesLayer[boardX, boardY+1] = true;
						AudioController.Play("Draw");
						EraseQuadTiles(boardX, boardY+1); DrawQuadTiles(boardX, boardY+1);
				
				} else if (tileToDraw == 2 && LevelData.dataSpecialTilesLayer[boardX, boardY+1] != 3) {
					
						LevelData.dataObjectsLayer[boardX, boardY+1] = "WALL-1-0-0";
						LevelData.dataSpecialTilesLayer[boardX, boardY+1] = 1;
						AudioController.Play("Draw");
						EraseQuadWalls(boardX, boardY+1, 1); DrawQuadWalls(boardX, boardY+1, 1);
						StartCoroutine("WaitForButtonUp");
					
				} else if (tileToDraw == 3 && LevelData.dataSpecialTilesLayer[boardX, boardY+1] != 3) {
				 
					LevelData.dataObjectsLayer[boardX, boardY+1] = "WALL-2-0-0";
					LevelData.dataSpecialTilesLayer[boardX, boardY+1] = 2;
					AudioController.Play("Draw");
					EraseQuadWalls(boardX, boardY+1, 2); DrawQuadWalls(boardX, boardY+1, 2);
					StartCoroutine("WaitForButtonUp");
			 
				 } else if (tileToDraw == 4) {
				 
					LevelData.dataSpecialTilesLayer[boardX, boardY+1] = 3;
					AudioController.Play("Draw");
					EraseQuadWalls(boardX, boardY+1, 3); DrawQuadWalls(boardX, boardY+1, 3);
					StartCoroutine("WaitForButtonUp");
				 
				 }
					
			} else if (LevelData.dataSpecialTilesLayer[boardX, boardY+1] == 0 && !GlobalData.questionAsk && !GlobalData.moveState && tileToDraw == 4) {
					
					LevelData.dataSpecialTilesLayer[boardX, boardY+1] = 3;
				 	AudioController.Play("Draw");
				 	EraseQuadWalls(boardX, boardY+1, 3); DrawQuadWalls(boardX, boardY+1, 3);
				 	StartCoroutine("WaitForButtonUp");
				
			}
			
			
			//4th block
			if (!LevelData.dataTilesLayer[boardX+1, boardY+1] && LevelData.dataObjectsLayer[boardX+1, boardY+1] == "0-0-0-1" && !GlobalData.questionAsk && !GlobalData.moveState && (boardY+2 < GlobalData.ROWS) && (boardX+2 < GlobalData.COLUMNS)) {
				// The diagonal cell needs both limits, so it is drawn only when neither the +1
				// column nor the +1 row touches the outer edge.
				if (tileToDraw == 1) {

						LevelData.dataTilesLayer[boardX+1, boardY+1] = true;
						AudioController.Play("Draw");
						EraseQuadTiles(boardX+1, boardY+1); DrawQuadTiles(boardX+1, boardY+1);
				
				} else if (tileToDraw == 2 && LevelData.dataSpecialTilesLayer[boardX+1, boardY+1] != 3) {
					
						LevelData.dataObjectsLayer[boardX+1, boardY+1] = "WALL-1-0-0";
						LevelData.dataSpecialTilesLayer[boardX+1, boardY+1] = 1;
						AudioController.Play("Draw");
						EraseQuadWalls(boardX+1, boardY+1, 1); DrawQuadWalls(boardX+1, boardY+1, 1);
						StartCoroutine("WaitForButtonUp");
					
				} else if (tileToDraw == 3 && LevelData.dataSpecialTilesLayer[boardX+1, boardY+1] != 3) {
				 
					LevelData.dataObjectsLayer[boardX+1, boardY+1] = "WALL-2-0-0";
					LevelData.dataSpecialTilesLayer[boardX+1, boardY+1] = 2;
					AudioController.Play("Draw");
					EraseQuadWalls(boardX+1, boardY+1, 2); DrawQuadWalls(boardX+1, boardY+1, 2);
					StartCoroutine("WaitForButtonUp");
			 
				 } else if (tileToDraw == 4) {
				 
					LevelData.dataSpecialTilesLayer[boardX+1, boardY+1] = 3;
					AudioController.Play("Draw");
					EraseQuadWalls(boardX+1, boardY+1, 3); DrawQuadWalls(boardX+1, boardY+1, 3);
					StartCoroutine("WaitForButtonUp");
				 
				 }
					
			} else if (LevelData.dataSpecialTilesLayer[boardX+1, boardY+1] == 0 && !GlobalData.questionAsk && !GlobalData.moveState && tileToDraw == 4) {
					
					LevelData.dataSpecialTilesLayer[boardX+1, boardY+1] = 3;
				 	AudioController.Play("Draw");
				 	EraseQuadWalls(boardX+1, boardY+1, 3); DrawQuadWalls(boardX+1, boardY+1, 3);
				 	StartCoroutine("WaitForButtonUp");
				
			}
			
		}
		
		// This runs on every call, whether or not the button was down or any cell changed.
		StartCoroutine("WaitForButtonUp");
		
	}
	
	
	
	//ERASES TILES
	void DestroyTiles() {
		
		// The eraser shares detectLocation's cell and the same screen-area test as the pencil.
		detectLocation();
		
		// Checks run in priority order: an object standing on a cell without a tile, then a tile,
		// then a special marker. Walls 1 and 2 carry special values, so they skip this first
		// branch and are cleared by the marker branch. An object stored as "PLAYER-0-1-0" is never
		// removed by this branch.
		if (Input.GetButton("Fire1") && !LevelData.dataTilesLayer[boardX, boardY] && (LevelData.dataSpecialTilesLayer[boardX, boardY] == 0 || LevelData.dataSpecialTilesLayer[boardX, boardY] == 3) && LevelData.dataObjectsLayer[boardX, boardY] != "0-0-0-1" && LevelData.dataObjectsLayer[boardX, boardY] != "PLAYER-0-1-0" && !GlobalData.questionAsk && Input.mousePosition.x < dontGoX && Input.mousePosition.y < dontGoY && Input.mousePosition.y > dontGoY2) {
			AudioController.Play("Trash");
			// DetectItem runs on the same cell right before DestroyItem removes the item.
			DetectItem(boardX, boardY);
			 DestroyItem(boardX, boardY);
		} else if (Input.GetButton("Fire1") && LevelData.dataTilesLayer[boardX, boardY] && Input.mousePosition.x < dontGoX && Input.mousePosition.y < dontGoY && Input.mousePosition.y > dontGoY2) {
			// Clearing the tile also removes any object on it, so an object does not stay behind
			// on a cell whose tile is gone.
			LevelData.dataTilesLayer[boardX, boardY] = false;
			AudioController.Play("Erase");
			EraseQuadTiles(boardX, boardY); DrawQuadTiles(boardX, boardY);
			
			
			if (LevelData.dataObjectsLayer[boardX, boardY] != "0-0-0-1") {
				DetectItem(boardX, boardY);
				 DestroyItem(boardX, boardY);
			}
		
		} else if (Input.GetButton("Fire1") && LevelData.dataSpecialTilesLayer[boardX, boardY] != 0 && Input.mousePosition.x < dontGoX && Input.mousePosition.y < dontGoY && Input.mousePosition.y > dontGoY2) {
				// The special value is saved before zeroing so the redraw below knows which wall
				// layer to rebuild. Only walls 1 and 2 reset the object cell, because marker 3
				// never wrote to it. For example, erasing a 3 keeps an object that sits on it.
				int wall = LevelData.dataSpecialTilesLayer[boardX, boardY];
				LevelData.dataSpecialTilesLayer[boardX, boardY] = 0;
				if (wall != 3) LevelData.dataObjectsLayer[boardX, boardY] = "0-0-0-1";
				AudioController.Play("Erase");
				EraseQuadWalls(boardX, boardY, wall); DrawQuadWalls(boardX, boardY, wall);
		}
		
	}

	
	/// <summary>
	/// Eraser for the 2x2 block. It runs the DestroyTiles checks separately on the clicked cell and
	/// on its +1 neighbours.
	/// </summary>
	void DestroyTiles4() {
		
		
		detectLocation();
		
		//1st Block
		if (Input.GetButton("Fire1")) {
		if (!LevelData.dataTilesLayer[boardX, boardY] && (LevelData.dataSpecialTilesLayer[boardX, boardY] == 0 || LevelData.dataSpecialTilesLayer[boardX, boardY] == 3) && LevelData.dataObjectsLayer[boardX, boardY] != "0-0-0-1" && LevelData.dataObjectsLayer[boardX, boardY] != "PLAYER-0-1-0" && !GlobalData.questionAsk && (Input.mousePosition.x < dontGoX) && Input.mousePosition.y < dontGoY && Input.mousePosition.y > dontGoY2) {
			AudioController.Play("Trash");
			 DetectItem(boardX, boardY);
			 DestroyItem(boardX, boardY);
		} else if (LevelData.dataTilesLayer[boardX, boardY] && Input.mousePosition.x < dontGoX  && Input.mousePosition.y < dontGoY && Input.mousePosition.y > dontGoY2) {
			LevelData.dataTilesLayer[boardX, boardY] = false;
			AudioController.Play("Erase");
			EraseQuadTiles(boardX, boardY); DrawQuadTiles(boardX, boardY);
			
			if (LevelData.dataObjectsLayer[boardX, boardY] != "0-0-0-1") {
				 DetectItem(boardX, boardY);
				 DestroyItem(boardX, boardY);
			}
		} else if(LevelData.dataSpecialTilesLayer[boardX, boardY] != 0 && Input.mousePosition.x < dontGoX && Input.mousePosition.y < dontGoY && Input.mousePosition.y > dontGoY2) {
				int wall = LevelData.dataSpecialTilesLayer[boardX, boardY];
				LevelData.dataSpecialTilesLayer[boardX, boardY] = 0;
				if (wall != 3) LevelData.dataObjectsLayer[boardX, boardY] = "0-0-0-1";
				AudioController.Play("Erase");
				EraseQuadWalls(boardX, boardY, wall); DrawQuadWalls(boardX, boardY, wall);
		}
		}
		
		
		//2dn Block
		if (Input.GetButton("Fire1")) {
		// For the +1 column, the object and tile branches test the mouse x with 64 added (one cell
		// width), so they skip this cell when it would fall past dontGoX. This object branch
		// accepts only special value 0, so a cell marked 3 falls through to the marker branch,
		// which keeps its object.
		if (!LevelData.dataTilesLayer[boardX+1, boardY] && LevelData.dataSpecialTilesLayer[boardX+1, boardY] == 0 && LevelData.dataObjectsLayer[boardX+1, boardY] != "0-0-0-1" && LevelData.dataObjectsLayer[boardX+1, boardY] != "PLAYER-0-1-0" && !GlobalData.questionAsk && (Input.mousePosition.x+64f < dontGoX) && Input.mousePosition.y < dontGoY && Input.mousePosition.y > dontGoY2) {
			AudioController.Play("Trash");
			 DetectItem(boardX+1, boardY);
			 DestroyItem(boardX+1, boardY);
		} else if (LevelData.dataTilesLayer[boardX+1, boardY] && Input.mousePosition.x+64f < dontGoX && Input.mousePosition.y < dontGoY && Input.mousePosition.y > dontGoY2) {
			LevelData.dataTilesLayer[boardX+1, boardY] = false;
			AudioController.Play("Erase");
			EraseQuadTiles(boardX+1, boardY); DrawQuadTiles(boardX+1, boardY);
			
			if (LevelData.dataObjectsLayer[boardX+1, boardY] != "0-0-0-1") {
				 DetectItem(boardX+1, boardY);
				 DestroyItem(boardX+1, boardY);
			}
		} else if(LevelData.dataSpecialTilesLayer[boardX+1, boardY] != 0 && (Input.mousePosition.x < dontGoX && Input.mousePosition.y < dontGoY && Input.mousePosition.y > dontGoY2) && boardX+2 < GlobalData.COLUMNS) {
				// The marker branch uses the unshifted mouse test together with boardX+2 <
				// COLUMNS, the same edge limit that DrawTiles4 uses for this column.
				int wall = LevelData.dataSpecialTilesLayer[boardX+1, boardY];
				LevelData.dataSpecialTilesLayer[boardX+1, boardY] = 0;
				AudioController.Play("Erase");
				if (wall != 3) LevelData.dataObjectsLayer[boardX+1, boardY] = "0-0-0-1";
				EraseQuadWalls(boardX+1, boardY, wall); DrawQuadWalls(boardX+1, boardY, wall);
		}
		}
		
		
		//3rd Block
		if (Input.GetButton("Fire1")) {
		// For the +1 row, the object and tile branches add 64 to the mouse y, so they are skipped
		// whenever the shifted position leaves the dontGoY2..dontGoY band.
		if (!LevelData.dataTilesLayer[boardX, boardY+1] && LevelData.dataSpecialTilesLayer[boardX, boardY+1] == 0 && LevelData.dataObjectsLayer[boardX, boardY+1] != "0-0-0-1" && LevelData.dataObjectsLayer[boardX, boardY+1] != "PLAYER-0-1-0" && !GlobalData.questionAsk && (Input.mousePosition.x < dontGoX) && Input.mousePosition.y+64f < dontGoY && Input.mousePosition.y+64f > dontGoY2) {
			AudioController.Play("Trash");
			 DetectItem(boardX, boardY+1);
			 DestroyItem(boardX, boardY+1);
		} else if (LevelData.dataTilesLayer[boardX, boardY+1] && Input.mousePosition.x < dontGoX && Input.mousePosition.y+64f < dontGoY && Input.mousePosition.y+64f > dontGoY2) {
			LevelData.dataTilesLayer[boardX, boardY+1] = false;
			AudioController.Play("Erase");
			EraseQuadTiles(boardX, boardY+1); DrawQuadTiles(boardX, boardY+1);
			if (LevelData.dataObjectsLayer[boardX, boardY+1] != "0-0-0-1") {
				 DetectItem(boardX, boardY+1);
				 DestroyItem(boardX, boardY+1);
			}
		} else if(LevelData.dataSpecialTilesLayer[boardX, boardY+1] != 0 && (Input.mousePosition.x < dontGoX && Input.mousePosition.y < dontGoY && Input.mousePosition.y > dontGoY2) 
					&& boardY+2 < GlobalData.ROWS) {
				// A cell in the +1 row loses its marker only when boardY+2 < ROWS. A wall (1 or 2)
				// also gets its object cell reset to "0-0-0-1".
				int wall = LevelData.dataSpecialTilesLayer[boardX, boardY+1];
				LevelData.dataSpecialTilesLayer[boardX, boardY+1] = 0;
				AudioController.Play("Erase");
				if (wall != 3) LevelData.dataObjectsLayer[boardX, boardY+1] = "0-0-0-1";
				EraseQuadWalls(boardX, boardY+1, wall); DrawQuadWalls(boardX, boardY+1, wall);
		}
		}
		
		//4th block
		if (Input.GetButton("Fire1")) {
		// The diagonal cell shifts both mouse coordinates by one cell before testing the screen
		// area.
		if (!LevelData.dataTilesLayer[boardX+1, boardY+1] && LevelData.dataSpecialTilesLayer[boardX+1, boardY+1] == 0 && LevelData.dataObjectsLayer[boardX+1, boardY+1] != "0-0-0-1" && LevelData.dataObjectsLayer[boardX+1, boardY+1] != "PLAYER-0-1-0" && !GlobalData.questionAsk && (Input.mousePosition.x+64f < dontGoX) && Input.mousePosition.y+64f < dontGoY && Input.mousePosition.y+64f > dontGoY2) {
			AudioController.Play("Trash");
			 DetectItem(boardX+1, boardY+1);
			 DestroyItem(boardX+1, boardY+1);
		} else if (LevelData.dataTilesLayer[boardX+1, boardY+1] && Input.mousePosition.x+64f < dontGoX && Input.mousePosition.y+64f < dontGoY && Input.mousePosition.y+64f > dontGoY2) {
			LevelData.dataTilesLayer[boardX+1, boardY+1] = false;
			AudioController.Play("Erase");
			EraseQuadTiles(boardX+1, boardY+1); DrawQuadTiles(boardX+1, boardY+1);
			
			if (LevelData.dataObjectsLayer[boardX+1, boardY+1] != "0-0-0-1") {
				 DetectItem(boardX+1, boardY+1);
				 DestroyItem(boardX+1, boardY+1);
			}
		} else if(LevelData.dataSpecialTilesLayer[boardX+1, boardY+1] != 0 && Input.mousePosition.x < dontGoX && Input.mousePosition.y < dontGoY && Input.mousePosition.y > dontGoY2 
					&& boardX+2 < GlobalData.COLUMNS && boardY+2 < GlobalData.ROWS) {
				// The marker branch for the diagonal cell needs both edge limits, matching the
				// drawing limit used for this cell in DrawTiles4.
				int wall = LevelData.dataSpecialTilesLayer[boardX+1, boardY+1];
				LevelData.dataSpecialTilesLayer[boardX+1, boardY+1] = 0;
				AudioController.Play("Erase");
				if (wall != 3) LevelData.dataObjectsLayer[boardX+1, boardY+1] = "0-0-0-1";
				EraseQuadWalls(boardX+1, boardY+1, wall); DrawQuadWalls(boardX+1, boardY+1, wall);
		}
		}
		
	}
	
	
	
	
	//DRAW ITEMS
	void DrawItems() {
		// Places the selected item on an empty cell whose special value is 0 or 3. A cell that has
		// a tile accepts an item only when mobSelected is 7.
		detectLocation();
		
		if (Input.GetButton("Fire1") && Input.mousePosition.x < dontGoX && Input.mousePosition.y < dontGoY && Input.mousePosition.y > dontGoY2) {		
			// An item can only go where the object string is "0-0-0-1", so placing one never
			// overwrites another item or a wall.
			if (!LevelData.dataTilesLayer[boardX, boardY] && LevelData.dataObjectsLayer[boardX, boardY] == "0-0-0-1" && !GlobalData.moveState && !cantClick && !GlobalData.questionAsk && (LevelData.dataSpecialTilesLayer[boardX, boardY] == 0 || LevelData.dataSpecialTilesLayer[boardX, boardY] == 3)) {
				
				PlaceItem();
				StartCoroutine("WaitForButtonUp");
			
			} else if (LevelData.dataTilesLayer[boardX, boardY] && LevelData.dataObjectsLayer[boardX, boardY] == "0-0-0-1" && !GlobalData.moveState && !cantClick && !GlobalData.questionAsk && (LevelData.dataSpecialTilesLayer[boardX, boardY] == 0 || LevelData.dataSpecialTilesLayer[boardX, boardY] == 3) && mobSelected == 7) {
				
				// This branch differs from the one above only in requiring a tile and mobSelected
				// 7.
				PlaceItem();
				StartCoroutine("WaitForButtonUp");
			
			} else if (!LevelData.dataTilesLayer[boardX, boardY] && LevelData.dataObjectsLayer[boardX, boardY] != "0-0-0-1" && !GlobalData.moveState && !cantClick && !GlobalData.questionAsk && deplaceMode && (LevelData.dataSpecialTilesLayer[boardX, boardY] == 0 || LevelData.dataSpecialTilesLayer[boardX, boardY] == 3)) {
				
				// Starts a move exactly as DrawTiles does, but only on cells without a tile whose
				// special value is 0 or 3.
				DetectItem(boardX, boardY);
				GlobalData.moveState = true;
				StartMoveItem();
				StartCoroutine("WaitForButtonUp");

			} else if (!LevelData.dataTilesLayer[boardX, boardY] && (LevelData.dataSpecialTilesLayer[boardX, boardY] == 0 || LevelData.dataSpecialTilesLayer[boardX, boardY] == 3) && LevelData.dataObjectsLayer[boardX, boardY] != "0-0-0-1" && !GlobalData.moveState && !cantClick && !GlobalData.questionAsk && !deplaceMode) {
				// With deplaceMode off, a click on an object toggles it. ITEM objects with a type
				// above 10 only play the refusal sound.
				DetectItem(boardX, boardY);
				
				if (detectedCat == "ITEM" && detectedType > 10) {
					
					 AudioController.Play("NotGood");
				} else {
					 ToggleRandom();
				}
				
			} else if (!LevelData.dataTilesLayer[boardX, boardY] && LevelData.dataObjectsLayer[boardX, boardY] == "0-0-0-1" && GlobalData.moveState && !cantClick && !GlobalData.questionAsk) {
				//Deplace objects
				DeplaceItem();
				// Ends the drag once DeplaceItem has placed the object on the empty cell, and
				// restores the cursor colour that detectLocation hid.
				GlobalData.moveState = false;
				cursor.GetComponent<tk2dSprite>().color = activeColor;
				StartCoroutine("WaitForButtonUp");
			
			} else if (!LevelData.dataTilesLayer[boardX, boardY] && boardX == detectedBoardX && boardY == detectedBoardY && GlobalData.moveState && !cantClick && !GlobalData.questionAsk) {
				
				// Clicking the origin cell cancels the move. Unlike the DrawTiles version, this
				// branch does not check the special grid.
				RestoreIconState();
				Destroy(toMove);
				GlobalData.moveState = false;
				StartCoroutine("WaitForButtonUp");
			}
		
		}

		
	}
	
	

	/// <summary>
	/// Converts the mouse into a board cell and moves the cursor, plus any dragged object, onto it.
	/// When the mouse is outside the editable area, boardX/boardY keep their previous values.
	/// </summary>
	void detectLocation() {
		
		//POS X AND BOARD X

		if (Input.mousePosition.x < dontGoX && Input.mousePosition.y < dontGoY && Input.mousePosition.y > dontGoY2) {
			
			// The z of 1 is the camera distance that ScreenToWorldPoint projects the screen point
			// to.
			Vector3 vectorPOS = TCAM.camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1f));

			// Snaps to the 64-unit grid. A world x of 150 gives 150/64 ≈ 2.34, which rounds to 2,
			// so posX is 128 and boardX below becomes 2.
			posX = Mathf.RoundToInt(vectorPOS.x/64) * 64;
			posY = Mathf.RoundToInt(vectorPOS.y/64) * 64;			

			boardX = Mathf.RoundToInt(posX/64);
			boardY = Mathf.RoundToInt(posY/64);

			
			// These copies are clamped to the full 0..COLUMNS-1 and 0..ROWS-1 range and are used
			// only to read dataFullLayer. Border cells can therefore be looked up even though the
			// tools never edit them.
			int clampX = Mathf.Clamp(boardX, 0, GlobalData.COLUMNS-1);
			int clampY = Mathf.Clamp(boardY, 0, GlobalData.ROWS-1);

			// Clamping to 1..COLUMNS-2 keeps edits one cell away from each edge, which also keeps
			// the +1 neighbours of the 2x2 tools valid indices.
			boardX = Mathf.Clamp(boardX, 1, GlobalData.COLUMNS-2);
			boardY = Mathf.Clamp(boardY, 1, GlobalData.ROWS-2);
			
			// On a cell flagged in dataFullLayer, the cursor and any dragged object stay where
			// they were last placed.
			if (!LevelData.dataFullLayer[clampX, clampY]) {
				if (activeButton == 5 || activeButton == 6) {
					// For activeButton 5 or 6, the cursor is offset by 32 units (half a cell) down
					// and to the left.
					cursor.transform.position = new Vector3(posX-32, posY-32, 0f);
				} else {
					cursor.transform.position = new Vector3(posX, posY, 0f);
				}
				
				if (GlobalData.moveState) {
				
					// During a move, toMove takes its z from GlobalData.calcZ for the new cell,
					// while detectedObject is kept at z 0.
					toMove.transform.position = new Vector3(posX, posY, GlobalData.calcZ(boardX, boardY));
					detectedObject.transform.position = new Vector3(posX, posY, 0f);
					
					// The cursor turns fully transparent while an object is dragged. The
					// DeplaceItem branches set it back to activeColor.
					cursor.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
					
					// 32/2 is integer division, so toMove ends up 16 units right and up of the
					// snapped position, with its z kept.
					float newX = toMove.transform.position.x+32/2;
					float newY = toMove.transform.position.y+32/2;
					float mZ = toMove.transform.position.z;
					toMove.transform.position = new Vector3(newX, newY, mZ);
				
				}
				
			} 
			
			if (Input.GetMouseButton(1) || activeButton == 2) {
				boardX = Mathf.Clamp(boardX, 1, GlobalData.COLUMNS-2);
				boardY = Mathf.Clamp(boardY, 1, GlobalData.ROWS-2);
			}
		
		}
		
	}
	
}
