/*
 * Builds wall sprites from the special-tiles grid by looking at a 2x2 block of cells and choosing
 * one of fifteen prefabs by which of its four corners hold the requested wall value, in the manner
 * of marching squares. DrawWalls places one such piece for the block whose first corner is (x,y),
 * tags it "wall" and keeps no reference to it. DrawQuadWalls makes the same choice for the four
 * blocks that share the corner (valueX,valueY), stores each piece in fireLayer and tags it "tile".
 * Both read LevelData.dataSpecialTilesLayer and LevelData.levelPrefabs, and both skip a block when
 * none of its corners match.
 */
using UnityEngine;

public partial class GameManagerRPG : MonoBehaviour {

	/// <summary>
	/// Each of the four blocks checked here contains the corner (valueX,valueY). The grid is read
	/// from valueX-1 to valueX+1 and from valueY-1 to valueY+1, so both coordinates must be at
	/// least 1 and at most the last index minus 1 in their dimension.
	/// </summary>
	void DrawQuadWalls(int valueX, int valueY, int valueWall){

		// plusW is the first prefab index of the wall type's group of fifteen, and plusX/plusY
		// nudge the sprite off the cell centre. A valueWall other than 1, 2 or 3 keeps these
		// defaults, which are type 1's prefabs with no offset.
		int plusW = 15;
		int plusX = 0;
		int plusY = 0;

		// The starting values do not matter, because each block overwrites all four flags before
		// they are read.
		bool v1 = true;
		bool v2 = true;
		bool v3 = true;
		bool v4 = true;

		// Example: valueWall 2 selects prefabs 30..44 and shifts each sprite 2 units right and 2
		// down, while valueWall 3 selects 45..59 with a 4-unit shift.
		if(valueWall == 1){
			plusW = 15;
		}else if(valueWall == 2){
			plusW = 30;
			plusX = 2;
			plusY = -2;
		}else if(valueWall == 3){
			plusW = 45;
			plusX = 4;
			plusY = -4;
		}

		// The upper bounds are exclusive, so each loop runs twice, giving four blocks in all.
		for(int i=valueX-1;i<(valueX+1);i++){
			for(int j=valueY-1;j<(valueY+1);j++){
				// v1..v4 are the corners (i,j), (i+1,j), (i,j+1) and (i+1,j+1). Each is true only
				// when that cell holds exactly valueWall, so a cell holding a different wall type
				// counts as empty.
				if(LevelData.dataSpecialTilesLayer[i,j] == valueWall){
					v1 = true;
				}else{
					v1 = false;
				}
				if(LevelData.dataSpecialTilesLayer[i+1,j] == valueWall){
					v2 = true;
				}else{
					v2 = false;
				}
				if(LevelData.dataSpecialTilesLayer[i,j+1] == valueWall){
					v3 = true;
				}else{
					v3 = false;
				}
				if(LevelData.dataSpecialTilesLayer[i+1,j+1] == valueWall){
					v4 = true;
				}else{
					v4 = false;
				}

				// The fifteen branches cover every corner pattern except all four false. That
				// pattern matches no branch, so nothing is created and fireLayer[i,j] keeps what
				// it held. The branches differ only in the offset added to plusW.
				if(v1 && !v2 && v3 && v4){
					// The object is created at this object's transform and then moved. Offset 4
					// means (i,j), (i,j+1) and (i+1,j+1) match and (i+1,j) does not.
					fireLayer[i,j] = Instantiate(LevelData.levelPrefabs[plusW+4],transform.position,transform.rotation) as GameObject;
					// The name encodes the type and the block, e.g. "wall2_3_5" for valueWall 2 at
					// block (3,5).
					fireLayer[i,j].name = "wall"+valueWall+"_"+i+"_"+j;
					// Type 3 uses a fixed depth of 99 instead of the per-cell value from
					// GlobalData.calcZ1.
					if(valueWall == 3){
						// Position is 64 units per cell plus 32 to reach the cell centre, then the
						// type's offset. For example, valueWall 2 at (3,5) gives (3*64+32+2,
						// 5*64+32-2) = (226, 350).
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, 99);
					}else{
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, GlobalData.calcZ1(i,j));
					}
					// Tagged "tile" here, unlike DrawWalls, which uses "wall", so lookups by tag
					// see the two sets apart.
					fireLayer[i,j].tag = "tile";
				}else if(!v1 && v2 && v3 && v4){
					fireLayer[i,j] = Instantiate(LevelData.levelPrefabs[plusW+5],transform.position,transform.rotation) as GameObject;
					fireLayer[i,j].name = "wall"+valueWall+"_"+i+"_"+j;
					if(valueWall == 3){
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, 99);
					}else{
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, GlobalData.calcZ1(i,j));
					}
					fireLayer[i,j].tag = "tile";
				}else if(v1 && v2 && !v3 && v4){
					fireLayer[i,j] = Instantiate(LevelData.levelPrefabs[plusW+6],transform.position,transform.rotation) as GameObject;
					fireLayer[i,j].name = "wall"+valueWall+"_"+i+"_"+j;
					if(valueWall == 3){
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, 99);
					}else{
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, GlobalData.calcZ1(i,j));
					}
					fireLayer[i,j].tag = "tile";
				}else if(v1 && v2 && v3 && !v4){
					fireLayer[i,j] = Instantiate(LevelData.levelPrefabs[plusW+7],transform.position,transform.rotation) as GameObject;
					fireLayer[i,j].name = "wall"+valueWall+"_"+i+"_"+j;
					if(valueWall == 3){
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, 99);
					}else{
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, GlobalData.calcZ1(i,j));
					}
					fireLayer[i,j].tag = "tile";
				}else if(!v1 && !v2 && v3 && !v4){
					fireLayer[i,j] = Instantiate(LevelData.levelPrefabs[plusW+2],transform.position,transform.rotation) as GameObject;
					fireLayer[i,j].name = "wall"+valueWall+"_"+i+"_"+j;
					if(valueWall == 3){
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, 99);
					}else{
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, GlobalData.calcZ1(i,j));
					}
					fireLayer[i,j].tag = "tile";
				}else if(!v1 && !v2 && !v3 && v4){
					fireLayer[i,j] = Instantiate(LevelData.levelPrefabs[plusW+1],transform.position,transform.rotation) as GameObject;
					fireLayer[i,j].name = "wall"+valueWall+"_"+i+"_"+j;
					if(valueWall == 3){
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, 99);
					}else{
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, GlobalData.calcZ1(i,j));
					}
					fireLayer[i,j].tag = "tile";
				}else if(!v1 && v2 && !v3 && !v4){
					fireLayer[i,j] = Instantiate(LevelData.levelPrefabs[plusW],transform.position,transform.rotation) as GameObject;
					fireLayer[i,j].name = "wall"+valueWall+"_"+i+"_"+j;
					if(valueWall == 3){
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, 99);
					}else{
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, GlobalData.calcZ1(i,j));
					}
					fireLayer[i,j].tag = "tile";
				}else if(v1 && !v2 && !v3 && !v4){
					fireLayer[i,j] = Instantiate(LevelData.levelPrefabs[plusW+3],transform.position,transform.rotation) as GameObject;
					fireLayer[i,j].name = "wall"+valueWall+"_"+i+"_"+j;
					if(valueWall == 3){
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, 99);
					}else{
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, GlobalData.calcZ1(i,j));
					}
					fireLayer[i,j].tag = "tile";
				}else if(v1 && !v2 && v3 && !v4){
					fireLayer[i,j] = Instantiate(LevelData.levelPrefabs[plusW+8],transform.position,transform.rotation) as GameObject;
					fireLayer[i,j].name = "wall"+valueWall+"_"+i+"_"+j;
					if(valueWall == 3){
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, 99);
					}else{
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, GlobalData.calcZ1(i,j));
					}
					fireLayer[i,j].tag = "tile";
				}else if(!v1 && !v2 && v3 && v4){
					fireLayer[i,j] = Instantiate(LevelData.levelPrefabs[plusW+9],transform.position,transform.rotation) as GameObject;
					fireLayer[i,j].name = "wall"+valueWall+"_"+i+"_"+j;
					if(valueWall == 3){
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, 99);
					}else{
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, GlobalData.calcZ1(i,j));
					}
					fireLayer[i,j].tag = "tile";
				}else if(!v1 && v2 && !v3 && v4){
					fireLayer[i,j] = Instantiate(LevelData.levelPrefabs[plusW+10],transform.position,transform.rotation) as GameObject;
					fireLayer[i,j].name = "wall"+valueWall+"_"+i+"_"+j;
					if(valueWall == 3){
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, 99);
					}else{
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, GlobalData.calcZ1(i,j));
					}
					fireLayer[i,j].tag = "tile";
				}else if(v1 && v2 && !v3 && !v4){
					fireLayer[i,j] = Instantiate(LevelData.levelPrefabs[plusW+11],transform.position,transform.rotation) as GameObject;
					fireLayer[i,j].name = "wall"+valueWall+"_"+i+"_"+j;
					if(valueWall == 3){
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, 99);
					}else{
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, GlobalData.calcZ1(i,j));
					}
					fireLayer[i,j].tag = "tile";
				}else if(!v1 && v2 && v3 && !v4){
					fireLayer[i,j] = Instantiate(LevelData.levelPrefabs[plusW+13],transform.position,transform.rotation) as GameObject;
					fireLayer[i,j].name = "wall"+valueWall+"_"+i+"_"+j;
					if(valueWall == 3){
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, 99);
					}else{
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, GlobalData.calcZ1(i,j));
					}
					fireLayer[i,j].tag = "tile";
				}else if(v1 && !v2 && !v3 && v4){
					fireLayer[i,j] = Instantiate(LevelData.levelPrefabs[plusW+12],transform.position,transform.rotation) as GameObject;
					fireLayer[i,j].name = "wall"+valueWall+"_"+i+"_"+j;
					if(valueWall == 3){
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, 99);
					}else{
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, GlobalData.calcZ1(i,j));
					}
					fireLayer[i,j].tag = "tile";
				}else if(v1 && v2 && v3 && v4){
					fireLayer[i,j] = Instantiate(LevelData.levelPrefabs[plusW+14],transform.position,transform.rotation) as GameObject;
					fireLayer[i,j].name = "wall"+valueWall+"_"+i+"_"+j;
					if(valueWall == 3){
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, 99);
					}else{
						fireLayer[i,j].transform.position = new Vector3(i*64+32+plusX,j*64+32+plusY, GlobalData.calcZ1(i,j));
					}
					fireLayer[i,j].tag = "tile";
				}
			}
		}
	}



	/// <summary>
	/// Places one piece for the block with corners (x,y), (x+1,y), (x,y+1) and (x+1,y+1). x and y
	/// must be at least 0 and below the last index in their dimension. Unlike DrawQuadWalls, it
	/// stores no reference to the object it creates.
	/// </summary>
	void DrawWalls(int x, int y, int valueWall){
		// Uses the same type table as DrawQuadWalls: groups start at 15, 30 and 45, and a value
		// outside 1..3 falls back to type 1's group with no offset.
		int plusW = 15;
		int plusX = 0;
		int plusY = 0;

		bool v1 = true;
		bool v2 = true;
		bool v3 = true;
		bool v4 = true;

		if(valueWall == 1){
			plusW = 15;
		}else if(valueWall == 2){
			plusW = 30;
			plusX = 2;
			plusY = -2;
		}else if(valueWall == 3){
			plusW = 45;
			plusX = 4;
			plusY = -4;
		}

		// Each flag is true only for an exact match with valueWall. The initial true values above
		// are always overwritten.
		if(LevelData.dataSpecialTilesLayer[x,y] == valueWall){
			v1 = true;
		}else{
			v1 = false;
		}
		if(LevelData.dataSpecialTilesLayer[x+1,y] == valueWall){
			v2 = true;
		}else{
			v2 = false;
		}
		if(LevelData.dataSpecialTilesLayer[x,y+1] == valueWall){
			v3 = true;
		}else{
			v3 = false;
		}
		if(LevelData.dataSpecialTilesLayer[x+1,y+1] == valueWall){
			v4 = true;
		}else{
			v4 = false;
		}

		// Uses the same pattern-to-offset mapping as DrawQuadWalls, and when no corner matches
		// nothing is created.
		if(v1 && !v2 && v3 && v4){
			GameObject prefabWall;
			prefabWall = Instantiate(LevelData.levelPrefabs[plusW+4],transform.position,transform.rotation) as GameObject;
			// The name format is the same as in DrawQuadWalls, so the name alone does not show
			// which method created the object; the tag does.
			prefabWall.name = "wall"+valueWall+"_"+x+"_"+y;
			// Depth rule: type 3 sits at z 99, and other types take GlobalData.calcZ1(x,y) for the
			// block's first corner.
			if(valueWall == 3){
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, 99);
			}else{
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, GlobalData.calcZ1(x,y));
			}
			// The "wall" tag sets these pieces apart from the "tile"-tagged ones made by
			// DrawQuadWalls.
			prefabWall.tag = "wall";
		}else if(!v1 && v2 && v3 && v4){
			GameObject prefabWall;
			prefabWall = Instantiate(LevelData.levelPrefabs[plusW+5],transform.position,transform.rotation) as GameObject;
			prefabWall.name = "wall"+valueWall+"_"+x+"_"+y;
			if(valueWall == 3){
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, 99);
			}else{
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, GlobalData.calcZ1(x,y));
			}
			prefabWall.tag = "wall";
		}else if(v1 && v2 && !v3 && v4){
			GameObject prefabWall;
			prefabWall = Instantiate(LevelData.levelPrefabs[plusW+6],transform.position,transform.rotation) as GameObject;
			prefabWall.name = "wall"+valueWall+"_"+x+"_"+y;
			if(valueWall == 3){
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, 99);
			}else{
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, GlobalData.calcZ1(x,y));
			}
			prefabWall.tag = "wall";
		}else if(v1 && v2 && v3 && !v4){
			GameObject prefabWall;
			prefabWall = Instantiate(LevelData.levelPrefabs[plusW+7],transform.position,transform.rotation) as GameObject;
			prefabWall.name = "wall"+valueWall+"_"+x+"_"+y;
			if(valueWall == 3){
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, 99);
			}else{
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, GlobalData.calcZ1(x,y));
			}
			prefabWall.tag = "wall";
		}else if(!v1 && !v2 && v3 && !v4){
			GameObject prefabWall;
			prefabWall = Instantiate(LevelData.levelPrefabs[plusW+2],transform.position,transform.rotation) as GameObject;
			prefabWall.name = "wall"+valueWall+"_"+x+"_"+y;
			if(valueWall == 3){
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, 99);
			}else{
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, GlobalData.calcZ1(x,y));
			}
			prefabWall.tag = "wall";
		}else if(!v1 && !v2 && !v3 && v4){
			GameObject prefabWall;
			prefabWall = Instantiate(LevelData.levelPrefabs[plusW+1],transform.position,transform.rotation) as GameObject;
			prefabWall.name = "wall"+valueWall+"_"+x+"_"+y;
			if(valueWall == 3){
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, 99);
			}else{
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, GlobalData.calcZ1(x,y));
			}
			prefabWall.tag = "wall";
		}else if(!v1 && v2 && !v3 && !v4){
			GameObject prefabWall;
			prefabWall = Instantiate(LevelData.levelPrefabs[plusW],transform.position,transform.rotation) as GameObject;
			prefabWall.name = "wall"+valueWall+"_"+x+"_"+y;
			if(valueWall == 3){
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, 99);
			}else{
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, GlobalData.calcZ1(x,y));
			}
			prefabWall.tag = "wall";
		}else if(v1 && !v2 && !v3 && !v4){
			GameObject prefabWall;
			prefabWall = Instantiate(LevelData.levelPrefabs[plusW+3],transform.position,transform.rotation) as GameObject;
			prefabWall.name = "wall"+valueWall+"_"+x+"_"+y;
			if(valueWall == 3){
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, 99);
			}else{
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, GlobalData.calcZ1(x,y));
			}
			prefabWall.tag = "wall";
		}else if(v1 && !v2 && v3 && !v4){
			GameObject prefabWall;
			prefabWall = Instantiate(LevelData.levelPrefabs[plusW+8],transform.position,transform.rotation) as GameObject;
			prefabWall.name = "wall"+valueWall+"_"+x+"_"+y;
			if(valueWall == 3){
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, 99);
			}else{
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, GlobalData.calcZ1(x,y));
			}
			prefabWall.tag = "wall";
		}else if(!v1 && !v2 && v3 && v4){
			GameObject prefabWall;
			prefabWall = Instantiate(LevelData.levelPrefabs[plusW+9],transform.position,transform.rotation) as GameObject;
			prefabWall.name = "wall"+valueWall+"_"+x+"_"+y;
			if(valueWall == 3){
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, 99);
			}else{
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, GlobalData.calcZ1(x,y));
			}
			prefabWall.tag = "wall";
		}else if(!v1 && v2 && !v3 && v4){
			GameObject prefabWall;
			prefabWall = Instantiate(LevelData.levelPrefabs[plusW+10],transform.position,transform.rotation) as GameObject;
			prefabWall.name = "wall"+valueWall+"_"+x+"_"+y;
			if(valueWall == 3){
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, 99);
			}else{
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, GlobalData.calcZ1(x,y));
			}
			prefabWall.tag = "wall";
		}else if(v1 && v2 && !v3 && !v4){
			GameObject prefabWall;
			prefabWall = Instantiate(LevelData.levelPrefabs[plusW+11],transform.position,transform.rotation) as GameObject;
			prefabWall.name = "wall"+valueWall+"_"+x+"_"+y;
			if(valueWall == 3){
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, 99);
			}else{
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, GlobalData.calcZ1(x,y));
			}
			prefabWall.tag = "wall";
		}else if(!v1 && v2 && v3 && !v4){
			GameObject prefabWall;
			prefabWall = Instantiate(LevelData.levelPrefabs[plusW+13],transform.position,transform.rotation) as GameObject;
			prefabWall.name = "wall"+valueWall+"_"+x+"_"+y;
			if(valueWall == 3){
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, 99);
			}else{
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, GlobalData.calcZ1(x,y));
			}
			prefabWall.tag = "wall";
		}else if(v1 && !v2 && !v3 && v4){
			GameObject prefabWall;
			prefabWall = Instantiate(LevelData.levelPrefabs[plusW+12],transform.position,transform.rotation) as GameObject;
			prefabWall.name = "wall"+valueWall+"_"+x+"_"+y;
			if(valueWall == 3){
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, 99);
			}else{
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, GlobalData.calcZ1(x,y));
			}
			prefabWall.tag = "wall";
		}else if(v1 && v2 && v3 && v4){
			GameObject prefabWall;
			prefabWall = Instantiate(LevelData.levelPrefabs[plusW+14],transform.position,transform.rotation) as GameObject;
			prefabWall.name = "wall"+valueWall+"_"+x+"_"+y;
			if(valueWall == 3){
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, 99);
			}else{
				prefabWall.transform.position = new Vector3(x*64+32+plusX,y*64+32+plusY, GlobalData.calcZ1(x,y));
			}
			prefabWall.tag = "wall";
		}
	}
}
