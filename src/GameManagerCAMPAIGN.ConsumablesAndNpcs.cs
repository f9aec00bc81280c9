/*
 * Applies the effects of potions and scrolls to the player stats held in the static GlobalData,
 * restores per-level dungeon state such as curses, epic monsters, damaged monster health and loot
 * pools, and drives the NPC dialogue panels and their rewards. Most methods read and write
 * GlobalData and LevelData, plus this manager's fields such as listMonsters, objectsLayer,
 * npcx/npcy and the ContentReward strings. For an NPC, a FillUpNpc method splits a '#'-separated
 * content string into texts, costs and reward codes. CancelNPC or a RewardsNPC method then hides
 * the panel, removes the NPC from the grid and passes the chosen code to TestReward.
 * WhereAreMyEpics and PlaceDamagedMobs record state before ChooseDiceChest saves and leaves the
 * scene, and ReplaceSomeEpic and InitDamagedMobBar read it back.
 */
using UnityEngine;

using System;

using System.Diagnostics;
using Component = UnityEngine.Component;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

using Stopwatch = System.Diagnostics.Stopwatch;
using Random = UnityEngine.Random;

public partial class GameManagerCAMPAIGN : MonoBehaviour {
	/// <summary>
	/// Item numbers 1 to 8 each change player stats and refresh the UI; 9 to 12, or any other
	/// number, change nothing.
	/// </summary>
	public void DrinkPotion (int numItem) {
		switch (numItem) {
//Life
		case 1:
			// The tables are indexed by DUNGEON_MINIZONE-1, so minizone 1 reads entry 0. Life is
			// reduced here with no lower bound applied.
			GlobalData.PLAYER_LIFE -= LevelData.DamageTraps [GlobalData.DUNGEON_MINIZONE-1];
			UIManagerCAMPAIGN.Instance.UpdateLife ();
			UIManagerCAMPAIGN.Instance.UpdateLifeBar ();

			AudioObject ladj = AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
            // Play can return null, in which case no pitch is set; otherwise the sound is pitched
            // to match the player's voice.
            if (ladj != null){
				ladj.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
            }
			UIManagerCAMPAIGN.Instance.UpdatePlayerStats ();
			break;
		case 2:
			GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
			UIManagerCAMPAIGN.Instance.UpdateLife ();
			UIManagerCAMPAIGN.Instance.UpdateLifeBar ();
			ladj = AudioController.Play("HealingTile");
            if (ladj != null){
				ladj.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
            }
			UIManagerCAMPAIGN.Instance.UpdatePlayerStats ();
			break;
		case 3:
			GlobalData.PLAYER_MANA =GlobalData.PLAYER_MANAMAX;
			ladj = AudioController.Play("Mana");
            if (ladj != null){
				ladj.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
            }
			UIManagerCAMPAIGN.Instance.UpdatePlayerStats ();
			break;
		case 4:
			AudioController.Play("WaterFootsteps");
			// fireOffPlayer runs in every case, but the extinguish sound and hit animation happen
			// only when the player was on fire.
			if (GlobalData.isOnFire!=0){
				ladj = AudioController.Play("FireOff");
				AnimeHitPlayer=true;
			}
			fireOffPlayer ();
			// Heals by the minizone's ChickenGive value, clamped so life never passes
			// PLAYER_LIFEMAX: life 18, gain 5, max 20 gives 20.
			GlobalData.PLAYER_LIFE += LevelData.ChickenGive [GlobalData.DUNGEON_MINIZONE-1];
			if(GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) {
				GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
			}
			UIManagerCAMPAIGN.Instance.UpdateLife ();
			UIManagerCAMPAIGN.Instance.UpdateLifeBar ();
			ladj = AudioController.Play("HealingTile");
            if (ladj != null){
				ladj.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
            }
			UIManagerCAMPAIGN.Instance.UpdatePlayerStats ();
			break;
		case 5:
			//Weakness
			GlobalData.WEAKNESS_FORCE ++;
			initFace ();
			// With ResistWeakness the attack bonus drops by 1 instead of 2; the bonus can go
			// negative.
			if (GlobalData.ResistWeakness)
				GlobalData.PLAYER_ATTACK_BONUS--;
			else
				GlobalData.PLAYER_ATTACK_BONUS -= 2;
			// Each bonus point is worth 10% of base plus equipment attack. Example: attack 10,
			// equip 2, bonus -2 gives reduc = 12 * -20 / 100 = -2.4 and a total of 9.6.
			float reduc = ((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * (GlobalData.PLAYER_ATTACK_BONUS*10f))/100f;
			GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + reduc;
			UIManagerCAMPAIGN.Instance.WeaknessMalus();
			// Taking the weakness hit ends an active Vanish power.
			if (GlobalData.POWER_Vanish)
				ResetPower();
			ladj = AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
			AnimeHitPlayer=true;
			if (ladj != null){
				ladj.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			}
			UIManagerCAMPAIGN.Instance.UpdatePlayerStats ();
			break;
		case 6:
														//Poison
			int nbPoison = LevelData.DamagePoison[1+3*(GlobalData.DUNGEON_ZONE-1)-1];
			// Only a poison stronger than the current one replaces POISON_POWER and deals the trap
			// damage. A weaker one still sets isPoisoned, raises POISON_FORCE and resets the round
			// counter.
			if (nbPoison > GlobalData.POISON_POWER){
				GlobalData.POISON_POWER = nbPoison;
				GlobalData.PLAYER_LIFE -= LevelData.DamageTrapsPoison [GlobalData.DUNGEON_MINIZONE-1];
				if (GlobalData.POWER_Vanish)
					ResetPower();
			}
			GlobalData.isPoisoned = true;
			GlobalData.POISON_FORCE ++;
			GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;
			UIManagerCAMPAIGN.Instance.PoisonMalus();
			initFace();
			ladj = AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
			AnimeHitPlayer=true;
			if (ladj != null){
				ladj.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			}
			UIManagerCAMPAIGN.Instance.UpdatePlayerStats ();
			break;
		case 7:
			// Same 10%-per-point formula as the weakness case: attack 10, equip 2, bonus 1 gives
			// 12 + 1.2 = 13.2.
			GlobalData.PLAYER_ATTACK_BONUS ++;
			reduc = ((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * (GlobalData.PLAYER_ATTACK_BONUS*10f))/100f;
			GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + reduc;

			UIManagerCAMPAIGN.Instance.TakeAttackBoost();
			break;
		case 8:
			// Defense uses the same formula with the defense fields, so bonus 1 on defense 5 with
			// equip 5 gives 11.
			GlobalData.PLAYER_DEFENSE_BONUS ++;
			reduc = ((GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP) * (GlobalData.PLAYER_DEFENSE_BONUS*10f))/100f;
			GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP + reduc;
			UIManagerCAMPAIGN.Instance.TakeDefenseBoost();
			break;
		case 9:
			break;
		case 10:
			break;
		case 11:
			break;
		case 12:
			break;
		}
	}
	//ScrollScript
	public void ReadScroll (int numItem){
		// Maps a scroll number to a power id. Most go through ShowNewPower, which clears the
		// previous power and updates the spell button. Cases 8 and 16 only set activePower, with
		// no sprite update or cast sound. Cases 21 to 30 pass their own number straight to
		// LaunchSpell2 with true.
		switch (numItem) {
		case 1:
			//Assessment
			GlobalData.activePower = 3;
			ShowNewPower(3);
			break;
		case 2:
			// Chill Peace
			ShowNewPower(20);
			break;
		case 3:
			//Discharge
			ShowNewPower(11);
			break;
		case 4:
			// Extinction
			ShowNewPower(18);
			break;
		case 5:
			//Extirpation
			ShowNewPower(7);
			break;
		case 6:
			// Magic Trap
			ShowNewPower(13);
			break;
		case 7:
			//Melt
			ShowNewPower(5);
			break;
		case 8:
			GlobalData.activePower = 16;
			break;
		case 9:
			//Form Change
			ShowNewPower(14);
			break;
		case 10:
			//Sting off 
			ShowNewPower(9);
			break;
		case 11:
			//Face Freeze
			ShowNewPower(8);
			break;
		case 12:
			//Purgatory
			ShowNewPower(12);
			break;
		case 13:
			//Cyclone
			ShowNewPower(4);
			break;
		case 14:
			//Enlightenment
			ShowNewPower(6);
			break;
		case 15:
			//Coaxing	
			ShowNewPower(1);
			break;
		case 16:
			GlobalData.activePower = 17;
			break;
		case 17:
			// Stupidity
			ShowNewPower(10);
			break;
		case 18:
			//Persuasion
			ShowNewPower(2);
			break;
		case 19:
			//Invisibility
			ShowNewPower(19);
			break;
		case 20:
			//Neutralization
			ShowNewPower(15);
			break;
		case 21:
			//Changelings
			LaunchSpell2(21, true);
			break;
		case 22:
			//Snowballing
			LaunchSpell2(22, true);
			break;
		case 23:
			//Roasted Hands
			LaunchSpell2(23, true);
			break;
		case 24:
			//Disintegration
			LaunchSpell2(24, true);
			break;
		case 25:
			//Disease
			LaunchSpell2(25, true);
			break;
		case 26:
			//Fluff
			LaunchSpell2(26, true);
			break;
		case 27:
			//Web explosion
			LaunchSpell2(27, true);
			break;
		case 28:
			//Descending into madness
			LaunchSpell2(28, true);
			break;
		case 29:
			//Grass Clipping
			LaunchSpell2(29, true);
			break;
		case 30:
			//Strength lost
			LaunchSpell2(30, true);
			break;
		}
	}
	
	/// <summary>
	/// Reactivates the curse objects for each of the four slots flagged in GlobalData.Cursed; slots
	/// not flagged are left as they are.
	/// </summary>
	public void ReplaceCurses(){
		if (GlobalData.Cursed[0]){
			cursed[0].SetActive(true);
		}
		if (GlobalData.Cursed[1]){
			cursed[1].SetActive(true);
		}
		if (GlobalData.Cursed[2]){
			cursed[2].SetActive(true);
		}
		if (GlobalData.Cursed[3]){
			cursed[3].SetActive(true);
		}
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so size 2 tries 2 or 3 picks and size 3
	/// tries 3 or 4; any other size tries none.
	/// </summary>
	private void AddSomeEpic(){
		int nb = 0;
		int rMonster=0;
		if (GlobalData.DUNGEON_SIZE==1){
			nb = 1;
		}else if (GlobalData.DUNGEON_SIZE==2){
			nb = Random.Range (2, 4);
		}else if (GlobalData.DUNGEON_SIZE==3){
			nb = Random.Range (3, 5);
		}
		// Picks are only made when there are more monsters than tries.
		if (nb < listMonsters.Count){
			for (int i=0;i<nb;i++){
				// Picks can repeat, and bosses or mobType 6 and above are skipped, so fewer than
				// nb monsters may turn epic.
				rMonster=Random.Range(0,listMonsters.Count);
				if (listMonsters[rMonster].isBoss==false && listMonsters[rMonster].mobType<6){
					listMonsters[rMonster].mobRarity=3;
					ColorRarity(listMonsters[rMonster].mob, 3);
				}
			}
		}
	}
	/// <summary>
	/// listEpicX and listEpicY are parallel lists, with entry j of each forming one saved
	/// coordinate. Every monster standing on a saved cell becomes epic again.
	/// </summary>
	private void ReplaceSomeEpic(){
		for (int j = 0; j<GlobalData.listEpicX.Count;j++){
			for (int i = 0; i < listMonsters.Count; i++) {
				if (listMonsters[i].locX==GlobalData.listEpicX[j] && listMonsters[i].locY ==GlobalData.listEpicY[j]){
					listMonsters[i].mobRarity=3;
					ColorRarity(listMonsters[i].mob, 3);
				}
			}
		}
	}
	/// <summary>
	/// Rebuilds the saved epic coordinates from scratch, using the same boss and mobType filter as
	/// AddSomeEpic, so only monsters that filter can promote are restored.
	/// </summary>
	private void WhereAreMyEpics(){
		GlobalData.listEpicX.Clear ();
		GlobalData.listEpicY.Clear ();
		for (int i = 0; i < listMonsters.Count; i++) {
			if (listMonsters [i].mobRarity == 3 && listMonsters[i].isBoss==false && listMonsters[i].mobType<6) {
				GlobalData.listEpicX.Add(listMonsters[i].locX);
				GlobalData.listEpicY.Add(listMonsters[i].locY);
			}
		}
	}
	/// <summary>
	/// Fills the three "to find" lists with positions in each rarity pool whose class is not yet
	/// unlocked at the current tier.
	/// </summary>
	public void ReInitLoots(){
		lootcommonToFind.Clear();
		lootuncoToFind.Clear();
		lootrareToFind.Clear();
		// Tier is the minizone capped at 4, then made zero-based: minizone 1 gives 0, and minizone
		// 5 or higher gives 3.
		int iTier = GlobalData.DUNGEON_MINIZONE;
		if (iTier >= 5){
			iTier = 4;
		}
		iTier -= 1;
		// VOID switches to the separate UnlockEquipTierVoid table; the lists hold pool positions
		// i, not the class values.
		if (!GlobalData.VOID) {
			for (int i = 0; i<InventoryCAMPAIGN.poolCommonClass.Count; i++){
				if (GlobalData.UnlockEquipTier[InventoryCAMPAIGN.poolCommonClass[i],iTier]==false){
					lootcommonToFind.Add(i);
				}
			}
			for (int i = 0; i<InventoryCAMPAIGN.poolUncommonClass.Count; i++){
				if (GlobalData.UnlockEquipTier[InventoryCAMPAIGN.poolUncommonClass[i],iTier]==false){
					lootuncoToFind.Add(i);
				}
			}
			for (int i = 0; i<InventoryCAMPAIGN.poolRareClass.Count; i++){
				if (GlobalData.UnlockEquipTier[InventoryCAMPAIGN.poolRareClass[i],iTier]==false){
					lootrareToFind.Add(i);
				}
			}
		}else{
			for (int i = 0; i<InventoryCAMPAIGN.poolCommonClass.Count; i++){
				if (GlobalData.UnlockEquipTierVoid[InventoryCAMPAIGN.poolCommonClass[i],iTier]==false){
					lootcommonToFind.Add(i);
				}
			}
			for (int i = 0; i<InventoryCAMPAIGN.poolUncommonClass.Count; i++){
				if (GlobalData.UnlockEquipTierVoid[InventoryCAMPAIGN.poolUncommonClass[i],iTier]==false){
					lootuncoToFind.Add(i);
				}
			}
			for (int i = 0; i<InventoryCAMPAIGN.poolRareClass.Count; i++){
				if (GlobalData.UnlockEquipTierVoid[InventoryCAMPAIGN.poolRareClass[i],iTier]==false){
					lootrareToFind.Add(i);
				}
			}
		}
	}
	private void ChooseDiceChest(){
		// Leaving for dice selection is refused during a fight.
		if (inFight)
			AudioController.Play ("NotGood");
		else {
			AudioController.Play("Click");
			GlobalData.questionAsk=false;
			GlobalData.pageToReload="DungeonBoardCampaign";
			// Inventory, epic positions and monster health are all captured before
			// SavePointCampaign so they are part of the saved point.
			InventoryCAMPAIGN.Instance.ConvertInventoryToText ();
			WhereAreMyEpics ();
			PlaceDamagedMobs();
			SaveLevel.SavePointCampaign();
			GlobalData.newCampaignGame=false;
			GlobalData.nextCampaignLevel=false;
			// loadbackCampaign tells the next load to restore this dungeon rather than start a new
			// or next level.
			GlobalData.loadbackCampaign=true;
			SaveLevel.SavePlayerPrefs();
			GlobalData.ExistSavePointCAMPAIGN = false;
			PrepReload();
			LoadingTXT.SetActive(true);
			// Loads the DiceSelect scene, which replaces this one.
			Application.LoadLevel("DiceSelect"); 
		}
	}

	private void PlaceEndTeleporter() {
		// The teleporter is placed on the cell stored in MOB_LOCX/MOB_LOCY. The next line moves it
		// to 64 units per cell at depth 2, so cell (3,5) sits at (192,320).
		objectsLayer [GlobalData.MOB_LOCX, GlobalData.MOB_LOCY] = Instantiate(Resources.Load("Prefabs/Items/Teleport4") as GameObject, transform.position, transform.rotation) as GameObject;
		objectsLayer [GlobalData.MOB_LOCX, GlobalData.MOB_LOCY].transform.position = new Vector3(GlobalData.MOB_LOCX*64, GlobalData.MOB_LOCY*64, 2);
		// The layer string records the teleporter so a reloaded level can rebuild it.
		LevelData.dataObjectsLayer [GlobalData.MOB_LOCX, GlobalData.MOB_LOCY] = "ITEM-27-0-0-0-0-0-0";
		world.MarkPosition(new Point3D(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, 0), true);
		listItems.Add(new Item(objectsLayer [GlobalData.MOB_LOCX, GlobalData.MOB_LOCY],GlobalData.MOB_LOCX, GlobalData.MOB_LOCY));
		// Clearing the fight and question flags lets the player move to the teleporter.
		cantRun=false;
		inFight=false;
		GlobalData.questionAsk=false;
	}
	private void GoTeleportNextLevel() {
		player.animation.Play("teleport");
		MessageLevel.SetActive(true);
		// cantRun blocks further movement while the teleport animation and effect play.
		cantRun=true;
		PlaceEffect (10);
		TracePath();
		// The one-second delay lets the animation play before WinLevel is called.
		Invoke("GoNextLevel", 1f );
	}
	
	private void GoNextLevel() {
		UIManagerCAMPAIGN.Instance.WinLevel();
	}
	/// <summary>
	/// Writes each monster's current life into its cell and -1 into every empty cell. If two
	/// monsters share a cell, the later one in listMonsters wins.
	/// </summary>
	private void PlaceDamagedMobs(){
		for (int j=0; j < GlobalData.COLUMNS; j++) {
			for (int i=0; i < GlobalData.ROWS; i++) {
				LevelData.dataFullLife[j,i]=-1;
				for (int z = 0; z < listMonsters.Count; z++) {
					if (listMonsters[z].locX==j && listMonsters[z].locY==i){
						LevelData.dataFullLife[j,i]=listMonsters[z].mobLife;
					}
				}
			}
		}
	}
	/// <summary>
	/// Only monsters on cells saved with a value other than -1 get their life restored and a health
	/// bar shown.
	/// </summary>
	private void InitDamagedMobBar(){
		for (int i = 0; i < listMonsters.Count; i++) {
			if (LevelData.dataFullLife[listMonsters[i].locX, listMonsters[i].locY]!=-1){
				listMonsters[i].mobLife=LevelData.dataFullLife[listMonsters[i].locX, listMonsters[i].locY];
				// The maximum life is recomputed: diffMult = 0.5*(level+1), then (9 + HP bonus) *
				// diffMult / diviseur, then +10% per rank above 1. Example: level 1, bonus 3,
				// diviseur 1, rank 2 gives 12, then 13.2, rounded to 13.
				float diffMult = 0.5f*(listMonsters[i].mobLevel+1f);
				int myLife = Mathf.RoundToInt((9f*diffMult+LevelData.mobHPBonus[listMonsters[i].mobType]*diffMult)/diviseur);
				myLife = Mathf.RoundToInt(myLife + (myLife*(listMonsters[i].mobRank-1)*10f)/100f);
				tk2dSprite tk2dspriteScript = listMonsters[i].mobBar.transform.GetComponent<tk2dSprite>() as tk2dSprite;
				// The bar's Y scale is the life percentage: life 6 of 12 gives 50.
				tk2dspriteScript.scale = new Vector3 (100.0f, (((listMonsters[i].mobLife*1.0f/myLife*1.0f)*100)),100.0f);
				listMonsters[i].mobBar.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Releases the click, key and movement locks together so input resumes.
	/// </summary>
	private void CanGO() {
		cantClick = false;
		cantHitKey = false;
		inMovement = false;
	}
//Dice Show
	public void ShowNewPower (int powernum){
		// Clears any previous power before selecting the new one.
		ResetPower();
		GlobalData.activePower = powernum;
		SpellButton.GetComponent<tk2dSprite> ().color = Color.white;
		// numberShowSpell is indexed by power id minus 1, so power ids start at 1.
		SpellSelected.GetComponent<tk2dSprite> ().spriteId = numberShowSpell[GlobalData.activePower - 1] ;
		AudioController.Play("CastSpell");
	}
	
	private void GoIdentify() {
		// The flag makes the inventory opened by CallInv act as the identify service; BuyUncurse
		// does the same for uncursing.
		idAtShop=true;
		CallInv();
	}

	private void BuyUncurse() {
		UncurseAtTemple=true;
		CallInv();
	}
//NPCs
	private void FillUpNpc1(int x, int y){
		// values[2]-1 selects the content entry. The string needs at least six '#' fields: text,
		// reward 1 label, reward 1 code, reward 2 label, reward 2 code, face material; fewer
		// throws on indexing.
		string val = GlobalData.npc1Content[values[2]-1];
		GlobalData.questionAsk = true;
		Reward1Npc1.SetActive(true);
		Reward2Npc1.SetActive(true);
		char[] delimiterChars = { '#' };
		string[] subval = val.Split(delimiterChars);
		
		TextNpc1.text = subval[0];
		TextReward1Npc1.text = subval[1];
		TextReward2Npc1.text = subval[3];
		
		ContentReward1Npc1 = subval [2];
		ContentReward2Npc1 = subval [4];
		
		PersoFace [0].GetComponent<MeshRenderer> ().material = Resources.Load ("Materials/" + subval [5]) as Material;
		
		// A reward button is hidden only when its label is empty and its code is EMPTY-0.
		if (subval[1]==string.Empty && subval[2]=="EMPTY-0"){
			Reward1Npc1.SetActive(false);
		}
		
		if (subval[3]==string.Empty && subval[4]=="EMPTY-0"){
			Reward2Npc1.SetActive(false);
		}
	}
	
	private void FillUpNpc2(int x, int y){
		// Same six-field layout and hiding rule as FillUpNpc1, with the face material set last.
		string val = GlobalData.npc2Content[values[2]-1];
		GlobalData.questionAsk = true;
		Reward1Npc2.SetActive(true);
		Reward2Npc2.SetActive(true);
		
		char[] delimiterChars = { '#' };
		string[] subval = val.Split(delimiterChars);
		
		TextNpc2.text = subval[0];
		TextReward1Npc2.text = subval[1];
		TextReward2Npc2.text = subval[3];
		
		ContentReward1Npc2 = subval [2];
		ContentReward2Npc2 = subval [4];
		
		if (subval[1]==string.Empty && subval[2]=="EMPTY-0"){
			Reward1Npc2.SetActive(false);
		}
		
		if (subval[3]==string.Empty && subval[4]=="EMPTY-0"){
			Reward2Npc2.SetActive(false);
		}
		PersoFace [1].GetComponent<MeshRenderer> ().material = Resources.Load ("Materials/" + subval [5]) as Material;
	}
	
	private void FillUpNpc3(int x, int y){
		// This NPC's string needs eight fields: text, label 1, cost 1, code 1, label 2, cost 2,
		// code 2, face material.
		string val = GlobalData.npc3Content[values[2]-1];
		GlobalData.questionAsk = true;
		Reward1Npc3.SetActive(true);
		Reward2Npc3.SetActive(true);
		ask1NPC3.SetActive(true);
		ask2NPC3.SetActive(true);
		
		char[] delimiterChars = { '#' };
		string[] subval = val.Split(delimiterChars);
		
		TextNpc3.text = subval[0];
		TextReward1Npc3.text = subval[1];
		TextReward2Npc3.text = subval[4];
		TextAsk1Npc3.text = subval[2];
		TextAsk2Npc3.text = subval[5];
		
		ContentReward1Npc3 = subval [3];
		ContentReward2Npc3 = subval [6];
		
		// A cost of "0" hides the price line for that choice.
		if (subval[2]=="0"){
			ask1NPC3.SetActive(false);
		}
		
		if (subval[5]=="0"){
			ask2NPC3.SetActive(false);
		}
		
		// A choice is hidden when its cost is "0" or empty, its label is empty and its code is
		// EMPTY-0.
		if ((subval[2]=="0"||subval[2]==string.Empty) && subval[1]==string.Empty && subval[3]=="EMPTY-0"){
			Reward1Npc3.SetActive(false);
		}
		
		if ((subval[5]=="0"||subval[5]==string.Empty) && subval[4]==string.Empty && subval[6]=="EMPTY-0"){
			Reward2Npc3.SetActive(false);
		}
		PersoFace [2].GetComponent<MeshRenderer> ().material = Resources.Load ("Materials/" + subval [7]) as Material;
	}
	
	private void FillUpNpc4(int x, int y){
		// Same eight-field layout as NPC3, but the reward is hidden only for cost exactly "0", not
		// for an empty cost.
		string val = GlobalData.npc4Content[values[2]-1];
		GlobalData.questionAsk = true;
		Reward1Npc4.SetActive(true);
		Reward2Npc4.SetActive(true);
		ask1NPC4.SetActive(true);
		ask2NPC4.SetActive(true);
		
		char[] delimiterChars = { '#' };
		string[] subval = val.Split(delimiterChars);
		
		TextNpc4.text = subval[0];
		TextReward1Npc4.text = subval[1];
		TextReward2Npc4.text = subval[4];
		TextAsk1Npc4.text = subval[2];
		TextAsk2Npc4.text = subval[5];
		
		ContentReward1Npc4 = subval [3];
		ContentReward2Npc4 = subval [6];
		
		if (subval[2]=="0"){
			ask1NPC4.SetActive(false);
		}
		
		if (subval[5]=="0"){
			ask2NPC4.SetActive(false);
		}
		
		if (subval[2]=="0" && subval[1]==string.Empty && subval[3]=="EMPTY-0"){
			Reward1Npc4.SetActive(false);
		}
		
		if (subval[5]=="0" && subval[4]==string.Empty && subval[6]=="EMPTY-0"){
			Reward2Npc4.SetActive(false);
		}
		PersoFace [3].GetComponent<MeshRenderer> ().material = Resources.Load ("Materials/" + subval [7]) as Material;
	}
	
	private void FillUpNpc5(int x, int y){
		// Fields 2 and 5 are stored as levels instead of costs, and field 7 serves as both the
		// name and the face material.
		string val = GlobalData.npc5Content[values[2]-1];
		GlobalData.questionAsk = true;
		Reward1Npc5.SetActive(true);
		Reward2Npc5.SetActive(true);
		
		char[] delimiterChars = { '#' };
		string[] subval = val.Split(delimiterChars);
		
		TextNpc5.text = subval[0];
		TextReward1Npc5.text = subval[1];
		TextReward2Npc5.text = subval[4];
		npc5Level1 = subval[2];
		npc5Level2 = subval[5];
		npc5Name =  subval[7];
		
		ContentReward1Npc5 = subval [3];
		ContentReward2Npc5 = subval [6];
		
		if (subval[2]=="0" && subval[1]==string.Empty && subval[3]=="EMPTY-0"){
			Reward1Npc5.SetActive(false);
		}
		
		if (subval[5]=="0" && subval[4]==string.Empty && subval[6]=="EMPTY-0"){
			Reward2Npc5.SetActive(false);
		}
		PersoFace [4].GetComponent<MeshRenderer> ().material = Resources.Load ("Materials/" + subval [7]) as Material;
	}
	
	private void CancelNPC(int numi){
		// numi 1 to 5 picks which NPC panel to hide; any other value hides none, but the question
		// flag, click sound and main UI are still restored.
		GlobalData.questionAsk=false;
		switch (numi) {
		case 1:
			Npc1.SetActive(false);
			Npc1TXT. SetActive(false);
			break;
		case 2:
			Npc2.SetActive(false);
			Npc2TXT. SetActive(false);
			break;
		case 3:
			Npc3.SetActive(false);
			Npc3TXT. SetActive(false);
			break;
		case 4:
			Npc4.SetActive(false);
			Npc4TXT. SetActive(false);
			break;
		case 5:
			Npc5.SetActive(false);
			Npc5TXT. SetActive(false);
			break;
		}
		AudioController.Play("SubClick");
		UIHOLD.SetActive(true);
		EQUIPEHOLD.SetActive(true);
	}
	
	private void RewardsNPC1(int numi){
		GlobalData.questionAsk=false;
		Npc1.SetActive(false);
		Npc1TXT.SetActive(false);
		UIHOLD.SetActive(true);
		EQUIPEHOLD.SetActive(true);
		// The NPC object is taken from the grid at npcx/npcy, which must still point at this NPC.
		GameObject npc1=objectsLayer[npcx,npcy];
		ZoomIcon scriptAddObject = npc1.AddComponent<ZoomIcon>();
		// Moving it to z -5 keeps the zoom effect drawn in front until the object is destroyed a
		// second later.
		npc1.transform.position=new Vector3(npc1.transform.position.x, npc1.transform.position.y, -5);
		Destroy (npc1,1f);
		world.MarkPosition(new Point3D(npcx, npcy, 0),false);
		// Freeing the cell and rewriting its layer string keeps the NPC from coming back after a
		// reload.
		LevelData.dataObjectsLayer [npcx, npcy]="0-0-0-1-0-0-0-0";
		//Save NPC1 is visited
		
		if (numi == 1) {
			// An EMPTY-0 code plays the debuff sound and grants nothing; any other code goes to
			// TestReward.
			if (ContentReward1Npc1 != "EMPTY-0"){
				AudioController.Play("Benediction");
				TestReward (ContentReward1Npc1, npc1);
			}else{
				AudioController.Play("Debuff");
			}
		} else {
			if (ContentReward2Npc1!= "EMPTY-0"){
				AudioController.Play("Benediction");
				TestReward (ContentReward2Npc1, npc1);
			}else{
				AudioController.Play("Debuff");
			}
		}
		Destroy (npc1,1f);
	}
	
	private void RewardsNPC2(int numi){
		GlobalData.questionAsk=false;
		Npc2.SetActive(false);
		Npc2TXT.SetActive(false);
		UIHOLD.SetActive(true);
		EQUIPEHOLD.SetActive(true);
		// Same flow as RewardsNPC1, using NPC2's reward codes.
		GameObject npc2=objectsLayer[npcx,npcy];
		ZoomIcon scriptAddObject = npc2.AddComponent<ZoomIcon>();
		npc2.transform.position=new Vector3(npc2.transform.position.x, npc2.transform.position.y, -5);
		Destroy (npc2,1f);
		world.MarkPosition(new Point3D(npcx, npcy, 0),false);
		LevelData.dataObjectsLayer [npcx, npcy]="0-0-0-1-0-0-0-0";
		
		if (numi == 1) {
			if (ContentReward1Npc2!="EMPTY-0"){
				AudioController.Play("Benediction");
				TestReward (ContentReward1Npc2, npc2);
			}else{
				AudioController.Play("Debuff");
			}
		} else {
			if (ContentReward2Npc2!="EMPTY-0"){
				AudioController.Play("Benediction");
				TestReward (ContentReward2Npc2, npc2);
			}else{
				AudioController.Play("Debuff");
			}
		}
		Destroy (npc2,1f);
	}
	
	private void RewardsNPC3(int numi){
		int nbPos;
		bool rwNpcDestroy =true;
		bool rwnpcMarked =true;
		// rwNpcDestroy stays true unless the player cannot pay, and rwnpcMarked becomes false once
		// TestReward runs.
		GameObject npc3=objectsLayer[npcx,npcy];
		if (numi == 1) {
			//Gold
			string reqPos=TextAsk1Npc3.text;
			// The gold cost is read back from the panel text; int.Parse throws if that text is not
			// a whole number.
			nbPos=int.Parse(reqPos);
			if (nbPos > 0){
				// With too little gold, nothing is spent, the NPC and panel stay and the player
				// can choose again.
				if (GlobalData.PLAYER_GOLD >= nbPos){
					AudioController.Play("Money");
					GlobalData.PLAYER_GOLD -= (nbPos);
					if (GlobalData.PLAYER_GOLD<0){
						GlobalData.PLAYER_GOLD=0;
					}
					UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
					if (ContentReward1Npc3!="EMPTY-0"){
						AudioController.Play("Benediction");
						TestReward (ContentReward1Npc3, npc3);
						rwnpcMarked=false;
					}else{
						AudioController.Play("Debuff");
					}
				}else{
					AudioController.Play("NotGood");
					rwNpcDestroy=false;
				}
			}else{
				// A cost of 0 or less makes the choice free.
				if (ContentReward1Npc3!="EMPTY-0"){
					AudioController.Play("Benediction");
					TestReward (ContentReward1Npc3, npc3);
					rwnpcMarked=false;
				}else{
					AudioController.Play("Debuff");
				}
			}
		} else {
			//Gold
			string reqPos=TextAsk2Npc3.text;
			nbPos=int.Parse(reqPos);
			if (nbPos > 0){
				if (GlobalData.PLAYER_GOLD >= nbPos){
					AudioController.Play("Money");
					GlobalData.PLAYER_GOLD -= (nbPos);
					if (GlobalData.PLAYER_GOLD<0){
						GlobalData.PLAYER_GOLD=0;
					}
					UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
					if (ContentReward2Npc3!="EMPTY-0"){
						AudioController.Play("Benediction");
						TestReward (ContentReward2Npc3, npc3);
						rwnpcMarked=false;
					}else{
						AudioController.Play("Debuff");
					}
				}else{
					AudioController.Play("NotGood");
					rwNpcDestroy=false;
				}
			}else{
				if (ContentReward2Npc3!="EMPTY-0"){
					AudioController.Play("Benediction");
					TestReward (ContentReward2Npc3, npc3);
					rwnpcMarked=false;
				}else{
					AudioController.Play("Debuff");
				}
			}
		}
		if (rwNpcDestroy){
			GlobalData.questionAsk=false;
			Npc3.SetActive(false);
			Npc3TXT.SetActive(false);
			UIHOLD.SetActive(true);
			EQUIPEHOLD.SetActive(true);
			ZoomIcon scriptAddObject = npc3.AddComponent<ZoomIcon>();
			npc3.transform.position=new Vector3(npc3.transform.position.x, npc3.transform.position.y, -5);
			// After a reward, the cell and its saved string are cleared only if objectsLayer still
			// holds this NPC there. If a different object now occupies the cell, it is left as is.
			if (rwnpcMarked || objectsLayer[npcx,npcy] == npc3){
				world.MarkPosition(new Point3D(npcx, npcy, 0),false);
				LevelData.dataObjectsLayer [npcx, npcy]="0-0-0-1-0-0-0-0";
			}
			Destroy (npc3,1f);
		}
	}
	
	private void RewardsNPC4(int numi){
		int nbPos;
		bool rwNpcDestroy =true;
		bool rwnpcMarked =true;
		GameObject npc4=objectsLayer[npcx,npcy];
		if (numi == 1) {
			//Piety
			string reqPos=TextAsk1Npc4.text;
			// Same flow as RewardsNPC3, but the cost is piety instead of gold, and paying plays
			// the benediction sound.
			nbPos=int.Parse(reqPos);
			if (nbPos > 0){
				if (GlobalData.PLAYER_PIETY >= nbPos){
					AudioController.Play("Benediction");
					GlobalData.PLAYER_PIETY -= (nbPos);
					if (GlobalData.PLAYER_PIETY<0){
						GlobalData.PLAYER_PIETY=0;
					}
					UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
					if (ContentReward1Npc4!="EMPTY-0"){
						AudioController.Play("Benediction");
						TestReward (ContentReward1Npc4, npc4);
						rwnpcMarked=false;
					}else{
						AudioController.Play("Debuff");
					}
				}else{
					AudioController.Play("NotGood");
					rwNpcDestroy=false;
				}
			}else{
				if (ContentReward1Npc4!="EMPTY-0"){
					AudioController.Play("Benediction");
					TestReward (ContentReward1Npc4, npc4);
					rwnpcMarked=false;
				}else{
					AudioController.Play("Debuff");
				}
			}
		} else {
			//Piety
			string reqPos=TextAsk2Npc4.text;
			nbPos=int.Parse(reqPos);
			if (nbPos > 0){
				if (GlobalData.PLAYER_PIETY >= nbPos){
					AudioController.Play("Benediction");
					GlobalData.PLAYER_PIETY -= (nbPos);
					if (GlobalData.PLAYER_PIETY<0){
						GlobalData.PLAYER_PIETY=0;
					}
					UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
					if (ContentReward2Npc4!="EMPTY-0"){
						AudioController.Play("Benediction");
						TestReward (ContentReward2Npc4, npc4);
						rwnpcMarked=false;
					}else{
						AudioController.Play("Debuff");
					}
				}else{
					AudioController.Play("NotGood");
					rwNpcDestroy=false;
				}
			}else{
				if (ContentReward2Npc4!="EMPTY-0"){
					AudioController.Play("Benediction");
					TestReward (ContentReward2Npc4, npc4);
					rwnpcMarked=false;
				}else{
					AudioController.Play("Debuff");
				}
			}
		}
		if (rwNpcDestroy){
			GlobalData.questionAsk=false;
			Npc4.SetActive(false);
			Npc4TXT.SetActive(false);
			UIHOLD.SetActive(true);
			EQUIPEHOLD.SetActive(true);
			ZoomIcon scriptAddObject = npc4.AddComponent<ZoomIcon>();
			npc4.transform.position=new Vector3(npc4.transform.position.x, npc4.transform.position.y, -5);
			// As with NPC3, the cell is only freed when no reward was granted or the NPC still
			// occupies it.
			if (rwnpcMarked || objectsLayer[npcx,npcy] == npc4){
				world.MarkPosition(new Point3D(npcx, npcy, 0),false);
				LevelData.dataObjectsLayer [npcx, npcy]="0-0-0-1-0-0-0-0";
			}
			Destroy (npc4,1f);
		}
	}
}
