/*
 * KeysTest turns the current mouse and keyboard state into one round of player actions on the
 * board and camera. A left click inside the play area first recomputes the path (aPathX/aPathY)
 * with TracePath and reads the target cell with testValues. It then picks a single branch (wizard
 * eye, teleport, walk, attack, item, wall) and steps along the path, calling MoveMonsters after
 * each step so monsters act as the player moves. After the click block, one else-if chain handles
 * zoom, centring, panning, the arrow keys (which act on the adjacent cell), spells, consumables,
 * menus and powers. State shared with the rest of the class (GlobalData, the LevelData layers,
 * indexValues and flags such as cantClick, cantHitKey, cantRun, attackResolved, mobAttakeMe and
 * attackMe) decides which branch runs, and most branches end by starting a coroutine tied to the
 * button just handled.
 */
using UnityEngine;

public partial class GameManagerROGUE : MonoBehaviour {
	/// <summary>
	/// Called repeatedly; a click and one action from the later else-if chain can both run in the
	/// same call, because the click block is a separate if and not part of that chain.
	/// </summary>
	private void KeysTest() //Keyboard check
	{
		// The camera base is read once here, so every pan in this call moves it by exactly one
		// xFactor from the value it had on entry, even if several pan directions fire together.
		float x = GlobalData.BasePosX;
		float y = GlobalData.BasePosY;
		// xFactor is reset to 64 on every call, which is also the per-cell scale used in the pan
		// limits below (PlayerPosX * 64), so one pan step shifts the view by one board cell.
		xFactor = 64;
		float xDamage = xFactor / 64;

		// Screen.width / 2 is integer division; e.g. width 1280 and BasePosX -700 gives 700 > 640,
		// so xMod becomes 256, while BasePosX -600 leaves it at 0.
		if (-x > Screen.width / 2) {
			xMod = 256;
		} else {
			xMod = 0;
		}
		
		// Same rule on the vertical axis: yMod is 256 only once the base has moved more than half
		// the screen height in the negative direction.
		if (-y > Screen.height / 2) {
			yMod = 256;
		} else {
			yMod = 0;
		}

		// The single & evaluates both operands, but cantClick still blocks the click. The inner
		// test accepts the click only when the pointer's x is below dontGo and its y lies strictly
		// between dontGo3 and dontGo2, so clicks outside that rectangle do nothing here.
		if (Input.GetButton("Fire1") & !cantClick) //left click (better said FIRE!)
		{ if ((Input.mousePosition.x < dontGo) & (Input.mousePosition.y < dontGo2) & (Input.mousePosition.y > dontGo3))
			{ 
            // The path is retraced before any of its entries are read, so aPathX/aPathY always
            // match the cell just clicked.
            movingMob = false;
            TracePath();
				// Index 0 of the path is the starting cell (see the aPathX[0] check further down)
				// and index 1 the first step, so Count > 2 means at least two steps; only then
				// does the walk loop call FinishMovePlayer.
				if (aPathX.Count > 2)
				{	moreThanOne = true;
				} else {
					moreThanOne = false; }
			// The branches below test indexValues[0] and indexValues[1] for MOB, ITEM and PLAYER,
			// so this call has to come after TracePath and before the branch chain.
			testValues(GlobalData.boardX, GlobalData.boardY);
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;
			// PlayerToMove is given the same step budget, toMoveNumbers, that bounds every walking
			// loop below.
			GlobalData.PlayerToMove = toMoveNumbers;
			// n starts at 1 because aPathX[0] is the player's own cell; each loop iteration moves
			// to aPathX[n] and then advances n.
			int n = 1;
            int njumps = 1;
            // Both flags are cleared before any loop, because the loop conditions stop walking as
            // soon as mobAttakeMe becomes true.
            inRange = false;
            mobAttakeMe = false;

            // Branch order sets priority: an active wizard eye consumes the click before teleport,
            // walking or attacking are considered.
            if (GlobalData.POWER_WizardEye)
            {
                ResolveWizardEye(GlobalData.boardX, GlobalData.boardY);
            }
            else if ((GlobalData.POWER_Teleport) & (LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] == "0-0-0-1-0-0-0-0") & (!LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY]))
            {
                ResolveTeleport(GlobalData.boardX, GlobalData.boardY);
            }
            else if ((GlobalData.POWER_Teleport) & ((LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] != "0-0-0-1-0-0-0-0") || (GlobalData.POWER_Teleport) & (LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY])))
            {
                AudioController.Play("NotGood");
            }
            else if ((LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] == "0-0-0-1-0-0-0-0") & (!LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY]) & (!LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY]) & (!cantRun) & (pathFound != null))
            {
                // The do-while always takes at least one step, then keeps going while n <=
                // toMoveNumbers. For example, toMoveNumbers 3 visits aPathX[1], [2] and [3],
                // unless mobAttakeMe stops it early.
                do
				{
							
					// Each step costs one poison tick before the move, so poison applies per cell
					// walked and not per click.
					TestPoison(1);
					// Every object string on the path must be at least three characters long or
					// Substring throws; a cell starting with MOB on the way is attacked instead of
					// entered.
					if (LevelData.dataObjectsLayer[aPathX[n], aPathY[n]].Substring(0, 3) == "MOB")
					{
						StartAttack(aPathX[n], aPathY[n]);
					}
					else
					{
						movePosition(aPathX[n], aPathY[n]);
						// FinishMovePlayer runs only on the last step (n == toMoveNumbers) of a
						// path with more than one step.
						if (moreThanOne) {				
						if (n == toMoveNumbers) {
						FinishMovePlayer(smoothMove);
						} }
					    TestWater(aPathX[n], aPathY[n], 1);
					    ShowDamages();
					}
                    n = n + 1;
                    // Monsters move after every player step, and attackMe returns at once, which
                    // also skips the WaitForButtonUp coroutine at the end of the click block.
                    MoveMonsters();
                    if (attackMe)
                        return;
                }
                while ((n <= toMoveNumbers) & (!mobAttakeMe));
                // The path is recomputed from the player's new cell so that later clicks and the
                // display start from the current position.
                TracePath();
            }
            else//Ice area
                if ((LevelData.dataSpecialTilesLayer[GlobalData.boardX, GlobalData.boardY] == 2) && (!inFight))
                  {
                    if (!GlobalData.IceSpell)
                    {

                        // This loop stops one cell short (n < toMoveNumbers). For toMoveNumbers 3
                        // it walks aPathX[1] and [2], and the final move onto boardX/boardY
                        // happens below with its extra TestFire(0) and putOnFirePlayer calls.
                        do
                        {
                            TestPoison(1);
                            movePosition(aPathX[n], aPathY[n]);
                            TestWater(aPathX[n], aPathY[n], 1);
                            ShowDamages();
                            MoveMonsters();
                            n = n + 1;
                            if (attackMe)
                                return;
                        }


                        while ((n < toMoveNumbers) & (!mobAttakeMe));
                        // The final step is skipped if a monster attacked during the approach.
                        if (!mobAttakeMe)
                        {
                            TestPoison(1);
                            TestFire(0);
                            putOnFirePlayer();
                            movePosition(GlobalData.boardX, GlobalData.boardY);
                            if (moreThanOne)
                            { FinishMovePlayer(smoothMove); }
                            ShowDamages();
                        MoveMonsters();

                    }

                    TracePath();
                }//not Ice spell
                else
                    {//YES ICE SPELL!!
                    // With IceSpell active the player does not move; the target's object entry is
                    // overwritten with the free-cell string and stopFire is called on it before
                    // monsters take their turn.
                    LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] = "0-0-0-1-0-0-0-0";
                    stopFire(GlobalData.boardX, GlobalData.boardY);
                    MoveMonsters();
               }
            }//MOB, no items, nor walls
			else if ((indexValues[0] == "MOB") & (indexValues[1] == "7") & (!LevelData.dataDarksLayer[GlobalData.boardX,GlobalData.boardY])  & (pathFound != null) & (attackResolved) & (!finishingFight)) 
			{
				// When the player's move position equals the path start, the attack happens in
				// place with no walking.
				if ((GlobalData.PlayerMoveX == aPathX[0]) && (GlobalData.PlayerMoveY == aPathY[0]))
				{
					TestPoison(1);
					ShowDamages();
					// attackClicked is true on the click route, whereas the arrow-key routes for
					// the same case set it to false.
					attackClicked = true;
					mobInWall = true;
					// The wall flag is cleared in the tile layer and in world for the same cell,
					// and the quad tiles are erased and redrawn, all before StartAttack. The
					// attack therefore begins with the cell already shown as open.
					LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] = false;
					world.MarkPosition(new Point3D(GlobalData.boardX, GlobalData.boardY, 0), false);
					EraseQuadTiles(GlobalData.boardX, GlobalData.boardY);
					DrawQuadTiles(GlobalData.boardX, GlobalData.boardY);
					StartAttack(GlobalData.boardX, GlobalData.boardY);
				}
				else
				{
					// Same approach walk as the item and ice cases: stop one cell short, then
					// clear the target and attack if no monster interrupted.
					do
					{
						TestPoison(1);
						movePosition(aPathX[n], aPathY[n]);
						TestWater(aPathX[n], aPathY[n], 1);
						ShowDamages();
						MoveMonsters();
						n = n + 1;
						if (attackMe)
							return;
					}
					while ((n < toMoveNumbers) & (!mobAttakeMe));
					if (!mobAttakeMe)
					{
						TestPoison(1);
						ShowDamages();
						attackClicked = true;
						mobInWall = true;
						LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] = false;
						world.MarkPosition(new Point3D(GlobalData.boardX, GlobalData.boardY, 0), false);
						EraseQuadTiles(GlobalData.boardX, GlobalData.boardY);
						DrawQuadTiles(GlobalData.boardX, GlobalData.boardY);
						StartAttack(GlobalData.boardX, GlobalData.boardY);
						MoveMonsters();
					}
					TracePath();
				}

            }
            else if ((indexValues[0] == "MOB") & ((indexValues[1] != "8") & (indexValues[1] != "9")) & (!LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY]) & (pathFound != null) & (attackResolved)  & (GlobalData.PowerSpell) & (!finishingFight))
            { 
                GoActivePower(GlobalData.boardX, GlobalData.boardY);

            }
            else if ((indexValues[0] == "MOB") & (!LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY]) & (pathFound != null) & (attackResolved) & (!finishingFight))
            {
              int boardX1 = GlobalData.boardX;
              int boardY1 = GlobalData.boardY;

              if (cantRun)
              {
                  StartAttack(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);
              } else {
          		mobOnHunt=false;
				// Linear search for the monster standing on the clicked cell. The last match wins,
				// and if none matches numMob keeps whatever value it held before.
				for (var posT=0;posT<listMonsters.Count;posT++)
				{
						if ((listMonsters[posT].locX==boardX1) & (listMonsters[posT].locY==boardY1))
						{
							numMob=posT;
						} //found position of monster
				}

				// mobState 3 marks the chased monster as hunting via mobOnHunt.
				if (listMonsters[numMob].mobState==3)
				{mobOnHunt=true;}

				inRange = false;
				// The step bound is copied once, so the loop limit is fixed for the whole chase.
				int tomove = toMoveNumbers;


                do
                {
					// If the class range reaches past the rest of the path, every remaining cell
					// from n is checked. Otherwise only the window n to n + range is checked,
					// guarded by i < Count; e.g. range 2, n 1 and Count 6 checks i = 1, 2 and 3.
					if (LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]>aPathX.Count-1)
					{
                    for (var i = 0 + n; i <= aPathX.Count - 1; i++)
					{
						if ((aPathX[i] == listMonsters[numMob].locX) & (aPathY[i] == listMonsters[numMob].locY))
						{
							inRange = true;
							posAttX = aPathX[i];
							posAttY = aPathY[i];
						}
					}
					}
				else
					{
						for (var i = n; i <= n + LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]; i++)
						{
							if (i < aPathX.Count)
								if ((aPathX[i] == listMonsters[numMob].locX) & (aPathY[i] == listMonsters[numMob].locY))
								{
									inRange = true;
									posAttX = aPathX[i];
									posAttY = aPathY[i];
								}

						}
					}
					// The attack starts when the monster's cell is in range and the player
					// position matches the path's last entry in X or in Y (either coordinate is
					// enough).
					if ((inRange) & ((GlobalData.PlayerPosX == aPathX[aPathX.Count-1]) || (GlobalData.PlayerPosY == aPathY[aPathX.Count-1])))
					{
						attackClicked = true;
						// The board target is moved to the attack cell and the path retraced
						// before StartAttack, and break leaves the loop so the button-release
						// coroutine still runs.
						GlobalData.boardX=posAttX;
						GlobalData.boardY=posAttY;
						TracePath();
						inRange = false;
						StartAttack(posAttX, posAttY);
						break;
					}

					// No attack this step: advance one cell and let monsters move.
					TestPoison(1);
                    movePosition(aPathX[n], aPathY[n]);
					TestWater(aPathX[n], aPathY[n], 1);

                    ShowDamages();
					MoveMonsters();
                    // After monsters move, the target is reset to the chased monster's current
                    // cell, so each later step checks range against where it now stands.
                    GlobalData.boardX = listMonsters[numMob].locX;
                    GlobalData.boardY = listMonsters[numMob].locY;
					boardX1=GlobalData.boardX;
					boardY1=GlobalData.boardY;
					n = n + 1;
                    if (attackMe)
                        return;
                }
                while ((n <= tomove) & (!mobAttakeMe));
              } //if i have to go after mob
            }
            else if ((indexValues[0] == "ITEM") & (!LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY]) & (!cantRun) & (pathFound != null)) //ITEMS/WALLS
            {
                // With WallSpell, item types 8, 10 and 9 can be destroyed by class 2, 1 and 3
                // respectively, or by any class when seeTRAPS is set. These branches start
                // WaitForButtonUp here and again after the chain.
                if ((GlobalData.WallSpell) && (indexValues[1] == "8") && (GlobalData.PLAYER_CLASSNUM == 2 || GlobalData.seeTRAPS)) //destroy item spell
                    {
                    DestroyItem(GlobalData.boardX, GlobalData.boardY);
                    StartCoroutine(WaitForButtonUp());
                    MoveMonsters();
                }
                else if ((GlobalData.WallSpell) && (indexValues[1] == "10") && (GlobalData.PLAYER_CLASSNUM == 1 || GlobalData.seeTRAPS)) //destroy item spell
                    {
                    DestroyItem(GlobalData.boardX, GlobalData.boardY);
                    StartCoroutine(WaitForButtonUp());
                    MoveMonsters();
                }
                else if ((GlobalData.WallSpell) && (indexValues[1] == "9") && (GlobalData.PLAYER_CLASSNUM == 3 || GlobalData.seeTRAPS)) //destroy item spell
                    {
                    DestroyItem(GlobalData.boardX, GlobalData.boardY);
                    StartCoroutine(WaitForButtonUp());
                    MoveMonsters();
                }
                else if ((GlobalData.boardX == aPathX[1]) && (GlobalData.boardY == aPathY[1])) //IF it;s an adjacent item
                        {
                    TestPoison(1);
                    TestWater(GlobalData.boardX, GlobalData.boardY, 1);
                    takeItem(GlobalData.boardX, GlobalData.boardY);
                    ShowDamages();
                }
                else
                    {
                    // A farther item is approached to one cell short, then taken only if no
                    // monster attacked during the approach.
                    do
                        {
                        TestPoison(1);
                        movePosition(aPathX[n], aPathY[n]);
                        TestWater(aPathX[n], aPathY[n], 1);
                     
                        ShowDamages();
                        MoveMonsters();
                        n = n + 1;
                        if (attackMe)
                            return;
                    }
                    while ((n < toMoveNumbers) & (!mobAttakeMe));
                    if (!mobAttakeMe)
                        {
                        takeItem(GlobalData.boardX, GlobalData.boardY);
                        ShowDamages();
                    }
                    TracePath();
                }
            }//player clicked
            else if ((indexValues[0] == "PLAYER") & (!cantRun) & (pathFound != null))
                {
                AudioController.Play("Toggle");
                TestMobStatus();
                    MoveMonsters();

            }
            else if ((LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY]) & (!LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY]) & (!cantRun) & (pathFound != null))
            {//player clicked on wall
                // Adjacent wall (first path step): break it in place after a poison tick and water
                // check.
                if ((!GlobalData.WallSpell)& (GlobalData.boardX == aPathX[1]) && (GlobalData.boardY == aPathY[1]))
                    {
                    TestPoison(1);
                    TestWater(GlobalData.boardX, GlobalData.boardY, 1);
                    destroyWall(GlobalData.boardX, GlobalData.boardY);
                    ShowDamages();
                }
                else if (!GlobalData.WallSpell)
                    {
                    // This approach loop has no attackMe check, so it runs until n reaches
                    // toMoveNumbers or mobAttakeMe is set, and then breaks the wall only if no
                    // monster attacked.
                    do //move close to it ans demolish it:

                        {
                        movePosition(aPathX[n], aPathY[n]);
                        TestPoison(1);
                        TestWater(aPathX[n], aPathY[n], 1);
                        ShowDamages();
                        MoveMonsters();

                        n = n + 1;
                    }
                    while ((n < toMoveNumbers) & (!mobAttakeMe));
                    if (!mobAttakeMe)
                        {
                        TestPoison(1);
                        TestWater(GlobalData.boardX, GlobalData.boardY, 1);
                        destroyWall(GlobalData.boardX, GlobalData.boardY);
                        ShowDamages();
                        MoveMonsters();
                    }
                    TracePath();
                }
                else if (GlobalData.WallSpell)
                    {
                    // WallSpell destroys the wall without moving the player; monsters still get
                    // their turn.
                    destroyWall(GlobalData.boardX, GlobalData.boardY);
                    MoveMonsters();
                }
            }
            // Every click inside the play area that was not cut short by a return ends by waiting
            // for the button to be released.
            StartCoroutine(WaitForButtonUp());
		
			}}//CLICK//clicks
		
		// Three zoom levels: state 0 (ZoomFactor 1, pixelSize 1, ratio 64), state 1 (0.75, 1.333,
		// 48) and state 2 (0.5, 2, 32), so pixelSize is 64 divided by the ratio, e.g. 64 / 32 = 2.
		// Scrolling down or ZoomMinus moves 0→1→2.
		if (((Input.GetAxis("Mouse ScrollWheel") < 0F) || (Input.GetButton("ZoomMinus"))) && (GlobalData.zoomState == 1))
		{ChangeRatio(32);

			TCAM.ZoomFactor = 0.5F;
			GlobalData.zoomState = 2;
		pixelSize=2;
		
		CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
			StartCoroutine(WaitForCamera());}
		else if (((Input.GetAxis("Mouse ScrollWheel") < 0F) || (Input.GetButton("ZoomMinus"))) && (GlobalData.zoomState == 0))
			{ChangeRatio(48);
				TCAM.ZoomFactor = .75F;
				pixelSize=1.333F;
				GlobalData.zoomState = 1;
				CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
				StartCoroutine(WaitForCamera());
			}
		else if (((Input.GetAxis("Mouse ScrollWheel") > 0F) || (Input.GetButton("ZoomPlus"))) && (GlobalData.zoomState == 2))
			{
				TCAM.ZoomFactor = .75F;
				pixelSize=1.333F;
				GlobalData.zoomState = 1;
				CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
				ChangeRatio(48);
				StartCoroutine(WaitForCamera());
				
			}
		else if (((Input.GetAxis("Mouse ScrollWheel") > 0F) || (Input.GetButton("ZoomPlus"))) && (GlobalData.zoomState == 1)) //NORMAL 
				{
				TCAM.ZoomFactor = 1;
			    pixelSize=1;
				GlobalData.zoomState = 0;
				CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
				ChangeRatio(64);
				StartCoroutine(WaitForCamera());}
		else
			if (Input.GetButton("CenterCamera")) //CENTER CAMERA

			{
			CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
			StartCoroutine(WaitForKeyUp("CenterCamera"));
		}
		else
			if (((Input.GetButton("Fire2") || Input.GetButton("PanCamera") || Input.GetButton("Fire3"))) & (!cantHitKey))
			{
		// The player's screen x (PlayerPosX * 64 - BasePosX) must stay below (Screen.width -
		// UIRatio2) * pixelSize to pan right. E.g. PlayerPosX 10 and BasePosX -100 give 740, which
		// is under 1080 for width 1280, UIRatio2 200 and pixelSize 1, so the base moves to -164.
		if ((Input.GetAxis("Horizontal") > 0F) & ((GlobalData.PlayerPosX * 64) - GlobalData.BasePosX < (Screen.width - UIRatio2)*pixelSize) ) {
			GlobalData.BasePosX = x - xFactor;

			// The camera always sits at z -500; only the base x and y change.
			newCamPosition=new Vector3(GlobalData.BasePosX,GlobalData.BasePosY, -500);
            MoveToPosition2(newCamPosition, smoothMove);
        }
		// Panning left is allowed while the player's screen x is above UIRatio * pixelSize; it
		// moves the base up by one xFactor.
		if ((Input.GetAxis("Horizontal") < 0F) & ((GlobalData.PlayerPosX * 64) - GlobalData.BasePosX > (UIRatio)*pixelSize)) {
			GlobalData.BasePosX = x + xFactor;
		newCamPosition=new Vector3(GlobalData.BasePosX,GlobalData.BasePosY, -500);
            MoveToPosition2(newCamPosition, smoothMove);
        }
		// Vertical pans use the same limits with Screen.height and UIRatio on both sides.
		if ((Input.GetAxis("Vertical") > 0F) & ((GlobalData.PlayerPosY * 64) - GlobalData.BasePosY < (Screen.height - UIRatio)*pixelSize)) {
			GlobalData.BasePosY = y - xFactor;
			newCamPosition=new Vector3(GlobalData.BasePosX,GlobalData.BasePosY, -500);
            MoveToPosition2(newCamPosition, smoothMove);
        }
		if ((Input.GetAxis("Vertical") < 0F) & ((GlobalData.PlayerPosY * 64) - GlobalData.BasePosY > (UIRatio)*pixelSize)) {
			GlobalData.BasePosY = y + xFactor;
		newCamPosition=new Vector3(GlobalData.BasePosX,GlobalData.BasePosY, -500); 
            MoveToPosition2(newCamPosition, smoothMove);
        }
	} else if ((Input.GetButton("PanRight")) & (!cantHitKey) & ((GlobalData.PlayerPosX * 64) - GlobalData.BasePosX < (Screen.width - UIRatio2)*pixelSize) ) {
		GlobalData.BasePosX = x - xFactor;
		newCamPosition=new Vector3(GlobalData.BasePosX,GlobalData.BasePosY, -500); 
            MoveToPosition2(newCamPosition, smoothMove);
        } else if ((Input.GetButton("PanLeft")) & (!cantHitKey) & ((GlobalData.PlayerPosX * 64) - GlobalData.BasePosX > (UIRatio)*pixelSize)) {
		GlobalData.BasePosX = x + xFactor;
		newCamPosition=new Vector3(GlobalData.BasePosX,GlobalData.BasePosY, -500); 
            MoveToPosition2(newCamPosition, smoothMove);
        } else if ((Input.GetButton("PanUp")) & (!cantHitKey) & ((GlobalData.PlayerPosY * 64) - GlobalData.BasePosY < (Screen.height - UIRatio)*pixelSize)) {
			GlobalData.BasePosY = y - xFactor;
			newCamPosition=new Vector3(GlobalData.BasePosX,GlobalData.BasePosY, -500); 
            MoveToPosition2(newCamPosition, smoothMove);
        }
		else
			if ((Input.GetButton("PanDown")) & (!cantHitKey) & ((GlobalData.PlayerPosY * 64) - GlobalData.BasePosY > (UIRatio)*pixelSize)) {
					GlobalData.BasePosY = y + xFactor;
			newCamPosition=new Vector3(GlobalData.BasePosX,GlobalData.BasePosY, -500);
            MoveToPosition2(newCamPosition, smoothMove);
        }
	
	
	else	//ARROW KEYS
				if ((Input.GetButton("Up")) && (!cantHitKey) & (attackResolved)) //arriba
			{
			// The release coroutine starts before the move is resolved.
			StartCoroutine(WaitForKeyUp2("Up"));
            // The origin point is saved and indexValues refreshed for the neighbour before the
            // branch chain reads them.
            originPointX = GlobalData.PlayerPosX;
            originPointY = GlobalData.PlayerPosY;
            testValues(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
            // A free neighbour is entered with the same per-step sequence as the click walk:
            // poison, water, move, damage display, monster turn.
            if ((!LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1]) & (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == "0-0-0-1-0-0-0-0") && (!cantRun))
                {
                TestPoison(1);
                TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1, 1);
                movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
                ShowDamages();
                MoveMonsters();
            } else if ((indexValues[0] == "MOB") & (!LevelData.dataDarksLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1]) & (attackResolved) & (GlobalData.PowerSpell) & (!finishingFight))
			{
					GlobalData.boardX = GlobalData.PlayerPosX; 
                    GlobalData.boardY = GlobalData.PlayerPosY +1; 
                    GlobalData.MOB_LOCX = GlobalData.boardX;
                    GlobalData.MOB_LOCY = GlobalData.boardY;
                    GoActivePower(GlobalData.boardX,GlobalData.boardY); 


            }
            else if ((indexValues[0] == "MOB") & (indexValues[1] == "7") & (!finishingFight))
            {
                GlobalData.boardX = GlobalData.PlayerPosX;
                GlobalData.boardY = GlobalData.PlayerPosY + 1;
                GlobalData.MOB_LOCX = GlobalData.boardX;
                GlobalData.MOB_LOCY = GlobalData.boardY;
                LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] = false;
                world.MarkPosition(new Point3D(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1, 0), false);
                EraseQuadTiles(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
                DrawQuadTiles(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
                attackClicked = false;
                StartAttack(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);

            }

            else
            	if ((LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1]) && (GlobalData.PlayerPosY < (GlobalData.ROWS - 2)) && (!cantRun))
                {   if (!GlobalData.WallSpell)
                        {TestPoison(1);
                            ShowDamages();
                        }
                        destroyWall(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
                    TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1, 1);
                    MoveMonsters();

            }
            else
                if ((indexValues[0] == "MOB") & (!finishingFight)) //WE ARE ATTACKING OR FIGHTING WITH MOBS
				{
                    if (cantRun)
                    {
                        attackClicked = false;
                        GlobalData.boardX = GlobalData.MOB_LOCX;
                        GlobalData.boardY = GlobalData.MOB_LOCY;
                        StartAttack(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
                    }
                    else
                    {
                        GlobalData.boardX = GlobalData.PlayerPosX;
                        GlobalData.boardY = GlobalData.PlayerPosY + 1;
                        GlobalData.MOB_LOCX = GlobalData.boardX;
                        GlobalData.MOB_LOCY = GlobalData.boardY;
                        attackClicked = false;
                        StartAttack(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
                    }
                }//if there can be fight
                else if ((indexValues[0] == "ITEM") && (!cantRun))
                    {
                    TestPoison(1);
                    TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1, 1);
                    takeItem(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
                    ShowDamages();
                    MoveMonsters();
                }
            else {//Ice area
                // Special tile 2 is entered with putOnFirePlayer, unless IceSpell is active; in
                // that case the cell is reset to the free-cell string and stopFire called without
                // moving.
                if ((LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == 2) && (!inFight))
                {
                    if (!GlobalData.IceSpell)
                    {

                        TestPoison(1);
                        putOnFirePlayer();
                        movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
                        ShowDamages(); 
                        MoveMonsters();

                    }
                    else
                    { //YES ICE SPELL!!
                        LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] = "0-0-0-1-0-0-0-0";
                        stopFire(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
                        MoveMonsters();
                    }
                }

            }
			}
		else if ((Input.GetButton("Down")) && (!cantHitKey) & (attackResolved)) {
			StartCoroutine(WaitForKeyUp2("Down"));
            originPointX = GlobalData.PlayerPosX;
            originPointY = GlobalData.PlayerPosY;
            testValues(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
            if ((!LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1]) && (LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == "0-0-0-1-0-0-0-0") && (!cantRun))
                {
                TestPoison(1);
                TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1, 1);
                movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
                ShowDamages();
                MoveMonsters();
            } else if ((indexValues[0] == "MOB") & (indexValues[1] == "7") & (!finishingFight)) {
				GlobalData.boardX = GlobalData.PlayerPosX;
				GlobalData.boardY = GlobalData.PlayerPosY - 1;
                GlobalData.MOB_LOCX = GlobalData.boardX;
                GlobalData.MOB_LOCY = GlobalData.boardY;
                LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] = false;
            	world.MarkPosition(new Point3D(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1, 0), false);
				EraseQuadTiles(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
				DrawQuadTiles(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
				attackClicked = false;
                StartAttack(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);

			} else if ((indexValues[0] == "MOB") & (!LevelData.dataDarksLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1]) & (attackResolved) & (GlobalData.PowerSpell) & (!finishingFight)) {
					GlobalData.boardX = GlobalData.PlayerPosX; 
                    GlobalData.boardY = GlobalData.PlayerPosY -1; 
                    GlobalData.MOB_LOCX = GlobalData.boardX;
                    GlobalData.MOB_LOCY = GlobalData.boardY;
                    GoActivePower(GlobalData.boardX,GlobalData.boardY); 

            }
            else
            	if ((LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1]) && (GlobalData.PlayerPosY > 1) && (!cantRun))
                {
                    if (!GlobalData.WallSpell)
                        {TestPoison(1);
                            TestFire(1);
                            ShowDamages();
                        }
                        destroyWall(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
                    TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1, 1);
                    MoveMonsters();

            }
            else
                if ((indexValues[0] == "MOB") & (!finishingFight)) {
                    if (cantRun)
                    {
                        GlobalData.boardX = GlobalData.MOB_LOCX;
                        GlobalData.boardY = GlobalData.MOB_LOCY;
                        attackClicked = false;
                        StartAttack(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
                    }
                    else
                    {

                        GlobalData.boardX = GlobalData.PlayerPosX;
                        GlobalData.boardY = GlobalData.PlayerPosY - 1;
                        GlobalData.MOB_LOCX = GlobalData.boardX;
                        GlobalData.MOB_LOCY = GlobalData.boardY;
                        attackClicked = false;
                        StartAttack(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
                    }
                }
                else if ((indexValues[0] == "ITEM") && (!cantRun))
                    {
                    TestPoison(1);
                    TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1, 1);
                    takeItem(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
                    ShowDamages();
                    MoveMonsters();
                }
            else {//Ice area
                if ((LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == 2) && (!inFight))
                {
                    if (!GlobalData.IceSpell)
                    {

                        TestPoison(1);
                        putOnFirePlayer();
                        movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
                        ShowDamages();
                        MoveMonsters();

                    }
                    else
                    { //YES ICE SPELL!!
                        LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] = "0-0-0-1-0-0-0-0";
                        stopFire(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
                        MoveMonsters();
                    }
                }

            }
			}
		else
			if ((Input.GetButton("Right")) && (!cantHitKey) & (attackResolved)) {
			StartCoroutine(WaitForKeyUp2("Right"));
            originPointX = GlobalData.PlayerPosX;
            originPointY = GlobalData.PlayerPosY;
            testValues(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
            if ((!LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY]) && (LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0") && (!cantRun))
                {
                TestPoison(1);
                TestWater(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY, 1);
                movePosition(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
                ShowDamages();
                MoveMonsters();
            } else if ((indexValues[0] == "MOB") & (!LevelData.dataDarksLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY]) & (attackResolved) & (GlobalData.PowerSpell) & (!finishingFight)) {
					GlobalData.boardX = GlobalData.PlayerPosX + 1; 
                    GlobalData.boardY = GlobalData.PlayerPosY; 
                    GlobalData.MOB_LOCX = GlobalData.boardX;
                    GlobalData.MOB_LOCY = GlobalData.boardY;
                    GoActivePower(GlobalData.boardX,GlobalData.boardY); 

            } else if ((indexValues[0] == "MOB") & (indexValues[1] == "7") & (!finishingFight)) {
				GlobalData.boardX = GlobalData.PlayerPosX + 1;
				GlobalData.boardY = GlobalData.PlayerPosY;
                GlobalData.MOB_LOCX = GlobalData.boardX;
                GlobalData.MOB_LOCY = GlobalData.boardY;
                LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] = false;
            	world.MarkPosition(new Point3D(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY, 0), false);
				EraseQuadTiles(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
				DrawQuadTiles(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
				attackClicked = false;
                StartAttack(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);

			} else if ((LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY]) && (GlobalData.PlayerPosX < (GlobalData.COLUMNS - 2)) && (!cantRun)) {
                    if (!GlobalData.WallSpell)
                        {TestPoison(1);
                            TestFire(1);
                            ShowDamages();
                        }
                        destroyWall(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
                    TestWater(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY, 1);
                    MoveMonsters();

            } else if ((indexValues[0] == "MOB") & (!finishingFight))
                {
                    if (cantRun)
                    {
                        attackClicked = false;
                        GlobalData.boardX = GlobalData.MOB_LOCX;
                        GlobalData.boardY = GlobalData.MOB_LOCY;
                        StartAttack(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
                    }
                    else
                    {

                        GlobalData.boardX = GlobalData.PlayerPosX + 1;
                        GlobalData.boardY = GlobalData.PlayerPosY;
                        GlobalData.MOB_LOCX = GlobalData.boardX;
                        GlobalData.MOB_LOCY = GlobalData.boardY;
                        attackClicked = false;
                        StartAttack(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
                    }
                }
            else
               if ((indexValues[0] == "ITEM") && (!cantRun))
                {
                    TestPoison(1);
                    TestWater(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY, 1);
                    takeItem(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
                    ShowDamages();
                    MoveMonsters();
            }
            else {//Ice area
                if ((LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == 2) && (!inFight))
                {
                    if (!GlobalData.IceSpell)
                    {

                        TestPoison(1);
                        putOnFirePlayer();
                        movePosition(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
                        ShowDamages();
                        MoveMonsters();

                    }
                    else
                    { //YES ICE SPELL!!
                        LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] = "0-0-0-1-0-0-0-0";
                        stopFire(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
                        MoveMonsters();
                    }

                }

            }
						} 
		else
			if ((Input.GetButton("Left")) && (!cantHitKey) & (attackResolved))  {
			StartCoroutine(WaitForKeyUp2("Left"));


            testValues(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;
            if ((!LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY]) && (LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0") && (!cantRun))
                {
                TestPoison(1);
                TestWater(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY, 1);
                movePosition(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
                ShowDamages();
                MoveMonsters();
            } else if ((indexValues[0] == "MOB") & (!LevelData.dataDarksLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY]) & (attackResolved) & (GlobalData.PowerSpell) & (!finishingFight)) {
					GlobalData.boardX = GlobalData.PlayerPosX - 1; 
                    GlobalData.boardY = GlobalData.PlayerPosY; 
                    GlobalData.MOB_LOCX = GlobalData.boardX;
                    GlobalData.MOB_LOCY = GlobalData.boardY;
                    GoActivePower(GlobalData.boardX,GlobalData.boardY); 							

            } else if ((indexValues[0] == "MOB") & (indexValues[1] == "7") & (!finishingFight)) {
				GlobalData.boardX = GlobalData.PlayerPosX - 1;
				GlobalData.boardY = GlobalData.PlayerPosY;
                GlobalData.MOB_LOCX = GlobalData.boardX;
                GlobalData.MOB_LOCY = GlobalData.boardY;
                LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] = false;
            	world.MarkPosition(new Point3D(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY, 0), false);
				EraseQuadTiles(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
				DrawQuadTiles(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
				attackClicked = false;
                StartAttack(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);

			} else if ((LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY]) && (GlobalData.PlayerPosX > 1) && (!cantRun)) {
                    if (!GlobalData.WallSpell)
                        {TestPoison(1);
                            TestFire(1);
                            ShowDamages();
                        }
                        destroyWall(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
                    TestWater(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY, 1);
                    MoveMonsters();

            } else if ((indexValues[0] == "MOB") & (!finishingFight))
                {
                    if (cantRun)
                    {
                        attackClicked = false;
                        GlobalData.boardX = GlobalData.MOB_LOCX;
                        GlobalData.boardY = GlobalData.MOB_LOCY;
                        StartAttack(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
                    }
                    else {
                        GlobalData.boardX = GlobalData.PlayerPosX - 1;
                        GlobalData.boardY = GlobalData.PlayerPosY;
                        GlobalData.MOB_LOCX = GlobalData.boardX;
                        GlobalData.MOB_LOCY = GlobalData.boardY;
                        attackClicked = false;
                        StartAttack(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
                    }
                }
            else
               if ((indexValues[0] == "ITEM") && (!cantRun))
                {
                    TestPoison(1);
                    TestWater(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY, 1);
                    takeItem(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
                    ShowDamages();
                    MoveMonsters();
            }
            else {//Ice area
                if ((LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == 2)&&(!inFight))
                {
                    
                    if (!GlobalData.IceSpell)
                    { 
                        TestPoison(1);
                        putOnFirePlayer();
                        movePosition(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
                        ShowDamages();
                        MoveMonsters();

                    }
                    else
                    { //YES ICE SPELL!!
                        LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] = "0-0-0-1-0-0-0-0";
                        stopFire(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
                        MoveMonsters();
                    }

                }

            }
						} else
if ((Input.GetButton("Book1")) && (!cantHitKey) && (GlobalData.spellTaken >= 1))  { // CLEAR WALL
				SpellDestroyWall();
				StartCoroutine(WaitForKeyUp("Book1"));
			}else if ((Input.GetButton("Book2")) && (!cantHitKey) && (GlobalData.spellTaken >= 2))  {  //HEAL
				SpellCureAll();
				StartCoroutine(WaitForKeyUp("Book2"));
			}else if ((Input.GetButton("Book3")) && (!cantHitKey) && (GlobalData.spellTaken >= 3))  { //ICE
				SpellIceBlast();
				StartCoroutine(WaitForKeyUp("Book3"));
			}
				else  if ((Input.GetButton("EatChicken")) && (!cantHitKey) && (GlobalData.chikenTaken >= 1))  {
				UseChicken();
				StartCoroutine(WaitForKeyUp("EatChicken"));
			}
				else  if ((Input.GetButton("BreakCharm")) && (!cantHitKey) && (GlobalData.manaTaken >= 1) )  {
				UseMana();
				StartCoroutine(WaitForKeyUp("BreakCharm"));
			}
			else  if ((Input.GetButton("InstaPotion")) && (!cantHitKey) && (GlobalData.buyItem4))  {
				DrinkHeal();
				StartCoroutine(WaitForKeyUp("InstaPotion"));
			}
			else if ((Input.GetButton("Cancel")))  {
			MainMenu();
			StartCoroutine(WaitForKeyUp("Cancel"));
		}
				else if ((Input.GetButton("Help")) && (!cantHitKey))  {
			Help();
			StartCoroutine(WaitForKeyUp("Help"));
		}
		else if ((Input.GetButton("Power1")) && (!cantHitKey))  {
				AltPower(1);
				StartCoroutine(WaitForKeyUp("Power1"));
			}else if ((Input.GetButton("Power2")) && (!cantHitKey))  {
				AltPower(2);
				StartCoroutine(WaitForKeyUp("Power2"));
			}else if ((Input.GetButton("Power3")) && (!cantHitKey))  {
				AltPower(3);
				StartCoroutine(WaitForKeyUp("Power3"));
			} else if ((Input.GetButton("DicePower")) && (!cantHitKey))  {
				LaunchSpell();
				StartCoroutine(WaitForKeyUp("DicePower"));
			}else if ((Input.GetButton("ChooseDice")) && (!cantHitKey))  {
				// Set 1 is passed only when setDiceChosen is exactly 1; any other value, including
				// 0, selects set 2.
				if (GlobalData.setDiceChosen==1)
				{ChooseDiceSet (1);}
				else
					ChooseDiceSet (2);
				StartCoroutine(WaitForKeyUp("ChooseDice"));
			}


		
		
		}
	}
