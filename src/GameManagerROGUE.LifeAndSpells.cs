/*
 * Advances a roguelike run to its next dungeon board, draws the floating damage and heal numbers,
 * and handles spell books and consumables during play. ToNextLevel reads and writes shared static
 * progress in GlobalData, saves, and then reloads the board scene, so every field it sets is in
 * place before the scene load at its end. The number display methods build digit sprites from a
 * prefab and choose a sprite name for each digit, while small counters alternate the object names.
 * Spells and consumables scale their cost and yield by the current mini zone, indexing tables with
 * DUNGEON_MINIZONE minus one, and report mana changes through the UI manager.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;



	public partial class GameManagerROGUE : MonoBehaviour
{
		public void ToNextLevel()
		{
			InventoryROGUE.Instance.ConvertInventoryToText();
			WhereAreMyEpics();
			
			// The index advances first, so every branch below reads or writes levelsRogue at the
			// new slot.
			GlobalData.actualRogueLevel++;
			
			
			// Checks run from the highest player-level threshold down, and the else-if chain picks
			// at most one special board per call. Each special board fires once, because its
			// reachSpecialROGUE flag is set, and it clears passedBOSSLEVEL so the next call lands
			// in a zone branch. Example: PLAYER_LEVEL 45 with only flag 0 set picks "Level 62"
			// here; on the next call flag 1 is set and passedBOSSLEVEL is false, so the
			// threshold-40 zone branch sets zone 3.
			if (GlobalData.PLAYER_LEVEL >= 100 && !GlobalData.reachSpecialROGUE[4] && !GlobalData.isLiteVersion)
			{
				GlobalData.rogueLevelToLoad = "Level 125";
				GlobalData.rogueNumberLevelToLoad = 124;
				// The special board number replaces the run's entry at the new index in
				// levelsRogue.
				GlobalData.levelsRogue[GlobalData.actualRogueLevel] = 125;
				GlobalData.reachSpecialROGUE[4] = true;
				GlobalData.passedBOSSLEVEL = false;
			}
			else if (GlobalData.PLAYER_LEVEL >= 80 && !GlobalData.reachSpecialROGUE[3] && !GlobalData.isLiteVersion)
			{
				GlobalData.rogueLevelToLoad = "Level 124";
				GlobalData.rogueNumberLevelToLoad = 123;
				GlobalData.levelsRogue[GlobalData.actualRogueLevel] = 124;
				GlobalData.passedBOSSLEVEL = false;
				GlobalData.reachSpecialROGUE[3] = true;
			}
			else if (GlobalData.PLAYER_LEVEL >= 60 && !GlobalData.reachSpecialROGUE[2] && !GlobalData.isLiteVersion)
			{
				GlobalData.rogueLevelToLoad = "Level 93";
				GlobalData.rogueNumberLevelToLoad = 92;
				GlobalData.levelsRogue[GlobalData.actualRogueLevel] = 93;
				GlobalData.passedBOSSLEVEL = false;
				GlobalData.reachSpecialROGUE[2] = true;
			}
		        else if (GlobalData.PLAYER_LEVEL >= 40 && !GlobalData.reachSpecialROGUE[1] && !GlobalData.isLiteVersion)
			{
				GlobalData.rogueLevelToLoad = "Level 62";
				GlobalData.rogueNumberLevelToLoad = 61;
				GlobalData.levelsRogue[GlobalData.actualRogueLevel] = 62;
				GlobalData.passedBOSSLEVEL = false;
				GlobalData.reachSpecialROGUE[1] = true;
			}
			else if (GlobalData.PLAYER_LEVEL >= 20 && !GlobalData.reachSpecialROGUE[0])
			{
				GlobalData.rogueLevelToLoad = "Level 31";
				GlobalData.rogueNumberLevelToLoad = 30;
				GlobalData.levelsRogue[GlobalData.actualRogueLevel] = 31;
				GlobalData.passedBOSSLEVEL = false;
				GlobalData.reachSpecialROGUE[0] = true;
			}
			else if (GlobalData.PLAYER_LEVEL >= 80 && GlobalData.reachSpecialROGUE[3] && !GlobalData.passedBOSSLEVEL && !GlobalData.isLiteVersion)
			{
				GlobalData.DUNGEON_MINIZONE = 5;
				GlobalData.DUNGEON_BASEZONE = 4;
				GlobalData.DUNGEON_ZONE = 4;
				GlobalData.passedBOSSLEVEL = true;
				GlobalData.rogueLevelToLoad = "Level " + GlobalData.levelsRogue[GlobalData.actualRogueLevel];
				GlobalData.rogueNumberLevelToLoad =  GlobalData.levelsRogue[GlobalData.actualRogueLevel];
				GlobalData.notNewZone = false;
			}
			else if (GlobalData.PLAYER_LEVEL >= 60 && GlobalData.reachSpecialROGUE[2] && !GlobalData.passedBOSSLEVEL && !GlobalData.isLiteVersion)
			{
				GlobalData.DUNGEON_MINIZONE = 4;
				GlobalData.DUNGEON_BASEZONE = 4;
				GlobalData.DUNGEON_ZONE = 4;
				GlobalData.passedBOSSLEVEL = true;
				GlobalData.rogueLevelToLoad = "Level " + GlobalData.levelsRogue[GlobalData.actualRogueLevel];
				GlobalData.rogueNumberLevelToLoad =  GlobalData.levelsRogue[GlobalData.actualRogueLevel];
				GlobalData.notNewZone = false;
			}
			else if (GlobalData.PLAYER_LEVEL >= 40 && GlobalData.reachSpecialROGUE[1] && !GlobalData.passedBOSSLEVEL && !GlobalData.isLiteVersion)
			{
				GlobalData.DUNGEON_MINIZONE = 3;
				GlobalData.DUNGEON_BASEZONE = 3;
				GlobalData.DUNGEON_ZONE = 3;
				GlobalData.passedBOSSLEVEL = true;
				GlobalData.rogueLevelToLoad = "Level " + GlobalData.levelsRogue[GlobalData.actualRogueLevel];
				GlobalData.rogueNumberLevelToLoad =  GlobalData.levelsRogue[GlobalData.actualRogueLevel];
				GlobalData.notNewZone = false;
			}
			else if (GlobalData.PLAYER_LEVEL >= 20 && GlobalData.reachSpecialROGUE[0] && !GlobalData.passedBOSSLEVEL && !GlobalData.isLiteVersion)
			{
				GlobalData.DUNGEON_MINIZONE = 2;
				GlobalData.DUNGEON_BASEZONE = 2;
				GlobalData.DUNGEON_ZONE = 2;
				GlobalData.passedBOSSLEVEL = true;
				GlobalData.rogueLevelToLoad = "Level " + GlobalData.levelsRogue[GlobalData.actualRogueLevel];
				GlobalData.rogueNumberLevelToLoad =  GlobalData.levelsRogue[GlobalData.actualRogueLevel];
				GlobalData.notNewZone = false;
			}
			else
			{
				// On an ordinary step, the board name and number both come straight from the
				// levelsRogue entry at the new index.
				GlobalData.rogueLevelToLoad = "Level " + GlobalData.levelsRogue[GlobalData.actualRogueLevel];
				GlobalData.rogueNumberLevelToLoad =  GlobalData.levelsRogue[GlobalData.actualRogueLevel];
			}
			
			// The save runs after the target board is chosen and the special flags are updated, so
			// it sees both.
			SaveLevel.SavePointRogue();
			
			PrepReload();
			// These statics keep their values across the scene load below, which reloads the board
			// scene.
			GlobalData.newRogueGame = false; 
			GlobalData.nextRogueLevel = true;
			GlobalData.loadbackRogue = false;
			GlobalData.questionAsk = false;
			GlobalData.moveState = false;
			LoadingTXT.SetActive(true);
			Application.LoadLevel("DungeonBoardRogue"); 
			
			
		}
		
		private void ToCancel()
		{
			AudioController.Play("SubClick");
			// Closes the yes/no dialog by finding it by name, then clears questionAsk.
			GameObject YN = GameObject.Find ("QUESTION");
			Destroy (YN);
			
			GlobalData.questionAsk=false;
		}
		
		private void ToCancel2(int num)
		{
			AudioController.Play("SubClick");
			// Dialogs are named "INFO" plus their number, so num must match the dialog being
			// closed. UIHOLD and EQUIPEHOLD are reactivated afterwards.
			GameObject YN = GameObject.Find ("INFO" + num);
			Destroy (YN);
			
			GlobalData.questionAsk=false;
			
			UIHOLD.SetActive(true);
			EQUIPEHOLD.SetActive(true);
		}
		
		private void ModifLife (int life, int type) 
		{
			if (player != null) {
				bool unite = false;
				bool dizaine = false;
				
				// Mathf.Sign returns 1 for zero, so a zero change shows as green. Negative values
				// pick the prefab at index 4 and red digit sprites, and all other values pick
				// index 5 and green.
				string redGreen = Mathf.Sign (life) == -1 ? "Red" : "Green";
				
				int indice = redGreen == "Red" ? 4 : 5;
				
				// counterlife alternates the container name between lifeNumber1 and lifeNumber2,
				// because it is reset at the end once it reaches 2. numberName keeps the latest
				// name.
				counterlife++;
				GameObject autreContainer = Instantiate (GameData.inBoardPrefabs [indice], player.transform.position, transform.rotation) as GameObject;
				autreContainer.transform.position = new Vector3 (player.transform.position.x - 8, player.transform.position.y + 16, -10);
				autreContainer.name = "lifeNumber" + counterlife;
				numberName = "lifeNumber" + counterlife;
				
				// From here on the magnitude is used, since the colour already carries the sign.
				life = redGreen == "Red" ? -life : life;
				
				// A type of -1 skips the hit effect. Otherwise playerPrefabs at 3 plus type is
				// attached to the player, slightly in front on z.
				if (type != -1) {
					hitPlayer = Instantiate (LevelData.playerPrefabs [3 + type], player.transform.position, transform.rotation) as GameObject;
					hitPlayer.transform.parent = player.transform;
					hitPlayer.transform.localPosition = new Vector3 (0, 0, -5);
					hitPlayer.name = "hitPlayer";
					hitPlayerName = "hitPlayer";
				}
				
				// Only the last three decimal digits are shown, so 1234 reads 234.
				int valUnite = life % 10;
				int valDizaine = (life / 10) % 10;
				int valCentaine = (life / 100) % 10;
				
				// unite means there is no tens digit and dizaine means there is no hundreds digit.
				// dizaine is tested first, so a zero tens digit inside a three-digit value still
				// prints: 105 fills slots 3, 2 and 1 with 5, 0 and 1.
				if (valDizaine < 1) {
					unite = true;
				}
				if (valCentaine < 1) {
					dizaine = true;
				}
				
				multiScriptLife = autreContainer.GetComponentsInChildren<tk2dSprite> ();	
				// Child sprite 1 always takes the leftmost digit. 123 fills slots 3, 2 and 1 with
				// 3, 2 and 1, 42 fills slots 2 and 1 with 2 and 4, and 7 fills slot 1 only. Sprite
				// names are colour plus Number plus digit, as in RedNumber3.
				if (!dizaine) {
				
					int numberId = multiScriptLife [3].GetSpriteIdByName (redGreen + "Number" + valUnite);
					multiScriptLife [3].spriteId = numberId;
				
					int numberId2 = multiScriptLife [2].GetSpriteIdByName (redGreen + "Number" + valDizaine);
					multiScriptLife [2].spriteId = numberId2;
				
					int numberId3 = multiScriptLife [1].GetSpriteIdByName (redGreen + "Number" + valCentaine);
					multiScriptLife [1].spriteId = numberId3;
				}
				
				else if (!unite) {
			
					int numberId2 = multiScriptLife [2].GetSpriteIdByName (redGreen + "Number" + valUnite);
					multiScriptLife [2].spriteId = numberId2;
				
					int numberId3 = multiScriptLife [1].GetSpriteIdByName (redGreen + "Number" + valDizaine);
					multiScriptLife [1].spriteId = numberId3;
				}
				
				else {
				
					int numberId3 = multiScriptLife [1].GetSpriteIdByName (redGreen + "Number" + valUnite);
					multiScriptLife [1].spriteId = numberId3;
				}
				
				
			}
			// Wraps the counter after the second number so the names cycle.
			if (counterlife == 2) {
				counterlife = 0;
			}
		}
		
		private void ModifLife2 () 
		{
			if (player != null) {
				
				// Shows plusB in red using prefab 15. While an object named lifeBonus exists,
				// further calls draw nothing.
				int life = plusB;
				bool unite = false;
				bool dizaine = false;
				
				if (GameObject.Find ("lifeBonus") == null) {
					GameObject autreContainer = Instantiate (GameData.inBoardPrefabs [15], player.transform.position, transform.rotation) as GameObject;
					autreContainer.transform.position = new Vector3 (player.transform.position.x - 8, player.transform.position.y + 16, -10);
					autreContainer.name = "lifeBonus";
					numberName2 = "lifeBonus";
					multiScriptLife2 = autreContainer.GetComponentsInChildren<tk2dSprite> ();
				
					// Uses the same digit split and slot layout as ModifLife, with red sprites
					// only. plusB is expected to be non-negative, since the digits come from % and
					// /.
					int valUnite = life % 10;
					int valDizaine = (life / 10) % 10;
					int valCentaine = (life / 100) % 10;
				
					if (valDizaine < 1) {
						unite = true;
					}
					if (valCentaine < 1) {
						dizaine = true;
					}
				
					if (!dizaine) {
					
						int numberId = multiScriptLife2 [3].GetSpriteIdByName ("RedNumber" + valUnite);
						multiScriptLife2 [3].spriteId = numberId;
					
						int numberId2 = multiScriptLife2 [2].GetSpriteIdByName ("RedNumber" + valDizaine);
						multiScriptLife2 [2].spriteId = numberId2;
					
						int numberId3 = multiScriptLife2 [1].GetSpriteIdByName ("RedNumber" + valCentaine);
						multiScriptLife2 [1].spriteId = numberId3;
					}
				
					else if (!unite) {
				
						int numberId2 = multiScriptLife2 [2].GetSpriteIdByName ("RedNumber" + valUnite);
						multiScriptLife2 [2].spriteId = numberId2;
					
						int numberId3 = multiScriptLife2 [1].GetSpriteIdByName ("RedNumber" + valDizaine);
						multiScriptLife2 [1].spriteId = numberId3;
					}
				
					else {
					
						int numberId3 = multiScriptLife2 [1].GetSpriteIdByName ("RedNumber" + valUnite);
						multiScriptLife2 [1].spriteId = numberId3;
					}
				}
				
			}
		}
		
		private void ModifLifeMob (int life) 
		{
			if (activeMob != null) {
				
				bool unite = false;
				bool dizaine = false;
				
				// countermob alternates between lifeNumberMob1 and lifeNumberMob2 in the same way
				// as the player counter, but its reset sits inside the activeMob check.
				countermob++;
				GameObject autreContainer = Instantiate (GameData.inBoardPrefabs [8], activeMob.transform.position, transform.rotation) as GameObject;
				autreContainer.transform.position = new Vector3 (activeMob.transform.position.x - 8, activeMob.transform.position.y + 16, -10);
				autreContainer.name = "lifeNumberMob" + countermob;
				numberNameMob = "lifeNumberMob" + countermob;
				
				multiScriptLifeMob = autreContainer.GetComponentsInChildren<tk2dSprite> ();
				
				// Every call attaches the mob hit effect, whereas the player version skips it when
				// type is -1.
				hitMob = Instantiate (LevelData.playerPrefabs [2], activeMob.transform.position, transform.rotation) as GameObject;
				hitMob.transform.parent = activeMob.transform;
				hitMob.transform.localPosition = new Vector3 (0, 0, -5);
				hitMob.name = "hitMob";
				hitMobName = "hitMob";
				
				
				// life is taken as a non-negative amount. The digits and slot layout follow
				// ModifLife and are always red.
				int valUnite = life % 10;
				int valDizaine = (life / 10) % 10;
				int valCentaine = (life / 100) % 10;
				
				if (valDizaine < 1) {
					unite = true;
				}
				if (valCentaine < 1) {
					dizaine = true;
				}
				
				if (!dizaine) {
					
					int numberId = multiScriptLifeMob [3].GetSpriteIdByName ("RedNumber" + valUnite);
					multiScriptLifeMob [3].spriteId = numberId;
					
					int numberId2 = multiScriptLifeMob [2].GetSpriteIdByName ("RedNumber" + valDizaine);
					multiScriptLifeMob [2].spriteId = numberId2;
					
					int numberId3 = multiScriptLifeMob [1].GetSpriteIdByName ("RedNumber" + valCentaine);
					multiScriptLifeMob [1].spriteId = numberId3;
				}
				
				else if (!unite) {
					
					int numberId2 = multiScriptLifeMob [2].GetSpriteIdByName ("RedNumber" + valUnite);
					multiScriptLifeMob [2].spriteId = numberId2;
					
					int numberId3 = multiScriptLifeMob [1].GetSpriteIdByName ("RedNumber" + valDizaine);
					multiScriptLifeMob [1].spriteId = numberId3;
				}
				
				else {
					
					int numberId3 = multiScriptLifeMob [1].GetSpriteIdByName ("RedNumber" + valUnite);
					multiScriptLifeMob [1].spriteId = numberId3;
				}
				
				if (countermob == 2) {
					countermob = 0;
				}
			}
		}
		
		private void ModifLifeTile (int cooX, int cooY) 
		{
			// Nothing is spawned while an object named lifeNumber exists. Tile coordinates map to
			// world units at 64 per tile, so (3, 2) lands at (192, 128) with z at -5.
			if (GameObject.Find ("lifeNumber") == null) {
				GameObject newTile = Instantiate (GameData.inBoardPrefabs [5], transform.position, transform.rotation) as GameObject;
				newTile.transform.position = new Vector3 (cooX * 64, cooY * 64, -5);
				modifTileNumUp (newTile);
			}
		}

		private void SpellDestroyWall()
		{
			// The cost row is the mini zone minus one, and column 0 belongs to this book. Casting
			// needs that much mana, no wall spell already active, and a resolved attack.
			if(GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE-1,0] && !GlobalData.WallSpell && attackResolved)
			{
				GlobalData.statSpells[0]++;
				AudioController.Play("CastSpell");
				GlobalData.PLAYER_MANA -= LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE-1,0];
				// Mana is clamped at zero after the charge.
				GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANA <= 0f ? 0f : GlobalData.PLAYER_MANA;
				UIManagerROGUE.Instance.UpdateManaBar();
				UIManagerROGUE.Instance.ActiveSpell1();
				if(GlobalData.showCursorEffect)
					ShowParticle (0);
			}
			else if(GlobalData.WallSpell && attackResolved)
			{
				AudioController.Play("Debuff");
				GlobalData.WallSpell = false;
				UIManagerROGUE.Instance.wallActivated.SetActive(false);
				CursorParticle.SetActive(false);
				GameObject WFlame = GameObject.Find ("WallFlame");
				Destroy(WFlame);
				GlobalData.PLAYER_MANA += LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE-1,0];
				if(GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX)
				{
					GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
				}
				
				UIManagerROGUE.Instance.UpdatePlayerStats();
			}
			else
			{
				// Reached when mana is short or the attack has not resolved.
				AudioController.Play("NotGood");
			}
		}
		
		private void SpellCureAll()
		{
			// Unlike the other two books, this one has no active state and no attackResolved
			// check, so it only needs the mana in column 1.
			if(GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE-1,1])
			{
				GlobalData.statSpells[1]++;
				AudioController.Play("CastSpell");
				GlobalData.PLAYER_MANA -= LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE-1,1];
				GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANA <= 0f ? 0f : GlobalData.PLAYER_MANA;
				UIManagerROGUE.Instance.UpdateManaBar();
				GameObject createEffect = Instantiate(GameData.effectsPrefabs[1],player.transform.position, transform.rotation) as GameObject;
				createEffect.transform.parent = player.transform;
				createEffect.transform.localPosition = new Vector3(0,0,-4);
				createEffect.name = "CureEffect";
				UIManagerROGUE.Instance.ActiveSpell2();
				// Poison is cleared outright, and the attack penalty stored in WEAKNESS_FORCE is
				// given back: once if ResistWeakness is set, and twice otherwise. For example,
				// WEAKNESS_FORCE 2 without resistance raises PLAYER_ATTACK_BONUS by 4.
				GlobalData.isPoisoned = false;
				GlobalData.POISON_FORCE = 0;
				GlobalData.POISON_POWER = 0;
				if(GlobalData.ResistWeakness)
					GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE;
				else
					GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE*2;
				// Each bonus point is worth 10% of base plus equipment attack. For example, attack
				// 20, equip 5 and bonus -2 give calc = 25 * -20 / 100 = -5, for a total of 20.
				float calc = ((GlobalData.PLAYER_ATTACK+GlobalData.PLAYER_ATTACK_BONUS_EQUIP)*((GlobalData.PLAYER_ATTACK_BONUS*10f)))/100f;
				GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK+GlobalData.PLAYER_ATTACK_BONUS_EQUIP + calc;
				// Zeroed only after the bonus is restored above, so a second cure adds nothing
				// more.
				GlobalData.WEAKNESS_FORCE = 0;
				UIManagerROGUE.Instance.UpdatePlayerStats();
				ColorRarityPlayer();
				
			}
			else
			{
				AudioController.Play("NotGood");
			}
		}
		
		private void SpellIceBlast()
		{
			// Uses the same toggle scheme as the wall book, with column 2, IceSpell, iceActivated
			// and the IceFlame marker.
			if(GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE-1,2] && !GlobalData.IceSpell && attackResolved)
			{
				GlobalData.statSpells[2]++;
				AudioController.Play("CastSpell");
				GlobalData.PLAYER_MANA -= LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE-1,2];
				GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANA <= 0f ? 0f : GlobalData.PLAYER_MANA;
				UIManagerROGUE.Instance.UpdateManaBar();
				UIManagerROGUE.Instance.ActiveSpell3();
				if(GlobalData.showCursorEffect)
					ShowParticle (1);
				// With cantRun set, the spell is resolved at once at the current board position.
				if(cantRun)
				{
					ResolveIceSpell(GlobalData.boardX,GlobalData.boardY);
				}
			}
			else if(GlobalData.IceSpell && attackResolved)
			{
				AudioController.Play("Debuff");
				GlobalData.IceSpell = false;
				UIManagerROGUE.Instance.iceActivated.SetActive(false);
				CursorParticle.SetActive(false);
				GameObject WFlame = GameObject.Find ("IceFlame");
				Destroy(WFlame);
				GlobalData.PLAYER_MANA += LevelData.ManaCostBooks[GlobalData.DUNGEON_MINIZONE-1,2];
				if(GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX)
				{
					GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
				}
				UIManagerROGUE.Instance.UpdatePlayerStats();
			}
			else
			{
				AudioController.Play("NotGood");
			}
			
		}
		
		private void UseChicken()
		{
			UIManagerROGUE.Instance.EatChicken();
			int tempLife = 0;
			// While cantRun is set, the chicken yields 20% of the zone amount, rounded, so 37
			// becomes 7.
			if(!cantRun)
			{
				tempLife = LevelData.ChickenGive[GlobalData.DUNGEON_MINIZONE-1];
			}
			else
			{
				tempLife = Mathf.RoundToInt(0.2f * LevelData.ChickenGive[GlobalData.DUNGEON_MINIZONE-1]);
			}
			DrinkMe(tempLife, (-1));
		}
		
		private void UseMana()
		{
			UIManagerROGUE.Instance.BreakManaCharm();
			int tempMana = 0;
			// The mana charm follows the same 20% rule, so 25 becomes 5. DrinkMe receives 1 here
			// and -1 for the chicken.
			if(!cantRun)
			{
				tempMana = LevelData.ManaGive[GlobalData.DUNGEON_MINIZONE-1];
			}
			else
			{
				tempMana = Mathf.RoundToInt (0.2f * LevelData.ManaGive[GlobalData.DUNGEON_MINIZONE-1] );
			}
			DrinkMe(tempMana, 1);
		}
}
