/*
 * Resolves what happens when the player steps onto a board cell, and rebuilds 2×2 blocks of floor
 * tiles. takeItem is the main path: it reads the data of the cell being left and of the
 * destination, runs one branch chosen by the destination's object code, moves the player if the
 * cell can be entered, and then applies the per-code follow-up in a second switch. It shares
 * global state with the rest of the class through GlobalData, LevelData's string grid, the
 * objectsLayer and tilesLayer object grids, and fields such as moreThanOne and toGoTeleport. The
 * remaining methods rebuild tiles around a point, or clear questionAsk and load a scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public partial class GameManagerCAMPAIGN : MonoBehaviour {

	
	/// <summary>
	/// Handles a step onto (movex, movey). objectsLayer[movex, movey] must hold an object, because
	/// it is used before any branch. The first chain decides whether the cell can be entered and
	/// changes state for traps, doors, NPCs and pickups. The switch at the end then plays sounds,
	/// opens panels, applies boosts or queues teleports for the same code. It does this even when
	/// the move was refused.
	/// </summary>
	void takeItem(int movex,int movey)
	{
		
		
		// Set only by the code-33 branch. After the move it makes the new cell's data become a
		// wall entry and runs TestFire.
		bool FireAtacked = false;
		objectsLayer[movex,movey].SetActive(true);
		
		DestroyTagObjects("path");
		
		// Stays true unless the destination blocks the move. NPC codes 28–32 and doors opened
		// without a key set it false, and the player's position is then left unchanged.
		bool tileV = true;


		testValues(movex,movey);
		
		// Called while PlayerPosX/PlayerPosY still hold the cell being left, so indexTest
		// describes the old cell here. It is called again at the end for the new cell.
		testIndex(GlobalData.PlayerPosX, GlobalData.PlayerPosY);


		// Decides what the vacated cell keeps. ITEM entries with a number from 6 to 10 or 17 to
		// 23, and WALL entries with 2 or 3, are left in place. Any other entry is overwritten with
		// the fixed string below. int.Parse only runs when the type matches, because &&
		// short-circuits, so non-numeric fields on other types do not throw.
		if(indexTest[0] == "ITEM" && (int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10 ))
		{
			
		}
		else if(indexTest[0] == "ITEM" && (int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23 ))
		{
			
		}
		else if(indexTest[0] == "WALL" && (int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3 ))
		{

		}
		else
		{
			LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY] = "0-0-0-1-0-0-0-0";
		}



		// Codes 0–5 and key codes 12, 14 and 16 are ordinary pickups. The cell is marked as
		// holding the player, its object is tagged with a ZoomIcon, moved to z -5 and destroyed
		// one second later. The switch below applies the actual effect.
		if(values[1] < 6 || values[1]==12 || values[1]==14 || values[1] == 16)
		{		
			int movex2 = movex; 	
			int movey2 = movey;
			LevelData.dataObjectsLayer[movex2,movey2] = "PLAYER-0-1-0-0-0-0-0-0";
			GameObject otherTile = objectsLayer[movex2,movey2];
			ZoomIcon zoom = otherTile.AddComponent<ZoomIcon>();

			otherTile.transform.position = new Vector3 (otherTile.transform.position.x, otherTile.transform.position.y , -5);
			Destroy(otherTile, 1);
			world.MarkPosition(new Point3D(movex,movey,0),false);
		}
		else if(values[1] == 8)
		{
			// Code 8 lowers the attack bonus by 2, or by 1 with ResistWeakness, and recomputes the
			// total. Example: attack 10, equip 2, bonus 1 → 0 after a −1 step gives bonus_attack =
			// 12 × 0 / 100 = 0 and a total of 12. A bonus of −1 gives −1.2 and a total of 10.8.
			GlobalData.WEAKNESS_FORCE++;
			
			initFace();
			
			if(GlobalData.ResistWeakness)
			{					
				GlobalData.PLAYER_ATTACK_BONUS -=1;
			}
			else 
			{
				GlobalData.PLAYER_ATTACK_BONUS -=2;
			}
			
			float bonus_attack = (GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP)  * (GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
			GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + bonus_attack;
			
			UIManagerCAMPAIGN.Instance.WeaknessMalus();
			
			if(GlobalData.POWER_Vanish)
			{
				ResetPower();
			}
			
			world.MarkPosition(new Point3D(movex,movey,0),false);
			int movex2 = movex; 	
			int movey2 = movey;
			LevelData.dataObjectsLayer[movex2,movey2] = "PLAYER-0-1-0-0-0-0-0-0";
			GameObject otherTile = objectsLayer[movex2,movey2];
			ZoomIcon zoom = otherTile.AddComponent<ZoomIcon>();
			otherTile.transform.position = new Vector3 (otherTile.transform.position.x, otherTile.transform.position.y , -5);
			Destroy(otherTile, 1);
	
		}
		else if(values[1] == 9)
		{
			// DamageTraps is indexed by DUNGEON_MINIZONE − 1, so minizone 1 reads index 0.
			// Minizone must be at least 1. When life drops to 0 or below, KillType records the
			// cause but the step continues.
			GlobalData.PLAYER_LIFE -= LevelData.DamageTraps[GlobalData.DUNGEON_MINIZONE-1];
			GlobalData.statTotalReceive += LevelData.DamageTraps[GlobalData.DUNGEON_MINIZONE-1];
			world.MarkPosition(new Point3D(movex,movey,0),false);
			if(GlobalData.PLAYER_LIFE <= 0)GlobalData.KillType = 6;
			
			int movex2 = movex; 	
			int movey2 = movey;
			LevelData.dataObjectsLayer[movex2,movey2] = "PLAYER-0-1-0-0-0-0-0-0";
			
			GameObject otherTile = objectsLayer[movex2,movey2];
			ZoomIcon zoom = otherTile.AddComponent<ZoomIcon>();
			otherTile.transform.position = new Vector3 (otherTile.transform.position.x, otherTile.transform.position.y , -5);
			Destroy(otherTile, 1);
			if(GlobalData.POWER_Vanish)
			{
				ResetPower();
			}
		}
		else if(values[1] == 10)
		{
			// The index simplifies to 3 × (minizone − 1), so minizone 2 reads DamagePoison[3].
			// Damage is applied only when this strength exceeds the current POISON_POWER. A trap
			// of equal or lower strength deals no damage, but it still sets isPoisoned, raises
			// POISON_FORCE and resets POISON_ROUND below.
			int np = LevelData.DamagePoison[1 + (3*(GlobalData.DUNGEON_MINIZONE - 1)) - 1 ];
			if(np > GlobalData.POISON_POWER)
			{
				GlobalData.POISON_POWER = np;
				GlobalData.PLAYER_LIFE -= LevelData.DamageTrapsPoison[GlobalData.DUNGEON_MINIZONE-1];
				GlobalData.statTotalReceive += LevelData.DamageTrapsPoison[GlobalData.DUNGEON_MINIZONE-1];
				if(GlobalData.PLAYER_LIFE <= 0)GlobalData.KillType = 5;
				if(GlobalData.POWER_Vanish)
				{
					ResetPower();
				}
				
			}
			GlobalData.isPoisoned = true;
			GlobalData.POISON_FORCE++;
			
			initFace();
			
			GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;
			UIManagerCAMPAIGN.Instance.PoisonMalus();
			world.MarkPosition(new Point3D(movex,movey,0),false);
			int movex2 = movex; 	
			int movey2 = movey;
			LevelData.dataObjectsLayer[movex2,movey2] = "PLAYER-0-1-0-0-0-0-0-0";
			GameObject otherTile = objectsLayer[movex2,movey2];
			ZoomIcon zoom = otherTile.AddComponent<ZoomIcon>();
			otherTile.transform.position = new Vector3 (otherTile.transform.position.x, otherTile.transform.position.y , -5);
			Destroy(otherTile, 1);
	
		}
		else if(values[1] == 24 || values[1]==25 || values[1]==26)
		{
					
			int movex2 = movex; 	
			int movey2 = movey;
			LevelData.dataObjectsLayer[movex2,movey2] = "PLAYER-0-1-0-0-0-0-0-0";
			
			GameObject otherTile = objectsLayer[movex2,movey2];
			ZoomIcon zoom = otherTile.AddComponent<ZoomIcon>();

			otherTile.transform.position = new Vector3 (otherTile.transform.position.x, otherTile.transform.position.y , -5);
			Destroy(otherTile, 1);	
			world.MarkPosition(new Point3D(movex,movey,0),false);
			
			// Codes 24–26 clear the cell whether or not there is room. With InventoryFull true,
			// the item is not added and only the FireOff sound plays.
			if( GlobalData.InventoryFull == false )
			{
				AudioController.Play("PickItem");
				InventoryCAMPAIGN.Instance.AddItem(values[1],values[2]);
			}
			else
			{
				AudioController.Play("FireOff");
			}
		}
		else if(values[1] == 28)
		{
			// Codes 28–32 differ only in which Npc panel and text object open and which FillUpNpc
			// method runs. The player stays put, and npcx/npcy remember the NPC cell for later
			// use.
			AudioController.Play("Read");
			GlobalData.questionAsk = true;
			Npc1.SetActive(true);
			Npc1TXT.SetActive(true);
			UIHOLD.SetActive(false);
			EQUIPEHOLD.SetActive(false);

			FillUpNpc1(movex ,movey);	

			tileV = false;
			npcx = movex;
			npcy = movey;
			if(moreThanOne)FinishMovePlayer(smoothMove);
			
		}
		else if(values[1] == 29)
		{
			AudioController.Play("Read");
			GlobalData.questionAsk = true;
			Npc2.SetActive(true);
			Npc2TXT.SetActive(true);
			UIHOLD.SetActive(false);
			EQUIPEHOLD.SetActive(false);

			FillUpNpc2(movex ,movey);

			tileV = false;
			npcx = movex;
			npcy = movey;
			if(moreThanOne)FinishMovePlayer(smoothMove);
			
		}
		else if(values[1] == 30)
		{
			AudioController.Play("Read");
			GlobalData.questionAsk = true;
			Npc3.SetActive(true);
			Npc3TXT.SetActive(true);
			UIHOLD.SetActive(false);
			EQUIPEHOLD.SetActive(false);

			FillUpNpc3(movex ,movey);

			tileV = false;
			npcx = movex;
			npcy = movey;
			if(moreThanOne)FinishMovePlayer(smoothMove);
			
		}
		else if(values[1] == 31)
		{
			AudioController.Play("Read");
			GlobalData.questionAsk = true;
			Npc4.SetActive(true);
			Npc4TXT.SetActive(true);
			UIHOLD.SetActive(false);
			EQUIPEHOLD.SetActive(false);
			
			FillUpNpc4(movex ,movey);
			
			
			tileV = false;
			npcx = movex;
			npcy = movey;
			if(moreThanOne)FinishMovePlayer(smoothMove);
			
		}
		else if(values[1] == 32)
		{
			AudioController.Play("Read");
			GlobalData.questionAsk = true;
			Npc5.SetActive(true);
			Npc5TXT.SetActive(true);
			UIHOLD.SetActive(false);
			EQUIPEHOLD.SetActive(false);

			FillUpNpc5(movex ,movey);

			tileV = false;
			npcx = movex;
			npcy = movey;
			if(moreThanOne)FinishMovePlayer(smoothMove);
			
		}
		else if(values[1] == 33)
		{
			FireAtacked = true;
			CreateFire(movex,movey);
			
			
			int movex2 = movex; 	
			int movey2 = movey;
			LevelData.dataObjectsLayer[movex2,movey2] = "PLAYER-0-1-0-0-0-0-0-0";
			
			GameObject otherTile = objectsLayer[movex2,movey2];
			ZoomIcon zoom = otherTile.AddComponent<ZoomIcon>();
			
			otherTile.transform.position = new Vector3 (otherTile.transform.position.x, otherTile.transform.position.y , -5);
			Destroy(otherTile, 1);
		}
		else if(values[1] == 11)
		{
			// Door codes 11, 13 and 15 consume doorsKey[0], [1] and [2], matching pickups 12, 14
			// and 16. With allDOORS set, the door opens without spending a key. With no key, the
			// step is refused.
			if(GlobalData.doorsKey[0] > 0 || GlobalData.allDOORS)
			{
				if(!GlobalData.allDOORS)GlobalData.doorsKey[0] -- ;
				UIManagerCAMPAIGN.Instance.ShowKey(1);
				int movex2 = movex; 	
				int movey2 = movey;
				world.MarkPosition(new Point3D(movex,movey,0),false);
				AudioController.Play("OpenDoor");
				LevelData.dataObjectsLayer[movex2,movey2] = "PLAYER-0-1-0-0-0-0-0-0";
				
				GameObject otherTile = objectsLayer[movex2,movey2];
				ZoomIcon zoom = otherTile.AddComponent<ZoomIcon>();
				otherTile.transform.position = new Vector3 (otherTile.transform.position.x, otherTile.transform.position.y , -5);
				Destroy(otherTile, 1);
			}
			else
			{
				tileV = false;
			}
		}
		else if(values[1] == 13)
		{
			if(GlobalData.doorsKey[1] > 0 || GlobalData.allDOORS)
			{
				if(!GlobalData.allDOORS)GlobalData.doorsKey[1] -- ;
				UIManagerCAMPAIGN.Instance.ShowKey(2);
				int movex2 = movex; 	
				int movey2 = movey;
				world.MarkPosition(new Point3D(movex,movey,0),false);			
				AudioController.Play("OpenDoor");
				LevelData.dataObjectsLayer[movex2,movey2] = "PLAYER-0-1-0-0-0-0-0-0";
				
				GameObject otherTile = objectsLayer[movex2,movey2];
				ZoomIcon zoom = otherTile.AddComponent<ZoomIcon>();
				otherTile.transform.position = new Vector3 (otherTile.transform.position.x, otherTile.transform.position.y , -5);
				Destroy(otherTile, 1);
			}
			else
			{
				tileV = false;
			}
		}
		else if(values[1] == 15)
		{
			if(GlobalData.doorsKey[2] > 0 || GlobalData.allDOORS)
			{
				if(!GlobalData.allDOORS)GlobalData.doorsKey[2] -- ;
				UIManagerCAMPAIGN.Instance.ShowKey(3);
				int movex2 = movex; 	
				int movey2 = movey;
				world.MarkPosition(new Point3D(movex,movey,0),false);
					AudioController.Play("OpenDoor");
				LevelData.dataObjectsLayer[movex2,movey2] = "PLAYER-0-1-0-0-0-0-0-0";
				
				GameObject otherTile = objectsLayer[movex2,movey2];
				ZoomIcon zoom = otherTile.AddComponent<ZoomIcon>();
				otherTile.transform.position = new Vector3 (otherTile.transform.position.x, otherTile.transform.position.y , -5);
				Destroy(otherTile, 1);
			}
			else
			{
				tileV = false;
			}
		}
		
		
		// The position is committed before movePosition so that MoveCam, testQuadDark and the
		// closing testIndex all see the new cell. DOTween.Complete("HitPlayer") finishes any
		// running tween with that id first.
		if(tileV==true)
		{
			GlobalData.PlayerPosX = movex;
			GlobalData.PlayerPosY = movey;	
			DOTween.Complete("HitPlayer");
			// With moreThanOne set, FinishMovePlayer(smoothMove) runs right after the move, in the
			// same call.
			if(moreThanOne)
			{
				movePosition(movex,movey);									
				FinishMovePlayer(smoothMove);
								
			}
			else
			{
				movePosition(movex,movey);
			}

			MoveCam();
			testQuadDark();
			
			
			if(FireAtacked == true)
			{
				LevelData.dataObjectsLayer[movex,movey] = "WALL-2-0-0";
				
				TestFire(1);
			}
			
			UIManagerCAMPAIGN.Instance.UpdateLife();
			UIManagerCAMPAIGN.Instance.UpdateLifeBar();
			testIndex(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
		}
		else
		{
			// Reached for NPC cells as well as locked doors, so both play DoorClosed.
			AudioController.Play("DoorClosed");
			if(moreThanOne)FinishMovePlayer(smoothMove);
		}
		
		
		
		// Runs whether or not the move happened. It reads the same values[1] as the chain above.
		switch(values[1])
		{
			case 0 : 
				AudioController.Play("PickItem");
				UIManagerCAMPAIGN.Instance.TakeSpell();
				break;
			case 1 : 
				AudioController.Play("PickItem");
				UIManagerCAMPAIGN.Instance.TakeChicken();
				break;
			case 2 :
				AudioController.Play("PickItem");
				UIManagerCAMPAIGN.Instance.TakeManaCharm();
				break;
				
			case 3 : 
				AudioController.Play("PickItem");
				// Same percentage formula as the code-8 branch, but with +1. Example: attack 10,
				// equip 2, bonus 1 → 2 gives 12 × 20 / 100 = 2.4 and a total of 14.4.
				GlobalData.PLAYER_ATTACK_BONUS +=1;				
				float bonus_attack = (GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP)  * (GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
				GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + bonus_attack;
				
				UIManagerCAMPAIGN.Instance.TakeAttackBoost();
				break;
			case 4 : 
				AudioController.Play("PickItem");
				GlobalData.PLAYER_DEFENSE_BONUS +=1;				
				float bonus_defense = (GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP)  * (GlobalData.PLAYER_DEFENSE_BONUS * 10f) / 100f;
				GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP + bonus_defense;
				
				UIManagerCAMPAIGN.Instance.TakeDefenseBoost();
				break;
			case 5 : 
				AudioController.Play("PickItem");
				// Gold is capped at 999. For example, 950 + 80 = 1030 is clamped to 999.
				GlobalData.PLAYER_GOLD +=80;
				if( GlobalData.PLAYER_GOLD > 999 ) GlobalData.PLAYER_GOLD = 999;
				UIManagerCAMPAIGN.Instance.ShowOverGold();
				break;
			case 6 :
				// The temple, shop and panel cases open only while life is above zero.
				if(GlobalData.PLAYER_LIFE > 0)
				{
					AudioController.Play("Temple");
					GlobalData.questionAsk = true;
					UIManagerCAMPAIGN.Instance.ShowTemple();
				}
				break;
			case 7 : 
				if(GlobalData.PLAYER_LIFE > 0)
				{
					AudioController.Play("Shop");
					GlobalData.questionAsk = true;
					UIManagerCAMPAIGN.Instance.ShowShop();
				}
				break;
			case 8 : 
				// The gasp is skipped only when the class number matches this trap type and
				// seeTRAPS is set: class 2 for code 8, class 3 for code 9, class 1 for code 10. A
				// null AudioObject means nothing played, so no pitch is set.
				if(GlobalData.PLAYER_CLASSNUM != 2 || !GlobalData.seeTRAPS)
				{
					AudioObject aux = AudioController.Play("Gasp"+GlobalData.PLAYER_GENDER);
					if(aux != null) aux.audio.pitch =  AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
				}
				
				// AnimeHitPlayer, goPlaceEffect, toPlaySound and toModifLife are only written
				// here. Nothing in this method reads them back.
				AnimeHitPlayer = true;
				goPlaceEffect = 12;
				toPlaySound = 2;
				break;
			case 9 :				
				if(GlobalData.PLAYER_CLASSNUM != 3 || !GlobalData.seeTRAPS)
				{
					AudioObject aux = AudioController.Play("Gasp"+GlobalData.PLAYER_GENDER);
					if(aux != null) aux.audio.pitch =  AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
				}
				
				AnimeHitPlayer = true;
				// This is the same amount already subtracted from PLAYER_LIFE in the code-9 branch
				// above.
				toModifLife = LevelData.DamageTraps[GlobalData.DUNGEON_MINIZONE-1];
				goPlaceEffect = 11;
				toPlaySound = 3;	
				break;
			case 10 : 
				if(GlobalData.PLAYER_CLASSNUM != 1 || !GlobalData.seeTRAPS)
				{
					AudioObject aux = AudioController.Play("Gasp"+GlobalData.PLAYER_GENDER);
					if(aux != null) aux.audio.pitch =  AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
				}
				
				AnimeHitPlayer = true;
				goPlaceEffect = 13;
				toPlaySound = 4;
				toModifLife = LevelData.DamageTrapsPoison[GlobalData.DUNGEON_MINIZONE-1];
				break;
			case 12:
				AudioController.Play("PickItem");
				GlobalData.doorsKey[0]++;
				UIManagerCAMPAIGN.Instance.ShowKey(1);
				break;
			case 14:
				AudioController.Play("PickItem");
				GlobalData.doorsKey[1]++;
				UIManagerCAMPAIGN.Instance.ShowKey(2);
				break;
			case 16:
				AudioController.Play("PickItem");
				GlobalData.doorsKey[2]++;
				UIManagerCAMPAIGN.Instance.ShowKey(3);
				break;
			
			case 23 :
				if(GlobalData.PLAYER_LIFE > 0)
				{
					AudioController.Play("Read");
					UIManagerCAMPAIGN.Instance.ShowPanel(values[2]);
				}
				break;
			// Teleport pads in each pair lead to each other's target. Codes 17, 19 and 21 need the
			// B flag and go to targets 1, 3 and 5. Codes 18, 20 and 22 need the A flag and go to
			// 0, 2 and 4. With moreThanOne set, the jump is stored in toGoTeleport instead of
			// running now.
			case 17 : 
				toPlaySound = 5;
				if(teleport1B)
				{
					if(!moreThanOne)GoTeleport(1);
					else toGoTeleport = 1;
				}
				break;
			case 18 :
				toPlaySound = 5;
				if(teleport1A)
				{
					if(!moreThanOne)GoTeleport(0);
					else toGoTeleport = 0;
				}
				break;
			case 19 : 
				toPlaySound = 5;
				if(teleport2B)
				{
					if(!moreThanOne)GoTeleport(3);
					else toGoTeleport = 3;
				}
				break;
			case 20 : 
				toPlaySound = 5;
				if(teleport2A)
				{
					if(!moreThanOne)GoTeleport(2);
					else toGoTeleport = 2;
				}
				break;
			case 21 : 
				toPlaySound = 5;
				if(teleport3B)
				{
					if(!moreThanOne)GoTeleport(5);
					else toGoTeleport = 5;
				}
				break;
			case 22 : 
				toPlaySound = 5;
				if(teleport3A)
				{
					if(!moreThanOne)GoTeleport(4);
					else toGoTeleport = 4;
				}
				break;
			case 27 : 
				AudioController.Play("Teleport");
				GoTeleportNextLevel();
				break;
		}
		
		// Runs after every step, including refused ones.
		TestMobStatus();
	}
	
	/// <summary>
	/// Destroys the tile objects for the 2×2 cells from (quadX−1, quadY−1) to (quadX, quadY). These
	/// are the same cells that DrawQuadTiles fills, so erasing and then drawing rebuilds that
	/// block.
	/// </summary>
	void EraseQuadTiles(int quadX,int quadY)
	{
		for(int j=quadX-1;j<quadX+1;j++)
		{
			for(int k=quadY-1;k<quadY+1;k++)
			{
				Destroy(tilesLayer[j,k]);
			}
		}
	}
	
	
	
	/// <summary>
	/// For each cell in the same 2×2 block, reads the four corner flags (j,k), (j+1,k), (j,k+1) and
	/// (j+1,k+1) and instantiates the prefab for that pattern. quadX and quadY must be at least 1,
	/// and quadX+1 and quadY+1 must be inside dataTilesLayer. Tiles sit on a 64-unit grid centred
	/// at +32, so j = 3 is at x = 224.
	/// </summary>
	void DrawQuadTiles(int quadX,int quadY)
	{
		
		for(int j=quadX-1;j<quadX+1;j++)
		{
			for(int k=quadY-1;k<quadY+1;k++)
			{
				bool b1 = LevelData.dataTilesLayer[j,k];
				bool b2 = LevelData.dataTilesLayer[j+1,k];
				bool b3 = LevelData.dataTilesLayer[j,k+1];
				bool b4 = LevelData.dataTilesLayer[j+1,k+1];
				// Fifteen of the sixteen corner patterns have a prefab. Example: b1, b3 and b4
				// true with b2 false selects levelPrefabs[4]. When all four flags are false,
				// nothing is created and tilesLayer[j,k] keeps whatever it held.
				if(b1==true && b2==false && b3==true  && b4==true)
				{
					tilesLayer[j,k] = Instantiate (LevelData.levelPrefabs[4], transform.position, transform.rotation) as GameObject;
					tilesLayer[j,k].name = "tile_"+j+"_"+k;
					tilesLayer[j,k].transform.position = new Vector3 (j*64+32, k*64+32, GlobalData.calcZ(j,k));
					tilesLayer[j,k].tag = "tile";
				}
				else if(b1==false && b2==true && b3==true  && b4==true)
				{
					tilesLayer[j,k] = Instantiate (LevelData.levelPrefabs[5], transform.position, transform.rotation) as GameObject;
					tilesLayer[j,k].name = "tile_"+j+"_"+k;
					tilesLayer[j,k].transform.position = new Vector3 (j*64+32, k*64+32, GlobalData.calcZ(j,k)); 
					tilesLayer[j,k].tag = "tile";
				}
				else if(b1==true && b2==true && b3==false  && b4==true)
				{
					tilesLayer[j,k] = Instantiate (LevelData.levelPrefabs[6], transform.position, transform.rotation) as GameObject;
					tilesLayer[j,k].name = "tile_"+j+"_"+k;
					tilesLayer[j,k].transform.position = new Vector3 (j*64+32, k*64+32, GlobalData.calcZ(j,k)); 
					tilesLayer[j,k].tag = "tile";
				}
				else if(b1==true && b2==true && b3==true  && b4==false)
				{
					tilesLayer[j,k] = Instantiate (LevelData.levelPrefabs[7], transform.position, transform.rotation) as GameObject;
					tilesLayer[j,k].name = "tile_"+j+"_"+k;
					tilesLayer[j,k].transform.position = new Vector3 (j*64+32, k*64+32, GlobalData.calcZ(j,k)); 
					tilesLayer[j,k].tag = "tile";
				}
				else if(b1==false && b2==false && b3==true  && b4==false)
				{
					tilesLayer[j,k] = Instantiate (LevelData.levelPrefabs[2], transform.position, transform.rotation) as GameObject;
					tilesLayer[j,k].name = "tile_"+j+"_"+k;
					tilesLayer[j,k].transform.position = new Vector3 (j*64+32, k*64+32, GlobalData.calcZ(j,k)); 
					tilesLayer[j,k].tag = "tile";
				}
				else if(b1==false && b2==false && b3==false  && b4==true)
				{
					tilesLayer[j,k] = Instantiate (LevelData.levelPrefabs[1], transform.position, transform.rotation) as GameObject;
					tilesLayer[j,k].name = "tile_"+j+"_"+k;
					tilesLayer[j,k].transform.position = new Vector3 (j*64+32, k*64+32, GlobalData.calcZ(j,k)); 
					tilesLayer[j,k].tag = "tile";
				}
				else if(b1==false && b2==true && b3==false  && b4==false)
				{
					tilesLayer[j,k] = Instantiate (LevelData.levelPrefabs[0], transform.position, transform.rotation) as GameObject;
					tilesLayer[j,k].name = "tile_"+j+"_"+k;
					tilesLayer[j,k].transform.position = new Vector3 (j*64+32, k*64+32, GlobalData.calcZ(j,k)); 
					tilesLayer[j,k].tag = "tile";
				}
				else if(b1==true && b2==false && b3==false  && b4==false)
				{
					tilesLayer[j,k] = Instantiate (LevelData.levelPrefabs[3], transform.position, transform.rotation) as GameObject;
					tilesLayer[j,k].name = "tile_"+j+"_"+k;
					tilesLayer[j,k].transform.position = new Vector3 (j*64+32, k*64+32, GlobalData.calcZ(j,k)); 
					tilesLayer[j,k].tag = "tile";
				}
				
				
				else if(b1==true && b2==false && b3==true  && b4==false)
				{
					tilesLayer[j,k] = Instantiate (LevelData.levelPrefabs[8], transform.position, transform.rotation) as GameObject;
					tilesLayer[j,k].name = "tile_"+j+"_"+k;
					tilesLayer[j,k].transform.position = new Vector3 (j*64+32, k*64+32, GlobalData.calcZ(j,k)); 
					tilesLayer[j,k].tag = "tile";
				}
				else if(b1==false && b2==false && b3==true  && b4==true)
				{
					tilesLayer[j,k] = Instantiate (LevelData.levelPrefabs[9], transform.position, transform.rotation) as GameObject;
					tilesLayer[j,k].name = "tile_"+j+"_"+k;
					tilesLayer[j,k].transform.position = new Vector3 (j*64+32, k*64+32, GlobalData.calcZ(j,k)); 
					tilesLayer[j,k].tag = "tile";
				}
				else if(b1==false && b2==true && b3==false  && b4==true)
				{
					tilesLayer[j,k] = Instantiate (LevelData.levelPrefabs[10], transform.position, transform.rotation) as GameObject;
					tilesLayer[j,k].name = "tile_"+j+"_"+k;
					tilesLayer[j,k].transform.position = new Vector3 (j*64+32, k*64+32, GlobalData.calcZ(j,k)); 
					tilesLayer[j,k].tag = "tile";
				}
				else if(b1==true && b2==true && b3==false  && b4==false)
				{
					tilesLayer[j,k] = Instantiate (LevelData.levelPrefabs[11], transform.position, transform.rotation) as GameObject;
					tilesLayer[j,k].name = "tile_"+j+"_"+k;
					tilesLayer[j,k].transform.position = new Vector3 (j*64+32, k*64+32, GlobalData.calcZ(j,k)); 
					tilesLayer[j,k].tag = "tile";
				}
				else if(b1==false && b2==true && b3==true  && b4==false)
				{
					tilesLayer[j,k] = Instantiate (LevelData.levelPrefabs[13], transform.position, transform.rotation) as GameObject;
					tilesLayer[j,k].name = "tile_"+j+"_"+k;
					tilesLayer[j,k].transform.position = new Vector3 (j*64+32, k*64+32, GlobalData.calcZ(j,k)); 
					tilesLayer[j,k].tag = "tile";
				}
				else if(b1==true && b2==false && b3==false  && b4==true)
				{
					tilesLayer[j,k] = Instantiate (LevelData.levelPrefabs[12], transform.position, transform.rotation) as GameObject;
					tilesLayer[j,k].name = "tile_"+j+"_"+k;
					tilesLayer[j,k].transform.position = new Vector3 (j*64+32, k*64+32, GlobalData.calcZ(j,k)); 
					tilesLayer[j,k].tag = "tile";
				}
				else if(b1==true && b2==true && b3==true  && b4==true)
				{
					tilesLayer[j,k] = Instantiate (LevelData.levelPrefabs[14], transform.position, transform.rotation) as GameObject;
					tilesLayer[j,k].name = "tile_"+j+"_"+k;
					tilesLayer[j,k].transform.position = new Vector3 (j*64+32, k*64+32, GlobalData.calcZ(j,k)); 
					tilesLayer[j,k].tag = "tile";
				}
			}
		}
	}
	

	
	
	void ToLoad()
	{
		// Clears questionAsk, the flag that the panel branches in takeItem set to true.
		AudioController.Play("Click");
		GlobalData.questionAsk = false;
	}
	
	
	/// <summary>
	/// Resets flags and restores the save point through LoadPointCampaign. It then re-parses the
	/// current level text into LevelData's layer arrays before loading the scene. campaignPosi is
	/// 1-based, so position 1 reads campaignLevels[0].
	/// </summary>
	void ToRestart()
	{
		GlobalData.MOB_LIFE = 0;
		GlobalData.restartCampaignLevel = true;
		GlobalData.ReloadSavePointCAMPAIGN = true;
		GlobalData.reloadBoard = true;
		GlobalData.loadbackCampaign = true;		
		LoadLevelo.LoadPointCampaign();		
		GlobalData.newCampaignGame = false;
		GlobalData.nextCampaignLevel = false;
		
		GlobalData.questionAsk = false;
		GlobalData.dungeonLayersTXT = GlobalData.campaignLevels[GlobalData.campaignPosi-1];
		LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT,LevelData.dataTilesLayer,LevelData.dataSpecialTilesLayer,LevelData.dataRandomLayer,LevelData.dataObjectsLayer);
		LoadingTXT.SetActive(true);
		Application.LoadLevel("DungeonBoardCampaign");
	}
	
	
	
	/// <summary>
	/// Marks a fresh campaign and clears the reload flags. It calls SavePlayerPrefs, then sets
	/// ExistSavePointCAMPAIGN to false after that call, shows the loading text and loads the Intro
	/// scene.
	/// </summary>
	void ToMainMenu()
	{
		GlobalData.loadbackCampaign = false;
		GlobalData.newCampaignGame = true;
		GlobalData.ReloadSavePointCAMPAIGN = false;
		GlobalData.nextCampaignLevel = false;
		ChangeRatio(64f);
		GlobalData.questionAsk = false;
		GlobalData.moveState = false;
		SaveLevel.SavePlayerPrefs();
		GlobalData.ExistSavePointCAMPAIGN = false;
		LoadingTXT.SetActive(true);
		Application.LoadLevel("Intro");
	}
	
	
}
