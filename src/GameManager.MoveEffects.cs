/*
 * Moves the player along a clicked path and then applies what was queued for the end of the move.
 * Effects include damage, sounds, effects, teleports, wall breaks and attacks. ContinueMovePlayer
 * collects waypoints in inMovePos, and FinishMovePlayer locks input and tweens along them under
 * the DOTween id "move". When that tween completes, FinishmoveEnd unlocks input and calls
 * CheckHitPlayer, which drains the pending-action fields (-1 or false meaning nothing pending) and
 * empties inMovePos for the next move. The rest handles burning and freezing, the ice spell
 * against a mob, floating digit sprites for life and level, hit shakes, NPC dialogs and settings
 * that reload the board scene.
 */
using UnityEngine;
using System;
using DG.Tweening;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Runs once the path tween ends. Damage is applied first and the hit shake plays once even if
	/// both poison and fire were queued. The camera and UI are updated before the other queued
	/// actions fire. Each handled field is set back to -1 so a later call does not repeat it.
	/// </summary>
	private void CheckHitPlayer()
	{
		// The stored life loses the raw amount, while ModifLife gets its rounded negation; a
		// pending 7.6 would reach ModifLife as -8.
		if (toPoisonDamage != -1) {
			AnimeHitPlayer = true;
			GlobalData.PLAYER_LIFE -= toPoisonDamage;
			ModifLife(-Mathf.RoundToInt(toPoisonDamage), 12);
			// AudioController.Play can return null, so the pitch is set only when a sound object
			// came back.
			AudioObject audioObject = AudioController.Play (soundList [0]);
			if (audioObject != null)
				audioObject.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			toPoisonDamage = -1;
		}
		
		// Same as poison, but ModifLife gets -1 as its second argument instead of 12.
		if (toFireDamage != -1) {
			AnimeHitPlayer = true;
			GlobalData.PLAYER_LIFE -= toFireDamage;
			ModifLife(-Mathf.RoundToInt(toFireDamage), -1);
			AudioObject audioObject = AudioController.Play (soundList[0]);
			if (audioObject != null)
				audioObject.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			
			toFireDamage = -1;
		}
		
		// The flag is cleared before animating so the shake is not replayed on the next call.
		if (AnimeHitPlayer) {
			AnimeHitPlayer = false;
			AnimeHit (player);
		}
		
		// When the camera follows the player, FinishMovePlayer already tweened it, so MoveCam runs
		// only in the other mode.
		if(!GlobalData.cameraPlayer)
			MoveCam ();
		
		testQuadDark ();
		
		// The life display refresh is skipped while a wall destruction is pending.
		if(!goDestroyWall)
		{
			UIManager.Instance.UpdateLife ();
			UIManager.Instance.UpdateLifeBar ();
		}
		
		// A positive toModifLife is passed negated, so it is shown as a loss.
		if (toModifLife != -1) {
			ModifLife(-toModifLife, -1);
			toModifLife = -1;
		}
		if (toPlaySound != -1) {
			// Only sound index 0 gets the player's pitch; any other index plays at its default
			// pitch.
			if(toPlaySound == 0)
			{
				AudioObject audioObject = AudioController.Play (soundList [toPlaySound]);
				if (audioObject != null)
					audioObject.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			}
			else
				AudioController.Play (soundList [toPlaySound]);
			toPlaySound = -1;
		}
		if (goPlaceEffect != -1) {
			PlaceEffect (goPlaceEffect);
			goPlaceEffect = -1;
		}
		
		if (toGoTeleport != -1) {
			GoTeleport (toGoTeleport);
			toGoTeleport = -1;
		}
		
		// goDestroyWall and moveToFight are not reset here.
		if (goDestroyWall) {
			destroyWall (goDestroyX, goDestroyY);
		}
		// The attack target is written into both the board position and the mob location before
		// the path is traced and the attack starts.
		if (moveToFight) {
			GlobalData.boardX = goAttackX;
			GlobalData.boardY = goAttackY;
			GlobalData.MOB_LOCX = goAttackX;
			GlobalData.MOB_LOCY = goAttackY;
			
			TracePath();
			attackClickMob(goAttackX, goAttackY);
		}
		// Clearing the waypoints here lets the next ContinueMovePlayer calls start a new path.
		moreThanOne = false;
		inMovePos.Clear ();

	}
	
	/// <summary>
	/// Adds one waypoint; nothing moves until FinishMovePlayer is called.
	/// </summary>
	private void ContinueMovePlayer(Vector3 newPosition)
	{
		inMovePos.Add (newPosition);
	}
	
	
	/// <summary>
	/// An empty waypoint list does nothing: input stays unlocked and CheckHitPlayer is not reached.
	/// Otherwise input is locked until FinishmoveEnd runs.
	/// </summary>
	private void FinishMovePlayer(float time)
	{
		if (inMovePos.Count > 0) {
			cantHitKey = true;
			cantClick = true;
			Vector3[] arrayPos = new Vector3[inMovePos.Count];
			for(int i = 0; i < inMovePos.Count; i++)
				arrayPos[i] = inMovePos[i];
			
			// Each waypoint takes 0.1 s, so a five-step path lasts 0.5 s. The camera tween below
			// uses the same duration.
			float valueRest = 0.1f * inMovePos.Count;
			// Completing before killing snaps any running "move" tween to its end before the new
			// path starts.
			DOTween.Complete ("move");
			DOTween.Kill ("move");
			// FinishmoveEnd is attached to the path tween, so input unlocks and CheckHitPlayer
			// runs only when the player reaches the last waypoint.
			playerHolder.transform.DOPath (arrayPos, valueRest, PathType.Linear, PathMode.Full3D, 10).OnComplete (FinishmoveEnd).SetId ("move");
			// A 0.1 s upward punch looped once per waypoint gives one hop per step, in time with
			// the path.
			player.transform.DOPunchPosition(new Vector3(0, 12f, 0), 0.1f, 20, 1, true).SetLoops(inMovePos.Count).SetId("move");
			Invoke ("PlayFootsteps", 0.3f);
		
			if(GlobalData.cameraPlayer)
				MoveCamera(arrayPos[inMovePos.Count - 1], valueRest);
		}
	}



    /// <summary>
    /// Input is released before queued actions run, so those actions can lock it again.
    /// </summary>
    private void FinishmoveEnd()
	{
		cantHitKey = false;
        cantClick = false;
        CheckHitPlayer ();

	}
	
	private void PlayFootsteps()
	{
		AudioController.Play ("BruitsdePas");
	}
	
	/// <summary>
	/// DamageFire is indexed by the 1-based DUNGEON_ZONE minus one. Column 0 is the damage taken
	/// now; column 1 is the text shown on the fire effect. fireOffPlayer treats any nonzero
	/// isOnFire as burning.
	/// </summary>
	private void putOnFirePlayer()
	{
		animatedFlame.SetActive (true);
		flameOn = true;
		effectFire.SetActive (true);
		effectFireTxt.text = "" + LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 1];
		effectFireTxt.Commit ();
		GlobalData.isOnFire = 4;
		int fireDamage = LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 0];
		
		
		// The hurt sound name is built from the player's gender string.
		AudioObject audioObject =  AudioController.Play ("Ouch" + GlobalData.PLAYER_GENDER);
		AnimeHitPlayer = true;
		
		if (audioObject != null)
			audioObject.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
		
		AudioController.Play ("FireOn");
		firstFireDamages = true;
		UIManager.Instance.ShowPlayerDamages (fireDamage);
		ModifLife (-fireDamage, -1);
	}
	
	/// <summary>
	/// Extinguishes only when isOnFire is nonzero, turning off every flame visual including the
	/// dragon fire. Otherwise only the water footsteps play.
	/// </summary>
	private void fireOffPlayer()
	{
		if (GlobalData.isOnFire != 0) {
			AudioController.Play ("FireOff");
			animatedFlame.SetActive (false);
			GlobalData.isOnFire = 0;
			effectFire.SetActive (false);
			effectDragonFire.SetActive (false);
			flameOn = false;
		}
		else
		{
			AudioController.Play ("WaterFootsteps");
		}
	}
	
	/// <summary>
	/// teleportCoord row GOpoint holds the target x in column 0 and y in column 1. cantRun blocks
	/// running for the one second until EndTeleport.
	/// </summary>
	private void GoTeleport(int GOpoint)
	{
		DOTween.Complete ("move");
		player.animation.Play ("teleport");
		moveDirectPosition (teleportCoord [GOpoint, 0], teleportCoord [GOpoint, 1]);
		CenterCamera (teleportCoord [GOpoint, 0], teleportCoord [GOpoint, 1]);
		cantRun = true;
		PlaceEffect (10);
		TracePath();
		Invoke ("EndTeleport", 1f);
	}
	
	/// <summary>
	/// Ends the teleport lock, leaves the fight state and refreshes the face sprite to its
	/// non-fight variant.
	/// </summary>
	private void EndTeleport()
	{
		cantRun = false;
		inFight = false;
		initFace();
	}
	

    /// <summary>
    /// Shows PLAYER_LEVEL as up to three digit sprites, and only its last three decimal digits are
    /// read. Level 123 shows 1, 2 and 3 at x 6, 20 and 34. Level 42 shows 4 then 2 at x 10 and 24,
    /// with sprite id 52 on the third object. Level 7 shows 7 on the first object with 52 on the
    /// other two.
    /// </summary>
    private void InitLevelPlayer()
	{
		bool levelTwo = false;
		bool levelThree = false;
		
		// The three digit objects must be active in the scene, since GameObject.Find does not
		// return inactive objects.
		GameObject level1 =  GameObject.Find("PlayerLevel");
		GameObject level2 =  GameObject.Find("PlayerLevel2");
		GameObject level3 =  GameObject.Find("PlayerLevel3");
        Transform levelTrans1 = level1.transform;
        Transform levelTrans2 = level2.transform;
        Transform levelTrans3 = level3.transform;
        tk2dSprite levelSprite1 = levelTrans1.GetComponent<tk2dSprite>();
		tk2dSprite levelSprite2 = levelTrans2.GetComponent<tk2dSprite>();
		tk2dSprite levelSprite3 = levelTrans3.GetComponent<tk2dSprite>();
		
		// A leading zero sets levelTwo or levelThree, which selects the shorter layout. Level 105
		// has a zero middle digit but a nonzero hundreds digit, so it still uses the three-digit
		// branch.
		int num = GlobalData.PLAYER_LEVEL % 10;
		int num2 = GlobalData.PLAYER_LEVEL / 10 % 10;
		int num3 = GlobalData.PLAYER_LEVEL / 100 % 10;
		
		if (num2 < 1)
			levelTwo = true;
		if (num3 < 1)
			levelThree = true;
		if (!levelThree) {
			int indexSprite1 = levelSprite3.GetSpriteIdByName("GreenNumber"+num);
			levelSprite3.spriteId = indexSprite1;
			
			int indexSprite2 = levelSprite2.GetSpriteIdByName("GreenNumber"+num2);
			levelSprite2.spriteId = indexSprite2;
			
			int indexSprite3 = levelSprite1.GetSpriteIdByName("GreenNumber"+num3);
			levelSprite1.spriteId = indexSprite3;
			
			levelSprite1.color = Color.white;
			levelTrans1.localPosition = new Vector3(6f, -16f, -1);
			levelTrans2.localPosition = new Vector3(20f, -16f, -1);
			levelTrans3.localPosition = new Vector3(34f, -16f, -1);

        }
        else if (!levelTwo) {
			int indexSprite2 = levelSprite2.GetSpriteIdByName("GreenNumber"+num);
			levelSprite2.spriteId = indexSprite2;
			
			int indexSprite3 = levelSprite1.GetSpriteIdByName("GreenNumber"+num2);
			levelSprite1.spriteId = indexSprite3;
			
			levelSprite1.color = Color.white;
			levelTrans1.localPosition = new Vector3(10f, -16f, -1);
			levelTrans2.localPosition = new Vector3(24f, -16f, -1);
			levelSprite3.spriteId = 52;
		}
		else 
		{
			int indexSprite3 = levelSprite1.GetSpriteIdByName("GreenNumber"+num);
			levelSprite1.spriteId = indexSprite3;
			
			levelSprite2.spriteId = 52;
			levelSprite3.spriteId = 52;
		}
	}
	
	/// <summary>
	/// Shows the accumulated damage only when nonzero, then resets it so the next batch starts from
	/// zero.
	/// </summary>
	private void ShowDamages()
	{
		if(playerdamages!=0)
			UIManager.Instance.ShowPlayerDamages(playerdamages);
		playerdamages = 0;
	}
	private void FadePanel()
	{
		UIManager.Instance.FadePanel ();
	}

	/// <summary>
	/// The effect is parented to the player at local z -6, so it follows the player and is drawn in
	/// front of it.
	/// </summary>
	private void PlaceEffect(int numeffect)
	{
		GameObject go = Instantiate(GameData.effectsPrefabs[numeffect],player.transform.position,player.transform.rotation) as GameObject;
		go.transform.parent = player.transform;
		go.transform.localPosition = new Vector3 (0, 0, -6f);
		
	}
	/// <summary>
	/// Unlike PlaceEffect, the effect stays where the mob stood and is not parented.
	/// </summary>
	private void PlaceEffectMob(int numeffect)
	{
		GameObject go = Instantiate(GameData.effectsPrefabs[numeffect],activeMob.transform.position,activeMob.transform.rotation) as GameObject;
		AudioController.Play("Poof");
	}
	
	/// <summary>
	/// The base tiling is divided by modifo, so a base of 10 with modifo 2 repeats the texture 5
	/// times. modifo must be nonzero, as float division by zero gives infinity.
	/// </summary>
	public void ChangeRatio(float modifo)
	{
		float i = fondCarreauX / modifo;
		float j = fondCarreauY / modifo;
		fondcarreau.renderer.material.mainTextureScale = new Vector2(i, j);
	}
	

	/// <summary>
	/// Casts the frozen blast on the mob at (movex, movey). On the first hit of a fight it sets up
	/// the fight state, then it deals damage and either ends the fight on a kill or continues the
	/// attack.
	/// </summary>
	private void ResolveIceSpell(int movex, int movey)
	{
		UIManager.Instance.iceActivated.SetActive(false);
		CursorParticle.SetActive (false);
		testValues(movex, movey);
		int actionToDo = 0;
		int plusxy = 0;
		UIManager.Instance.refreshInfo ();
		DestroyTagObjects ("path");
		if (firstHit) {
			cantRun = true;
			toReplace.Clear();
			toReplaceX.Clear();
			toReplaceY.Clear();
			// toReplace, toReplaceX and toReplaceY are parallel lists. Each index holds a tile
			// string and its coordinates, to be written back after the kill.
			toReplace.Add(LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY]);
			toReplaceX.Add (GlobalData.PlayerPosX);
			toReplaceY.Add (GlobalData.PlayerPosY);
			if (attackClicked && aMobX.Count != 0) {
				for(int i = aMobX.Count - 1; i >= 0 ; i-- )
				{
					toReplace.Add(LevelData.dataObjectsLayer[aMobX[i], aMobY[i]]);
					toReplaceX.Add(aMobX[i]);
					toReplaceY.Add(aMobY[i]);
				}
			}
			ombre.color = new Color(0.85f, 0.07f, 0.07f, 1f);
				int MovementOBJx = movex;
				int MovementOBJy = movey;
				// A mob object named "mob_x_y" must exist at these coordinates. Its child sprites
				// at indices 0, 1 and 4 are tinted, so at least five are needed.
				activeMob = GameObject.Find("mob_"+MovementOBJx+"_"+MovementOBJy);
				multiScript2 = activeMob.GetComponentsInChildren<tk2dSprite>();
				if(GlobalData.PLAYER_CLASSNUM == 4)
					multiScript2[0].color = new Color(0.3f, 1f, 0.3f, 1f); 
				multiScript2[1].color = new Color(1f, 0.3f, 0.3f, 1f);
				multiScript2[4].color = new Color(0.85f, 0.07f, 0.07f, 1f);
				
			firstHit = false;
			firstDamage = true;
			// The life bar is parented to the mob, offset by (-31, -29) at z -4, so it moves and
			// is destroyed with it.
			mobLifeBar = Instantiate(LevelData.mobsPrefabs[0], activeMob.transform.position, transform.rotation)  as GameObject;
			mobLifeBar.transform.position = new Vector3(activeMob.transform.position.x-31, activeMob.transform.position.y-29, -4);
			mobLifeBar.transform.parent = activeMob.transform;
			mobLifeBar.name = "mobLifeBar";
		}
		AudioController.Play("IceSpell");
			AnimeHitMob(activeMob);
		// Removes the ice cursor object and clears IceSpell, so the spell is spent.
		GameObject asupprimer = GameObject.Find ("IceFlame");
			Destroy(asupprimer);
		GlobalData.IceSpell = false;
		GameObject mobEffectStar = Instantiate(GameData.effectsPrefabs[2], activeMob.transform.position, transform.rotation) as GameObject;
		mobEffectStar.transform.position = new Vector3(activeMob.transform.position.x, activeMob.transform.position.y, -4);
		mobEffectStar.name = "IceSpellEffect";
		// The +20% bonus applies before the -20% for MOB_TYPE 4, and both round. A base of 50
		// becomes 60, then 48.
		int damagesX = LevelData.DamageFrozeBlast[GlobalData.DUNGEON_BASEZONE - 1];
		if (GlobalData.BonusSpell )
			damagesX += Mathf.RoundToInt(20f * damagesX /100f);
		if(GlobalData.MOB_TYPE == 4)
			damagesX -= Mathf.RoundToInt(20f * damagesX /100f);
		GlobalData.MOB_LIFE -= damagesX;
		
		UIManager.Instance.ShowMobDamages (damagesX);

		if (GlobalData.MOB_LIFE <= 0)
        {
            cantRun = false;
			firstHit = true;
			inFight = false;
			initFace();
			PlaceEffectMob(6);
			Destroy(mobLifeBar);
			ColorRarityPlayer();
			// The saved tiles are restored after the mob tile is set to "0-0-0-1", so a saved tile
			// at the same coordinates takes its saved value.
			world.MarkPosition ( new Point3D(movex, movey, 0), false);
			LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY] = "0-0-0-1";
			for(int i = 0; i < toReplace.Count; i++)
				LevelData.dataObjectsLayer[toReplaceX[i], toReplaceY[i]] = toReplace[i];
			
			
			// The level is won only when the mob's level reaches BOSSLEVEL and the player is still
			// alive.
			if(GlobalData.MOB_LEVEL >= GlobalData.BOSSLEVEL & GlobalData.PLAYER_LIFE > 0)
			{
				UIManager.Instance.WinLevel();
			}
			plusB = 0;
			if (GlobalData.BonusRestoreLife ) {
				// Each bonus adds 20% of max life and the sum is capped at max life. With both
				// bonuses the second adds only its own 20%, giving 40% of max life in total,
				// before the cap.
				plusB += Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 20f / 100f);
				GlobalData.PLAYER_LIFE += plusB;;
				if(GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
					GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
			}
			if (GlobalData.BonusLifeAfterFight) {
				int bonusLife = Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 20f / 100f);
				plusB += bonusLife;
				GlobalData.PLAYER_LIFE += bonusLife;
				if(GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
					GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
			}
			// Any heal is shown one second later. ShowAfterLife reads plusB then, so plusB must
			// not change in between.
			if(plusB > 0)
			{
				Invoke ("ModifLife2", 1f);
				Invoke ("ShowAfterLife", 1f);
			}
		}
		// Mob life display is updated with the damage whether or not the mob died.
		ModifLifeMob (damagesX);
		
		if(mobLifeBar != null)
		{
			tk2dSprite sprt = mobLifeBar.transform.GetComponent<tk2dSprite>();
			// The vertical scale is the percent of life left; 30 of 120 gives 25.
			sprt.scale = new Vector3( 100f, (GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f*100f), 100f);
		}
		// cantRun stays true only while the mob survives, so the attack continues only in that
		// case.
		if (cantRun) {
			attackClickMob (movex, movey);
		}
	}
		
	/// <summary>
	/// Special tile code 3 spends one point of toMove before TestFire and then extinguishes the
	/// player. Any other tile passes toMove unchanged.
	/// </summary>
	private void TestWater(int x, int y, int toMove)
	{
		if (LevelData.dataSpecialTilesLayer[x, y] == 3) {
			TestFire (toMove - 1);
			fireOffPlayer();
		}
		else
		{
			TestFire (toMove);
		}
	}
	/// <summary>
	/// Walks path steps 1 to toMove, skipping index 0. aPathX and aPathY need at least toMove + 1
	/// entries. Each code-3 tile extinguishes the player; every other tile calls TestFire(1).
	/// </summary>
	private void TestClickWater(int x, int y, int toMove)
	{

		for (int i = 1; i <= toMove; i++) {
			if (LevelData.dataSpecialTilesLayer [aPathX [i], aPathY [i]] == 3) {
				fireOffPlayer ();
			} else {
				TestFire (1);
			}
		}
	}
	

	
	/// <summary>
	/// Resets the board before a level is built. The grids are 36 by 32, but floorLayer is one
	/// larger in each direction.
	/// </summary>
	private void ZeroAll()
	{
		aPathX.Clear ();
		aPathY.Clear ();
		aDir.Clear ();
		aMobX.Clear ();
		aMobY.Clear ();
		tilesLayer = new GameObject[36, 32];
		floorLayer = new GameObject[37, 33];
		objectsLayer = new GameObject[36, 32];
		darksLayer = new GameObject[36, 32];
		LevelData.dataTilesLayer = new bool[36, 32];
		LevelData.dataSpecialTilesLayer = new int[36, 32];
		LevelData.dataRandomLayer = new bool[36, 32];
		LevelData.dataObjectsLayer = new string[36, 32];
		LevelData.dataDarksLayer = new bool[36, 32];
		LevelData.dataFullLayer = new bool[36,32];
		LevelData.levelColumns = null;
		LevelData.levelRows = null;
		LevelData.indexValues = null;
		cantHitKey = false;
    }
	
	/// <summary>
	/// Spends the wall spell and clears the tile data at once. The object itself zooms at z -5, in
	/// front of the board, and is destroyed after one second.
	/// </summary>
	private void DestroyItem(int itemx, int itemy)
	{
		AudioController.Play("DestroyWall");
		UIManager.Instance.wallActivated.SetActive(false);
		GlobalData.WallSpell = false;
		CursorParticle.SetActive (false);
		DestroyTagObjects ("path");
		LevelData.dataObjectsLayer [itemx, itemy] = "0-0-0-1";
		world.MarkPosition ( new Point3D(itemx, itemy, 0), false);
		GameObject go = objectsLayer [itemx, itemy];
		ZoomIcon zoombbee = go.AddComponent<ZoomIcon>();
		go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, -5f);
		Destroy (go, 1f);
	}
	

	
	/// <summary>
	/// Flips VISUALIZATION_MODE between 0 and 1, saves, then reloads the board scene so the new
	/// style is drawn.
	/// </summary>
	private void ChangeStyle()
	{
		if (GlobalData.VISUALIZATION_MODE == 0) {
			txtStyle.text = "BOARD STYLE";
			txtStyle.Commit ();
			icoStyle.spriteId = 8;
			GlobalData.VISUALIZATION_MODE = 1;
		} else {
			txtStyle.text = "PAPER STYLE";
			txtStyle.Commit ();
			icoStyle.spriteId = 9;
			GlobalData.VISUALIZATION_MODE = 0;
		}
		GlobalData.reloadBoard = true;
		GlobalData.ReloadSavePointPUZZLE = true;
		SaveLevel.SavePoint();
		SaveLevel.SavePlayerPrefs();
		GoReload ();
	}
	
	private void ChangeMusic()
	{
		GlobalData.MusicVolume = musicSlide.Value;
		AudioController.SetCategoryVolume ("Music", GlobalData.MusicVolume);
	}
	/// <summary>
	/// The click plays after the volume change, so it is heard at the new level.
	/// </summary>
	private void ChangeSound()
	{
		GlobalData.SoundVolume = soundSlide.Value;
		AudioController.SetCategoryVolume ("SFX", GlobalData.SoundVolume);
		AudioController.Play("Click");
	}
	
	/// <summary>
	/// Marks the save point as existing and zeroes MOB_LIFE before the DungeonBoard scene reloads.
	/// </summary>
	private void GoReload()
	{
		GlobalData.reloadBoard = true;
		SaveLevel.SavePoint();
		GlobalData.ExistSavePointPUZZLE = true;
		GlobalData.questionAsk = false;
		GlobalData.MOB_LIFE = 0;
		PrepReload();
		LoadingTXT.SetActive (true);
		Application.LoadLevel ("DungeonBoard");
	}

	private void ToCredits()
	{
		GlobalData.questionAsk = false;
		AudioController.Play ("Click");
		LoadingTXT.SetActive (true);
		Application.LoadLevel ("Credit");
	}
	
	/// <summary>
	/// Spawns a floating number above the player. A negative life is red and a positive one green,
	/// unless type 1 makes it blue. Any type other than -1 also adds a hit overlay from
	/// playerPrefabs[3 + type].
	/// </summary>
	private void DrinkMe(int life, int type)
	{
		bool lifeCentain = false;
		bool lifeMillier = false;
		string sign = Mathf.Sign(life) == -1 ? "Red" : "Green";
		int fontZegion = sign == "Red" ? 4 : 5;
		if(type == 1)
		{	
			sign = "Blue";
			fontZegion = 20;
		}
		counterlife++;
		GameObject lifeInGame = Instantiate(GameData.inBoardPrefabs[fontZegion], player.transform.position, transform.rotation) as GameObject;
		lifeInGame.transform.position = new Vector3(player.transform.position.x - 8, player.transform.position.y + 16, -10f);
		// counterlife runs 1, 2, then wraps, so at most two names alternate and numberName holds
		// the latest one.
		lifeInGame.name = "lifeNumber"+counterlife;
		numberName = "lifeNumber"+counterlife;
		// A red value is made positive so the modulo steps below give non-negative digits; -37
		// becomes 37 and shows 3 then 7 on child sprites 1 and 2.
		life = (sign == "Red" ? -life : life);
		if (type != -1) {
			hitPlayer = Instantiate (LevelData.playerPrefabs [3 + type], player.transform.position, transform.rotation) as GameObject;
			hitPlayer.transform.parent = player.transform;
			hitPlayer.transform.localPosition = new Vector3 (0, 0, -5f);
			hitPlayer.name = "hitPlayer";
			hitPlayerName = "hitPlayer";
		}
		int num = life % 10;
		int num2 = life / 10 % 10;
		int num3 = life / 100 % 10;
		
		if (num2 < 1)
			lifeCentain = true;
		if (num3 < 1)
			lifeMillier = true;
		multiScriptLife = lifeInGame.GetComponentsInChildren<tk2dSprite>();
		if (!lifeMillier) {
			int indexSprite1 = multiScriptLife[3].GetSpriteIdByName(sign+"Number"+num);
			multiScriptLife[3].spriteId = indexSprite1;
			
			int indexSprite2 = multiScriptLife[2].GetSpriteIdByName(sign+"Number"+num2);
			multiScriptLife[2].spriteId = indexSprite2;
			
			int indexSprite3 = multiScriptLife[1].GetSpriteIdByName(sign+"Number"+num3);
			multiScriptLife[1].spriteId = indexSprite3;

		} else if (!lifeCentain) {
			int indexSprite2 = multiScriptLife[2].GetSpriteIdByName(sign+"Number"+num);
			multiScriptLife[2].spriteId = indexSprite2;
			
			int indexSprite3 = multiScriptLife[1].GetSpriteIdByName(sign+"Number"+num2);
			multiScriptLife[1].spriteId = indexSprite3;
		}
		else 
		{
			int indexSprite3 = multiScriptLife[1].GetSpriteIdByName(sign+"Number"+num);
			multiScriptLife[1].spriteId = indexSprite3;
		}

		
		if (counterlife == 2)
			counterlife = 0;

	}
	
	/// <summary>
	/// Uses the same digit layout as DrinkMe, but only in green, below the mob, with no name and no
	/// hit overlay.
	/// </summary>
	private void HealMob(int life)
	{
		bool lifeCentain = false;
		bool lifeMillier = false;
		string sign = "Green"; 
		int fontZegion = 5;
		GameObject lifeInGame = Instantiate(GameData.inBoardPrefabs[fontZegion], activeMob.transform.position, transform.rotation) as GameObject;
		lifeInGame.transform.position = new Vector3(activeMob.transform.position.x-8, activeMob.transform.position.y-9, -10f);

		int num = life % 10;
		int num2 = life / 10 % 10;
		int num3 = life / 100 % 10;
		
		if (num2 < 1)
			lifeCentain = true;
		if (num3 < 1)
			lifeMillier = true;
		multiScriptLife = lifeInGame.GetComponentsInChildren<tk2dSprite>();
		if (!lifeMillier) {
			int indexSprite1 = multiScriptLife[3].GetSpriteIdByName(sign+"Number"+num);
			multiScriptLife[3].spriteId = indexSprite1;
			
			int indexSprite2 = multiScriptLife[2].GetSpriteIdByName(sign+"Number"+num2);
			multiScriptLife[2].spriteId = indexSprite2;
			
			int indexSprite3 = multiScriptLife[1].GetSpriteIdByName(sign+"Number"+num3);
			multiScriptLife[1].spriteId = indexSprite3;
			
		} else if (!lifeCentain) {
			int indexSprite2 = multiScriptLife[2].GetSpriteIdByName(sign+"Number"+num);
			multiScriptLife[2].spriteId = indexSprite2;
			
			int indexSprite3 = multiScriptLife[1].GetSpriteIdByName(sign+"Number"+num2);
			multiScriptLife[1].spriteId = indexSprite3;
		}
		else 
		{
			int indexSprite3 = multiScriptLife[1].GetSpriteIdByName(sign+"Number"+num);
			multiScriptLife[1].spriteId = indexSprite3;
		}
	}
	
	/// <summary>
	/// Steps through four info panels. After the fourth panel closes, input and running unlock and
	/// the dark backdrop hides. infoSpot needs at least four entries.
	/// </summary>
	private void OffInfo()
	{
		infoSpot[infoCompteur].SetActive(false);
		infoCompteur++;
		if (infoCompteur == 4) {
			GlobalData.questionAsk = false;
			cantRun = false;
			cantHitKey = false;
			cantClick = false;
			fondNoirTotal.SetActive(false);
		} else {
			AudioController.Play("Toggle");
			infoSpot[infoCompteur].SetActive(true);
		}

	}
	
	/// <summary>
	/// Face state priority is: poison in a fight 4, weakness in a fight 5, fight 1, poison 2,
	/// weakness 3, otherwise 0. Poisoned and weakened in a fight gives 4.
	/// </summary>
	private void initFace()
	{
		int gendernum = 0;
		if (GlobalData.PLAYER_GENDER == "Female")
			gendernum = 1;
		int ATTACK= 0;
		if (GlobalData.POISON_FORCE > 0 & inFight)
			ATTACK = 4;
		else if (GlobalData.WEAKNESS_FORCE > 0 & inFight)
			ATTACK = 5;
		else if (inFight)
			ATTACK = 1;
		else if (GlobalData.POISON_FORCE > 0)
			ATTACK = 2;
		else if (GlobalData.WEAKNESS_FORCE > 0)
			ATTACK = 3;
		playerFace.spriteId = numIDFace [GlobalData.PLAYER_CLASSNUM, gendernum, ATTACK];
	}
	
	/// <summary>
	/// Poison wins over weakness for the tint; with neither the sprite is white. Nothing happens
	/// when player is null.
	/// </summary>
	private void ColorRarityPlayer()
	{
		if (player != null) {
			if (GlobalData.POISON_FORCE > 0) {
				player.GetComponent<tk2dSprite>().color = new Color(0.3f, 1f, 0.3f, 1f);
			} else if (GlobalData.WEAKNESS_FORCE > 0) {
				player.GetComponent<tk2dSprite>().color = new Color(1f, 0.3f, 0.3f, 1f);
			} else {
				player.GetComponent<tk2dSprite>().color = Color.white;
			}
			initFace();
		}
	}
	
	/// <summary>
	/// Tile coordinates are scaled by 64 for the effect, so (3, 5) places it at (192, 320). The
	/// loop covers the 2 by 2 block from (x-1, y-1) to (x, y), so both coordinates must be at least
	/// 1.
	/// </summary>
	private void stopFire(int iciX, int iciY)
	{
		float newmoveX = iciX * 64;
		float newmoveY = iciY * 64;

		UIManager.Instance.iceActivated.SetActive(false);
		AudioController.Play("IceSpell");
		Invoke ("soundOffFire", 1f);
		GameObject asupprimer = GameObject.Find ("IceFlame");
		Destroy (asupprimer);
		GlobalData.IceSpell = false;
		GameObject posPlayerEffectStar = Instantiate(GameData.effectsPrefabs[2], transform.position, transform.rotation) as GameObject;
		posPlayerEffectStar.transform.position = new Vector3(newmoveX, newmoveY, -4f);
		posPlayerEffectStar.name = "IceSpellEffect";
		LevelData.dataObjectsLayer[iciX, iciY] = "0-0-0-1";
		LevelData.dataTilesLayer[iciX, iciY] = false;
		LevelData.dataSpecialTilesLayer[iciX, iciY] = 0;
		world.MarkPosition ( new Point3D(iciX, iciY, 0), false);
		for(int thisx = iciX-1; thisx < iciX+1; thisx++)
		{
			for(int thisy = iciY-1; thisy < iciY+1; thisy++)
			{
				Destroy(fireLayer[thisx, thisy]);
			}
		}
		DrawQuadWalls(iciX, iciY, 2);
		
		print (iciX + "/" + iciY + " : obj :" + LevelData.dataObjectsLayer[iciX, iciY]);
	}
	
	private void soundOffFire()
	{
		AudioController.Play("FireOff");
	}
	
	/// <summary>
	/// The heal number is drawn with type -1, so it is green with no hit overlay.
	/// </summary>
	private void ShowAfterLife()
	{
		AudioController.Play("Heal");
		DrinkMe (plusB, -1);
		UIManager.Instance.ShowOverLife (plusB);
	}
	
	private void ShowParticle(int numi)
	{
		CursorParticle.SetActive (true);
		CursorParticle.renderer.material.mainTexture = cursorTextures [numi];
	}
	
	private void CanGO()
	{
		cantClick = false;
		cantHitKey = false;
		inMovement = false;
	}
	
	/// <summary>
	/// Completing the previous "HitPlayer" tweens first returns the target to rest, so repeated
	/// hits do not stack offsets.
	/// </summary>
	private void AnimeHit(GameObject target)
	{
		if (GlobalData.ShowAnim & target != null) {
			DOTween.Complete("HitPlayer");
			target.transform.DOPunchPosition(new Vector3(4f, -10f, 0), 0.4F, 50, 1, false).SetId("HitPlayer");
			target.transform.DOPunchScale(new Vector3(0.1f, 0.2f, 0), 0.4F, 50, 1).SetId("HitPlayer");
		}
		
	}
	/// <summary>
	/// Uses its own id, so a mob shake and a player shake do not cut each other off.
	/// </summary>
	private void AnimeHitMob(GameObject target)
	{
		if (GlobalData.ShowAnim & target != null) {
			DOTween.Complete("HitMob");
			target.transform.DOPunchPosition(new Vector3(4f, -10f, 0), 0.4F, 50, 1, false).SetId("HitMob");
			target.transform.DOPunchScale(new Vector3(0.1f, 0.2f, 0), 0.4F, 50, 1).SetId("HitMob");
		}
		
	}
	
	/// <summary>
	/// npc1Content is indexed by the 1-based values[2]. The '#'-split entry needs six fields: text,
	/// label 1, payload 1, label 2, payload 2 and a material name under Resources/Materials. Both
	/// reward buttons are shown first, then each is hidden when its label is empty and its payload
	/// is "EMPTY-0".
	/// </summary>
	private void FillUpNpc1(int x, int y)
	{
		string tempNpc1Content = GlobalData.npc1Content[values[2]-1];
		GlobalData.questionAsk = true;
		Reward1Npc1.SetActive(true);
		Reward2Npc1.SetActive(true);

		char[] charSep = {'#'};
		string[] fillUp = tempNpc1Content.Split(charSep);
		TextNpc1.text = fillUp[0];
		print (fillUp[0]);
		TextReward1Npc1.text = fillUp[1];
		TextReward2Npc1.text = fillUp[3];
		ContentReward1Npc1 = fillUp[2];
		ContentReward2Npc1 = fillUp[4];
		PersoFace[0].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + fillUp[5]) as Material;
		if(fillUp[1] == string.Empty & fillUp[2] == "EMPTY-0")
			Reward1Npc1.SetActive(false);
		if(fillUp[3] == string.Empty & fillUp[4] == "EMPTY-0")
			Reward2Npc1.SetActive(false);
	}
	
	/// <summary>
	/// Same layout as FillUpNpc1, using npc2Content and face slot 1.
	/// </summary>
	private void FillUpNpc2(int x, int y)
	{
		string tempNpc2Content = GlobalData.npc2Content[values[2]-1];
		GlobalData.questionAsk = true;
		Reward1Npc2.SetActive(true);
		Reward2Npc2.SetActive(true);
		
		char[] charSep = {'#'};
		string[] fillUp = tempNpc2Content.Split(charSep);
		TextNpc2.text = fillUp[0];
		TextReward1Npc2.text = fillUp[1];
		TextReward2Npc2.text = fillUp[3];
		ContentReward1Npc2 = fillUp[2];
		ContentReward2Npc2 = fillUp[4];
		if(fillUp[1] == string.Empty & fillUp[2] == "EMPTY-0")
			Reward1Npc2.SetActive(false);
		if(fillUp[3] == string.Empty & fillUp[4] == "EMPTY-0")
			Reward2Npc2.SetActive(false);
		PersoFace[1].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + fillUp[5]) as Material;

	}

}
