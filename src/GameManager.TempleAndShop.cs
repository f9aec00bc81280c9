/*
 * Runs the shop, temple, camera-scroll, menu, save/load, help and online-search actions of the
 * game board, reading and writing the shared static GlobalData fields. Each market purchase checks
 * a gold price and a one-time flag, plays "Cash" or "NotGood", deducts gold, changes stats and
 * refreshes the UI through UIManager.Instance. Each benediction checks a piety price and
 * GlobalData.BenedictionChosen, which holds two slots: values 1 then 2 for one, 3 then 4 for the
 * other. A first-tier blessing is refused while its slot already holds either value, and a
 * second-tier one needs exactly the first-tier value.
 */
using UnityEngine;
using DG.Tweening;

public partial class GameManager : MonoBehaviour {

	// ITEMS in MARKET
	private void BuyArmor2 () {
		// BuyArmor2, BuyArcherBoots, BuyPriestCross and BuyMageAmulet all cost 70 gold and all
		// test and set buyItem3, so buying any one of them blocks the other three.
		if (GlobalData.PLAYER_GOLD>=70 && GlobalData.buyItem3 == false) {
			AudioController.Play ("Cash");
			GlobalData.PLAYER_GOLD -= 70;
			UIManager.Instance.ShowArmor2 ();
			GlobalData.PLAYER_DEFENSE_BONUS++;
			// Defense is rebuilt from the base value each time, 10% per bonus level: with
			// PLAYER_DEFENSE 20 and the bonus going from 0 to 1, 20 * (10 / 100f) = 2, so the
			// total becomes 22.
			var bonusVal = GlobalData.PLAYER_DEFENSE * (GlobalData.PLAYER_DEFENSE_BONUS * 10 / 100f);
			GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE + bonusVal;
			UIManager.Instance.TakeDefenseBoost ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
			// buyItem3 has to be set before ShowUpgradePlayer runs, because that method picks the
			// player sprite from the three buyItem flags.
			GlobalData.buyItem3 = true;
			ShowUpgradePlayer ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void BuyArcherBoots () {
		if (GlobalData.PLAYER_GOLD>=70 && GlobalData.buyItem3 == false) {
			AudioController.Play ("Cash");
			GlobalData.PLAYER_GOLD -= 70;
			UIManager.Instance.ShowArmor2 ();
			// This is an assignment, not an increment, so a malus already at 1 from Marduk1 or
			// Ratri1 stays 1, and a malus of 2 from Ratri2 drops back to 1.
			GlobalData.MOB_ATTACK_MALUS = 1;
			GlobalData.BonusEvasion = true;
			ToCancel ();
			GlobalData.buyItem3 = true;
			ShowUpgradePlayer ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void BuyPriestCross () {
		if (GlobalData.PLAYER_GOLD>=70 && GlobalData.buyItem3 == false) {
			AudioController.Play ("Cash");
			GlobalData.PLAYER_GOLD -= 70;
			UIManager.Instance.ShowArmor2 ();
			GlobalData.BonusRestoreLife = true;
			ToCancel ();
			GlobalData.buyItem3 = true;
			ShowUpgradePlayer ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void BuyMageAmulet () {
		if (GlobalData.PLAYER_GOLD>=70 && GlobalData.buyItem3 == false) {
			AudioController.Play ("Cash");
			GlobalData.PLAYER_GOLD -= 70;
			UIManager.Instance.ShowArmor2 ();
			GlobalData.BonusMana = true;
			// ManaBonus adds up across purchases, so a Hecate1 bonus of 10 makes this 30 rather
			// than 20.
			GlobalData.ManaBonus += 20;
			// Mana grows by the rounded-up percentage: 50 mana with ManaBonus 20 gives
			// CeilToInt(50 * 20 / 100f) = 10, for 60.
			GlobalData.PLAYER_MANA += Mathf.CeilToInt(GlobalData.PLAYER_MANA * GlobalData.ManaBonus / 100f);
			GlobalData.PLAYER_MANAMAX += Mathf.CeilToInt(GlobalData.PLAYER_MANA * GlobalData.ManaBonus / 100f);
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
			GlobalData.buyItem3 = true;
			ShowUpgradePlayer ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void BuyPotion () {
		// Only one potion can be held at a time, because buyItem4 stays true until DrinkHeal
		// clears it.
		if (GlobalData.PLAYER_GOLD >= 100 && GlobalData.buyItem4 == false) {
			AudioController.Play ("Cash");
			GlobalData.PLAYER_GOLD -= 100;
			UIManager.Instance.ShowPotion ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
			GlobalData.buyItem4 = true;
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void BuyMana () {
		// The purchase is refused once GlobalData.manaTaken equals 20. Nothing in this method
		// changes that count.
		if (GlobalData.PLAYER_GOLD >= 50 && GlobalData.manaTaken != 20) {
			AudioController.Play ("Cash");
			UIManager.Instance.TakeManaCharm ();
			GlobalData.PLAYER_GOLD -= 50;
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void BuyChicken () {
		// Uses the same rule as BuyMana, with the cap held in chikenTaken.
		if (GlobalData.PLAYER_GOLD >= 50 && GlobalData.chikenTaken != 20) {
			AudioController.Play ("Cash");
			UIManager.Instance.TakeChicken ();
			GlobalData.PLAYER_GOLD -= 50;
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// Consumes the held potion. It destroys the class-specific shop item and its button, clears
	/// buyItem4 so BuyPotion works again, and then heals.
	/// </summary>
	private void DrinkHeal () {

		// The object name is "ShopItem4" followed by PLAYER_CLASS, so each class has its own shop
		// object.
		GameObject g1 = GameObject.Find ("ShopItem4"+GlobalData.PLAYER_CLASS);
		Destroy (g1);

		GameObject g2 = GameObject.Find ("buttonUI6");
		Destroy (g2);

		GlobalData.buyItem4 = false;

		PlaceEffect (9);
		AudioController.Play ("HealingTile");
		// The heal is half of maximum life, clamped to the maximum: with LIFEMAX 40 and LIFE 30,
		// life goes to 50 and is then cut back to 40.
		GlobalData.PLAYER_LIFE += GlobalData.PLAYER_LIFEMAX / 2;
		if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
			GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
		UIManager.Instance.UpdatePlayerStats ();
	}

	// BUY BENEDICTIONS
	private void BuyCleansing () {
		// The cleansing has no BenedictionChosen check, so it can be bought again whenever 40
		// piety is available.
		if (GlobalData.PLAYER_PIETY >= 40) {
			AudioController.Play ("Benediction");
			GlobalData.PLAYER_PIETY -= 40;
			AudioController.Play ("CastSpell");
			
			// The cure effect is made a child of the player at local z -4 and named "CureEffect".
			// The same block appears in BuyIshtar2, Silvanus2, Idun2 and Kali2.
			GameObject cure = (GameObject)Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation);
			cure.transform.parent = player.transform;
			cure.transform.localPosition = new Vector3 (0, 0, -4);
			cure.name = "CureEffect";

			UIManager.Instance.ActiveSpell2();
			GlobalData.isPoisoned = false;
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			
			// Gives back the attack lost to weakness, once over if ResistWeakness is set and twice
			// over otherwise.
			if (GlobalData.ResistWeakness){
				GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE;
			} else {
				GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE*2;
			}
			// With PLAYER_ATTACK 10, PLAYER_ATTACK_BONUS 1 and WEAKNESS_FORCE 1 without
			// resistance, the bonus becomes 3 and the total 10 + 10 * 0.3 = 13.
			var playerTotalAtk =  GlobalData.PLAYER_ATTACK * (GlobalData.PLAYER_ATTACK_BONUS * 10 / 100f);
			GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + playerTotalAtk;
			// Zeroing the force after use means a second cleansing adds no more attack.
			GlobalData.WEAKNESS_FORCE = 0;
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
			ColorRarityPlayer ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void BuyIshtar1 () {
		// This is the slot-1 first tier. It is refused when BenedictionChosen is 1 or 2, and it is
		// allowed when the value is 3 or 4, which overwrites that slot.
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2) {
			AudioController.Play ("Benediction");
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 1;
			GlobalData.LifeBonus = 10;
			GlobalData.ResistPoison = false;
			// Maximum life grows by 10%, rounded up, and life is refilled to it: 45 becomes 45 +
			// CeilToInt(4.5) = 50.
			GlobalData.PLAYER_LIFEMAX += Mathf.CeilToInt(GlobalData.PLAYER_LIFEMAX * GlobalData.LifeBonus / 100f);
			GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void BuyIshtar2 () {
		// Only BenedictionChosen == 1 is checked, so this tier is open after any first tier that
		// stores 1, such as Silvanus1, Hel1, Hecate1 or Kali1, and not only after BuyIshtar1.
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1) {
			AudioController.Play ("Benediction");
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 2;
			GlobalData.ResistPoison = true;
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			GlobalData.isPoisoned = false;
			UIManager.Instance.RemovePoison ();

			GameObject cure = (GameObject)Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation);
			cure.transform.parent = player.transform;
			cure.transform.localPosition = new Vector3 (0, 0, -4);
			cure.name = "CureEffect";

			ColorRarityPlayer ();
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
			initFace ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void BuyMarduk1 () {
		// This is the slot-2 first tier, refused while BenedictionChosen is 3 or 4.
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 3;
			GlobalData.ResistWeakness = false;
			GlobalData.MOB_ATTACK_MALUS = 1;
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void BuyMarduk2 () {
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 4;
			GlobalData.ResistWeakness = true;

			//healback the weakness
			for (int n = 0; n < GlobalData.WEAKNESS_FORCE; n++) {
				GlobalData.PLAYER_ATTACK_BONUS++;
			}
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void Silvanus1 () {
		// Uses the same slot values 1 and 2 as the Ishtar, Hel, Hecate and Kali blessings, so only
		// one of these first tiers can be held at once.
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 1;
			GlobalData.BonusPlant = true;
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}
	
	private void Silvanus2 () {
		// Needs BenedictionChosen == 1, and then grants poison resistance and clears any active
		// poison in the same way as BuyIshtar2.
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1) {
			AudioController.Play ("Benediction");
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 2;
			GlobalData.ResistPoison = true;
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			GlobalData.isPoisoned = false;
			UIManager.Instance.RemovePoison ();
			
			GameObject cure = (GameObject)Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation);
			cure.transform.parent = player.transform;
			cure.transform.localPosition = new Vector3 (0, 0, -4);
			cure.name = "CureEffect";
			
			ColorRarityPlayer ();
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
			initFace ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void Dunatis1 () {
		// Shares slot values 3 and 4 with the Marduk, Idun, Tyche and Ratri blessings.
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 3;
			GlobalData.BonusEarth = true;
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}
	
	private void Dunatis2 () {
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 4;
			GlobalData.BonusWalls = true;
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void Hel1 () {
		// This is a slot-1 first tier, refused while BenedictionChosen is 1 or 2.
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 1;
			GlobalData.BonusUndead = true;
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}
	
	private void Hel2 () {
		// Needs BenedictionChosen == 1. It then sets ResistWeakness and gives back the current
		// weakness to the attack bonus, like BuyMarduk2.
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 2;
			GlobalData.ResistWeakness = true;
			
			//healback the weakness
			for (int n = 0; n < GlobalData.WEAKNESS_FORCE; n++) {
				GlobalData.PLAYER_ATTACK_BONUS++;
			}
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void Idun1 () {
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 3;
			GlobalData.BonusLifeAfterFight = true;
			// Besides setting its flag, this blessing refills life to maximum straight away.
			GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}
	
	private void Idun2 () {
		// Needs BenedictionChosen == 3. It then grants poison resistance and clears active poison,
		// like BuyIshtar2.
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 4;
			GlobalData.ResistPoison = true;
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			GlobalData.isPoisoned = false;
			UIManager.Instance.RemovePoison ();

			GameObject cure = (GameObject)Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation);
			cure.transform.parent = player.transform;
			cure.transform.localPosition = new Vector3 (0, 0, -4);
			cure.name = "CureEffect";

			ColorRarityPlayer ();
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
			initFace ();
		} else {
			AudioController.Play ("NotGood");
		}
	}
	
	private void Hecate1 () {
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 1;
			GlobalData.BonusMana = true;
			// Mana and maximum mana each grow by a flat 10. ManaBonus also rises by 10, which
			// later raises the percentage used by BuyMageAmulet.
			GlobalData.ManaBonus += 10;
			GlobalData.PLAYER_MANA += 10;
			GlobalData.PLAYER_MANAMAX += 10;
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}
	
	private void Hecate2 () {
		// Needs BenedictionChosen == 1 and only sets BonusSpell on top of the piety cost.
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1) {
			AudioController.Play ("Benediction2");
			
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 2;
			GlobalData.BonusSpell = true;
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void Tyche1 () {
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 3;
			// Raises PLAYER_ATTACK_BONUS by one level. PLAYER_ATTACK_TOTAL is not recomputed here.
			GlobalData.PLAYER_ATTACK_BONUS++;
			GlobalData.BonusDamages = true;
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}
	
	private void Tyche2 () {
		// Needs BenedictionChosen == 3 and only sets ReflectDamages.
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 4;
			GlobalData.ReflectDamages = true;

			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void Kali1 () {
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 1;
			// Doubles thiefPoison. Because BenedictionChosen becomes 1, this can happen only once
			// per slot-1 choice.
			GlobalData.thiefPoison *= 2;
			GlobalData.BonusPoison = true;
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}
	
	private void Kali2 () {
		// Needs BenedictionChosen == 1, and then grants poison resistance like BuyIshtar2.
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 2;
			GlobalData.ResistPoison = true;
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			GlobalData.isPoisoned = false;
			UIManager.Instance.RemovePoison ();

			GameObject cure = (GameObject)Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation);
			cure.transform.parent = player.transform;
			cure.transform.localPosition = new Vector3 (0, 0, -4);
			cure.name = "CureEffect";

			ColorRarityPlayer ();
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
			initFace ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void Ratri1 () {
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 3;
			// Sets the monster attack malus to 1. Ratri2 later raises it to 2.
			GlobalData.MOB_ATTACK_MALUS = 1;
			GlobalData.BonusEvade = true;
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}
	
	private void Ratri2 () {
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 4;
			GlobalData.BonusBlind = true;
			// This overwrites the malus of 1 set by Ratri1 or other purchases.
			GlobalData.MOB_ATTACK_MALUS = 2;
			UIManager.Instance.ShowBenediction ();
			UIManager.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// Scrolls the camera one 64-unit tile when the player's position, relative to the current
	/// base, leaves the margin given by UIRatio, UIRatio2 and pixelSize. Because of the else-if
	/// chain, only one direction moves per call, with x tested before y.
	/// </summary>
	private void MoveCam () {
		Vector3 finalPos = Vector3.zero;

		// For example, PlayerPosX 3 with BasePosX 192 gives 0, which is below a positive left
		// margin, so the camera moves to 128 and BasePosX becomes 128.
		if ((GlobalData.PlayerPosX * 64) - GlobalData.BasePosX < (UIRatio * pixelSize)) {
			newCamPosition = new Vector3 (GlobalData.BasePosX - 64, GlobalData.BasePosY, -500);
			// BasePos is updated after MoveToPosition is asked for the new position, so later
			// calls measure from the scrolled base.
			MoveToPosition (newCamPosition,smoothMove);
			GlobalData.BasePosX -= 64;
		} else if ((GlobalData.PlayerPosX * 64) - GlobalData.BasePosX > ((Screen.width - UIRatio2) * pixelSize)) {
			newCamPosition = new Vector3 (GlobalData.BasePosX + 64, GlobalData.BasePosY, -500);
			MoveToPosition (newCamPosition,smoothMove);
			GlobalData.BasePosX += 64;
		} else if ((GlobalData.PlayerPosY * 64) - GlobalData.BasePosY < (UIRatio * pixelSize)) {
			newCamPosition = new Vector3 (GlobalData.BasePosX, GlobalData.BasePosY - 64, -500);
			MoveToPosition (newCamPosition,smoothMove);
			GlobalData.BasePosY -= 64;
		} else if ((GlobalData.PlayerPosY * 64) - GlobalData.BasePosY > ((Screen.height - UIRatio) * pixelSize)) {
			newCamPosition = new Vector3 (GlobalData.BasePosX, GlobalData.BasePosY + 64, -500);
			MoveToPosition (newCamPosition,smoothMove);
			GlobalData.BasePosY += 64;
		}
		return;
	}

	private void BackEditor (){
		// Restores the 64 ratio and sets ReloadTested before the Editor scene is loaded.
		ChangeRatio (64);
		GlobalData.ReloadTested = true;
		LoadingTXT.SetActive (true);
		Application.LoadLevel ("Editor");
	}

	private void Help () {
		// Help opens only while no dialog is up and no fight is running. Setting questionAsk then
		// blocks the other dialogs guarded by it.
		if (GlobalData.questionAsk == false && inFight == false) {
			GlobalData.questionAsk = true;
			UIHOLD.SetActive (false);
			UIManager.Instance.ShowHelp ();
		}
	}

	private void ClickMore (int helpnum) {
		UIManager.Instance.ShowHelpMore (helpnum);
	}
	
	private void ClickLess (int helpnum) {
		UIManager.Instance.ShowHelpLess (helpnum);
	}
	
	private void ToNext () {
		// Removes the "NewClass" object before UIManager handles the level win.
		GameObject g = GameObject.Find ("NewClass");
		Destroy (g);

		UIManager.Instance.WinLevel ();
	}

	// Main Menu
	private void MainMenu () {

		// The menu opens only when it isn't already open, no dialog is up and no fight is running.
		if (mainMenuOn == false && GlobalData.questionAsk == false && inFight == false) {
			AudioController.Play ("Click");
			GlobalData.questionAsk = true;
			// The panel is chosen by the GameMode string: online and list modes, editor, and
			// everything else, which gets the intro menu.
			if (GlobalData.GameMode == "ONLINELEVELS" || GlobalData.GameMode == "LISTLEVELS") 
				mainMenuOnline.SetActive (true);
			else if (GlobalData.GameMode == "EDITOR")
				mainMenuEditor.SetActive (true);
			else  
				mainMenuIntro.SetActive (true);
			// These lookups come after a panel is activated because GameObject.Find only returns
			// active objects.
			cursoreffect = GameObject.Find ("CursorEffect").GetComponent<tk2dUIToggleButton> ();
			showfightdetails = GameObject.Find ("FightDetail").GetComponent<tk2dUIToggleButton> ();
			cameraplayer = GameObject.Find ("CameraPlayer").GetComponent<tk2dUIToggleButton> ();
			soundSlide = GameObject.Find ("SliderSound").GetComponent<tk2dUIScrollbar>();
			musicSlide = GameObject.Find ("SliderMusic").GetComponent<tk2dUIScrollbar>();
			if (GlobalData.showCursorEffect) {
				cursoreffect.IsOn = true;
			} else {
				cursoreffect.IsOn = false;
			}
			if (GlobalData.showFightDetails) {
				showfightdetails.IsOn = true;
			} else {
				showfightdetails.IsOn = false;
			}
			if (GlobalData.cameraPlayer) {
				cameraplayer.IsOn = true;
			} else {
				cameraplayer.IsOn = false;
			}
			mainMenuOn = true;
			// The sliders are loaded from the stored volumes so the menu shows the current
			// settings.
			soundSlide.Value = GlobalData.SoundVolume;
			musicSlide.Value = GlobalData.MusicVolume;
			// VISUALIZATION_MODE 1 shows the board label with sprite 8, and any other value shows
			// the paper label with sprite 9. Commit applies the new text to the tk2d text mesh.
			if (GlobalData.VISUALIZATION_MODE == 1) {
				txtStyle.text = "BOARD STYLE";
				txtStyle.Commit ();
				icoStyle.spriteId = 8;
			} else {
				txtStyle.text = "PAPER STYLE";
				txtStyle.Commit ();
				icoStyle.spriteId = 9;
			}
		}
	}

	private void ToMain () {
		AudioController.Play ("Click");
		ChangeRatio (64);
		GlobalData.questionAsk = false;
		GlobalData.moveState = false;
		// Copies the current dungeon layers into the puzzle save and marks it as existing and to
		// be reloaded before saving and returning to the Intro scene.
		GlobalData.puzzledungeonLayersTXT = GlobalData.dungeonLayersTXT;
		GlobalData.ExistSavePointPUZZLE = true;
		GlobalData.ReloadSavePointPUZZLE = true;
		SaveLevel.SavePoint ();
		SaveLevel.SavePlayerPrefs ();
		LoadingTXT.SetActive (true);
		Application.LoadLevel ("Intro");
	}

	// Save Point
	
	private void SavePoint () {
		// Saving is refused while a dialog is up or while cantRun is set.
		if (GlobalData.questionAsk == false && cantRun == false) {
			AudioController.Play ("Click");
			UIManager.Instance.ShowSavePoint ();
			GlobalData.questionAsk = true;
			SaveLevel.SavePoint();
			GlobalData.ExistSavePointPUZZLE = true;
			// questionAsk stays true for one second, blocking other dialogs, until ReturnToGame
			// clears it.
			Invoke("ReturnToGame", 1);
		} else {
			AudioController.Play ("NotGood");
		}
	}

	private void ReturnToGame () {
		GlobalData.questionAsk = false;
	}

	private void LoadPoint () {
		GlobalData.questionAsk = false;
		// Clears the monster's life before the board scene reloads. The reload flag is set only
		// when a puzzle save point exists.
		GlobalData.MOB_LIFE = 0;
		if (GlobalData.ExistSavePointPUZZLE == true)
			GlobalData.ReloadSavePointPUZZLE = true;
		PrepReload();
		LoadingTXT.SetActive (true);
		Application.LoadLevel ("DungeonBoard");
	}

	/// <summary>
	/// Maps the three bought-item flags to sprite suffixes 1 to 7. Items 1, 2 and 3 alone give 1, 2
	/// and 3; the pairs 1+2, 1+3 and 2+3 give 4, 5 and 6; all three give 7. With no item bought,
	/// the sprite is left as it is.
	/// </summary>
	private void ShowUpgradePlayer () {
		tk2dSprite plSprite = player.GetComponent<tk2dSprite> ();
		if(GlobalData.buyItem1 && !GlobalData.buyItem2 && !GlobalData.buyItem3) {
			// The sprite name is "player" + PLAYER_CLASSNUM + sex + suffix, so buyItem1 and
			// buyItem3 together select "…5".
			int nId = plSprite.GetSpriteIdByName ("player"+GlobalData.PLAYER_CLASSNUM+sex+"1");
			plSprite.spriteId = nId;
		} else if (!GlobalData.buyItem1 && GlobalData.buyItem2 && !GlobalData.buyItem3) {
			int nId = plSprite.GetSpriteIdByName ("player"+GlobalData.PLAYER_CLASSNUM+sex+"2");
			plSprite.spriteId = nId;
		} else if (!GlobalData.buyItem1 && !GlobalData.buyItem2 && GlobalData.buyItem3) {
			int nId = plSprite.GetSpriteIdByName ("player"+GlobalData.PLAYER_CLASSNUM+sex+"3");
			plSprite.spriteId = nId;
		} else if (GlobalData.buyItem1 && GlobalData.buyItem2 && !GlobalData.buyItem3) {
			int nId = plSprite.GetSpriteIdByName ("player"+GlobalData.PLAYER_CLASSNUM+sex+"4");
			plSprite.spriteId = nId;
		} else if (GlobalData.buyItem1 && !GlobalData.buyItem2 && GlobalData.buyItem3) {
			int nId = plSprite.GetSpriteIdByName ("player"+GlobalData.PLAYER_CLASSNUM+sex+"5");
			plSprite.spriteId = nId;
		} else if (!GlobalData.buyItem1 && GlobalData.buyItem2 && GlobalData.buyItem3) {
			int nId = plSprite.GetSpriteIdByName ("player"+GlobalData.PLAYER_CLASSNUM+sex+"6");
			plSprite.spriteId = nId;
		} else if (GlobalData.buyItem1 && GlobalData.buyItem2 && GlobalData.buyItem3) {
			int nId = plSprite.GetSpriteIdByName ("player"+GlobalData.PLAYER_CLASSNUM+sex+"7");
			plSprite.spriteId = nId;
		}
	}

	private void Tooltip(string message)
	{
		// Tooltips are suppressed while cantRun is set.
		if (cantRun == false) {
			UIManager.Instance.ShowDetectedButton(message);
		}
	}




	// Search Manager
	private void ToNewSearch() {
		// DestroyImmediate removes the rating panel at once instead of at the end of the frame.
		DestroyImmediate(GameObject.Find ("QuestionRate"));
		// Inicia Question
		GameObject questionPanel = GameObject.Find ("QuestionPlace");
		GameObject question = (GameObject)Instantiate(Resources.Load("Prefabs/Online/SearchOnlineManager") as GameObject, questionPanel.transform.position, transform.rotation);
		question.transform.parent = questionPanel.transform;
		question.transform.localPosition = new Vector3 (-170, -133, -4);
		question.name = "SearchUI";
		GameObject back = GameObject.Find ("BACK");
		// Points the BACK button at gameM so its press is handled by this manager.
		back.GetComponent<tk2dButtonClassic>().targetObject = gameM;
	}

	/// <summary>
	/// This menu version blocks clicks, saves a puzzle save point and hides the online menu before
	/// opening the search panel at z -10.
	/// </summary>
	private void ToNewSearchMenu() {
		cantClick = true;
		SaveLevel.SavePoint ();
		GlobalData.ExistSavePointPUZZLE = true;
		mainMenuOnline.SetActive (false);

		// Inicia Question
		GameObject questionPanel = GameObject.Find ("QuestionPlace");
		GameObject question = (GameObject)Instantiate(Resources.Load("Prefabs/Online/SearchOnlineManagerMenu") as GameObject, questionPanel.transform.position, transform.rotation);
		question.transform.parent = questionPanel.transform;
		question.transform.localPosition = new Vector3 (-170, -133, -10);
		question.name = "SearchUI";
		GameObject back = GameObject.Find ("BACK");
		back.GetComponent<tk2dButtonClassic>().targetObject = gameM;
	}

	private void Cancel () {
		GameObject rate = GameObject.Find ("SearchUI");
		DestroyImmediate (rate);
		// After the search panel is closed, the death reload runs when life is zero or below, and
		// the victory reload runs otherwise.
		if (GlobalData.PLAYER_LIFE <= 0) {
			UIManager.Instance.ReloadDeath ();
		} else {
			UIManager.Instance.ReloadVictory ();
		}
	}

	private void CancelOnlineMenu () {
		// Closing the search from the menu reloads the board from the save point that
		// ToNewSearchMenu wrote.
		LoadPoint ();
	}

	
}
