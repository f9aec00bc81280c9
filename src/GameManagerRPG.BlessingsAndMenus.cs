/*
 * Runs the RPG board's in-dungeon actions: buying benedictions with piety, scrolling and centering
 * the camera, the pause menu and its settings, save points, and the scene changes back to the
 * editor, intro or dungeon. Almost every method reads and writes static GlobalData fields and then
 * asks UIManagerRPG.Instance to redraw, so GlobalData is the state they all share. Benedictions
 * come in pairs: a tier-one call costs 50 piety and sets BenedictionChosen to 1 or 3, and the
 * matching tier-two call needs exactly that value and 100 piety, then moves it to 2 or 4. Each
 * save path here first converts the inventory to text, calls WhereAreMyEpics and PlaceDamagedMobs,
 * and only then calls SaveLevel.SavePoint.
 */
using UnityEngine;
using DG.Tweening;

public partial class GameManagerRPG : MonoBehaviour {
	
	//BENEDICTIONS
	void Hel1(){
		// The first-deity tier-one gate passes when BenedictionChosen is 0, 3 or 4. With piety 60
		// and BenedictionChosen 0 it leaves piety 10 and BenedictionChosen 1. With piety 40 only
		// the failure sound plays and nothing changes. From 3 or 4 the value is overwritten with
		// 1, so a following second-deity tier-two call fails its ==3 check.
		if(GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2){
			AudioController.Play("Benediction2");
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 1;
			GlobalData.deity1Bene1 = true;
			GlobalData.BonusUndead = true;
			UIManagerRPG.Instance.ShowBenediction();
			UIManagerRPG.Instance.UpdatePlayerStats();
			ToCancel();
		}else{
			AudioController.Play("NotGood");
		}
	}
	
	void Hel2(){
		// Tier two needs BenedictionChosen to be exactly 1. With piety 120 it leaves piety 20 and
		// BenedictionChosen 2, so a repeat call fails.
		if(GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1){
			AudioController.Play("Benediction2");
			GlobalData.deity1Bene2 = true;
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 2;
			GlobalData.ResistWeakness = true;
			// Adds WEAKNESS_FORCE to the attack bonus one step at a time: with 3 the bonus rises
			// by 3, and with zero or a negative value it is unchanged.
			for(int i = 0; i < GlobalData.WEAKNESS_FORCE;i++){
				GlobalData.PLAYER_ATTACK_BONUS += 1;
			}
			UIManagerRPG.Instance.ShowBenediction();
			UIManagerRPG.Instance.UpdatePlayerStats();
			ToCancel();
		}else{
			AudioController.Play("NotGood");
		}
	}
	
	void Idun1(){
		// Second-deity gate, the mirror of Hel1: it is rejected while BenedictionChosen is 3 or 4.
		if(GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4){
			AudioController.Play("Benediction2");
			GlobalData.deity2Bene1 = true;
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 3;
			GlobalData.BonusLifeAfterFight = true;
			// Life is set straight to its maximum rather than raised by a fixed amount.
			GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
			UIManagerRPG.Instance.ShowBenediction();
			UIManagerRPG.Instance.UpdatePlayerStats();
			ToCancel();
		}else{
			AudioController.Play("NotGood");
		}
	}
	
	void Idun2(){
		// Needs BenedictionChosen to be exactly 3, the value the second-deity tier-one blessings
		// leave behind.
		if(GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3){
			AudioController.Play("Benediction2");
			GlobalData.deity2Bene2 = true;
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 4;
			GlobalData.ResistPoison = true;
			// Force, power and the isPoisoned flag are all cleared before RemovePoison updates the
			// UI.
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			GlobalData.isPoisoned = false;
			UIManagerRPG.Instance.RemovePoison();
			// The cure effect is parented to the player at local z -4. That places it nearer the
			// camera, which sits at z -500, than the player sprite.
			GameObject effect = Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation) as GameObject;
			effect.transform.parent = player.transform;
			effect.transform.localPosition = new Vector3(0, 0, -4f);
			effect.name = "CureEffect";
			ColorRarityPlayer();
			UIManagerRPG.Instance.ShowBenediction();
			UIManagerRPG.Instance.UpdatePlayerStats();
			ToCancel();
		}else{
			AudioController.Play("NotGood");
		}
	}
	
	void Hecate1(){
		// Uses the same gate, BenedictionChosen value 1 and deity1Bene1 flag as Hel1, so these two
		// blessings compete for the one first-deity state.
		if(GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2){
			AudioController.Play("Benediction2");
			GlobalData.deity1Bene1 = true;
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 1;
			GlobalData.BonusMana = true;
			// The 10 points go into the running ManaBonus total, the current mana and the maximum
			// together, so current mana rises with the maximum and needs no refill.
			GlobalData.ManaBonus += 10;
			GlobalData.PLAYER_MANA += 10;
			GlobalData.PLAYER_MANAMAX += 10;
			UIManagerRPG.Instance.ShowBenediction();
			UIManagerRPG.Instance.UpdatePlayerStats();
			ToCancel();
		}else{
			AudioController.Play("NotGood");
		}
	}
	
	void Hecate2(){
		// Same tier-two gate as Hel2: BenedictionChosen must be 1 and piety at least 100.
		if(GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1){
			AudioController.Play("Benediction2");
			GlobalData.deity1Bene2 = true;
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 2;
			GlobalData.BonusSpell = true;
			UIManagerRPG.Instance.ShowBenediction();
			UIManagerRPG.Instance.UpdatePlayerStats();
			ToCancel();
		}else{
			AudioController.Play("NotGood");
		}
	}
	
	void Tyche1(){
		// Same second-deity gate as Idun1, and it also sets BenedictionChosen to 3.
		if(GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4){
			AudioController.Play("Benediction2");
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 3;
			GlobalData.deity2Bene1 = true;
			GlobalData.PLAYER_ATTACK_BONUS += 1;
			GlobalData.BonusDamages = true;
			UIManagerRPG.Instance.ShowBenediction();
			UIManagerRPG.Instance.UpdatePlayerStats();
			ToCancel();
		}else{
			AudioController.Play("NotGood");
		}
	}
	
	void Tyche2(){
		// Tier two after Tyche1 or any other blessing that left BenedictionChosen at 3.
		if(GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3){
			AudioController.Play("Benediction2");
			GlobalData.deity2Bene2 = true;
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 4;
			GlobalData.ReflectDamages = true;
			UIManagerRPG.Instance.ShowBenediction();
			UIManagerRPG.Instance.UpdatePlayerStats();
			ToCancel();
		}else{
			AudioController.Play("NotGood");
		}
	}
	
	void Kali1(){
		// First-deity gate, so this passes again whenever BenedictionChosen has since moved to 3
		// or 4.
		if(GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2){
			AudioController.Play("Benediction2");
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 1;
			GlobalData.deity1Bene1 = true;
			// Doubles each time the gate passes: a value of 2 becomes 4, then 8 on a later pass.
			GlobalData.thiefPoison *= 2;
			GlobalData.BonusPoison = true;
			UIManagerRPG.Instance.ShowBenediction();
			UIManagerRPG.Instance.UpdatePlayerStats();
			ToCancel();
		}else{
			AudioController.Play("NotGood");
		}
	}
	
	void Kali2(){
		// Repeats Idun2's poison cure and effect, but as the first-deity tier two
		// (BenedictionChosen 1 to 2).
		if(GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1){
			AudioController.Play("Benediction2");
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 2;
			GlobalData.deity1Bene2 = true;
			GlobalData.ResistPoison = true;
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			GlobalData.isPoisoned = false;
			UIManagerRPG.Instance.RemovePoison();
			GameObject effect = Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation) as GameObject;
			effect.transform.parent = player.transform;
			effect.transform.localPosition = new Vector3(0, 0, -4f);
			effect.name = "CureEffect";
			ColorRarityPlayer();
			UIManagerRPG.Instance.ShowBenediction();
			UIManagerRPG.Instance.UpdatePlayerStats();
			ToCancel();
		}else{
			AudioController.Play("NotGood");
		}
	}
	
	void Ratri1(){
		// Second-deity gate, as in Idun1 and Tyche1.
		if(GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4){
			AudioController.Play("Benediction2");
			GlobalData.deity2Bene1 = true;
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 3;
			// The malus is assigned, not added, so repeat passes do not stack it; Ratri2 raises it
			// to 2.
			GlobalData.MOB_ATTACK_MALUS = 1;
			GlobalData.BonusEvade = true;
			UIManagerRPG.Instance.ShowBenediction();
			UIManagerRPG.Instance.UpdatePlayerStats();
			ToCancel();
		}else{
			AudioController.Play("NotGood");
		}
	}
	
	void Ratri2(){
		// Needs BenedictionChosen to be 3 and 100 piety, and ends at 4.
		if(GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3){
			AudioController.Play("Benediction2");
			GlobalData.deity2Bene2 = true;
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 4;
			GlobalData.BonusBlind = true;
			GlobalData.MOB_ATTACK_MALUS = 2;
			UIManagerRPG.Instance.ShowBenediction();
			UIManagerRPG.Instance.UpdatePlayerStats();
			ToCancel();
		}else{
			AudioController.Play("NotGood");
		}
	}
	
	void MoveCam(){
		
		// The player's tile position times 64 gives world pixels; subtracting BasePosX gives the
		// offset from the camera base. Only the first edge that matches is handled, checked in the
		// order left, right, bottom, top, and it moves one 64-unit step, so a diagonal needs two
		// calls. Example: PlayerPosX 5 gives 320, minus BasePosX 300 gives 20; if
		// UIRatio*pixelSize is 64, then 20 < 64 and the base moves to 236.
		if(GlobalData.PlayerPosX*64 - GlobalData.BasePosX < UIRatio*pixelSize){
			// The target is built from the old base before BasePosX is changed, so both end on the
			// same value.
			newCamPosition = new Vector3(GlobalData.BasePosX-64, GlobalData.BasePosY, -500);
			MoveToPosition(newCamPosition, smoothMove);
			GlobalData.BasePosX -= 64;
			
		}else if(GlobalData.PlayerPosX*64 - GlobalData.BasePosX > (Screen.width-UIRatio2)*pixelSize){
			newCamPosition = new Vector3(GlobalData.BasePosX+64, GlobalData.BasePosY, -500);
			MoveToPosition(newCamPosition, smoothMove);
			GlobalData.BasePosX += 64;
			
		}else if(GlobalData.PlayerPosY*64 - GlobalData.BasePosY < UIRatio*pixelSize){
			newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY-64, -500);
			MoveToPosition(newCamPosition, smoothMove);
			GlobalData.BasePosY -= 64;
			
		}else if(GlobalData.PlayerPosY*64 - GlobalData.BasePosY > (Screen.height-UIRatio)*pixelSize){
			newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY+64, -500);
			MoveToPosition(newCamPosition, smoothMove);
			GlobalData.BasePosY += 64;
		}
	}
	
	void BackEditor(){
		
		// Same exit to the Editor scene as ToEditor, without the click sound or the reset of
		// questionAsk and moveState.
		ChangeRatio(64);
		
		GlobalData.ReloadTested = true;
		LoadingTXT.SetActive(true);
		Application.LoadLevel("Editor");
	}
	
	void Help(){
		// Opens help only when no question is open, no fight is running and clicks aren't blocked.
		// Setting questionAsk then makes later Help calls do nothing until it is cleared.
		if(!GlobalData.questionAsk && !inFight && !cantClick){
			GlobalData.questionAsk = true;
			UIManagerRPG.Instance.ShowHelp();
		}
	}
	
	void ClickMore(int helpnum){
		// Passes the help page number straight to the UI manager; ClickLess does the same for the
		// previous page.
		UIManagerRPG.Instance.ShowHelpMore(helpnum);
	}
	
	void ClickLess(int helpnum){
		UIManagerRPG.Instance.ShowHelpLess(helpnum);
	}
	
	void ToNext(){
		
		// Removes the object named NewClass before the UI manager shows the win screen.
		GameObject previousInstance = GameObject.Find("NewClass");
		Destroy(previousInstance);
		
		UIManagerRPG.Instance.WinLevel();
	}
	
	void MainMenu(){
		// The mainMenuOn check keeps the menu from opening twice; CancelMain clears it.
		if(!mainMenuOn && !GlobalData.questionAsk && !inFight){
			
			AudioController.Play("Click");
			
			GlobalData.questionAsk = true;
			
			// ONLINELEVELS and LISTLEVELS share the online panel and EDITOR has its own. Any other
			// GameMode, NORMAL included, gets the intro panel.
			if(GlobalData.GameMode == "ONLINELEVELS" || GlobalData.GameMode == "LISTLEVELS"){
				mainMenuOnline.SetActive(true);
			}else if(GlobalData.GameMode == "EDITOR"){
				mainMenuEditor.SetActive(true);
			}else{
				mainMenuIntro.SetActive(true);
			}
			// The lookups run after the panel is activated because GameObject.Find returns only
			// active objects. CancelMain reads these references, so it depends on this method
			// having run first.
			showdiceroll = GameObject.Find("RollDice").GetComponent<tk2dUIToggleButton>();
			clickdicebar = GameObject.Find("DiceBarAuto").GetComponent<tk2dUIToggleButton>();
			cursoreffect = GameObject.Find("CursorEffect").GetComponent<tk2dUIToggleButton>();
			showfightdetails = GameObject.Find("FightDetail").GetComponent<tk2dUIToggleButton>();
			
			soundSlide = GameObject.Find("SliderSound").GetComponent<tk2dUIScrollbar>();
			musicSlide = GameObject.Find("SliderMusic").GetComponent<tk2dUIScrollbar>();
			
			// Each toggle is set from its saved GlobalData flag, so the menu opens showing the
			// current settings.
			if(GlobalData.showdiceroll){
				showdiceroll.IsOn = true;
			}else{
				showdiceroll.IsOn = false;
			}
			
			if(GlobalData.clickdicebar){
				clickdicebar.IsOn = true;
			}else{
				clickdicebar.IsOn = false;
			}
			
			if(GlobalData.showCursorEffect){
				cursoreffect.IsOn = true;
			}else{
				cursoreffect.IsOn = false;
			}
			
			if(GlobalData.showFightDetails){
				showfightdetails.IsOn = true;
			}else{
				showfightdetails.IsOn = false;
			}
			
			mainMenuOn = true;
			
			soundSlide.Value = GlobalData.SoundVolume;
			musicSlide.Value = GlobalData.MusicVolume;
			
			// VISUALIZATION_MODE 1 shows "BOARD STYLE" with sprite 8, and any other value shows
			// "PAPER STYLE" with sprite 9. Commit applies the new text to the tk2d text mesh.
			if(GlobalData.VISUALIZATION_MODE == 1){
				txtStyle.text = "BOARD STYLE";
				txtStyle.Commit();
				icoStyle.spriteId = 8;
			}else{
				txtStyle.text = "PAPER STYLE";
				txtStyle.Commit();
				icoStyle.spriteId = 9;
			}
		}
	}
	
	void ToMain(){
		
		AudioController.Play("Click");
		
		ChangeRatio(64);
		
		// The input flags are cleared before saving so the game does not reload with a question
		// still open.
		GlobalData.questionAsk = false;
		GlobalData.moveState = false;

		Inventory.Instance.ConvertInventoryToText();
		WhereAreMyEpics();
		PlaceDamagedMobs();
		
		// The current dungeon layers are copied into the RPG slot after the mobs are placed, and
		// before SavePoint runs.
		GlobalData.rpgdungeonLayersTXT = GlobalData.dungeonLayersTXT;
		
		GlobalData.ExistSavePointRPG = true;
		// Both flags are set so the next dungeon load restores this save rather than a fresh
		// level.
		GlobalData.ReloadSavePointRPG = true;
		SaveLevel.SavePoint();
		SavePermanentInventory();
		
		LoadingTXT.SetActive(true);
		Application.LoadLevel("Intro");
	}
	
	void SavePoint(){
		// Saving needs a nonzero saveLeft count and no open question or click, key or run block.
		// Otherwise only the failure sound plays.
		if(GlobalData.saveLeft != 0 && !GlobalData.questionAsk && !cantClick && !cantHitKey && !cantRun){
			
			AudioController.Play("Click");
			
			UIManagerRPG.Instance.ShowSavePoint();
			
			// Example: with saveLeft 3 it drops to 2, and the counter sprite becomes
			// numiRedNumbers[2].
			GlobalData.saveLeft--;
			Inventory.Instance.ConvertInventoryToText();
			WhereAreMyEpics();
			PlaceDamagedMobs();
			
			// questionAsk blocks other input until ReturnToGame clears it one second later.
			GlobalData.questionAsk = true;
			
			SaveLevel.SavePoint();
			GlobalData.ExistSavePointRPG = true;
			
			// Indexed by the remaining count, so numiRedNumbers needs an entry for each value
			// saveLeft can reach.
			SaveNumber.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[GlobalData.saveLeft];
			
			Invoke("ReturnToGame", 1);
		}else{
			AudioController.Play("NotGood");
		}
	}

	void ReturnToGame(){
		GlobalData.questionAsk = false;
	}
	
	void LoadPoint(){	
		
		GlobalData.questionAsk = false;
		// MOB_LIFE is zeroed before the scene reloads.
		GlobalData.MOB_LIFE = 0;
		
		// When a save exists, PrepReload rebuilds the level arrays before the scene loads.
		// Otherwise DungeonBoardRPG loads with the reload flag off.
		if(GlobalData.ExistSavePointRPG){
			GlobalData.ReloadSavePointRPG = true;
			PrepReload();
		}else{
			GlobalData.ReloadSavePointRPG = false;
		}
		
		LoadingTXT.SetActive(true);
		Application.LoadLevel("DungeonBoardRPG");
	}
	
	
	public void ShowUpgradePlayer(){
		
		// A gender other than Female or Male leaves sex at its previous value.
		if(GlobalData.PLAYER_GENDER == "Female"){
			sex = "f";
		}else if(GlobalData.PLAYER_GENDER == "Male"){
			sex = "";
		}
		tk2dSprite playerSprite = player.GetComponent<tk2dSprite>();
		// The sprite name is "player" + class number + sex + a suffix for the equipped slots (-1
		// means empty). The suffixes are: weapon 1, armor 2, accessory 3, weapon+armor 4,
		// weapon+accessory 5, armor+accessory 6, all three 7, and none gets no suffix. Example:
		// class 2, Female, weapon and armor gives "player2f4". The eight branches cover every
		// combination.
		if(GlobalData.weaponEquiped != -1 && GlobalData.armorEquiped == -1 && GlobalData.accessoryEquiped == -1){
			int spriteId = playerSprite.GetSpriteIdByName("player"+GlobalData.PLAYER_CLASSNUM+sex+1);
			playerSprite.spriteId = spriteId;
		}else if(GlobalData.weaponEquiped == -1 && GlobalData.armorEquiped != -1 && GlobalData.accessoryEquiped == -1){
			int spriteId = playerSprite.GetSpriteIdByName("player"+GlobalData.PLAYER_CLASSNUM+sex+2);
			playerSprite.spriteId = spriteId;
		}else if(GlobalData.weaponEquiped == -1 && GlobalData.armorEquiped == -1 && GlobalData.accessoryEquiped != -1){
			int spriteId = playerSprite.GetSpriteIdByName("player"+GlobalData.PLAYER_CLASSNUM+sex+3);
			playerSprite.spriteId = spriteId;
		}else if(GlobalData.weaponEquiped != -1 && GlobalData.armorEquiped != -1 && GlobalData.accessoryEquiped == -1){
			int spriteId = playerSprite.GetSpriteIdByName("player"+GlobalData.PLAYER_CLASSNUM+sex+4);
			playerSprite.spriteId = spriteId;
		}else if(GlobalData.weaponEquiped != -1 && GlobalData.armorEquiped == -1 && GlobalData.accessoryEquiped != -1){
			int spriteId = playerSprite.GetSpriteIdByName("player"+GlobalData.PLAYER_CLASSNUM+sex+5);
			playerSprite.spriteId = spriteId;
		}else if(GlobalData.weaponEquiped == -1 && GlobalData.armorEquiped != -1 && GlobalData.accessoryEquiped != -1){
			int spriteId = playerSprite.GetSpriteIdByName("player"+GlobalData.PLAYER_CLASSNUM+sex+6);
			playerSprite.spriteId = spriteId;
		}else if(GlobalData.weaponEquiped != -1 && GlobalData.armorEquiped != -1 && GlobalData.accessoryEquiped != -1){
			int spriteId = playerSprite.GetSpriteIdByName("player"+GlobalData.PLAYER_CLASSNUM+sex+7);
			playerSprite.spriteId = spriteId;
		}else if (GlobalData.weaponEquiped == -1 && GlobalData.armorEquiped == -1 && GlobalData.accessoryEquiped == -1){
			int spriteId = playerSprite.GetSpriteIdByName("player"+GlobalData.PLAYER_CLASSNUM+sex);
			playerSprite.spriteId = spriteId;
		}
	}
	
	void Tooltip(string message){
		// Tooltips are suppressed while cantRun is set; infoEquip follows the same rule.
		if(!cantRun){
			UIManagerRPG.Instance.ShowDetectedButton(message);
		}
	}
	void infoEquip(string message){
		if(!cantRun){
			UIManagerRPG.Instance.ShowDetectedEquip(message);
		}
	}
	
	void ToNewSearch(){
		// DestroyImmediate removes the rating prompt in the same frame, before the search UI is
		// created in its place.
		DestroyImmediate(GameObject.Find("QuestionRate"));
		GameObject questionPlace = GameObject.Find("QuestionPlace");
		GameObject UIquestion = Instantiate(Resources.Load("Prefabs/Online/SearchOnlineManager") as GameObject, questionPlace.transform.position, transform.rotation) as GameObject;
		UIquestion.transform.parent = questionPlace.transform;
		UIquestion.transform.localPosition = new Vector3(-170,-133,-4);
		UIquestion.name = "SearchUI";
		
		// BACK is looked up after the prefab is instantiated, and its button target is pointed at
		// gameM.
		GameObject backToGame = GameObject.Find("BACK");
		backToGame.GetComponent<tk2dButtonClassic>().targetObject = gameM;
	}
	
	void ToNewSearchMenu(){
		// Blocks clicks until CancelMain clears cantClick, and saves the game before the online
		// search opens.
		cantClick = true;
		Inventory.Instance.ConvertInventoryToText();
		WhereAreMyEpics();
		PlaceDamagedMobs();
		
		SaveLevel.SavePoint();
		GlobalData.ExistSavePointRPG = true;
		
		mainMenuOnline.SetActive(false);
		GameObject questionPlace = GameObject.Find("QuestionPlace");
		GameObject UIquestion = Instantiate(Resources.Load("Prefabs/Online/SearchOnlineManagerMenu") as GameObject, questionPlace.transform.position, transform.rotation) as GameObject;
		UIquestion.transform.parent = questionPlace.transform;
		// Same placement as ToNewSearch, but with local z -10 instead of -4.
		UIquestion.transform.localPosition = new Vector3(-170,-133,-10);
		UIquestion.name = "SearchUI";
		
		GameObject backToGame = GameObject.Find("BACK");
		backToGame.GetComponent<tk2dButtonClassic>().targetObject = gameM;
	}
	
	void CancelMain(){
		GlobalData.questionAsk = false;
		mainMenuOn = false;
		
		if(GlobalData.GameMode == "ONLINELEVELS" || GlobalData.GameMode == "LISTLEVELS"){
			mainMenuOnline.SetActive(false);
		}else if(GlobalData.GameMode == "EDITOR"){
			mainMenuEditor.SetActive(false);
		}else{
			mainMenuIntro.SetActive(false);
		}
		
		// Slider values are written back to GlobalData and applied to the Music and SFX
		// categories.
		GlobalData.SoundVolume = soundSlide.Value;
		GlobalData.MusicVolume = musicSlide.Value;
		
		AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
		AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
		
		// The dice-roll toggle also shows or hides the dice, their shadows and the ClickDice
		// object.
		if(showdiceroll.IsOn){
			GlobalData.showdiceroll = true;
			ClickDice.SetActive(true);
			playerShadow1.SetActive(true);
			playerShadow2.SetActive(true);
			dice[0].SetActive(true);
			dice[1].SetActive(true);
		}else{
			GlobalData.showdiceroll = false;
			ClickDice.SetActive(false);
			playerShadow1.SetActive(false);
			playerShadow2.SetActive(false);
			dice[0].SetActive(false);
			dice[1].SetActive(false);
		}
		
		if(clickdicebar.IsOn){
			GlobalData.clickdicebar = true;
		}else{
			GlobalData.clickdicebar = false;
		}
		
		if(cursoreffect.IsOn){
			GlobalData.showCursorEffect = true;
		}else{
			GlobalData.showCursorEffect = false;
		}
		
		if(showfightdetails.IsOn){
			GlobalData.showFightDetails = true;
		}else{
			GlobalData.showFightDetails = false;
		}
		
		if(cameraplayer.IsOn){
			GlobalData.cameraPlayer = true;
		}else{
			GlobalData.cameraPlayer = false;
		}
		// Settings are persisted last, after every GlobalData flag has been updated from the
		// toggles.
		SaveLevel.SavePlayerPrefs();
		
		// Releases the click block set by ToNewSearchMenu.
		cantClick = false;
	}
	
	void Cancel(){
		GameObject previousInstance = GameObject.Find("SearchUI");
		DestroyImmediate(previousInstance);
		
		// Zero or negative life leads to the death reload, and any other value to the victory
		// reload.
		if(GlobalData.PLAYER_LIFE <= 0){
			UIManagerRPG.Instance.ReloadDeath();
		}
		else{
			UIManagerRPG.Instance.ReloadVictory();
		}
	}
	void CancelOnlineMenu(){
		LoadPoint();
	}
	
	public static void PrepReload(){
		// The source of the level text depends on GameMode: NORMAL uses a text asset, EDITOR and
		// ONLINELEVELS use prefs, and LISTLEVELS takes entry [1][ListLevelToLoad] of
		// ListDungeonTXT. Other modes leave dungeonLayersTXT as it is.
		if(GlobalData.GameMode == "NORMAL"){
			LoadLevelo.LoadGameLevelToTxtAsset(GlobalData.levelToLoad);
		}
		
		if(GlobalData.GameMode == "EDITOR" || GlobalData.GameMode == "ONLINELEVELS"){
			LoadLevelo.LoadGameLevelToPrefs(GlobalData.levelToLoad);
		}
		
		if(GlobalData.GameMode == "LISTLEVELS"){
			GlobalData.dungeonLayersTXT = GlobalData.ListDungeonTXT[1][GlobalData.ListLevelToLoad];
		}
		
		// Parses whatever dungeonLayersTXT now holds into the four layer arrays.
		LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
		GlobalData.questionAsk = false;
	}
	
	void checkPath(){
		// An empty path is skipped. Otherwise the first toMoveNumbers steps are visited, so both
		// path lists need at least that many entries.
		if(aPathX.Count != 0){
			for(int i = 0; i < toMoveNumbers; i++){
				goPlace(aPathX[i],aPathY[i]);
			}
		}
	}
	
	/// <summary>
	/// The tile position times 64, minus half the view size, minus 32 gives a raw base, which is
	/// rounded up to a multiple of 64. Zoom 0 example: X 10 and ratioWidth 1024 give 640 - 496 - 32
	/// = 112, and ceil(1.75) * 64 = 128. Zoom 1 scales the half-size by 1.5, zoom 2 subtracts the
	/// full size, and any other zoomState does nothing.
	/// </summary>
	void CenterCamera(int X, int Y){
		if(GlobalData.zoomState == 0){
			tomodX = X*64 -((ratioWidth-32f)/2f)-32;
			tomodY = Y*64 - ((TCAM.nativeResolutionHeight+64f)/2f)-32;

			tomodX = Mathf.CeilToInt(tomodX/64)*64;
			tomodY = Mathf.CeilToInt(tomodY/64)*64;
		
			GlobalData.BasePosX = tomodX;
			GlobalData.BasePosY = tomodY;
			
			newCamPosition = new Vector3(tomodX, tomodY, -500);
			MoveToPosition(newCamPosition, smoothMove);
		
		}else if(GlobalData.zoomState == 1){
			tomodX = X*64 -((ratioWidth-64f)/2f)*1.5f-32;
			tomodY = Y*64 - ((TCAM.nativeResolutionHeight+64f)/2f)*1.5f-32;

			tomodX = Mathf.CeilToInt(tomodX/64)*64;
			tomodY = Mathf.CeilToInt(tomodY/64)*64;
		
			GlobalData.BasePosX = tomodX;
			GlobalData.BasePosY = tomodY;
			
			newCamPosition = new Vector3(tomodX, tomodY, -500);
			MoveToPosition(newCamPosition, smoothMove);
		
		}else if(GlobalData.zoomState == 2){
			tomodX = X*64 -(ratioWidth-96)-32;
			tomodY = Y*64 - (TCAM.nativeResolutionHeight+64)-32;
					
			tomodX = Mathf.CeilToInt(tomodX/64)*64;
			tomodY = Mathf.CeilToInt(tomodY/64)*64;
		
			GlobalData.BasePosX = tomodX;
			GlobalData.BasePosY = tomodY;
			
			newCamPosition = new Vector3(tomodX, tomodY, -500);
			MoveToPosition(newCamPosition, smoothMove);
		}
	}
	
	void MoveCamera(Vector3 newDest, float time){
		// Same math and rounding as CenterCamera, but it starts from a world position already in
		// pixels rather than a tile index.
		if(GlobalData.zoomState == 0){
			tomodX = newDest.x -((ratioWidth-32f)/2f)-32;
			tomodY = newDest.y - ((TCAM.nativeResolutionHeight+64f)/2f)-32;

			tomodX = Mathf.CeilToInt(tomodX/64)*64;
			tomodY = Mathf.CeilToInt(tomodY/64)*64;
		
			GlobalData.BasePosX = tomodX;
			GlobalData.BasePosY = tomodY;
			
			newCamPosition = new Vector3(tomodX, tomodY, -500);
			MoveToPosition(newCamPosition, smoothMove);
		
		}else if(GlobalData.zoomState == 1){
			tomodX = newDest.x -((ratioWidth-64f)/2f)*1.5f-32;
			tomodY = newDest.y - ((TCAM.nativeResolutionHeight+64f)/2f)*1.5f-32;

			tomodX = Mathf.CeilToInt(tomodX/64)*64;
			tomodY = Mathf.CeilToInt(tomodY/64)*64;
		
			GlobalData.BasePosX = tomodX;
			GlobalData.BasePosY = tomodY;
			
			newCamPosition = new Vector3(tomodX, tomodY, -500);
			MoveToPosition(newCamPosition, smoothMove);
		
		}else if(GlobalData.zoomState == 2){
			tomodX = newDest.x -(ratioWidth-96)-32;
			tomodY = newDest.y - (TCAM.nativeResolutionHeight+64)-32;
					
			tomodX = Mathf.CeilToInt(tomodX/64)*64;
			tomodY = Mathf.CeilToInt(tomodY/64)*64;
		
			GlobalData.BasePosX = tomodX;
			GlobalData.BasePosY = tomodY;
			
			newCamPosition = new Vector3(tomodX, tomodY, -500);
			MoveToPosition(newCamPosition, smoothMove);
		}
	}
	
	void ToEditor(){
		
		AudioController.Play("Click");
		
		// ReloadTested is set before loading the Editor scene, as in BackEditor.
		GlobalData.ReloadTested = true;
		
		ChangeRatio(64);
		
		GlobalData.questionAsk = false;
		GlobalData.moveState = false;
		
		LoadingTXT.SetActive(true);
		Application.LoadLevel("Editor");
	}
}
