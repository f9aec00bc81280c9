using UnityEngine;
using System.Collections;

public partial class GameManagerCAMPAIGN : MonoBehaviour {

	/// <summary>
	/// Shown and moved to the hovered cell by detectLocation, but only when LevelData.dataFullLayer
	/// is false there; nothing here hides it again, so it stays at its last shown cell otherwise.
	/// </summary>
	public GameObject  cursor;

	/// <summary>
	/// Set true when detectLocation finds the hover on the same cell as on its previous call, and
	/// reset to false as soon as the cell changes.
	/// </summary>
	private	bool secondTap;
	/// <summary>
	/// While true, a change of hovered cell clears the path but does not trace a new one.
	/// </summary>
	private bool moveToFight;
	/// <summary>
	/// Raised by WaitForKeyUp and WaitForKeyUp2 from their start until the watched button is
	/// released.
	/// </summary>
	private bool cantHitKey;
	private Vector3 newCamPosition;
	private Transform camera;
	/// <summary>
	/// One-shot flag: testQuadDark applies the fire damage once while it is true, then clears it.
	/// </summary>
	private bool firstFireDamages;
	/// <summary>
	/// posX and posY hold the mouse's world position snapped to the 64-unit grid, so they are
	/// always multiples of 64.
	/// </summary>
	private float posX;
	private float posY;
	/// <summary>
	/// oldPos and actualPos hold a cell packed as boardX * ROWS + boardY, used to detect hover
	/// changes between calls.
	/// </summary>
	private int oldPos;
	private int actualPos;
	public tk2dCamera TCAM;
	/// <summary>
	/// Fog objects indexed [x, y], kept alongside the LevelData.dataDarksLayer flags that
	/// testQuadDark reads and clears.
	/// </summary>
	public GameObject[,] darksLayer;
	/// <summary>
	/// Starts false, so the first testQuadDark call never plays the healing sound; that call sets
	/// it true for every later call.
	/// </summary>
	private bool nothurt;
	private float smoothMove;

	/// <summary>
	/// indexValues2 and values2 are read by testQuadDark right after testValues2 is called for a
	/// cell; only indexValues2[0] and values2[1] are used here.
	/// </summary>
	private string[] indexValues2;

	private int[] values2 = new int[8];

	/// <summary>
	/// The mouse is handled only when x &lt; dontGo and dontGo3 &lt; y &lt; dontGo2, in screen
	/// pixels; outside that band detectLocation changes nothing.
	/// </summary>
	private int dontGo;
	private int dontGo2;
	private int dontGo3;

	private World world;

	/// <summary>
	/// Static, so the flag is shared across every instance of the class; it is raised by
	/// WaitForButtonUp and WaitForButtonUpRight while they wait.
	/// </summary>
	public static bool cantClick;
	public static bool cantRun;


	
	/// <summary>
	/// The setter is private, so only this class can assign the shared instance.
	/// </summary>
	public static GameManagerCAMPAIGN Instance{
		get;
		private set;
	}
	
	//Coroutines
	
	IEnumerator WaitForButtonUpRight()
	{
		// The flag is raised before the first yield, so it takes effect in the same frame the
		// coroutine starts.
		cantClick = true;
		// The loop yields before its first check, so a release in the starting frame is not seen
		// and the wait lasts until a later release.
		do
		{
			yield return null;
		}
		while(!Input.GetButtonUp("Fire2"));
		// Cleared only after a release; if the coroutine is stopped first, cantClick stays true.
		cantClick = false;
	}
	
	/// <summary>
	/// Same as WaitForButtonUpRight but watches "Fire1".
	/// </summary>
	IEnumerator WaitForButtonUp()
	{
		cantClick = true;
		do
		{
			yield return null;
		}
		while(!Input.GetButtonUp("Fire1"));
		cantClick = false;
	}
	
	/// <summary>
	/// hitkey is a button name passed to Input.GetButtonUp.
	/// </summary>
	IEnumerator WaitForKeyUp(string hitkey)
	{		
		cantHitKey = true;
		do
		{
			yield return null;
		}
		while(!Input.GetButtonUp(hitkey));
		cantHitKey = false;
	}

	/// <summary>
	/// Same body as WaitForKeyUp, sharing the same cantHitKey flag.
	/// </summary>
	IEnumerator WaitForKeyUp2(string hitkey)
	{		
		cantHitKey = true;
		do
		{
			yield return null;
		}
		while(!Input.GetButtonUp(hitkey));
		cantHitKey = false;
	}

	IEnumerator WaitForCamera()
	{
		// Waits one frame before moving the camera.
		yield return 0;
		newCamPosition = new Vector3(GlobalData.BasePosX,GlobalData.BasePosY,-500);
		// Moves the camera to the base position at z -500, using smoothMove for the motion.
		MoveToPosition(newCamPosition, smoothMove);
	}
	
	private void detectLocation()
	{
		// The non-short-circuit & evaluates all three tests, which gives the same result as &&
		// here.
		if (Input.mousePosition.x<dontGo & Input.mousePosition.y<dontGo2 & Input.mousePosition.y>dontGo3)
		{
					// Converts the mouse to world space at depth 1 through the tk2d camera.
					Vector3 worldPos = (TCAM.camera).ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1.0f));
					// Snaps to the nearest 64-unit cell: x = 150 gives 150/64 = 2.34, which rounds
					// to 2 and becomes 128. Mathf.RoundToInt sends .5 to the even number, so 160
					// (2.5) also becomes 128.
					posX = Mathf.RoundToInt(worldPos.x / 64) * 64;
					posY = Mathf.RoundToInt(worldPos.y / 64) * 64;
					GlobalData.boardX = Mathf.RoundToInt(posX/64);
					GlobalData.boardY = Mathf.RoundToInt(posY/64);
					
					// safeRow and safeRow2 stay within 0..size-1 so they can index dataFullLayer,
					// whereas boardX and boardY are narrowed further just below.
					int safeRow = Mathf.Clamp(GlobalData.boardX, 0, GlobalData.COLUMNS - 1); //Make sure the player can't move through the roof
					int safeRow2 = Mathf.Clamp(GlobalData.boardY, 0, GlobalData.ROWS - 1);
					// Limits the selected cell to 1..COLUMNS-2 and 1..ROWS-2, keeping the outer
					// ring out of the board selection. The cursor still uses the unclamped posX
					// and posY.
					GlobalData.boardX = Mathf.Clamp(GlobalData.boardX, 1, GlobalData.COLUMNS - 2);
					GlobalData.boardY = Mathf.Clamp(GlobalData.boardY, 1, GlobalData.ROWS - 2);
					
					// Indexed with safeRow and safeRow2, so the check is for the cell actually
					// under the mouse, not the clamped board cell.
					if (LevelData.dataFullLayer[safeRow,safeRow2] == false)
					{
						cursor.SetActive(true);
						cursor.transform.position = new Vector3(posX,posY,0);
					}
					
					// The column and row are combined into a single number, which is compared with
					// the value from the previous frame to tell whether the hover moved.
					actualPos = GlobalData.boardX * GlobalData.ROWS + GlobalData.boardY;
					// Example with ROWS = 20: cell (3, 5) packs to 65. Because boardY < ROWS, each
					// cell gets its own number. Clamping keeps boardX at 1 or more, so a cell
					// never packs to the initial oldPos of 0, and the first call always counts as
					// a change.
					if (actualPos!=oldPos)
					{
						// Removes the old path markers before any new trace.
						DestroyTagObjects ("path");
						secondTap = false;
						UIManagerCAMPAIGN.Instance.refreshInfo();
						// TracePath runs only if neither static cantRun nor moveToFight is set.
						if (!cantRun && !moveToFight)
						{
							TracePath();
						}
					}
					else
					{
						// Another call on the same cell, such as a second tap or click, marks a
						// repeat.
						secondTap = true;
					}
					// Updated on both branches, so the next call compares against this cell.
					oldPos = GlobalData.boardX * GlobalData.ROWS + GlobalData.boardY;		
					
			}
		}


	/// <summary>
	/// Reveals the 3×3 block of fog around the player. For each fogged cell it removes the fog
	/// object, plays a shatter effect, marks the cell in world when it may be walked on, and heals
	/// the player.
	/// </summary>
	private void testQuadDark () {
		
		int posHeroX = GlobalData.PlayerPosX;
		int posHeroY = GlobalData.PlayerPosY;
		// The neighbour indices are not bounds-checked, so the player must stand at least one cell
		// away from every array edge.
		int posHeroXLeft = posHeroX-1;
		int posHeroXRight = posHeroX+1;
		int posHeroYDown = posHeroY-1;
		int posHeroYTop = posHeroY+1;
		// Totals the healing granted in this call; it only decides whether the healing sound
		// plays.
		int amountOfHeal=0;
		bool trySound=false;


		
		if (firstFireDamages==true)
		{
			// DUNGEON_MINIZONE is 1-based, hence the -1 when indexing the per-zone tables here and
			// below.
			GlobalData.PLAYER_LIFE-=LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE-1,0];
			if (GlobalData.PLAYER_LIFE <= 0f)
			{
				// Records the kill type once life reaches zero or below; nothing in this method
				// acts on it.
				GlobalData.KillType=4;
			}
			firstFireDamages=false;
		}



		// Centre cell. The same steps repeat below for left, right, the lower row and the upper
		// row.
		if (LevelData.dataDarksLayer[posHeroX,posHeroY] == true)
		{
			trySound=true;
			GameObject.DestroyImmediate((GameObject)this.darksLayer[posHeroX, posHeroY]);
			// The effect is spawned at this object's transform, then moved to the cell's world
			// position (cell * 64) at z -4.
			GameObject shatterAnim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			shatterAnim.transform.position = new Vector3(posHeroX*64,posHeroY*64,-4);
			shatterAnim.tag="shatter";
			// Clearing the flag stops the cell from being revealed or healed again on later calls.
			LevelData.dataDarksLayer[posHeroX,posHeroY] = false;
			// Loads indexValues2 and values2 for this cell, which the next condition reads.
			testValues2(posHeroX,posHeroY);
			// The cell is passed to world only if it has no tile, no MOB and no WALL, and is not
			// an ITEM whose values2[1] falls in 0–5, 8–15 or 27–33. For example, ITEM 6 is passed
			// and ITEM 10 is not.
			if (LevelData.dataTilesLayer[posHeroX,posHeroY] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && (values2[1]>=0 && values2[1]<=5)) && !(indexValues2[0]=="ITEM" && (values2[1]>=8 && values2[1]<=15)) && !(indexValues2[0]=="ITEM" && (values2[1]>=27 && values2[1]<=33))) 
			{
				world.MarkPosition(new Point3D(posHeroX,posHeroY,0), false);
			}
			// Each revealed cell heals separately, so revealing three cells heals three times.
			// Life is clamped to the range -DamageTiles..PLAYER_LIFEMAX: with life 8, max 10 and
			// heal 5, it becomes 10.
			if (GlobalData.PLAYER_LIFE<GlobalData.PLAYER_LIFEMAX)
			{
				amountOfHeal=amountOfHeal+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp((GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1]),-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(posHeroX,posHeroY);
			}
		}
		if (LevelData.dataDarksLayer[posHeroXLeft,posHeroY] == true)
		{
			trySound=true;
			GameObject.DestroyImmediate((GameObject)this.darksLayer[posHeroXLeft, posHeroY]);
			GameObject shatterAnim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			shatterAnim.transform.position = new Vector3(posHeroXLeft*64,posHeroY*64,-4);
			shatterAnim.tag="shatter";
			LevelData.dataDarksLayer[posHeroXLeft,posHeroY] = false;
			testValues2(posHeroXLeft,posHeroY);
			if (LevelData.dataTilesLayer[posHeroXLeft,posHeroY] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && (values2[1]>=0 && values2[1]<=5)) && !(indexValues2[0]=="ITEM" && (values2[1]>=8 && values2[1]<=15)) && !(indexValues2[0]=="ITEM" && (values2[1]>=27 && values2[1]<=33)))
			{
				world.MarkPosition(new Point3D(posHeroXLeft,posHeroY,0), false);
			}
			if (GlobalData.PLAYER_LIFE<GlobalData.PLAYER_LIFEMAX)
			{
				amountOfHeal=amountOfHeal+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE = Mathf.Clamp((GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1]),-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(posHeroXLeft,posHeroY);
			}
		}
		if (LevelData.dataDarksLayer[posHeroXRight,posHeroY] == true)
		{
			trySound=true;
			GameObject.DestroyImmediate((GameObject)this.darksLayer[posHeroXRight, posHeroY]);
			GameObject shatterAnim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			shatterAnim.transform.position = new Vector3(posHeroXRight*64,posHeroY*64,-4);
			shatterAnim.tag="shatter";
			LevelData.dataDarksLayer[posHeroXRight,posHeroY] = false;
			testValues2(posHeroXRight,posHeroY);
			if (LevelData.dataTilesLayer[posHeroXRight,posHeroY] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && (values2[1]>=0 && values2[1]<=5)) && !(indexValues2[0]=="ITEM" && (values2[1]>=8 && values2[1]<=15)) && !(indexValues2[0]=="ITEM" && (values2[1]>=27 && values2[1]<=33))) 
			{
				world.MarkPosition(new Point3D(posHeroXRight,posHeroY,0), false);
			}
			if (GlobalData.PLAYER_LIFE<GlobalData.PLAYER_LIFEMAX)
			{
				amountOfHeal=amountOfHeal+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE =  Mathf.Clamp((GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1]),-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(posHeroXRight,posHeroY);
			}
		}
		// Lower row (y - 1): left, centre, right.
		if (LevelData.dataDarksLayer[posHeroXLeft,posHeroYDown] == true)
		{
			trySound=true;
			GameObject.DestroyImmediate((GameObject)this.darksLayer[posHeroXLeft, posHeroYDown]);
			GameObject shatterAnim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			shatterAnim.transform.position = new Vector3(posHeroXLeft*64,posHeroYDown*64,-4);
			shatterAnim.tag="shatter";
			LevelData.dataDarksLayer[posHeroXLeft,posHeroYDown] = false;
			testValues2(posHeroXLeft,posHeroYDown);
			if (LevelData.dataTilesLayer[posHeroXLeft,posHeroYDown] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && (values2[1]>=0 && values2[1]<=5)) && !(indexValues2[0]=="ITEM" && (values2[1]>=8 && values2[1]<=15)) && !(indexValues2[0]=="ITEM" && (values2[1]>=27 && values2[1]<=33))) 
			{
				world.MarkPosition(new Point3D(posHeroXLeft,posHeroYDown,0), false);
			}
			if (GlobalData.PLAYER_LIFE<GlobalData.PLAYER_LIFEMAX)
			{
				amountOfHeal=amountOfHeal+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE =  Mathf.Clamp((GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1]),-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(posHeroXLeft,posHeroYDown);
			}
		}
		if (LevelData.dataDarksLayer[posHeroX,posHeroYDown] == true)
		{
			trySound=true;
			GameObject.DestroyImmediate((GameObject)this.darksLayer[posHeroX, posHeroYDown]);
			GameObject shatterAnim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			shatterAnim.transform.position = new Vector3(posHeroX*64,posHeroYDown*64,-4);
			shatterAnim.tag="shatter";
			LevelData.dataDarksLayer[posHeroX,posHeroYDown] = false;
			testValues2(posHeroX,posHeroYDown);
			if (LevelData.dataTilesLayer[posHeroX,posHeroYDown] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && (values2[1]>=0 && values2[1]<=5)) && !(indexValues2[0]=="ITEM" && (values2[1]>=8 && values2[1]<=15)) && !(indexValues2[0]=="ITEM" && (values2[1]>=27 && values2[1]<=33))) 
			{
				world.MarkPosition(new Point3D(posHeroX,posHeroYDown,0), false);
			}
			if (GlobalData.PLAYER_LIFE<GlobalData.PLAYER_LIFEMAX)
			{
				amountOfHeal=amountOfHeal+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE =  Mathf.Clamp((GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1]),-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(posHeroX,posHeroYDown);
			}
		}
		if (LevelData.dataDarksLayer[posHeroXRight,posHeroYDown] == true)
		{
			trySound=true;
			GameObject.DestroyImmediate((GameObject)this.darksLayer[posHeroXRight, posHeroYDown]);
			GameObject shatterAnim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			shatterAnim.transform.position = new Vector3(posHeroXRight*64,posHeroYDown*64,-4);
			shatterAnim.tag="shatter";
			LevelData.dataDarksLayer[posHeroXRight,posHeroYDown] = false;
			testValues2(posHeroXRight,posHeroYDown);
			if (LevelData.dataTilesLayer[posHeroXRight,posHeroYDown] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && (values2[1]>=0 && values2[1]<=5)) && !(indexValues2[0]=="ITEM" && (values2[1]>=8 && values2[1]<=15)) && !(indexValues2[0]=="ITEM" && (values2[1]>=27 && values2[1]<=33)))
			{
				world.MarkPosition(new Point3D(posHeroXRight,posHeroYDown,0), false);
			}
			if (GlobalData.PLAYER_LIFE<GlobalData.PLAYER_LIFEMAX)
			{
				amountOfHeal=amountOfHeal+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE =  Mathf.Clamp((GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1]),-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(posHeroXRight,posHeroYDown);
			}
		}
		// Upper row (y + 1): left, centre, right.
		if (LevelData.dataDarksLayer[posHeroXLeft,posHeroYTop] == true)
		{
			trySound=true;
			GameObject.DestroyImmediate((GameObject)this.darksLayer[posHeroXLeft, posHeroYTop]);
			GameObject shatterAnim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			shatterAnim.transform.position = new Vector3(posHeroXLeft*64,posHeroYTop*64,-4);
			shatterAnim.tag="shatter";
			LevelData.dataDarksLayer[posHeroXLeft,posHeroYTop] = false;
			testValues2(posHeroXLeft,posHeroYTop);
			if (LevelData.dataTilesLayer[posHeroXLeft,posHeroYTop] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && (values2[1]>=0 && values2[1]<=5)) && !(indexValues2[0]=="ITEM" && (values2[1]>=8 && values2[1]<=15)) && !(indexValues2[0]=="ITEM" && (values2[1]>=27 && values2[1]<=33))) 
			{
				world.MarkPosition(new Point3D(posHeroXLeft,posHeroYTop,0), false);
			}
			if (GlobalData.PLAYER_LIFE<GlobalData.PLAYER_LIFEMAX)
			{
				amountOfHeal=amountOfHeal+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE =  Mathf.Clamp((GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1]),-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(posHeroXLeft,posHeroYTop);
			}
		}
		if (LevelData.dataDarksLayer[posHeroX,posHeroYTop] == true)
		{
			trySound=true;
			GameObject.DestroyImmediate((GameObject)this.darksLayer[posHeroX, posHeroYTop]);
			GameObject shatterAnim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			shatterAnim.transform.position = new Vector3(posHeroX*64,posHeroYTop*64,-4);
			shatterAnim.tag="shatter";
			LevelData.dataDarksLayer[posHeroX,posHeroYTop] = false;
			testValues2(posHeroX,posHeroYTop);
			if (LevelData.dataTilesLayer[posHeroX,posHeroYTop] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && (values2[1]>=0 && values2[1]<=5)) && !(indexValues2[0]=="ITEM" && (values2[1]>=8 && values2[1]<=15)) && !(indexValues2[0]=="ITEM" && (values2[1]>=27 && values2[1]<=33))) 
			{
				world.MarkPosition(new Point3D(posHeroX,posHeroYTop,0), false);
			}
			if (GlobalData.PLAYER_LIFE<GlobalData.PLAYER_LIFEMAX)
			{
				amountOfHeal=amountOfHeal+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE =  Mathf.Clamp((GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1]),-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(posHeroX,posHeroYTop);
			}
		}
		if (LevelData.dataDarksLayer[posHeroXRight,posHeroYTop] == true)
		{
			trySound=true;
			GameObject.DestroyImmediate((GameObject)this.darksLayer[posHeroXRight, posHeroYTop]);
			GameObject shatterAnim = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
			shatterAnim.transform.position = new Vector3(posHeroXRight*64,posHeroYTop*64,-4);
			shatterAnim.tag="shatter";
			LevelData.dataDarksLayer[posHeroXRight,posHeroYTop] = false;
			testValues2(posHeroXRight,posHeroYTop);
			if (LevelData.dataTilesLayer[posHeroXRight,posHeroYTop] == false && indexValues2[0]!="MOB" && indexValues2[0]!="WALL" && !(indexValues2[0]=="ITEM" && (values2[1]>=0 && values2[1]<=5)) && !(indexValues2[0]=="ITEM" && (values2[1]>=8 && values2[1]<=15)) && !(indexValues2[0]=="ITEM" && (values2[1]>=27 && values2[1]<=33))) 
			{
				world.MarkPosition(new Point3D(posHeroXRight,posHeroYTop,0), false);
			}
			if (GlobalData.PLAYER_LIFE<GlobalData.PLAYER_LIFEMAX)
			{
				amountOfHeal=amountOfHeal+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.PLAYER_LIFE =  Mathf.Clamp((GlobalData.PLAYER_LIFE+LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1]),-LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1],GlobalData.PLAYER_LIFEMAX);
				ModifLifeTile(posHeroXRight,posHeroYTop);
			}
		}
		// Played at most once per call, however many cells healed.
		if (amountOfHeal!=0 && nothurt == true)
		{
			AudioController.Play("HealingTile");
		}															   
		// Played once if at least one cell was revealed.
		if (trySound==true)
		{	
			AudioController.Play("DiscoverDark");
		}
		// Set after the first call, which enables the healing sound for every later call.
		nothurt = true;
	}
		
}
