/*
 * Turns one call's worth of player input into campaign actions: a click on the board, zoom by
 * mouse wheel or buttons, camera panning, one-cell moves from direction keys, and hotkeys for
 * spells, consumables, menus and dice. A board click first calls TracePath and testValues, then
 * picks a branch from the clicked cell's data. It then walks the path cell by cell with
 * movePosition, TestPoison, TestWater, ShowDamages and MoveMonsters until it reaches, attacks,
 * takes or breaks the target. The shared fields indexValues, aPathX/aPathY, toMoveNumbers and the
 * GlobalData board coordinates tie these steps together. Flags such as cantClick, cantHitKey,
 * cantRun, attackResolved and finishingFight decide which branches can fire, and most handled
 * buttons start a coroutine that waits for their release.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using com.game.RewardSystem;


public partial class GameManagerCAMPAIGN : MonoBehaviour {

	/// <summary>
	/// Reads input in a fixed order: board click first, then zoom, which returns early, then one
	/// else-if chain where only the first matching camera, move or hotkey button acts. Several walk
	/// loops return as soon as attackMe is set, which also skips the trailing WaitForButtonUp.
	/// </summary>
	void KeysTest(){
		
		// The camera base is captured before any change, so every pan below moves exactly xFactor
		// away from where this call started rather than compounding.
		float newX = GlobalData.BasePosX;
		float newY = GlobalData.BasePosY;
		// 64 matches the pixel multiplier in the pan limits (PlayerPosX*64), so one pan step
		// equals one cell in those units.
		xFactor=64;
		// xMod and yMod become 256 when the negated base position passes half the screen size,
		// else 0; e.g. Screen.width 1024 and BasePosX -600 give 600 > 512, so xMod is 256.
		xMod=-newX> Screen.width/2? 256:0;
		yMod=-newY> Screen.height/2? 256:0;

		// The single & operators evaluate every operand; a click counts only when cantClick is
		// clear and the pointer is left of dontGo and vertically between dontGo3 and dontGo2.
		if (Input.GetButton("Fire1") & !cantClick & Input.mousePosition.x<dontGo & Input.mousePosition.y<dontGo2 & Input.mousePosition.y>dontGo3)
		{
			movingMob = false;
			// TracePath runs before aPathX is counted, and testValues runs before indexValues is
			// read; the branches below depend on this order.
			TracePath();
			// A path Count of 3 sets moreThanOne true and a Count of 2 sets it false; only a true
			// value lets FinishMovePlayer run on the final step.
			if(aPathX.Count>2){moreThanOne=true;}else{moreThanOne=false;}
			testValues(GlobalData.boardX, GlobalData.boardY);
			// Stores the player's cell before any step of this turn.
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;
			GlobalData.PlayerToMove = toMoveNumbers;
			// Path loops start at index 1 and never step onto index 0; i is shared by whichever
			// branch runs.
			int i = 1;
			inRange = false;
			mobAttakeMe = false;



			// Branch order matters: WizardEye takes the click before any teleport, walk or attack
			// test, and a valid teleport target is checked before an invalid one.
			if (GlobalData.POWER_WizardEye){
				ResolveWizardEye(GlobalData.boardX,GlobalData.boardY);
			}
			else if(GlobalData.POWER_Teleport & LevelData.dataObjectsLayer[GlobalData.boardX,GlobalData.boardY] == "0-0-0-1-0-0-0-0" & !LevelData.dataTilesLayer[GlobalData.boardX,GlobalData.boardY]){
				
				ResolveTeleport(GlobalData.boardX,GlobalData.boardY);
			}
			else if(GlobalData.POWER_Teleport & LevelData.dataObjectsLayer[GlobalData.boardX,GlobalData.boardY] != "0-0-0-1-0-0-0-0" ||
				GlobalData.POWER_Teleport & LevelData.dataTilesLayer[GlobalData.boardX,GlobalData.boardY]){
				// & binds tighter than ||, so the condition above reads as (teleport and the
				// object code differs) or (teleport and a tile is set). Any teleport onto such a
				// cell only plays this sound.
				AudioController.Play("NotGood");
			}
			else if (LevelData.dataObjectsLayer[GlobalData.boardX,GlobalData.boardY] == "0-0-0-1-0-0-0-0" & !LevelData.dataDarksLayer[GlobalData.boardX,GlobalData.boardY] 
				& !LevelData.dataTilesLayer[GlobalData.boardX,GlobalData.boardY] & !cantRun & pathFound!=null ) {

				// The plain walk needs the target to carry the same object code the teleport test
				// uses, be neither dark nor tiled, allow running, and have a path. The loop covers
				// indices 1 through toMoveNumbers inclusive: with 3 it steps 1, 2, 3, and
				// FinishMovePlayer fires at i==3 when moreThanOne is set. The body always runs at
				// least once, and monsters move after every step.
				do{

					// IF FOUND POISON ON PATH
					TestPoison(1);
					//IF PATH IS ARRIVING TO A MOB
					 if(LevelData.dataObjectsLayer[aPathX[i],aPathY[i]].Substring(0,3).ToString()=="MOB"){
						// A path cell whose object code starts with MOB turns that step into an
						// attack there instead of a move.
						StartAttack((int)aPathX[i],(int)aPathY[i]);
					}


					//IF PATH IS ARRIVING TO AN ITEM
					else {
						movePosition((int)aPathX[i],(int)aPathY[i]);
						if(moreThanOne & i==toMoveNumbers){
							FinishMovePlayer(smoothMove);
						}

						TestWater(aPathX[i],aPathY[i],1);
						ShowDamages();
					}
					i++;
					MoveMonsters();
					// Returning here skips the retrace and the WaitForButtonUp at the end of click
					// handling.
					if(attackMe){return;}
				}
				while(i<=toMoveNumbers & !mobAttakeMe);
				TracePath();
			}


			//ON FIRE!!!!! ;) 
			else if(LevelData.dataSpecialTilesLayer[GlobalData.boardX,GlobalData.boardY]==2 && !inFight)
			{
				// A cell with special tile value 2 is handled only outside a fight.
				if(!GlobalData.IceSpell)
				{
					// This loop stops one cell short (i < toMoveNumbers): with toMoveNumbers 3 it
					// steps on indices 1 and 2. The block below then makes the last step onto the
					// clicked cell after TestFire and putOnFirePlayer.
					do
					{
						TestPoison(1);
						movePosition((int)aPathX[i],(int)aPathY[i]);
						TestWater((int)aPathX[i],(int)aPathY[i],1);
						ShowDamages();
						MoveMonsters();
						i++;

						if(attackMe){return;}
					}
					while(i<toMoveNumbers & !mobAttakeMe);
					if(!mobAttakeMe)
					{


						TestPoison(1); 
						TestFire(0);
						putOnFirePlayer();
						movePosition(GlobalData.boardX,GlobalData.boardY);
						if(moreThanOne){
							FinishMovePlayer(smoothMove);
						}
						ShowDamages();
						MoveMonsters();

					}
					TracePath();
				}

				//PUT OUT!!!!! ;)
				else{
					// With IceSpell the clicked cell's object code is rewritten and stopFire is
					// called. The player does not move, but monsters still take their turn.
					LevelData.dataObjectsLayer[GlobalData.boardX,GlobalData.boardY] = "0-0-0-1-0-0-0-0";
					stopFire(GlobalData.boardX,GlobalData.boardY);
					MoveMonsters();

				}

			}
			//IF TAPPED A MOB
			else if(indexValues[0]=="MOB"& indexValues[1]=="7" & !LevelData.dataDarksLayer[GlobalData.boardX,GlobalData.boardY] & pathFound!=null 
					&attackResolved&!finishingFight){
				// For a type-7 mob, the cell's tile flag is cleared, its world marker unset and
				// the quad tiles redrawn before StartAttack. If the player's move cell equals the
				// path's first entry, the attack starts at once. Otherwise the player walks to one
				// cell short and attacks only if no mob attack interrupted the walk.
				if (GlobalData.PlayerMoveX == aPathX[0] && GlobalData.PlayerMoveY == aPathY[0]) {

					TestPoison(1);
					ShowDamages();

					// Click attacks on type-7 mobs set attackClicked and mobInWall to true; the
					// keyboard type-7 branches clear attackClicked instead.
					attackClicked=true;
					mobInWall=true;
					LevelData.dataTilesLayer[GlobalData.boardX,GlobalData.boardY]=false;
					world.MarkPosition(new Point3D(GlobalData.boardX,GlobalData.boardY,0),false);
					EraseQuadTiles(GlobalData.boardX,GlobalData.boardY);
					DrawQuadTiles(GlobalData.boardX,GlobalData.boardY);
					StartAttack(GlobalData.boardX,GlobalData.boardY);

				} else {
					do{
						TestPoison(1);
						movePosition((int)aPathX[i],(int)aPathY[i]);
						TestWater((int)aPathX[i],(int)aPathY[i],1);
						ShowDamages();
						MoveMonsters();
						i++;

						if(attackMe){return;}
					}
					while(i<toMoveNumbers & !mobAttakeMe);
					if(!mobAttakeMe){

						TestPoison(1);
						ShowDamages(); 

						attackClicked=true;
						mobInWall=true;
						LevelData.dataTilesLayer[GlobalData.boardX,GlobalData.boardY]=false;
						world.MarkPosition(new Point3D(GlobalData.boardX,GlobalData.boardY,0),false);
						EraseQuadTiles(GlobalData.boardX,GlobalData.boardY);
						DrawQuadTiles(GlobalData.boardX,GlobalData.boardY);
						StartAttack(GlobalData.boardX,GlobalData.boardY);
						MoveMonsters();
					}
					TracePath();
				}
			}

			else if(indexValues[0]=="MOB"& indexValues[1]!="8" & indexValues[1]!="9" & !LevelData.dataDarksLayer[GlobalData.boardX,GlobalData.boardY] 
					&pathFound!=null &attackResolved & GlobalData.PowerSpell&!finishingFight){

				// With PowerSpell active, any mob except types 8 and 9 receives the active power
				// instead of a normal attack. The type-7 branch above still takes precedence.
				GoActivePower(GlobalData.boardX,GlobalData.boardY);

			}
			//IF IS A MOB IS ATTACK	
			else if(indexValues[0]=="MOB" & !LevelData.dataDarksLayer[GlobalData.boardX,GlobalData.boardY] &pathFound!=null &attackResolved&!finishingFight){

				// The clicked cell becomes the first target; when cantRun is set, the attack goes
				// to the stored MOB_LOCX/MOB_LOCY instead of this cell.
				int targetX=GlobalData.boardX;
				int targetY=GlobalData.boardY;



				//IF IS IN ONE SQUARE RUN
				if(cantRun){StartAttack(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);}
				else{
					
					mobOnHunt=false;
					// Finds the clicked mob by location. The last match wins, and with no match
					// numMob keeps whatever value it had before.
					for(int n=0;n<listMonsters.Count;n++){
						if(listMonsters[n].locX==targetX & listMonsters[n].locY==targetY){
							numMob=n;
						}
					}
					// A mob in state 3 sets mobOnHunt.
					if(listMonsters[numMob].mobState==3){
						mobOnHunt=true;
					}
					inRange = false;
					// The step limit is copied once, so the loop bound keeps its value from entry.
					int toMove2=toMoveNumbers;
					do{
						//MIRAR EN LA LISTA PARA LA MOB SI ESTA EN RANGO	

						if(LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]>aPathX.Count-1){
							// If the class's range exceeds the path's last index, the whole path
							// from i is scanned; otherwise only the window i..i+range is scanned.
							// Example: range 2, i 1 and Count 6 give 2 > 5 false, so indices 1, 2
							// and 3 are checked.
							for(int k=0+i;k<=aPathX.Count-1;k++){
								if(aPathX[k]==listMonsters[numMob].locX & aPathY[k]==listMonsters[numMob].locY ){
									inRange=true;
									posAttX=aPathX[k];
									posAttY=aPathY[k];
								}
							}
						}

						else{
							for(int j2=i;j2<=i+LevelData.playerRange[GlobalData.PLAYER_CLASSNUM];j2++){
								// & binds tighter than &&, so the count test guards both index
								// reads.
								if(j2 < aPathX.Count &&aPathX[j2]==listMonsters[numMob].locX &
								  aPathY[j2]==listMonsters[numMob].locY ){
									inRange=true;
									posAttX=aPathX[j2];
									posAttY=aPathY[j2];
								}
							}
						}

						//ATTACK NOW				
						if(inRange & (GlobalData.PlayerPosX == aPathX[aPathX.Count-1] ||
							GlobalData.PlayerPosY ==aPathY[aPathX.Count-1]) ){
							// The attack fires only when the mob is in range and the player shares
							// the X or the Y of the path's last entry. The board target then moves
							// to the matching path cell and the path is retraced before
							// StartAttack.
							attackClicked=true;
							GlobalData.boardX=posAttX;
							GlobalData.boardY=posAttY;
							TracePath();
							inRange=false;
							StartAttack(posAttX,posAttY);
							break;
						}


						//OK LETS RUN
						TestPoison(1);
						movePosition((int)aPathX[i],(int)aPathY[i]);
						TestWater((int)aPathX[i],(int)aPathY[i],1);
						ShowDamages();
						MoveMonsters();

						// After monsters move, the board target follows the mob's current cell.
						// The path indices still come from the trace made before the loop.
						GlobalData.boardX=listMonsters[numMob].locX;
						GlobalData.boardY=listMonsters[numMob].locY;
						targetX=GlobalData.boardX;
						targetY=GlobalData.boardY;
						// The loop bound is inclusive, so up to toMove2 steps are taken unless the
						// attack breaks out or mobAttakeMe ends the walk.
						i++;

						if(attackMe){return;}

					}while(i<=toMove2 & !mobAttakeMe);
				}
			}

			//IF TAPPED AN ITEM
			else if(indexValues[0]=="ITEM" & !LevelData.dataDarksLayer[GlobalData.boardX,GlobalData.boardY] & !cantRun & pathFound!=null){

				//USE TRAP DESTROY SPELL
				if(GlobalData.WallSpell & indexValues[1]=="8" & (GlobalData.PLAYER_CLASSNUM==2 || GlobalData.seeTRAPS)){
					// With WallSpell, a trap item is destroyed without the player moving when its
					// class matches the trap type (8 with class 2, 10 with class 1, 9 with class
					// 3) or seeTRAPS is set.
					DestroyItem(GlobalData.boardX,GlobalData.boardY);
					StartCoroutine(WaitForButtonUp());
					MoveMonsters();
				}
				else if(GlobalData.WallSpell & indexValues[1]=="10" & (GlobalData.PLAYER_CLASSNUM==1 || GlobalData.seeTRAPS)){
					DestroyItem(GlobalData.boardX,GlobalData.boardY);
					StartCoroutine(WaitForButtonUp());
					MoveMonsters();
				}
				else if(GlobalData.WallSpell & indexValues[1]=="9" & (GlobalData.PLAYER_CLASSNUM==3 || GlobalData.seeTRAPS)){
					DestroyItem(GlobalData.boardX,GlobalData.boardY);
					StartCoroutine(WaitForButtonUp());
					MoveMonsters();
				}


				//OK NORMAL TAPPED ON ITEM
				else if(GlobalData.boardX==aPathX[1] && GlobalData.boardY==aPathY[1]){
					// The target equals the first path step, so the item is taken directly with no
					// movePosition.
					TestPoison(1);
					TestWater(GlobalData.boardX,GlobalData.boardY,1);
					takeItem(GlobalData.boardX,GlobalData.boardY);
					ShowDamages();
				}
				//OTHERWISE IF ITEM IS FARAWAY
				else{
					// Walks to one cell short of the item, then takes it only if no mob attack
					// intervened.
					do{
						TestPoison(1);
						movePosition((int)aPathX[i],(int)aPathY[i]);
						TestWater((int)aPathX[i],(int)aPathY[i],1);
						ShowDamages();
						MoveMonsters();
						i++;

						if(attackMe){return;}


					}while(i<toMoveNumbers & !mobAttakeMe);
					if(!mobAttakeMe){
						takeItem(GlobalData.boardX,GlobalData.boardY);
						ShowDamages();
					}
					TracePath();	
				}
			}

			//TAP CENTER	
			else if(indexValues[0]=="PLAYER" & !cantRun & pathFound!=null){
				// Clicking the player's own cell plays a sound and passes a turn: mob status is
				// checked and monsters move.
				AudioController.Play("Toggle");
				TestMobStatus();
				MoveMonsters();

			}
			//OTHERWISE IF WALL IN THE WAY
			else if(LevelData.dataTilesLayer[GlobalData.boardX,GlobalData.boardY] & !LevelData.dataDarksLayer[GlobalData.boardX,GlobalData.boardY] & !cantRun & pathFound!=null){
				// Without WallSpell an adjacent wall is broken in place and a distant one is
				// walked to first. With WallSpell the wall is destroyed from range without moving.
				if(!GlobalData.WallSpell && GlobalData.boardX==aPathX[1] && GlobalData.boardY==aPathY[1])
				{
					TestPoison(1);
					TestWater(GlobalData.boardX,GlobalData.boardY,1);
					destroyWall(GlobalData.boardX,GlobalData.boardY);
					ShowDamages();
				}
				else if(!GlobalData.WallSpell){ 
					do
					{
						// In this loop movePosition comes before TestPoison, the reverse of the
						// other walk loops.
						movePosition((int)aPathX[i],(int)aPathY[i]);
						TestPoison(1);
						TestWater((int)aPathX[i],(int)aPathY[i],1);
						ShowDamages();
						MoveMonsters();
						i++;

						if(attackMe){return;}
					}
					while(i<toMoveNumbers & !mobAttakeMe);

					if(!mobAttakeMe)
					{

						TestPoison(1);
						TestWater(GlobalData.boardX,GlobalData.boardY,1);
						destroyWall(GlobalData.boardX,GlobalData.boardY);
						ShowDamages();
						MoveMonsters();
					}
					TracePath();
				}
				else if(GlobalData.WallSpell){
					destroyWall(GlobalData.boardX,GlobalData.boardY); 
					MoveMonsters();
				}

			}

			// Started for every click that did not return early.
			StartCoroutine (WaitForButtonUp());
		}
		//ZOOM CONTROLS
		if(Input.GetAxis("Mouse ScrollWheel")<0 || Input.GetButton("ZoomMinus")){
			// Zoom out moves zoomState 0 → 1 → 2, and ZoomFactor, ChangeRatio and pixelSize change
			// together (1/64/1, 0.75/48/1.333, 0.5/32/2), with pixelSize the reciprocal of
			// ZoomFactor. State 1 is tested before state 0 and each block returns, so state 0
			// stops at 1 in this call instead of going straight to 2.
			if(GlobalData.zoomState==1){
				ChangeRatio(32);
				TCAM.ZoomFactor=0.5F;
				GlobalData.zoomState=2;
				pixelSize=2F;
				CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
				StartCoroutine (WaitForCamera());
				return;
			}
		}
		if(Input.GetAxis("Mouse ScrollWheel")<0 || Input.GetButton("ZoomMinus")){
			if(GlobalData.zoomState==0){
				ChangeRatio(48);
				TCAM.ZoomFactor=0.75f;

				pixelSize=1.333f;
				GlobalData.zoomState=1;
				CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
				StartCoroutine (WaitForCamera());
				return;
			}
		}

		if (Input.GetAxis ("Mouse ScrollWheel")>0 || Input.GetButton("ZoomPlus"))
		{
			// Zoom in mirrors this: state 2 is tested before state 1, so state 2 stops at 1 in
			// this call. Each return also skips the camera, move and hotkey handling below.
			if(GlobalData.zoomState==2){
				TCAM.ZoomFactor=0.75f;

				pixelSize=1.333f;
				GlobalData.zoomState=1;
				CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
				ChangeRatio(48);
				StartCoroutine (WaitForCamera());
				return;
			}
		}
		if (Input.GetAxis ("Mouse ScrollWheel")>0 || Input.GetButton("ZoomPlus"))
		{
			if(GlobalData.zoomState==1){
				TCAM.ZoomFactor=1F;

				pixelSize=1F;
				GlobalData.zoomState=0;
				CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
				ChangeRatio(64);
				StartCoroutine (WaitForCamera());
				return;
			}
		}


		//ORIGINAL MOVE MOUSE WITH KEYBOARD
		if(Input.GetButton("CenterCamera")){

			// CenterCamera heads the else-if chain and, like Cancel, is not gated by cantHitKey.
			CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
			StartCoroutine (WaitForKeyUp("CenterCamera"));

		}
		else if((Input.GetButton("Fire2") || Input.GetButton("PanCamera") || Input.GetButton("Fire3")) & !cantHitKey){
			// The limit compares the player's pixel X (PlayerPosX*64) minus BasePosX with the
			// right margin scaled by pixelSize. Example: PlayerPosX 10 and BasePosX -100 give 740.
			// Each right pan lowers BasePosX by 64 and so raises that value by 64, and panning
			// stops once it is no longer below (Screen.width-UIRatio2)*pixelSize. The test runs
			// before the change, so the last pan can pass the limit by up to 64.
			if(Input.GetAxis("Horizontal")>0 && GlobalData.PlayerPosX*64-GlobalData.BasePosX< (Screen.width-UIRatio2)*pixelSize){
				// The horizontal and vertical axes are tested independently, so one call can pan
				// on both.
				GlobalData.BasePosX= newX-xFactor ;
				// Every camera target built here keeps z at -500.
				newCamPosition = new Vector3((float)GlobalData.BasePosX,(float)GlobalData.BasePosY , (float)-500);
				MoveToPosition2(newCamPosition,smoothMove);
			}
			if(Input.GetAxis("Horizontal")<0 && GlobalData.PlayerPosX*64-GlobalData.BasePosX> (UIRatio)*pixelSize  ){
				GlobalData.BasePosX= newX+xFactor ;
				newCamPosition = new Vector3((float)GlobalData.BasePosX,(float)GlobalData.BasePosY , (float)-500);
				MoveToPosition2(newCamPosition,smoothMove);
			}
			// Vertical limits use UIRatio on both sides, while the horizontal right limit uses
			// UIRatio2.
			if(Input.GetAxis("Vertical")>0 && GlobalData.PlayerPosY*64-GlobalData.BasePosY<(Screen.height-UIRatio)*pixelSize){

				GlobalData.BasePosY= newY-xFactor ;
				newCamPosition = new Vector3((float)GlobalData.BasePosX,(float)GlobalData.BasePosY , (float)-500);
				MoveToPosition2(newCamPosition,smoothMove);
			}
			if(Input.GetAxis("Vertical")<0 && GlobalData.PlayerPosY*64-GlobalData.BasePosY>(UIRatio)*pixelSize ){
				GlobalData.BasePosY= newY+xFactor ;
				newCamPosition = new Vector3((float)GlobalData.BasePosX,(float)GlobalData.BasePosY , (float)- 500);
				MoveToPosition2(newCamPosition,smoothMove);
			}

		}else if(Input.GetButton("PanRight") & !cantHitKey && GlobalData.PlayerPosX*64-GlobalData.BasePosX< (Screen.width-UIRatio2)*pixelSize){

			// The Pan buttons use the same limits and 64-unit step as the axes, but they are
			// exclusive: one direction per call.
			GlobalData.BasePosX= newX-xFactor ;
			newCamPosition = new Vector3((float)GlobalData.BasePosX,(float)GlobalData.BasePosY , (float)-500);
			MoveToPosition2(newCamPosition,smoothMove);


		}
		else if(Input.GetButton("PanLeft") & !cantHitKey && GlobalData.PlayerPosX*64-GlobalData.BasePosX> (UIRatio)*pixelSize  ){


			GlobalData.BasePosX= newX+xFactor ;
			newCamPosition = new Vector3((float)GlobalData.BasePosX,(float)GlobalData.BasePosY , (float)-500);
			MoveToPosition2(newCamPosition,smoothMove);


		}else if(Input.GetButton("PanUp") & !cantHitKey && GlobalData.PlayerPosY*64-GlobalData.BasePosY<(Screen.height-UIRatio)*pixelSize){

			GlobalData.BasePosY= newY-xFactor ;
			newCamPosition = new Vector3((float)GlobalData.BasePosX,(float)GlobalData.BasePosY , (float)-500);
			MoveToPosition2(newCamPosition,smoothMove);


		}
		else if(Input.GetButton("PanDown") & !cantHitKey && GlobalData.PlayerPosY*64-GlobalData.BasePosY>(UIRatio)*pixelSize ){
			GlobalData.BasePosY= newY+xFactor ;
			newCamPosition = new Vector3((float)GlobalData.BasePosX,(float)GlobalData.BasePosY , (float)- 500);
			MoveToPosition2(newCamPosition,smoothMove);

		}
		else if(Input.GetButton("Up") && !cantHitKey & attackResolved){

			// Direction keys act on the neighbouring cell: Up is PlayerPosY+1, Down PlayerPosY-1,
			// Right PlayerPosX+1, Left PlayerPosX-1. WaitForKeyUp2 starts first, and testValues
			// classifies the neighbour before indexValues is read.
			StartCoroutine (WaitForKeyUp2("Up"));
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;
			testValues(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1);
			// A free cell is not tiled, has the matching object code, and running is allowed.
			if(!LevelData.dataTilesLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY+1] && LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY+1] == "0-0-0-1-0-0-0-0" && !cantRun)
			{
				TestPoison(1);
				TestWater(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1,1);
				movePosition(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1);
				ShowDamages();
				MoveMonsters();
			}
			else if(indexValues[0]=="MOB" &&!LevelData.dataDarksLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY+1]&attackResolved &
					 GlobalData.PowerSpell&!finishingFight){
				// For Up, Right and Left the PowerSpell branch is tested before the type-7 branch.
				// Down tests them the other way round, so there a type-7 mob under PowerSpell goes
				// through the type-7 branch.
				GlobalData.boardX = GlobalData.PlayerPosX;
				GlobalData.boardY = GlobalData.PlayerPosY+1;
				GlobalData.MOB_LOCX = GlobalData.boardX;
				GlobalData.MOB_LOCY = GlobalData.boardY;

				GoActivePower(GlobalData.boardX,GlobalData.boardY);
			}
			else if(indexValues[0]=="MOB" && indexValues[1]=="7"&&!finishingFight){
				GlobalData.boardX = GlobalData.PlayerPosX;
				GlobalData.boardY = GlobalData.PlayerPosY+1;
				GlobalData.MOB_LOCX = GlobalData.boardX;
				GlobalData.MOB_LOCY = GlobalData.boardY;
				LevelData.dataTilesLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY+1]=false;
				world.MarkPosition(new Point3D(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1,0),false);
				EraseQuadTiles(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1);
				DrawQuadTiles(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1);
				// Keyboard attacks clear attackClicked, while click attacks set it.
				attackClicked = false;
				StartAttack(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1);
			}


			else if(LevelData.dataTilesLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY+1] && GlobalData.PlayerPosY<GlobalData.ROWS-2 && !cantRun)
			{
				// The wall test above keeps the outer edge intact: with ROWS 20, PlayerPosY < 18
				// limits broken walls to row 17 at most, so the top two rows stay. Down, Right and
				// Left use PlayerPosY > 1, PlayerPosX < COLUMNS-2 and PlayerPosX > 1 in the same
				// way. Poison and damage apply only without WallSpell, and only Up leaves out
				// TestFire here.
				if(!GlobalData.WallSpell)
				{
					TestPoison(1);
					ShowDamages();
				}
				destroyWall(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1);
				TestWater(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1,1);
				MoveMonsters();
			}
			else if(indexValues[0]=="MOB"&&!finishingFight){
				// While cantRun holds, any mob key press attacks the stored MOB_LOCX/MOB_LOCY
				// rather than the pressed neighbour.
				if(cantRun){
					attackClicked=false;
					GlobalData.boardX = GlobalData.MOB_LOCX;
					GlobalData.boardY = GlobalData.MOB_LOCY;
					StartAttack(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);
				}
				else{
					GlobalData.boardX = GlobalData.PlayerPosX;
					GlobalData.boardY = GlobalData.PlayerPosY+1;
					GlobalData.MOB_LOCX = GlobalData.boardX;
					GlobalData.MOB_LOCY = GlobalData.boardY;
					attackClicked=false;
					StartAttack(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1);
				}
			}
			else if(indexValues[0]=="ITEM" && !cantRun){
				TestPoison(1);
				TestWater(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1,1);
				takeItem(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1);
				ShowDamages();
				MoveMonsters();
			}


			//TEST IF FIRE
			else if(LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY+1]==2 &&!inFight){
				// Without IceSpell the player is set on fire before moving into the cell.
				if(!GlobalData.IceSpell)
				{
					TestPoison(1);
					putOnFirePlayer();
					movePosition(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1);
					ShowDamages();
					MoveMonsters();
				}
				//PUT OUT FIRE!
				else{
					// The put-out step writes to the neighbouring cell in the pressed direction.
					LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY+1] = "0-0-0-1-0-0-0-0";
					stopFire(GlobalData.PlayerPosX,GlobalData.PlayerPosY+1);
					MoveMonsters();
				}

			}
		}
		else if(Input.GetButton("Down") && !cantHitKey & attackResolved){
			StartCoroutine (WaitForKeyUp2("Down"));
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;
			testValues(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1);
			if(!LevelData.dataTilesLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY-1] && LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY-1] == "0-0-0-1-0-0-0-0" && !cantRun)
			{	
				TestPoison(1);
				TestWater(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1,1);
				movePosition(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1);
				ShowDamages();
				MoveMonsters();
			}
			else if(indexValues[0]=="MOB" && indexValues[1]=="7"&&!finishingFight){
				GlobalData.boardX = GlobalData.PlayerPosX;
				GlobalData.boardY = GlobalData.PlayerPosY-1;
				GlobalData.MOB_LOCX = GlobalData.boardX;
				GlobalData.MOB_LOCY = GlobalData.boardY;
				LevelData.dataTilesLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY-1]=false;
				world.MarkPosition(new Point3D(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1,0),false);
				EraseQuadTiles(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1);
				DrawQuadTiles(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1);
				attackClicked = false;
				StartAttack(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1);
			}

			else if(indexValues[0]=="MOB" &&!LevelData.dataDarksLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY-1]&attackResolved &
					GlobalData.PowerSpell&!finishingFight){
				GlobalData.boardX = GlobalData.PlayerPosX;
				GlobalData.boardY = GlobalData.PlayerPosY-1;
				GlobalData.MOB_LOCX = GlobalData.boardX;
				GlobalData.MOB_LOCY = GlobalData.boardY;
				GoActivePower(GlobalData.boardX,GlobalData.boardY);
			}

			else if(LevelData.dataTilesLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY-1] && GlobalData.PlayerPosY>1 && !cantRun)

			{
				if(!GlobalData.WallSpell)
				{
					TestPoison(1);
					TestFire(1);
					ShowDamages();
				}
				destroyWall(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1);
				TestWater(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1,1);

				MoveMonsters();
			}
			else if(indexValues[0]=="MOB"&&!finishingFight){
				if(cantRun){
					GlobalData.boardX = GlobalData.MOB_LOCX;
					GlobalData.boardY = GlobalData.MOB_LOCY;
					attackClicked=false;
					StartAttack(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);
				}
				else{
					GlobalData.boardX = GlobalData.PlayerPosX;
					GlobalData.boardY = GlobalData.PlayerPosY-1;
					GlobalData.MOB_LOCX = GlobalData.boardX;
					GlobalData.MOB_LOCY = GlobalData.boardY;
					attackClicked=false;
					StartAttack(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1);
				}
			}

			else if(indexValues[0]=="ITEM" && !cantRun){
				TestPoison(1);
				TestWater(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1,1);
				takeItem(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1);
				ShowDamages();
				MoveMonsters();
			}

			//IF FIRE
			else if(LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY-1]==2 &&!inFight){
				//ON FIRE!!! ;)
				if(!GlobalData.IceSpell)
				{
					TestPoison(1);
					putOnFirePlayer();
					movePosition(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1);
					ShowDamages();
					MoveMonsters();
				}

				//PUT OUT FIRE!!! ;)
				else{
					LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY-1] = "0-0-0-1-0-0-0-0";
					stopFire(GlobalData.PlayerPosX,GlobalData.PlayerPosY-1);
					MoveMonsters();
				}

			}
		}
		else if(Input.GetButton("Right") && !cantHitKey & attackResolved){
			StartCoroutine (WaitForKeyUp2("Right"));
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;
			testValues(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY);
			if(!LevelData.dataTilesLayer[GlobalData.PlayerPosX+1,GlobalData.PlayerPosY] && LevelData.dataObjectsLayer[GlobalData.PlayerPosX+1,GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0" && !cantRun)
			{
				TestPoison(1);
				TestWater(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY,1);
				movePosition(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY);
				ShowDamages();
				MoveMonsters();
			}
			else if(indexValues[0]=="MOB" &&!LevelData.dataDarksLayer[GlobalData.PlayerPosX+1,GlobalData.PlayerPosY]&attackResolved &
					GlobalData.PowerSpell&!finishingFight){
				GlobalData.boardX = GlobalData.PlayerPosX+1;
				GlobalData.boardY = GlobalData.PlayerPosY;
				GlobalData.MOB_LOCX = GlobalData.boardX;
				GlobalData.MOB_LOCY = GlobalData.boardY;
				GoActivePower(GlobalData.boardX,GlobalData.boardY);
			}
			else if(indexValues[0]=="MOB" && indexValues[1]=="7"&&!finishingFight){
				GlobalData.boardX = GlobalData.PlayerPosX+1;
				GlobalData.boardY = GlobalData.PlayerPosY;
				GlobalData.MOB_LOCX = GlobalData.boardX;
				GlobalData.MOB_LOCY = GlobalData.boardY;
				LevelData.dataTilesLayer[GlobalData.PlayerPosX+1,GlobalData.PlayerPosY]=false;
				world.MarkPosition(new Point3D(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY,0),false);
				EraseQuadTiles(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY);
				DrawQuadTiles(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY);
				attackClicked = false;
				StartAttack(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY);
			}
			else if(LevelData.dataTilesLayer[GlobalData.PlayerPosX+1,GlobalData.PlayerPosY] && GlobalData.PlayerPosX<GlobalData.COLUMNS-2 && !cantRun)
			{
				if(!GlobalData.WallSpell)
				{
					TestPoison(1);
					TestFire(1);
					ShowDamages();
				}
				destroyWall(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY);
				TestWater(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY,1);
				MoveMonsters();
			}
			else if(indexValues[0]=="MOB"&&!finishingFight){

				if(cantRun){
					attackClicked=false;
					GlobalData.boardX = GlobalData.MOB_LOCX;
					GlobalData.boardY = GlobalData.MOB_LOCY;
					StartAttack(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);
				}
				else{
					GlobalData.boardX = GlobalData.PlayerPosX+1;
					GlobalData.boardY = GlobalData.PlayerPosY;
					GlobalData.MOB_LOCX = GlobalData.boardX;
					GlobalData.MOB_LOCY = GlobalData.boardY;
					attackClicked=false;
					StartAttack(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY);
				}
			}

			else if(indexValues[0]=="ITEM" && !cantRun){
				TestPoison(1);
				TestWater(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY,1);
				takeItem(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY);
				ShowDamages();
				MoveMonsters();
			}
			//IF FIRE
			else if(LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX+1,GlobalData.PlayerPosY]==2 &&!inFight){
				//ON FIRE!! ;)
				if(!GlobalData.IceSpell)
				{
					TestPoison(1);
					putOnFirePlayer();
					movePosition(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY);
					ShowDamages();
					MoveMonsters();
				}
				//PUT OUT FIRE!! ;)
				else{
					LevelData.dataObjectsLayer[GlobalData.PlayerPosX+1,GlobalData.PlayerPosY] = "0-0-0-1-0-0-0-0";
					stopFire(GlobalData.PlayerPosX+1,GlobalData.PlayerPosY);
					MoveMonsters();
				}

			}
		}
		else if(Input.GetButton("Left") && !cantHitKey & attackResolved){
			StartCoroutine (WaitForKeyUp2("Left"));
			// Left calls testValues before saving the origin, while the other keys do it after;
			// both use the unchanged player position.
			testValues(GlobalData.PlayerPosX-1,GlobalData.PlayerPosY);
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;
			if(!LevelData.dataTilesLayer[GlobalData.PlayerPosX-1,GlobalData.PlayerPosY] && LevelData.dataObjectsLayer[GlobalData.PlayerPosX-1,GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0" && !cantRun)
			{
				TestPoison(1);
				TestWater(GlobalData.PlayerPosX-1,GlobalData.PlayerPosY,1);
				movePosition (GlobalData.PlayerPosX-1,GlobalData.PlayerPosY);
				ShowDamages();
				MoveMonsters();
			}
			else if(indexValues[0]=="MOB" &&!LevelData.dataDarksLayer[GlobalData.PlayerPosX-1,GlobalData.PlayerPosY]&attackResolved &
					GlobalData.PowerSpell&!finishingFight){
				GlobalData.boardX = GlobalData.PlayerPosX-1;
				GlobalData.boardY = GlobalData.PlayerPosY;
				GlobalData.MOB_LOCX = GlobalData.boardX;
				GlobalData.MOB_LOCY = GlobalData.boardY;
				GoActivePower(GlobalData.boardX,GlobalData.boardY);
			}

			else if(indexValues[0]=="MOB" && indexValues[1]=="7"&&!finishingFight){
				GlobalData.boardX = GlobalData.PlayerPosX-1;
				GlobalData.boardY = GlobalData.PlayerPosY;
				GlobalData.MOB_LOCX = GlobalData.boardX;
				GlobalData.MOB_LOCY = GlobalData.boardY;
				LevelData.dataTilesLayer[GlobalData.PlayerPosX-1,GlobalData.PlayerPosY]=false;
				world.MarkPosition(new Point3D(GlobalData.PlayerPosX-1,GlobalData.PlayerPosY,0),false);
				EraseQuadTiles(GlobalData.PlayerPosX-1,GlobalData.PlayerPosY);
				DrawQuadTiles(GlobalData.PlayerPosX-1,GlobalData.PlayerPosY);
				attackClicked = false;
				StartAttack(GlobalData.PlayerPosX-1,GlobalData.PlayerPosY);
			}

			else if(LevelData.dataTilesLayer[GlobalData.PlayerPosX-1,GlobalData.PlayerPosY] && GlobalData.PlayerPosX>1 && !cantRun)
			{
				if(!GlobalData.WallSpell)
				{
					TestPoison(1);
					TestFire(1);
					ShowDamages();
				}
				destroyWall(GlobalData.PlayerPosX-1,GlobalData.PlayerPosY);
				TestWater(GlobalData.PlayerPosX-1,GlobalData.PlayerPosY,1);
				MoveMonsters();
			}
			else if(indexValues[0]=="MOB"&&!finishingFight){
				if(cantRun){
					attackClicked=false;
					GlobalData.boardX = GlobalData.MOB_LOCX;
					GlobalData.boardY = GlobalData.MOB_LOCY;
					StartAttack(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);
				}
				else{
					GlobalData.boardX = GlobalData.PlayerPosX-1;
					GlobalData.boardY = GlobalData.PlayerPosY;
					GlobalData.MOB_LOCX = GlobalData.boardX;
					GlobalData.MOB_LOCY = GlobalData.boardY;
					attackClicked = false;
					StartAttack(GlobalData.PlayerPosX-1,GlobalData.PlayerPosY);
				}
			}

			else if(indexValues[0]=="ITEM" && !cantRun){
				TestPoison(1);
				TestWater(GlobalData.PlayerPosX-1,GlobalData.PlayerPosY,1);
				takeItem(GlobalData.PlayerPosX-1,GlobalData.PlayerPosY);
				ShowDamages();
				MoveMonsters();
			}
			//IF FIRE
			else if(LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX-1,GlobalData.PlayerPosY]==2 &&!inFight){
				//ON FIRE!! ;)
				if(!GlobalData.IceSpell)
				{
					TestPoison(1);
					putOnFirePlayer();
					movePosition(GlobalData.PlayerPosX-1,GlobalData.PlayerPosY);
					ShowDamages();
					MoveMonsters();
				}
				//PUT OUT FIRE!!
				else{
					LevelData.dataObjectsLayer[GlobalData.PlayerPosX-1,GlobalData.PlayerPosY] = "0-0-0-1-0-0-0-0";
					stopFire(GlobalData.PlayerPosX-1,GlobalData.PlayerPosY);
					MoveMonsters();
				}
			}
	}else if(Input.GetButton("Book1") && !cantHitKey && GlobalData.spellTaken>=1){

			// Hotkeys continue the same chain. Book1, Book2 and Book3 need spellTaken of at least
			// 1, 2 and 3, so Book3 needs all three.
			SpellDestroyWall();
			StartCoroutine (WaitForKeyUp("Book1"));
		}else if(Input.GetButton("Book2") && !cantHitKey && GlobalData.spellTaken>=2){

			SpellCureAll();
			StartCoroutine (WaitForKeyUp("Book2"));
		}else if(Input.GetButton("Book3") && !cantHitKey && GlobalData.spellTaken>=3){

			SpellIceBlast();
			StartCoroutine (WaitForKeyUp("Book3"));
		}else if(Input.GetButton("EatChicken") && !cantHitKey && GlobalData.chikenTaken>=1){

			UseChicken();
			StartCoroutine (WaitForKeyUp("EatChicken"));
		}else if(Input.GetButton("BreakCharm") && !cantHitKey && GlobalData.manaTaken>=1){

			UseMana();
			StartCoroutine (WaitForKeyUp("BreakCharm"));
		}else if(Input.GetButton("InstaPotion") && !cantHitKey && GlobalData.buyItem4){

			// InstaPotion depends on the buyItem4 flag rather than a count.
			DrinkHeal();
			StartCoroutine (WaitForKeyUp("InstaPotion"));
		}
		else if(Input.GetButton("Cancel")){

			// Cancel is not gated by cantHitKey, so it still opens the menu while other keys are
			// blocked.
			MainMenu();
			StartCoroutine (WaitForKeyUp("Cancel"));
		}
		else if(Input.GetButton("SavePoint") && !cantHitKey){

			SavePoint();
			StartCoroutine (WaitForKeyUp("SavePoint"));
		}
		else if(Input.GetButton("Help") && !cantHitKey ){
			Help();
			StartCoroutine (WaitForKeyUp("Help"));
		}
		else if (Input.GetButton("Power1") && !cantHitKey ){
			AltPower(1);
			StartCoroutine (WaitForKeyUp("Power1"));

		}
		else if (Input.GetButton("Power2") && !cantHitKey ){
			AltPower(2);
			StartCoroutine (WaitForKeyUp("Power2"));

		}
		else if (Input.GetButton("Power3") && !cantHitKey ){
			AltPower(3);
			StartCoroutine (WaitForKeyUp("Power3"));

		}
		else if (Input.GetButton("DicePower") && !cantHitKey ){
			LaunchSpell();
			StartCoroutine (WaitForKeyUp("DicePower"));
		}
		else if (Input.GetButton("ChooseDice") && !cantHitKey ){
			// Calls ChooseDiceSet(1) when setDiceChosen is 1 and ChooseDiceSet(2) for any other
			// value, including 0.
			if(GlobalData.setDiceChosen==1){
				ChooseDiceSet (1);}
			else{
				ChooseDiceSet (2);
			}
			StartCoroutine (WaitForKeyUp("ChooseDice"));
		}
	}
}
