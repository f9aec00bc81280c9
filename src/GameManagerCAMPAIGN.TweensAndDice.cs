/*
 * Moves the player along queued board positions and then handles the effects held back until the
 * move ends. Effects include deferred damage, sounds, effects, teleports, wall destruction and
 * starting a fight. It also manages the fire status, the level-number sprites and the dice-roll
 * sequence. Movement runs ContinueMovePlayer for each step, then FinishMovePlayer, then
 * FinishmoveEnd, then CheckHitPlayer. Dice run RollDice, then ThrowDice after 0.5s, then SideUp
 * after 1.5s, and RemoveDice resets everything. Pending requests share one convention: -1 means
 * nothing pending, and each one is set back to -1 once handled.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public partial class GameManagerCAMPAIGN : MonoBehaviour {
	
	/// <summary>
	/// Drains every pending request after a move tween finishes, in a fixed order: damage, the hit
	/// animation, the camera, the life UI, queued life, sound, effect and teleport, then wall
	/// destruction and the fight start last. It ends by clearing inMovePos so the next move starts
	/// with no waypoints.
	/// </summary>
	private void CheckHitPlayer() {
		if (toPoisonDamage != -1f) {
    		AnimeHitPlayer = true;
			
			// The exact float comes off PLAYER_LIFE, while ModifLife gets it rounded and negated;
			// Mathf.RoundToInt rounds halves to even, so 2.5 becomes -2 and 3.5 becomes -4.
			GlobalData.PLAYER_LIFE -= toPoisonDamage;
			
			ModifLife(-Mathf.RoundToInt(toPoisonDamage),12);
			
			
			
			// The pitch is only adjusted when Play returned an object.
			AudioObject play1 = AudioController.Play(soundList[0]);
			if (play1 != null)
				play1.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
    
			toPoisonDamage = -1f;
		}
		
		if (toFireDamage != -1f) {
    		
			AnimeHitPlayer = true;
			
			GlobalData.PLAYER_LIFE -= toFireDamage;
			
			
			
			
			ModifLife(-Mathf.RoundToInt(toFireDamage),-1);
			
			
			
			AudioObject play1 = AudioController.Play(soundList[0]);
			if (play1 != null)
				play1.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			
			toFireDamage = -1f;
		}
		
		// When both poison and fire landed in the same move, the hit animation still runs once.
		if (AnimeHitPlayer) {
			AnimeHitPlayer = false;
			AnimeHit(player);
		}
		
		
		
		
			
		// When the camera follows the player, FinishMovePlayer already tweened it along with the
		// path, so MoveCam is only needed otherwise.
		if (!GlobalData.cameraPlayer)
		MoveCam();
		
		
		 testQuadDark();
   
		 // The life display refresh is skipped while a wall destruction is pending.
		 if (!goDestroyWall)
		 {
		 UIManagerCAMPAIGN.Instance.UpdateLife();
         UIManagerCAMPAIGN.Instance.UpdateLifeBar();
		 }
		
		if (toModifLife != -1) {
			ModifLife(-toModifLife,-1);
			toModifLife = -1;
		}
		
		if (toPlaySound != -1) {
			// Only sound index 0 is pitched to the player's voice; other indices play at their
			// default pitch.
			if (toPlaySound == 0) {
				AudioObject play = AudioController.Play(soundList[toPlaySound]);    
				if (play != null)
					play.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			} else {
				AudioController.Play(soundList[toPlaySound]);    
			}
			toPlaySound = -1;
		}
		
		if (goPlaceEffect != -1) {
			PlaceEffect(goPlaceEffect);
			goPlaceEffect = -1;
		}
		
		if (toGoTeleport != -1) {
			GoTeleport(toGoTeleport);
			toGoTeleport = -1;
		}
		
		if (goDestroyWall)
		{
			destroyWall(goDestroyX,goDestroyY);
		}

		// The attack target is copied into the board and mob location globals before StartAttack
		// runs.
		if (moveToFight) {
			GlobalData.boardX = goAttackX;
			GlobalData.boardY = goAttackY;
			GlobalData.MOB_LOCX = goAttackX;
			GlobalData.MOB_LOCY = goAttackY;
			
			StartAttack(goAttackX,goAttackY);
		}
        		
		// Resetting here means stale waypoints never replay on the next FinishMovePlayer.
		moreThanOne = false;
		inMovePos.Clear();
	}
	
	
	/// <summary>
	/// Only records a waypoint; nothing moves until FinishMovePlayer consumes the list.
	/// </summary>
	private void ContinueMovePlayer(Vector3 newPosition) {
		inMovePos.Add(newPosition);
	}
	
	
	
	/// <summary>
	/// Turns the queued waypoints into one linear path lasting 0.1s per step, so 5 steps take 0.5s.
	/// Input stays locked until FinishmoveEnd. With no waypoints nothing happens and CheckHitPlayer
	/// is not reached from here.
	/// </summary>
	private void FinishMovePlayer(float time) {
	if (inMovePos.Count > 0) {
		cantHitKey=true;
		cantClick=true;
    	Vector3[] vec2 = new Vector3[inMovePos.Count];
    	for (int loop3 = 0; loop3 < inMovePos.Count; loop3++) {
    		vec2[loop3] = inMovePos[loop3];
    	}
    	float timem = 0.1f * inMovePos.Count;
			
			if (GlobalData.cameraPlayer)
			MoveCamera(vec2[inMovePos.Count-1],timem);
			// Completing before killing snaps any earlier move or hit tween to its end state, so
			// the new path starts from a settled position.
			DOTween.Complete("move");
	DOTween.Kill("move");
    	DOTween.Complete("HitPlayer");
	DOTween.Kill("HitPlayer");
    		playerHolder.transform.DOPath(vec2,timem,PathType.Linear,PathMode.Full3D,10).OnComplete( FinishmoveEnd).SetId("move");
    		// The 0.1s punch loops once per waypoint, so its total length matches the path
    		// duration and the player bounces once per tile.
    		player.transform.DOPunchPosition(new Vector3(0f,12f,0f),0.1f,20,1f,true).SetLoops(inMovePos.Count).SetId("move");
			
			
			// The footstep sound fires once after 0.3s whatever the path length.
			Invoke("PlayFootsteps",0.3f);
		}	
	}
	
	private void FinishmoveEnd() {
		cantHitKey=false;
		cantClick=false;
		CheckHitPlayer();
	}

	private void PlayFootsteps() {
		AudioController.Play("BruitsdePas");
	}
	
	/// <summary>
	/// Row DUNGEON_MINIZONE-1 means minizones are counted from 1. Column 1 is shown as text and
	/// column 0 is the damage dealt. With fire resistance, integer halving turns 7 into 3, and the
	/// halved value is what gets added to statTotalReceive.
	/// </summary>
	private void putOnFirePlayer() {
		
		animatedFlame.SetActive(true);
		
		GlobalData.isOnFire = 4;
		
		effectFire.SetActive(true);
		
		effectFireTxt.text=""+LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE-1,1];
		effectFireTxt.Commit();
		
		int damages = LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE-1,0];
		if (GlobalData.FIRERESIST)
		damages /= 2;
		
		AudioObject play = AudioController.Play ("Ouch"+GlobalData.PLAYER_GENDER);
		AnimeHitPlayer = true;
		if (play != null) 
		play.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
		
		AudioController.Play("FireOn");

		firstFireDamages=true;
		
		flameOn = true;
		
		
		UIManagerCAMPAIGN.Instance.ShowPlayerDamages(damages);

		GlobalData.statTotalReceive+= damages;
		ModifLife(-damages,-1);
		
		
		
	}
	
	/// <summary>
	/// Only when the player is actually burning does this extinguish and reset every fire visual;
	/// otherwise it just plays the water footstep sound.
	/// </summary>
	private void fireOffPlayer() {
		if (GlobalData.isOnFire != 0) {
			AudioController.Play("FireOff");
			
			animatedFlame.SetActive(false);
			flameOn = false;
			effectFire.SetActive(false);
			effectDragonFire.SetActive(false);
			GlobalData.isOnFire = 0;
		} else {
   			AudioController.Play("WaterFootsteps");
		}
	}
	
	/// <summary>
	/// Row GOpoint of teleportCoord holds x in column 0 and y in column 1. A running move tween is
	/// completed first so it cannot drag the player after the jump. Running stays blocked for 1s
	/// until EndTeleport.
	/// </summary>
	private void GoTeleport(int GOpoint) {
		DOTween.Complete("move");
		player.animation.Play("teleport");
		moveDirectPosition(teleportCoord[GOpoint,0],teleportCoord[GOpoint,1]);
		CenterCamera(teleportCoord[GOpoint,0],teleportCoord[GOpoint,1]);
		
		cantRun=true;
		
		PlaceEffect(10);
		
		TracePath();
		
		Invoke("EndTeleport",1f);
	}
	
	/// <summary>
	/// Besides allowing running again, this also clears inFight before resetting the facing.
	/// </summary>
	private void EndTeleport() {
		cantRun=false;
		inFight=false;
		initFace();
	}
	
	/// <summary>
	/// Splits PLAYER_LEVEL into digits and shows them with up to three sprites. The hundreds test
	/// comes first, so level 105, whose tens digit is 0, still takes the three-digit branch. Level
	/// 47 gives unit 7 and tens 4: sprite1 shows 4, sprite2 shows 7, and sprite3 gets the fixed id
	/// 52. Levels of 1000 and above show only their last three digits.
	/// </summary>
	private void InitLevelPlayer() {
			
			bool no3 = false;
			bool no2 = false;
			
		 GameObject player1 = GameObject.Find("PlayerLevel");
       GameObject player2 = GameObject.Find("PlayerLevel2");	
	   			GameObject player3 = GameObject.Find("PlayerLevel3");	
       tk2dSprite pSprite1 = player1.GetComponent<tk2dSprite>();
	   tk2dSprite pSprite2 = player2.GetComponent<tk2dSprite>();
	   tk2dSprite pSprite3 = player3.GetComponent<tk2dSprite>();
	   
	   int pUnit = (GlobalData.PLAYER_LEVEL ) % 10;
	   int pDecade = (GlobalData.PLAYER_LEVEL / 10) %10;
	   int pCent = (GlobalData.PLAYER_LEVEL / 100)  %10;
	    
			if (pDecade  <1)
			no2 = true;
			
			if(pCent <1)
			no3=true;
			
		if (!no3)
	    {
		int spriteId0 = pSprite3.GetSpriteIdByName("GreenNumber"+pUnit);	
		pSprite3.spriteId = spriteId0;
		int spriteId1 = pSprite2.GetSpriteIdByName("GreenNumber"+pDecade);
		pSprite2.spriteId = spriteId1;
		int spriteId2 = pSprite1.GetSpriteIdByName("GreenNumber"+pCent);
		pSprite1.spriteId = spriteId2;
		pSprite1.color = Color.white;
		
		// The three digits sit 14 units apart; the two-digit layout below keeps that spacing,
		// shifted right by 4.
		player1.transform.localPosition =  new Vector3(6f,-16f,-1f);
		player2.transform.localPosition =  new Vector3(20f,-16f,-1f);
		player3.transform.localPosition =  new Vector3(34f,-16f,-1f);
		
	    }
		 else if (!no2)
	    {
		int spriteId1 = pSprite2.GetSpriteIdByName("GreenNumber"+pUnit);
		pSprite2.spriteId = spriteId1;
		int spriteId2 = pSprite1.GetSpriteIdByName("GreenNumber"+pDecade);
		pSprite1.spriteId = spriteId2;
		pSprite1.color = Color.white;
	
		player1.transform.localPosition = new Vector3(10f,-16f,-1f);
		player2.transform.localPosition =  new Vector3(24f,-16f,-1f);
		
		pSprite3.spriteId=52;
		
	    }
		 else
	    {
		// The single-digit branch neither repositions player1 nor resets its color.
		int spriteId2 = pSprite1.GetSpriteIdByName("GreenNumber"+pUnit);
		pSprite1.spriteId = spriteId2;
			
		pSprite2.spriteId=52;
		pSprite3.spriteId=52;
		}
	}
	
	/// <summary>
	/// Only non-zero damage is shown, but the counter is always cleared.
	/// </summary>
	private void ShowDamages() {
		if (playerdamages!=0) {
			UIManagerCAMPAIGN.Instance.ShowPlayerDamages(playerdamages);
		}
		playerdamages=0;
	}

	private void FadePanel() {
		UIManagerCAMPAIGN.Instance.FadePanel();
	}

	
	/// <summary>
	/// The effect is parented to the player at local z -6, so it follows the player; nothing spawns
	/// when player is null.
	/// </summary>
	private void PlaceEffect(int numeffect) {
		if (player != null) {
		GameObject effect = UnityEngine.Object.Instantiate(GameData.effectsPrefabs[numeffect],player.transform.position, player.transform.rotation) as GameObject;
        effect.transform.parent = player.transform;
		effect.transform.localPosition=new Vector3(0f,0f,-6f);
		}
		}
	
/// <summary>
/// Unlike PlaceEffect, the spawned effect is left unparented where the mob stood, and a sound
/// plays.
/// </summary>
private void PlaceEffectMob(int numeffect) {
		if (activeMob != null) {
		GameObject effect = UnityEngine.Object.Instantiate(GameData.effectsPrefabs[numeffect],activeMob.transform.position, activeMob.transform.rotation) as GameObject;
	    AudioController.Play ("Poof");
		}
		}
	
	/// <summary>
	/// Starts a roll. Dice 0-1 and 2-3 form two pairs whose start anchors are dice 5-8, at index
	/// i+5; dice 4 is a further object shown during the roll. When aMobX has entries, the second
	/// pair stays in play but is invisible and the monster hand is hidden.
	/// </summary>
	private void RollDice() {
    	AudioController.Play (
			"Dice"
		);
		
		
		
		// center camera
		CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
	
		StartCoroutine(WaitForCamera());
		
		diceBar.SetActive(false);
		humanHand.SetActive(true);
        monsterHand.SetActive(true);
		playerShadow1.SetActive(false);
		playerShadow2.SetActive(false);
		
		dice[4].SetActive(true);
		for (int i=2;i<4;i++) {
			dice[i].SetActive(true);
			dice[i].transform.position = dice[i+5].transform.position;
			dice[i].transform.rotation = UnityEngine.Random.rotation;
		}
		
		// The first pair glides to its anchors over 0.1s, while the second pair is placed
		// instantly with a random rotation.
		dice[0].transform.DOMove(dice[5].transform.position, 0.1f,true);
		dice[1].transform.DOMove(dice[6].transform.position, 0.1f,true);
		
		if (aMobX.Count!=0)
		{
			dice[2].GetComponent<MeshRenderer>().enabled=false;
			dice[3].GetComponent<MeshRenderer>().enabled=false;
			
			icoDamageMob.GetComponent<tk2dSprite>().color=Color.clear;
			icoEffectMob.GetComponent<tk2dSprite>().color=Color.clear;
		}
	    else
		{
			dice[2].GetComponent<MeshRenderer>().enabled=true;
			dice[3].GetComponent<MeshRenderer>().enabled=true;
			
			icoDamageMob.GetComponent<tk2dSprite>().color=Color.white;
			icoEffectMob.GetComponent<tk2dSprite>().color=Color.white;
		}
		
		
		
		InitDicePlayer();
		
			// Turning kinematic off hands all four dice to physics before ThrowDice applies
			// forces.
			dice[0].rigidbody.isKinematic = false;
		dice[1].rigidbody.isKinematic = false;
		dice[2].rigidbody.isKinematic = false;
		dice[3].rigidbody.isKinematic = false;
		
		Go.to(humanHand.transform, 0.6f, new GoTweenConfig().shake(new Vector3(50,20f,0f), GoShakeType.Position));
				

		monsterHand.SetActive(true);
		if (aMobX.Count==0)
		Go.to(monsterHand.transform, 0.6f, new GoTweenConfig().shake(new Vector3(-50,20f,0f), GoShakeType.Position));
	    else
		monsterHand.SetActive(false);
		
		isRolling = true;

	Invoke("ThrowDice", 0.5f);
	
	}

/// <summary>
/// Because Lerp with t=1 returns toPoint exactly, each direction is just the random toPoint,
/// normalized and multiplied by a negative magnitude between -35 and -55. For the first pair x lies
/// in [-9,-2], so the flip pushes it toward +x; the second pair mirrors this. Each impulse is
/// applied ten times at ×30, so the total is 300 times force.
/// </summary>
private void ThrowDice()
{

	playerShadow1.SetActive(true);
		playerShadow2.SetActive(true);
		if (aMobX.Count==0)
		{
			mobShadow1.SetActive(true);
			mobShadow2.SetActive(true);
		}
	
		for (int i=0;i<2;i++) {
			Vector3 toPoint = new Vector3(0f,0f,0f)+ new Vector3(-2f-7f*UnityEngine.Random.value,0.5f+4f*UnityEngine.Random.value,-2f-3f*UnityEngine.Random.value);
			force[i] = Vector3.Lerp(dice[i+5].transform.position,toPoint,1f).normalized*(-35f-UnityEngine.Random.value*20f);
			
			
			for (int nb=0;nb<10;nb++) {
			dice[i].rigidbody.AddForce(force[i]*30f,ForceMode.Impulse);
			dice[i].rigidbody.AddTorque(new Vector3(
			(-50f*UnityEngine.Random.value)*dice[i].transform.localScale.magnitude,
			(-50f*UnityEngine.Random.value)*dice[i].transform.localScale.magnitude,
			(-50f*UnityEngine.Random.value)*dice[i].transform.localScale.magnitude)
			
			,ForceMode.Impulse);
			}
		}
		
		
		for (int i=2;i<4;i++) {
			Vector3 toPoint = new Vector3(0f,0f,0f)+ new Vector3(2f+7f*UnityEngine.Random.value,0.5f+4f*UnityEngine.Random.value,-2f-3f*UnityEngine.Random.value);
			force[i] = Vector3.Lerp(dice[i+5].transform.position,toPoint,1f).normalized*(-35f-UnityEngine.Random.value*20f);
			
			for (int nb=0;nb<10;nb++) {
			dice[i].rigidbody.AddForce(force[i]*30f,ForceMode.Impulse);
			dice[i].rigidbody.AddTorque(new Vector3(
			(-50f*UnityEngine.Random.value)*dice[i].transform.localScale.magnitude,
			(-50f*UnityEngine.Random.value)*dice[i].transform.localScale.magnitude,
			(-50f*UnityEngine.Random.value)*dice[i].transform.localScale.magnitude)
			
			,ForceMode.Impulse);
			}
		}

		// isRolling drops as soon as the forces are applied; SideUp reads the result 1.5s later.
		isRolling = false;
		
	Invoke("SideUp", 1.5f);
}
	
	/// <summary>
	/// Freezes the dice, then reads which local axis points most toward world +z. That axis has the
	/// smallest dot with (0,0,-1) and maps to a face: up 1, -up 2, right 3, -right 4, forward 5,
	/// -forward 6. A forward of (0,0,1) gives -1, the minimum, so 5. Ties keep the earlier face.
	/// All four dice are read even when the second pair is hidden, and CalcDice only runs after
	/// every diceFaceUp is stored.
	/// </summary>
	private void SideUp() {
		
		int tempnum = -1;
		
		dice[0].rigidbody.isKinematic = true;
		dice[1].rigidbody.isKinematic = true;
		dice[2].rigidbody.isKinematic = true;
		dice[3].rigidbody.isKinematic = true;
		
		
		for (int id=0;id<4;id++) {
		float bestdot;
		float d1 = Vector3.Dot(dice[id].transform.up, new Vector3(0,0,-1));
		tempnum = 1;
		
		    float sqrMag2 = Vector3.Dot(-dice[id].transform.up, new Vector3(0,0,-1));
		    if (sqrMag2 < d1)
		    {
		        tempnum = 2;
		        d1 = sqrMag2;
		    }
		bestdot = d1;
		
		    sqrMag2 = Vector3.Dot(dice[id].transform.right, new Vector3(0,0,-1));
		    if (sqrMag2 < bestdot)
		    {
		        tempnum = 3;
		        bestdot = sqrMag2;
		    }
		
		    sqrMag2 = Vector3.Dot(-dice[id].transform.right, new Vector3(0,0,-1));
		    if (sqrMag2 < bestdot)
		    {
		        tempnum = 4;
		        bestdot = sqrMag2;
		    }
		
		    sqrMag2 = Vector3.Dot(dice[id].transform.forward, new Vector3(0,0,-1));
		    if (sqrMag2 < bestdot)
		    {
		        tempnum = 5;
		        bestdot = sqrMag2;
		    }
		
		    sqrMag2 = Vector3.Dot(-dice[id].transform.forward, new Vector3(0,0,-1));
		    if (sqrMag2 < bestdot)
		    {
		        tempnum = 6;
		        bestdot = sqrMag2;
		    }

		
		diceFaceUp[id] = tempnum;
		}
		
		CalcDice();
		
		ResolveAttack(resolveX,resolveY);
		
		ShowDiceBar();

	}
	

	/// <summary>
	/// Restores the second pair's renderers and icons that RollDice may have hidden and returns
	/// every die to its anchor. It also clears all temporary fight modifiers, with fresh five-slot
	/// arrays of zeros. When showdiceroll is off, the first pair and ClickDice are hidden again
	/// after being enabled.
	/// </summary>
	public void RemoveDice() {
		
		fightdetailspot.SetActive(false);
		fightdetailspot2.SetActive(false);
		
		modif_healinfight=false;
		modif_healinfightMob=false;
		
		humanHand.SetActive(false);
        monsterHand.SetActive(false);
		
		secondTap = false;
		
		
		
		dice[2].GetComponent<MeshRenderer>().enabled=true;
			dice[3].GetComponent<MeshRenderer>().enabled=true;
		
		icoDamageMob.GetComponent<tk2dSprite>().color=Color.white;
			icoEffectMob.GetComponent<tk2dSprite>().color=Color.white;
		
		dice[4].SetActive(false);
		for (int i=2;i<4;i++) {
			dice[i].SetActive(false);
			dice[i].rigidbody.useGravity = true;
			dice[i].transform.position = dice[i+5].transform.position;
			dice[i].transform.rotation = dice[i+5].transform.rotation;
		}
		
		dice[0].rigidbody.useGravity = true;
		dice[0].transform.DOMove(locDice1.transform.position, 0.1f,true);
		dice[1].rigidbody.useGravity = true;
		dice[1].transform.DOMove(locDice2.transform.position, 0.1f,true);
		
		DRHolder.SetActive(true);
		
	ClickDice.SetActive(true);
    	mobShadow1.SetActive(false);
		mobShadow2.SetActive(false);
		playerShadow1.SetActive(true);
		playerShadow2.SetActive(true);
	
	if (!GlobalData.showdiceroll)
	{
		ClickDice.SetActive(false);
		playerShadow1.SetActive(false);
		playerShadow2.SetActive(false);
		dice[0].SetActive(false);
		dice[1].SetActive(false);
	
	}

	
	
		diceBar.SetActive(false);
		
		
		
		UIManagerCAMPAIGN.inFight = false;
		firstHit = true;
		cantRun=false;
		
		inFight = false;
		
		// reset all temp damage
		modif_FirstStrike=false;
		modif_PlayerDamages=0;
		modif_MobDamages=0;
		modif_PlayerDefense=0;
		modif_MobDefense=0;
		modif_MobParade=false;
		 modif_PlayerParade=false;
		 modif_MobSuperParade=false;
		 modif_PlayerSuperParade=false;
		modif_PlayerAttack=0;
		modif_MobAttack=0;
		modif_MobVsType = new int[5];
		modif_PlayerVsType = new int[5];
        
		UIManagerCAMPAIGN.Instance.refreshInfo();
		UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
		
		TracePath();
		
		ColorRarityPlayer();
		
		finishingFight=false;
		
		GlobalData.MobPoisoned=false;
		
		clickDismiss.SetActive(false);
		fondNoirTotalF.SetActive(false);
		
		moreThanOne=false;
	}
	
	/// <summary>
	/// Without clickdicebar the reset happens automatically after 2s; otherwise a dismiss overlay
	/// waits for a click.
	/// </summary>
	public void RemoveDiceDeath() {
		if (!GlobalData.clickdicebar)
		Invoke("RemoveDice",2f);
		else {
		clickDismiss.SetActive(true);
		fondNoirTotalF.SetActive(true);
		}
	}
	
	/// <summary>
	/// Divides the base tile counts by modifo, so fondCarreauX 10 with modifo 2 gives a texture
	/// scale of 5.
	/// </summary>
	public void ChangeRatio(float modifo) {
		float newtailleX = fondCarreauX/modifo;
		float newtailleY = fondCarreauY/modifo;
		fondcarreau.renderer.material.mainTextureScale = new Vector2(newtailleX,newtailleY);
	}
}
