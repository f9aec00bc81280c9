/*
 * Applies consumable effects and NPC encounters on the rogue dungeon board, all as members of the
 * shared partial game manager. DrinkPotion and ReadScroll turn an item number into changes to
 * GlobalData player stats, UI refreshes and sounds, or into a chosen power through ShowNewPower
 * and LaunchSpell2. The epic-mob helpers mark monsters in listMonsters as rarity 3, record their
 * tiles in GlobalData before a save and mark them again after a reload. PlaceDamagedMobs and
 * InitDamagedMobBar do the same save-and-restore for monster life through LevelData.dataFullLife.
 * The FillUpNpc methods split a '#'-separated content string into dialog text and reward codes
 * kept in fields, which CancelNPC and the RewardsNPC methods later read to close the dialog,
 * charge a cost, grant a reward through TestReward and free the NPC tile.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;


public partial class GameManagerROGUE : MonoBehaviour
{
 	
	// Item use that have an effect with player
	
        public void DrinkPotion(int numItem) 
		{
			// Item numbers with no matching case do nothing, and cases 9 to 12 also change
			// nothing.
			switch (numItem)
			{
				case 1 : // injury potion
					// The index is DUNGEON_MINIZONE - 1, so the minizone is 1-based and must stay
					// within LevelData.DamageTraps. Life is not clamped at zero here.
					GlobalData.PLAYER_LIFE -= LevelData.DamageTraps[GlobalData.DUNGEON_MINIZONE - 1];
					UIManagerROGUE.Instance.UpdateLife();
					UIManagerROGUE.Instance.UpdateLifeBar();
                        
					// The clip name is "Ouch" plus the gender value, giving one clip per gender.
					// The pitch is set only when Play returns an object.
					AudioObject myAudio1 = AudioController.Play("Ouch"+GlobalData.PLAYER_GENDER);
                        if (myAudio1 != null) myAudio1.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                        
					UIManagerROGUE.Instance.UpdatePlayerStats();
					break;
					
				case 2 : // heal potion
					// A full heal: life is set to its maximum, not raised by an amount.
					GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
					UIManagerROGUE.Instance.UpdateLife();
					UIManagerROGUE.Instance.UpdateLifeBar();
					
					AudioObject myAudio2 = AudioController.Play("HealingTile");
                        if (myAudio2 != null) myAudio2.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                        
					UIManagerROGUE.Instance.UpdatePlayerStats();
					break;
					
				case 3 : // mana potion
					// Mana is refilled to its maximum, and only the stats panel is refreshed,
					// because no life value changed.
					GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
					
					AudioObject myAudio3 = AudioController.Play("Mana");
                        if (myAudio3 != null) myAudio3.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                        
					UIManagerROGUE.Instance.UpdatePlayerStats();
					break;

				case 4 : // water potion
					AudioController.Play("WaterFootsteps");
					// The fire-off sound and the hit animation flag are used only when isOnFire is
					// non-zero, but fireOffPlayer runs in both cases.
					if (GlobalData.isOnFire != 0) 
					{
						AudioObject myAudio4 = AudioController.Play("FireOff");
                        AnimeHitPlayer = true;
					}
							
					fireOffPlayer();			
					// Heals by the minizone's ChickenGive amount and then clamps. For example,
					// life 40, max 50 and a gift of 15 give 55, which is clamped to 50.
					GlobalData.PLAYER_LIFE += LevelData.ChickenGive[GlobalData.DUNGEON_MINIZONE - 1];
					if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
					UIManagerROGUE.Instance.UpdateLife();
					UIManagerROGUE.Instance.UpdateLifeBar();
			
					AudioObject myAudio5 = AudioController.Play("HealingTile");
                        if (myAudio5 != null) myAudio5.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                        
					UIManagerROGUE.Instance.UpdatePlayerStats();
					break;
 
				case 5: // weakness potion
					// The force counter rises by one for every potion of this kind, and the attack
					// bonus then drops by steps.
					GlobalData.WEAKNESS_FORCE += 1;
					initFace();
				
					// With ResistWeakness set, the bonus drops by one step instead of two.
					if (GlobalData.ResistWeakness)
						GlobalData.PLAYER_ATTACK_BONUS -= 1;
					else
						GlobalData.PLAYER_ATTACK_BONUS -= 2;
				
					// Each bonus step is worth 10% of base plus equipment attack. For example,
					// attack 20, equipment 5 and bonus -2 give 25 * -0.2 = -5, so the total is 20.
					float percent5 = ((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * ((GlobalData.PLAYER_ATTACK_BONUS * 10)/100f));
					GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + percent5;
					UIManagerROGUE.Instance.WeaknessMalus();
				
					// If the Vanish power is active, it is reset by this hit.
					if (GlobalData.POWER_Vanish) 
					 ResetPower();
				
					AudioObject myAudio6 = AudioController.Play("Ouch"+GlobalData.PLAYER_GENDER);
                        AnimeHitPlayer = true;
                        
					if (myAudio6 != null) myAudio6.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                        
					UIManagerROGUE.Instance.UpdatePlayerStats();
					break;
				
				case 6: // poison potion
					// The index 1 + 3*(zone-1) - 1 reduces to 3*(zone-1), which is the first entry
					// of each zone's block of three. Zone 2 reads index 3.
					int getNewDamage = LevelData.DamagePoison[1 + (3 * (GlobalData.DUNGEON_ZONE - 1)) - 1];
					
					// Only a stronger poison replaces POISON_POWER and deals the immediate trap
					// damage. A weaker or equal one still sets the poisoned state, adds force and
					// renews the duration below.
					if (getNewDamage > GlobalData.POISON_POWER) 
					{
						GlobalData.POISON_POWER = getNewDamage;
						GlobalData.PLAYER_LIFE -= LevelData.DamageTrapsPoison[GlobalData.DUNGEON_MINIZONE - 1];
						if (GlobalData.POWER_Vanish) 
							ResetPower();
					}
					GlobalData.isPoisoned = true;
					GlobalData.POISON_FORCE += 1;
					// The duration is reset to the full NbRoundPoison count and does not stack.
					GlobalData.POISON_ROUND = GlobalData.NbRoundPoison; 
					UIManagerROGUE.Instance.PoisonMalus();
					initFace();
				
					AudioObject myAudio7 = AudioController.Play("Ouch"+GlobalData.PLAYER_GENDER);
                        AnimeHitPlayer = true;
                        
					if (myAudio7 != null) myAudio7.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                        
					UIManagerROGUE.Instance.UpdatePlayerStats();
					break;
				
				case 7: // strengh potion
					// Uses the same 10%-per-step formula, with a positive step. For example,
					// attack 20, equipment 5 and bonus 1 give 25 * 0.1 = 2.5, so the total is
					// 27.5.
					GlobalData.PLAYER_ATTACK_BONUS += 1;
					float percent7 = ((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * ((GlobalData.PLAYER_ATTACK_BONUS * 10)/100f));
					GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + percent7;
					UIManagerROGUE.Instance.TakeAttackBoost();
					break;
				
				case 8: // resistance potion
					// Defense uses the same formula as attack: base plus equipment defense, plus
					// 10% of that per bonus step.
					GlobalData.PLAYER_DEFENSE_BONUS += 1;
					float percent8 = ((GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP) * ((GlobalData.PLAYER_DEFENSE_BONUS * 10)/100f));
					GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP + percent8;
					UIManagerROGUE.Instance.TakeDefenseBoost();
					break;
				
				case 9: // being suspect
					break;
				
				case 10:  // being at the Law
					break;
					
				case 11 : // invisible potion
					break;
					
				case 12: // undead potion
					break;
			}
        }
        

 	// Item use that have an effect with player
	
        public void ReadScroll(int numItem) 
		{
			// Scrolls 1 to 20, except 8 and 16, select a power id through ShowNewPower, and the
			// ids do not follow scroll order. Scrolls 21 to 30 pass their own number to
			// LaunchSpell2 instead.
			switch (numItem)
			{
				case 1 : // magic missiles
					// ShowNewPower resets the power and sets activePower to 3 again, so this
					// assignment is overwritten.
					GlobalData.activePower = 3;
					ShowNewPower(3);
					break;
				
				case 2 : // burning hands
					ShowNewPower(20);
					break;
					
				case 3 : // ice shards
					ShowNewPower(11);
					break;
					
				case 4 : // lightning bolts
					ShowNewPower(18);
					break;

				case 5 : // fireball
					ShowNewPower(7);
					break;
 
				case 6: // tornado
					ShowNewPower(13);
					break;
				
				case 7: // unholy blast
					ShowNewPower(5);
					break;
				
				case 8: // attack boost
					// Cases 8 and 16 only set activePower. They skip ResetPower, the spell icon
					// and the cast sound.
					GlobalData.activePower = 16;
					break;

				case 9: // rock slide
					ShowNewPower(14);
					break;
				
				case 10: // fall of an axe
					ShowNewPower(9);
					break;
				
				case 11: // divine smite
					ShowNewPower(8);
					break;
					
				case 12 : // lethal thrust
					ShowNewPower(12);
					break;
					
				case 13: // flashing shield
					ShowNewPower(4);
					break;
					
				case 14: // power shield
					ShowNewPower(6);
					break;
					
				case 15 : // magic shield
					ShowNewPower(1);
					break;

				case 16 : // defensive boost
					GlobalData.activePower = 17;
					break;
					
				case 17: // deathquake
					ShowNewPower(10);
					break;

				case 18: // stealth
					ShowNewPower(2);
					break;
				
				case 19: // scrying mirror
					ShowNewPower(19);
					break;
					
				case 20: // vanishing flask
					ShowNewPower(15);
					break;

				case 21 : // lightning storm
                    // The scroll number itself is passed as the spell number, always with true as
                    // the second argument.
                    LaunchSpell2(21,true);
					break;
				
				case 22 : // magic circle
                    LaunchSpell2(22,true);
					break;
					
				case 23 : // power shower
                    LaunchSpell2(23,true);
					break;
					
				case 24 : // breathing ice
                    LaunchSpell2(24,true);
					break;

				case 25 : // infernal fiery blast
                    LaunchSpell2(25,true);
					break;
 
				case 26: // sonic boom
                    LaunchSpell2(26,true);
					break;
				
				case 27: // battle cry
                    LaunchSpell2(27,true);
					break;
				
				case 28: // recall
                    LaunchSpell2(28,true);
					break;

				case 29: // fireworks
                    LaunchSpell2(29,true);
					break;
				
				case 30: // black out
                    LaunchSpell2(30,true);
					break;
				
			}
        }

	// replace curses please!

		public void ReplaceCurses()
		{
			// Only shows curse markers for flags that are set; it never hides one. Slots 0 to 3
			// must exist in both GlobalData.Cursed and cursed.
			if (GlobalData.Cursed[0])
				cursed[0].SetActive(true);

			if (GlobalData.Cursed[1])
				cursed[1].SetActive(true);
			
			if (GlobalData.Cursed[2])
				cursed[2].SetActive(true);
			
			if (GlobalData.Cursed[3])
				cursed[3].SetActive(true);
		}
  	
 	// Add Some Epic Mobs
	
		private void AddSomeEpic()
		{
			// Size 1 gives one epic. Random.Range with ints excludes its upper bound, so size 2
			// gives 2 or 3 and size 3 gives 3 or 4. Any other size gives 0.
			int nbEpic = 0;
		
			// for dungeon size
			if (GlobalData.DUNGEON_SIZE == 1) nbEpic = 1;
			else if (GlobalData.DUNGEON_SIZE == 2) nbEpic = UnityEngine.Random.Range(2,4);
			else if (GlobalData.DUNGEON_SIZE == 3) nbEpic = UnityEngine.Random.Range(3,5);
				
			// Each pass draws a random index. A draw that lands on a boss, on a mob type of 6 or
			// more, or on a mob already epic adds no new epic, so nbEpic is an upper bound.
			if (nbEpic < listMonsters.Count)
			{
				for(int i = 0; i < nbEpic; i++)
				{
					int randEpic = UnityEngine.Random.Range(0,listMonsters.Count);
		
					// if mob is not a boss and is not especial
					if (listMonsters[randEpic].isBoss == false && listMonsters[randEpic].mobType < 6)
					{
						listMonsters[randEpic].mobRarity = 3;
						ColorRarity(listMonsters[randEpic].mob,3);
					}
				}
			}
		}

	// replace some epic mobs
	
		private void ReplaceSomeEpic()
		{
		

			// listEpicX and listEpicY are parallel lists filled by WhereAreMyEpics, so index i
			// pairs one X with one Y. Every monster standing on a saved tile becomes epic again.
			for(int i = 0; i < GlobalData.listEpicX.Count; i++)
			{
				for(int j = 0; j < listMonsters.Count; j++)
				{
					if (listMonsters[j].locX == GlobalData.listEpicX[i] && listMonsters[j].locY == GlobalData.listEpicY[i])
					{
						listMonsters[j].mobRarity = 3;
						ColorRarity(listMonsters[j].mob,3);
					}
				}
			}
		}
		
		
  		private void WhereAreMyEpics()
		{
			// Both lists are cleared first, so they hold only the epics present right now.
			GlobalData.listEpicX.Clear();
			GlobalData.listEpicY.Clear();
		
			for(int i = 0; i < listMonsters.Count; i++)
			{
				// not Boss monster and not especial mob
				if (listMonsters[i].mobRarity == 3 && listMonsters[i].isBoss == false && listMonsters[i].mobType < 6)
				{
					GlobalData.listEpicX.Add(listMonsters[i].locX);
					GlobalData.listEpicY.Add(listMonsters[i].locY);
				}
			}
		}

		
 	// Relaunch Loot List
	
		public void ReInitLoots()
		{
			lootcommonToFind.Clear();
			lootuncoToFind.Clear();
			lootrareToFind.Clear();
			
			// The minizone is capped at 4 and then made 0-based. Minizone 1 gives tier 0, and
			// minizones 4 and above give tier 3.
			int lokiUnlockZone = GlobalData.DUNGEON_MINIZONE;
			if (lokiUnlockZone >= 5) lokiUnlockZone = 4;
			lokiUnlockZone--;
			
			if (!GlobalData.VOID)
			{ 
				// The lists store indexes into the pool lists, not class ids. A pool entry stays a
				// candidate while its class is still locked at that tier. VOID selects the
				// separate unlock table.
				for(int i = 0; i < InventoryROGUE.poolCommonClass.Count; i++)
				if (!GlobalData.UnlockEquipTier[InventoryROGUE.poolCommonClass[i],lokiUnlockZone]) lootcommonToFind.Add(i);
				
				for(int i = 0; i < InventoryROGUE.poolUncommonClass.Count; i++)
				if (!GlobalData.UnlockEquipTier[InventoryROGUE.poolUncommonClass[i],lokiUnlockZone]) lootuncoToFind.Add(i);
				
				for(int i = 0; i < InventoryROGUE.poolRareClass.Count; i++)
				if (!GlobalData.UnlockEquipTier[InventoryROGUE.poolRareClass[i],lokiUnlockZone]) lootrareToFind.Add(i);
			}
			else
			{
				for(int i = 0; i < InventoryROGUE.poolCommonClass.Count; i++)
				if (!GlobalData.UnlockEquipTierVoid[InventoryROGUE.poolCommonClass[i],lokiUnlockZone]) lootcommonToFind.Add(i);
				
				for(int i = 0; i < InventoryROGUE.poolUncommonClass.Count; i++)
				if (!GlobalData.UnlockEquipTierVoid[InventoryROGUE.poolUncommonClass[i],lokiUnlockZone]) lootuncoToFind.Add(i);
				
				for(int i = 0; i < InventoryROGUE.poolRareClass.Count; i++)
				if (!GlobalData.UnlockEquipTierVoid[InventoryROGUE.poolRareClass[i],lokiUnlockZone]) lootrareToFind.Add(i);
			}
		}
  	
	// Choose Chest Dice to Drop
	
		private void ChooseDiceChest()
		{
			// During a fight, only the "NotGood" sound plays and nothing is saved.
			if (!inFight)
			{
			
			AudioController.Play("Click");
			
			GlobalData.questionAsk = false;
			GlobalData.pageToReload = "DungeonBoardRogue";
			
			InventoryROGUE.Instance.ConvertInventoryToText();
			
			// Epic tiles and damaged monster life are written into GlobalData and LevelData before
			// SavePointRogue, so the save includes them.
			WhereAreMyEpics();
			PlaceDamagedMobs();
			SaveLevel.SavePointRogue();
			GlobalData.newRogueGame = false;
			GlobalData.nextRogueLevel = false;
			GlobalData.loadbackRogue = true;
			
			// The current dungeon layers are copied into the rogue slot before SavePlayerPrefs
			// writes them out.
			GlobalData.roguedungeonLayersTXT = GlobalData.dungeonLayersTXT;
			SaveLevel.SavePlayerPrefs();
			
			GlobalData.ExistSavePointROGUE = false;
			
			PrepReload();
	
			LoadingTXT.SetActive(true);
			// The loading text is shown before Application.LoadLevel switches to the DiceSelect
			// scene.
			Application.LoadLevel("DiceSelect");
			
			
			}
			else AudioController.Play("NotGood");
		}

   // place level teleporter
		
		private void PlaceEndTeleporter()
		{
			// The teleporter goes on the tile at MOB_LOCX and MOB_LOCY, which is 64 units per tile
			// at z 2. Its data string in dataObjectsLayer keeps it in the level data, and it is
			// added to listItems.
			objectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY] = Instantiate(Resources.Load("Prefabs/Items/Teleport4"), transform.position, transform.rotation) as GameObject;							
			objectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY].transform.position = new Vector3(GlobalData.MOB_LOCX * 64, GlobalData.MOB_LOCY * 64, 2);
			LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY] = "ITEM-27-0-0-0-0-0-0";
			world.MarkPosition(new Point3D(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, 0), true);
			listItems.Add(new Item(objectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY], GlobalData.MOB_LOCX, GlobalData.MOB_LOCY));
							
			// Clearing these flags ends the fight and the question state that the kill left open.
			cantRun = false;
			inFight = false;
			GlobalData.questionAsk = false;

		}
		
  	
  // go to next level
  
  		private void GoTeleportNextLevel()
		{
			player.animation.Play("teleport");
			// In the lite version, once reachSpecialROGUE[0] is set, level 125 is forced. The
			// level message appears only for levels below 124.
			if( GlobalData.isLiteVersion && GlobalData.reachSpecialROGUE[0] ) GlobalData.rogueNumberLevelToLoad = 125;
			if ( GlobalData.rogueNumberLevelToLoad < 124) MessageLevel.SetActive(true);
			
			cantRun = true;
			PlaceEffect(10);
			TracePath();
			// Invoke calls GoNextLevel by its name as a string one second later, after the
			// teleport animation. Renaming the method breaks this call silently.
			Invoke("GoNextLevel", 1.0f);
		}
  

	private void GoNextLevel()
	{
			UIManagerROGUE.Instance.WinLevel();
	}

	// place the mobs that was alreday damaged
	private void PlaceDamagedMobs()
	{
			// Every cell is first set to -1, which means no monster, and then gets the life of any
			// monster standing on it. If two monsters share a tile, the later one in the list
			// wins.
			for(int i = 0; i < GlobalData.COLUMNS; i++)
			{
				for(int j = 0; j < GlobalData.ROWS; j++)
				{
					LevelData.dataFullLife[i,j] = -1;
				
					for(int k = 0; k < listMonsters.Count; k++)
					{
						if (listMonsters[k].locX == i && listMonsters[k].locY == j)
							LevelData.dataFullLife[i,j] = listMonsters[k].mobLife;
					}
				}
			}
	}
  
   // init the damaged mob bar
	private void InitDamagedMobBar()
	{
			for(int i = 0; i < listMonsters.Count; i++)
			{
				// Cells holding -1 are skipped, so only monsters with saved life get a visible
				// bar.
				if (LevelData.dataFullLife[listMonsters[i].locX, listMonsters[i].locY] != -1)
				{
					listMonsters[i].mobLife = LevelData.dataFullLife[listMonsters[i].locX, listMonsters[i].locY];
					
					// Rebuilds max HP. Level 1 gives a factor of 1.0; with an HP bonus of 3 and
					// diviseur 1 that makes 12. Rank 2 adds 12*1*10/100 = 1.2, which rounds to 13.
					float mobFactorRange = 0.5F * (listMonsters[i].mobLevel + 1);
					int mobmaxhp = Mathf.RoundToInt((9 * mobFactorRange + LevelData.mobHPBonus[listMonsters[i].mobType] * mobFactorRange)/diviseur);
					mobmaxhp = Mathf.RoundToInt(mobmaxhp + (mobmaxhp * (listMonsters[i].mobRank - 1) * 10) / 100f);
					
					
					tk2dSprite getspr = listMonsters[i].mobBar.transform.GetComponent<tk2dSprite>();
					// The bar's Y scale is life as a percent of max. Life 6 of 13 gives about
					// 46.2.
					getspr.scale = new Vector3 (100, listMonsters[i].mobLife * 1f / mobmaxhp * 1f * 100, 100);
					
					listMonsters[i].mobBar.SetActive(true);
				}			
			}
	}

    // permit user to hit key the game
	private void CanGO()
	{
		// Unlocks clicks and keys and clears the movement flag, so input is accepted again.
		cantClick = false;
		cantHitKey = false;
		inMovement = false;
	}
	
	

	// Change power selected
	
	public void ShowNewPower(int powernum)
	{
		// ResetPower runs before the new id is set. numberShowSpell is indexed by activePower - 1,
		// so power ids are 1-based and must fit the array.
		ResetPower();
		GlobalData.activePower = powernum;
		
		SpellButton.GetComponent<tk2dSprite>().color = Color.white;
		SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
		AudioController.Play("CastSpell");
	}
	
 	private void GoIdentify()
	{
		// The flag is set before CallInv, so the inventory opens with it already in place.
		idAtShop = true;
		CallInv();
	}
	
	private void BuyUncurse()
	{
		// The flag is set before CallInv, as in GoIdentify.
		UncurseAtTemple = true;
		CallInv();
	}	
	
	
	// REWARDS NPCS
  
	private void FillUpNpc1(int x, int y)
	{
			// values[2] picks a 1-based entry. The fields are: 0 dialog text, 1 first label, 2
			// first code, 3 second label, 4 second code, 5 the face material name under Materials.
			string locstring = GlobalData.npc1Content[values[2]-1];
	
			GlobalData.questionAsk = true;
			Reward1Npc1.SetActive(true);
			Reward2Npc1.SetActive(true);
		
			//break down the chain into manageable parts
			char[] delimiterChars = {'#'};
			string[] words = locstring.Split(delimiterChars);

			TextNpc1.text = words[0];
			TextReward1Npc1.text = words[1];
			TextReward2Npc1.text = words[3];

			ContentReward1Npc1 = words[2];
			ContentReward2Npc1 = words[4];
			
			PersoFace[0].GetComponent<MeshRenderer>().material = Resources.Load("Materials/"+words[5]) as Material;
		
			// A reward button is hidden only when its label is empty and its code is "EMPTY-0" as
			// well.
			if (words[1] == string.Empty && words[2] == "EMPTY-0")
				Reward1Npc1.SetActive(false);
			if (words[3] == string.Empty && words[4] == "EMPTY-0")
				Reward2Npc1.SetActive(false);
	
	}

	private void FillUpNpc2(int x, int y)
	{
			// Uses the same layout as npc1, with the face going to PersoFace slot 1.
			string locstring = GlobalData.npc2Content[values[2]-1];
	
			GlobalData.questionAsk = true;
			Reward1Npc2.SetActive(true);
			Reward2Npc2.SetActive(true);
		
			//break down the chain into manageable parts
			char[] delimiterChars = {'#'};
			string[] words = locstring.Split(delimiterChars);

			TextNpc2.text = words[0];
			TextReward1Npc2.text = words[1];
			TextReward2Npc2.text = words[3];

			ContentReward1Npc2 = words[2];
			ContentReward2Npc2 = words[4];
			
			if (words[1] == string.Empty && words[2] == "EMPTY-0")
				Reward1Npc2.SetActive(false);
			if (words[3] == string.Empty && words[4] == "EMPTY-0")
				Reward2Npc2.SetActive(false);
			PersoFace[1].GetComponent<MeshRenderer>().material = Resources.Load("Materials/"+words[5]) as Material;
	}

	private void FillUpNpc3(int x, int y)
	{
			// The fields are: 0 text, 1 first label, 2 first cost, 3 first code, 4 second label, 5
			// second cost, 6 second code, 7 material. The cost text is later parsed as an int by
			// RewardsNPC3.
			string locstring = GlobalData.npc3Content[values[2]-1];
	
			GlobalData.questionAsk = true;
			Reward1Npc3.SetActive(true);
			Reward2Npc3.SetActive(true);
			ask1NPC3.SetActive(true);
			ask2NPC3.SetActive(true);
		
			//break down the chain into manageable parts
			char[] delimiterChars = {'#'};
			string[] words = locstring.Split(delimiterChars);

			TextNpc3.text = words[0];
			TextReward1Npc3.text = words[1];
			TextReward2Npc3.text = words[4];
			TextAsk1Npc3.text = words[2];
			TextAsk2Npc3.text = words[5];

			ContentReward1Npc3 = words[3];
			ContentReward2Npc3 = words[6];
			
			// A cost of "0" hides the matching ask object.
			if (words[2] == "0")
				ask1NPC3.SetActive(false);
			if (words[5] == "0")
				ask2NPC3.SetActive(false);
				
			// Here an empty cost also counts as free when deciding whether to hide the reward.
			// FillUpNpc4 accepts only "0".
			if ((words[2] == "0" || words[2] == string.Empty) && words[1] == string.Empty && words[3] == "EMPTY-0")
				Reward1Npc3.SetActive(false);
			if ((words[5] == "0" || words[5] == string.Empty) && words[4] == string.Empty && words[6] == "EMPTY-0")
				Reward2Npc3.SetActive(false);
			
			PersoFace[2].GetComponent<MeshRenderer>().material = Resources.Load("Materials/"+words[7]) as Material;
	}

	private void FillUpNpc4(int x, int y)
	{
			// Uses the same eight-field layout as npc3. The costs are later paid in piety by
			// RewardsNPC4.
			string locstring = GlobalData.npc4Content[values[2]-1];
	
			GlobalData.questionAsk = true;
			Reward1Npc4.SetActive(true);
			Reward2Npc4.SetActive(true);
			ask1NPC4.SetActive(true);
			ask2NPC4.SetActive(true);
		
			//break down the chain into manageable parts
			char[] delimiterChars = {'#'};
			string[] words = locstring.Split(delimiterChars);

			TextNpc4.text = words[0];
			TextReward1Npc4.text = words[1];
			TextReward2Npc4.text = words[4];
			TextAsk1Npc4.text = words[2];
			TextAsk2Npc4.text = words[5];

			ContentReward1Npc4 = words[3];
			ContentReward2Npc4 = words[6];
			
			if (words[2] == "0")
				ask1NPC4.SetActive(false);
			if (words[5] == "0")
				ask2NPC4.SetActive(false);
				
			if (words[2] == "0" && words[1] == string.Empty && words[3] == "EMPTY-0")
				Reward1Npc4.SetActive(false);
			if (words[5] == "0" && words[4] == string.Empty && words[6] == "EMPTY-0")
				Reward2Npc4.SetActive(false);
			PersoFace[3].GetComponent<MeshRenderer>().material = Resources.Load("Materials/"+words[7]) as Material;
	}
		
	private void FillUpNpc5(int x, int y)
	{
			// Uses the same layout as npc3 but has no ask objects. Fields 2 and 5 are kept as
			// npc5Level1 and npc5Level2, and field 7 is both npc5Name and the face material.
			string locstring = GlobalData.npc5Content[values[2]-1];
	
			GlobalData.questionAsk = true;
			Reward1Npc5.SetActive(true);
			Reward2Npc5.SetActive(true);
		
			//break down the chain into manageable parts
			char[] delimiterChars = {'#'};
			string[] words = locstring.Split(delimiterChars);

			TextNpc5.text = words[0];
			TextReward1Npc5.text = words[1];
			TextReward2Npc5.text = words[4];
			
			npc5Level1 = words[2];
			npc5Level2 = words[5];
			npc5Name = words[7];

			ContentReward1Npc5 = words[3];
			ContentReward2Npc5 = words[6];
			
			if (words[2] == "0" && words[1] == string.Empty && words[3] == "EMPTY-0")
				Reward1Npc5.SetActive(false);
			if (words[5] == "0" && words[4] == string.Empty  && words[6] == "EMPTY-0")
				Reward2Npc5.SetActive(false);
			PersoFace[4].GetComponent<MeshRenderer>().material = Resources.Load("Materials/"+words[7]) as Material;
	}
	
	// Action NPCs
  
	private void CancelNPC(int numi)
	{
			// Hides the chosen NPC panel and restores the UI holders, but the NPC object and its
			// tile stay. Any other number runs only these common steps.
			GlobalData.questionAsk = false;
			switch(numi)
			{
				case 1 : // first npc
					Npc1.SetActive(false);
					Npc1TXT.SetActive(false);
					break;
				
				case 2 : // seconde npc
					Npc2.SetActive(false);
					Npc2TXT.SetActive(false);
					break;
					
				case 3 : // third npc
					Npc3.SetActive(false);
					Npc3TXT.SetActive(false);
					break;
					
				case 4 : // fourth npc
					Npc4.SetActive(false);
					Npc4TXT.SetActive(false);
					break;
				case 5 : // fifth npc
					Npc5.SetActive(false);
					Npc5TXT.SetActive(false);
					break;
				
			}	
			AudioController.Play("SubClick");
			UIHOLD.SetActive(true);
			EQUIPEHOLD.SetActive(true);
	}
	
	private void RewardsNPC1(int numi)
	{
			GlobalData.questionAsk = false;
			Npc1.SetActive(false);
			Npc1TXT.SetActive(false);
			UIHOLD.SetActive(true);
			EQUIPEHOLD.SetActive(true);
		
			// valx is the NPC object on the npcx, npcy tile. It gets a ZoomIcon, moves to z -5 and
			// is destroyed after one second.
			GameObject valx = objectsLayer[npcx, npcy];
			ZoomIcon dropIcon = valx.AddComponent<ZoomIcon>();
			valx.transform.position = new Vector3(valx.transform.position.x, valx.transform.position.y, -5);
			Destroy(valx, 1f);
				
			// The tile is freed and reset in dataObjectsLayer before TestReward runs, so a reward
			// can use this tile.
			world.MarkPosition(new Point3D(npcx, npcy, 0), false);
			LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1-0-0-0-0";

			if (numi == 1)
			{
				// "EMPTY-0" means no reward, so the Debuff sound plays instead.
				if (ContentReward1Npc1 != "EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward1Npc1,valx);
				}
				else
					AudioController.Play("Debuff");
			}
			else
			{
				if (ContentReward2Npc1 != "EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward2Npc1,valx);
				}
				else
					AudioController.Play("Debuff");
			}
			Destroy(valx, 1f);
		
	}
	
	private void RewardsNPC2(int numi)
	{
			GlobalData.questionAsk = false;
			Npc2.SetActive(false);
			Npc2TXT.SetActive(false);
			UIHOLD.SetActive(true);
			EQUIPEHOLD.SetActive(true);
		
			// Follows the same steps as RewardsNPC1, using the second NPC's fields.
			GameObject valx = objectsLayer[npcx, npcy];
			ZoomIcon dropIcon = valx.AddComponent<ZoomIcon>();
			valx.transform.position = new Vector3(valx.transform.position.x, valx.transform.position.y, -5);
			Destroy(valx, 1f);
				
			world.MarkPosition(new Point3D(npcx, npcy, 0), false);
			LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1-0-0-0-0";

			if (numi == 1)
			{
				if (ContentReward1Npc2 != "EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward1Npc2,valx);				
				}
				else
					AudioController.Play("Debuff");
			}
			else
			{
				if (ContentReward2Npc2 != "EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward2Npc2,valx);
				}
				else
					AudioController.Play("Debuff");
			}
			Destroy(valx, 1f);
		
	}

	private void RewardsNPC3(int numi)
	{
		// acceptQuest turns false only when the cost is more than the player's gold, and then the
		// panel stays open. chk stays true when no reward was granted.
		bool acceptQuest = true;
		bool chk = true;
		GameObject valx = objectsLayer[npcx, npcy];
		int valiture = 0;
		
		if (numi == 1)
		{
			string valitxt = TextAsk1Npc3.text;
			// Parses the cost shown on the ask text, which came from field 2 or 5 of the content.
			// Text that is not numeric makes int.Parse throw a FormatException.
			valiture = int.Parse(valitxt);
			
			if (valiture > 0)
			{
				if (GlobalData.PLAYER_GOLD >= valiture)
				{
					AudioController.Play("Money");
					GlobalData.PLAYER_GOLD -= valiture;
					// The cost was already checked against gold, so this clamp only guards the
					// stored value.
					if (GlobalData.PLAYER_GOLD < 0) GlobalData.PLAYER_GOLD = 0;
					UIManagerROGUE.Instance.UpdatePlayerStats();
					
					if (ContentReward1Npc3 != "EMPTY-0")
					{
						AudioController.Play("Benediction");
						TestReward(ContentReward1Npc3, valx);
						chk = false;
					}
					else
						AudioController.Play("Debuff");
					
				}
				else
				{
					AudioController.Play("NotGood");
					acceptQuest = false;
				}
			}
			else
			{
				// A cost of zero or less grants the reward with no payment.
				if (ContentReward1Npc3 != "EMPTY-0")
				{
					chk = false;
					AudioController.Play("Benediction");
					TestReward(ContentReward1Npc3, valx);
				}
				else
					AudioController.Play("Debuff");
				
			}
		}
		else
		{
			// The second choice mirrors the first, using the ask 2 text and the second reward
			// code.
			string valitxt = TextAsk2Npc3.text;
			valiture = int.Parse(valitxt);
			
			if (valiture > 0) 
			{
				if (GlobalData.PLAYER_GOLD >= valiture)
				{
					AudioController.Play("Money");
					GlobalData.PLAYER_GOLD -= valiture;
					if (GlobalData.PLAYER_GOLD < 0) GlobalData.PLAYER_GOLD = 0;
					UIManagerROGUE.Instance.UpdatePlayerStats();
					
					if (ContentReward2Npc3 != "EMPTY-0")
					{
						AudioController.Play("Benediction");
						TestReward(ContentReward2Npc3, valx);
						chk = false;
					}
					else
						AudioController.Play("Debuff");
					
				}
				else
				{
					AudioController.Play("NotGood");
					acceptQuest = false;
				}
			}
			else
			{
				if (ContentReward2Npc3 != "EMPTY-0")
				{
					chk = false;
					AudioController.Play("Benediction");
					TestReward(ContentReward2Npc3, valx);				
				}
				else
					AudioController.Play("Debuff");
				
			}
		}
		
		// On success the dialog closes and the NPC object is zoomed and destroyed. On failure
		// everything stays as it was, so the player can pick again.
		if (acceptQuest)
		{
			GlobalData.questionAsk = false;
			Npc3.SetActive(false);
			Npc3TXT.SetActive(false);
			UIHOLD.SetActive(true);
			EQUIPEHOLD.SetActive(true);
		
			ZoomIcon dropIcon = valx.AddComponent<ZoomIcon>();
			valx.transform.position = new Vector3(valx.transform.position.x, valx.transform.position.y, -5);
		
			// The tile is cleared only when no reward object took the NPC's place, because TestReward
			// may use this tile for the drop.
			if (chk || objectsLayer[npcx, npcy] == valx)
			{
				world.MarkPosition(new Point3D(npcx, npcy, 0), false);
				LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1-0-0-0-0";
			}
		
			Destroy(valx, 1f);
		}
	}
	private void RewardsNPC4(int numi)
	{
		// Follows the same flow as RewardsNPC3, but the cost is paid from PLAYER_PIETY, and
		// payment plays "Benediction" instead of "Money".
		bool acceptQuest = true;
		bool chk = true;
		GameObject valx = objectsLayer[npcx, npcy];
		int valiture = 0;
		
		if (numi == 1)
		{
			string valitxt = TextAsk1Npc4.text;
			valiture = int.Parse(valitxt);
			
			if (valiture > 0)
			{
				if (GlobalData.PLAYER_PIETY >= valiture)
				{
					AudioController.Play("Benediction");
					GlobalData.PLAYER_PIETY -= valiture;
					// The piety cost was checked first, so this clamp only guards the stored
					// value.
					if (GlobalData.PLAYER_PIETY < 0) GlobalData.PLAYER_PIETY = 0;
					UIManagerROGUE.Instance.UpdatePlayerStats();
					
					if (ContentReward1Npc4 != "EMPTY-0")
					{
						AudioController.Play("Benediction");
						TestReward(ContentReward1Npc4, valx);
						chk = false;
					}
					else
						AudioController.Play("Debuff");
					
				}
				else
				{
					AudioController.Play("NotGood");
					acceptQuest = false;
				}
			}
			else
			{
				if (ContentReward1Npc4 != "EMPTY-0")
				{
					chk = false;
					AudioController.Play("Benediction");
					TestReward(ContentReward1Npc4, valx);
				}
				else
					AudioController.Play("Debuff");
				
			}
		}
		else
		{
			string valitxt = TextAsk2Npc4.text;
			valiture = int.Parse(valitxt);
			
			if (valiture > 0) 
			{
				if (GlobalData.PLAYER_PIETY >= valiture)
				{
					AudioController.Play("Benediction");
					GlobalData.PLAYER_PIETY -= valiture;
					if (GlobalData.PLAYER_PIETY < 0) GlobalData.PLAYER_PIETY = 0;
					UIManagerROGUE.Instance.UpdatePlayerStats();
					
					if (ContentReward2Npc4 != "EMPTY-0")
					{
						AudioController.Play("Benediction");
						TestReward(ContentReward2Npc4, valx);
						chk = false;
					}
					else
						AudioController.Play("Debuff");
					
				}
				else
				{
					// Too little piety keeps the dialog open and takes nothing.
					AudioController.Play("NotGood");
					acceptQuest = false;
				}
			}
			else
			{
				if (ContentReward2Npc4 != "EMPTY-0")
				{
					chk = false;
					AudioController.Play("Benediction");
					TestReward(ContentReward2Npc4, valx);				
				}
				else
					AudioController.Play("Debuff");
				
			}
		}
		
		if (acceptQuest)
		{
			GlobalData.questionAsk = false;
			Npc4.SetActive(false);
			Npc4TXT.SetActive(false);
			UIHOLD.SetActive(true);
			EQUIPEHOLD.SetActive(true);
		
			ZoomIcon dropIcon = valx.AddComponent<ZoomIcon>();
			valx.transform.position = new Vector3(valx.transform.position.x, valx.transform.position.y, -5);
		
			// Applies the same tile rule as RewardsNPC3. The tile is freed when no reward was
			// given, or when the NPC object still holds it after TestReward.
			if (chk || objectsLayer[npcx, npcy] == valx)
			{
				world.MarkPosition(new Point3D(npcx, npcy, 0), false);
				LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1-0-0-0-0";
			}
		
			Destroy(valx, 1f);
		}
	}
  }
