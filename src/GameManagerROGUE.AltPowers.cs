/*
 * Runs the alternate-power bar and several small board effects for the manager. Each of the three
 * power slots holds a charge in GlobalData.AltPower. AddAltPower raises the charges and caps them
 * at 100, and placeBackPower and AddAltPower draw them as faded icons with a percent label.
 * AltPower checks the global input flags (cantClick, questionAsk, attackResolved, PowerSpell) and
 * passes a press to LaunchAltUtil, LaunchAltEscape or LaunchAltAction, using the power id held in
 * numPower[class, slot]. The other methods draw green heal numbers, the player face, the dice
 * roll, dice details, the mini-power icons, and the ice spell putting out fire.
 */
using UnityEngine;
using System;
using DG.Tweening;

public partial class GameManagerROGUE : MonoBehaviour
{
	/// <summary>
	/// Splits life into ones, tens and hundreds digits and shows them on child sprites 1 to 3 of a
	/// popup spawned near the active mob; leading zero digits are left off. Example: 47 gives
	/// digits 7, 4, 0, so sprite 2 shows 7 and sprite 1 shows 4. 5 shows only sprite 1. 105 shows
	/// all three digits, because only the hundreds digit decides the three-digit case. Values of
	/// 1000 or more show only their last three digits.
	/// </summary>
	private void HealMob(int life)
	{
		bool hundred = false;
		bool ten = false;
		string tinyNumber = "Green";
		int numPos = 5;
		GameObject gameObject = Instantiate(GameData.inBoardPrefabs[numPos], activeMob.transform.position, transform.rotation) as GameObject;
		// Offsets the popup 8 left and 9 down from the mob, with z at -10.
		gameObject.transform.position = new Vector3(activeMob.transform.position.x - 8f, activeMob.transform.position.y - 9f, -10f);
		int num = life % 10;
		int num2 = (life / 10) % 10;
		int num3 = (life / 100) % 10;
		if (num2 < 1)
		{
			ten = true;
		}
		if (num3 < 1)
		{
			hundred = true;
		}
		// The indexes below depend on the child sprite order of inBoardPrefabs[5]; index 0 is
		// never set here.
		this.multiScriptLife = gameObject.GetComponentsInChildren<tk2dSprite>();
		if (!hundred)
		{
			int spriteIdByName = this.multiScriptLife[3].GetSpriteIdByName(tinyNumber + "Number" + num);
			this.multiScriptLife[3].spriteId = spriteIdByName;
			int spriteIdByName2 = this.multiScriptLife[2].GetSpriteIdByName(tinyNumber + "Number" + num2);
			this.multiScriptLife[2].spriteId = spriteIdByName2;
			int spriteIdByName3 = this.multiScriptLife[1].GetSpriteIdByName(tinyNumber + "Number" + num3);
			this.multiScriptLife[1].spriteId = spriteIdByName3;
		}
		else if (!ten)
		{
			int spriteIdByName4 = this.multiScriptLife[2].GetSpriteIdByName(tinyNumber + "Number" + num);
			this.multiScriptLife[2].spriteId = spriteIdByName4;
			int spriteIdByName5 = this.multiScriptLife[1].GetSpriteIdByName(tinyNumber + "Number" + num2);
			this.multiScriptLife[1].spriteId = spriteIdByName5;
		}
		else
		{
			int spriteIdByName6 = this.multiScriptLife[1].GetSpriteIdByName(tinyNumber + "Number" + num);
			this.multiScriptLife[1].spriteId = spriteIdByName6;
		}
	}

	/// <summary>
	/// Uses the same digit layout and sprite slots as HealMob, but anchors the popup on the player.
	/// </summary>
	private void HealPlayer(int life)
	{
		bool hundred = false;
		bool ten = false;
		string tinyNumber = "Green";
		int numPos = 5;
		GameObject gameObject = Instantiate(GameData.inBoardPrefabs[numPos], this.player.transform.position, transform.rotation) as GameObject;
		gameObject.transform.position = new Vector3(this.player.transform.position.x - 8f, this.player.transform.position.y - 9f, -10f);
		int num = life % 10;
		int num2 = (life / 10) % 10;
		int num3 = (life / 100) % 10;
		if (num2 < 1)
		{
			ten = true;
		}
		if (num3 < 1)
		{
			hundred = true;
		}
		this.multiScriptLife = gameObject.GetComponentsInChildren<tk2dSprite>();
		if (!hundred)
		{
			int spriteIdByName = this.multiScriptLife[3].GetSpriteIdByName(tinyNumber + "Number" + num);
			this.multiScriptLife[3].spriteId = spriteIdByName;
			int spriteIdByName2 = this.multiScriptLife[2].GetSpriteIdByName(tinyNumber + "Number" + num2);
			this.multiScriptLife[2].spriteId = spriteIdByName2;
			int spriteIdByName3 = this.multiScriptLife[1].GetSpriteIdByName(tinyNumber + "Number" + num3);
			this.multiScriptLife[1].spriteId = spriteIdByName3;
		}
		else if (!ten)
		{
			int spriteIdByName4 = this.multiScriptLife[2].GetSpriteIdByName(tinyNumber + "Number" + num);
			this.multiScriptLife[2].spriteId = spriteIdByName4;
			int spriteIdByName5 = this.multiScriptLife[1].GetSpriteIdByName(tinyNumber + "Number" + num2);
			this.multiScriptLife[1].spriteId = spriteIdByName5;
		}
		else
		{
			int spriteIdByName6 = this.multiScriptLife[1].GetSpriteIdByName(tinyNumber + "Number" + num);
			this.multiScriptLife[1].spriteId = spriteIdByName6;
		}
	}

	/// <summary>
	/// Lifts the key, run and click locks and the pending-question flag together and hides the
	/// start-info panel, so the player can act again.
	/// </summary>
	public void OkNow()
	{
		this.cantHitKey = false;
		GameManagerROGUE.cantRun = false;
		GameManagerROGUE.cantClick = false;
		GlobalData.questionAsk = false;
		this.startInfos.SetActive(false);
	}

	private void nada()
	{
	}

	/// <summary>
	/// Hides all three mini icons, then shows each power the player owns in a fixed order, packing
	/// them into consecutive miniPowerPos slots. Example: if only Vaccine and DivineLight are
	/// owned, Vaccine goes to slot 0, DivineLight to slot 1, and miniActive ends at 2. miniPowerPos
	/// needs at least three entries.
	/// </summary>
	private void placeBackMini()
	{
		this.aprotectPoison.SetActive(false);
		this.aprotectUndead.SetActive(false);
		this.adivineLight.SetActive(false);
		this.miniActive = 0;
		if (GlobalData.POWER_Antidote)
		{
			this.aprotectPoison.SetActive(true);
			this.aprotectPoison.transform.localPosition = this.miniPowerPos[this.miniActive];
			this.miniActive++;
		}
		if (GlobalData.POWER_Vaccine)
		{
			this.aprotectUndead.SetActive(true);
			this.aprotectUndead.transform.localPosition = this.miniPowerPos[this.miniActive];
			this.miniActive++;
		}
		if (GlobalData.POWER_DivineLight)
		{
			this.adivineLight.SetActive(true);
			this.adivineLight.transform.localPosition = this.miniPowerPos[this.miniActive];
			this.miniActive++;
		}
	}

	/// <summary>
	/// Picks the face sprite from numIDFace[class, gender, state]. Gender is 0, or 1 for "Female".
	/// State is 0 calm, 1 in a fight, 2 poisoned, 3 weakened, 4 poisoned in a fight, 5 weakened in
	/// a fight. Poison wins over weakness, so fighting while both poisoned and weakened gives 4.
	/// </summary>
	private void initFace()
	{
		int num = 0;
		if (GlobalData.PLAYER_GENDER == "Female")
		{
			num = 1;
		}
		int num2 = 0;
		if (this.inFight && GlobalData.POISON_FORCE > 0)
		{
			num2 = 4;
		}
		else if (this.inFight && GlobalData.WEAKNESS_FORCE > 0)
		{
			num2 = 5;
		}
		else if (this.inFight)
		{
			num2 = 1;
		}
		else if (GlobalData.POISON_FORCE > 0)
		{
			num2 = 2;
		}
		else if (GlobalData.WEAKNESS_FORCE > 0)
		{
			num2 = 3;
		}
		this.playerFace.spriteId = this.numIDFace[GlobalData.PLAYER_CLASSNUM, num, num2];
	}

	/// <summary>
	/// Takes grid coordinates and multiplies them by 64 to get world positions. It ends the ice
	/// spell, plays its effect and sound, and schedules the fire-off sound one second later through
	/// Invoke.
	/// </summary>
	private void stopFire(int iciX, int iciY)
	{
		float posX = iciX * 64f;
		float posY = iciY * 64f;
		UIManagerROGUE.Instance.iceActivated.SetActive(false);
		AudioController.Play("IceSpell");
		base.Invoke("soundOffFire", 1f);
		// The flame is found by its scene name, so the spawned object must be named "IceFlame".
		GameObject dest = GameObject.Find("IceFlame");
		Destroy(dest);
		GlobalData.IceSpell = false;
		GameObject gameObject = Instantiate(GameData.effectsPrefabs[2], base.transform.position, base.transform.rotation) as GameObject;
		gameObject.transform.position = new Vector3(posX, posY, -4f);
		gameObject.name = "IceSpellEffect";
		// Rewrites the cell's object, tile and special-tile data and unmarks it in the pathfinding
		// world, so the cell counts as open ground again.
		LevelData.dataObjectsLayer[iciX, iciY] = "0-0-0-1-0-0-0-0";
		LevelData.dataTilesLayer[iciX, iciY] = false;
		LevelData.dataSpecialTilesLayer[iciX, iciY] = 0;
		this.world.MarkPosition(new Point3D(iciX, iciY, 0), false);
		for (int i = iciX - 1; i < iciX + 1; i++)
		{
			for (int j = iciY - 1; j < iciY + 1; j++)
			{
				Destroy(this.fireLayer[i, j]);
			}
		}
		// Redraws the walls around the changed cell once its fire objects are gone.
		DrawQuadWalls(iciX, iciY, 2);
	}

	private void soundOffFire()
	{
		AudioController.Play("FireOff");
	}

	/// <summary>
	/// Starts a dice roll. The camera is centred on the player, and dice 0 to 3 are moved to the
	/// resting spots held by dice 5 to 8 and spun randomly. The faces are then chosen at random and
	/// tweened into place.
	/// </summary>
	private void HideRollDice()
	{
		AudioController.Play("Dice");
		CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		StartCoroutine(WaitForCamera());
		this.diceBar.SetActive(true);
		this.humanHand.SetActive(true);
		this.monsterHand.SetActive(true);
		this.ClickDice.SetActive(false);
		this.playerShadow1.SetActive(false);
		this.playerShadow2.SetActive(false);
		this.dice[4].SetActive(true);
		for (int i = 0; i < 4; i++)
		{
			this.dice[i].SetActive(true);
			this.dice[i].transform.position = this.dice[i + 5].transform.position;
			this.dice[i].transform.rotation = UnityEngine.Random.rotation;
		}
		// When aMobX has entries, the mob's two dice (2 and 3) and its damage and effect icons are
		// hidden. Otherwise they are shown.
		if (this.aMobX.Count != 0)
		{
			this.dice[2].GetComponent<MeshRenderer>().enabled = false;
			this.dice[3].GetComponent<MeshRenderer>().enabled = false;
			this.icoDamageMob.GetComponent<tk2dSprite>().color = Color.clear;
			this.icoEffectMob.GetComponent<tk2dSprite>().color = Color.clear;
		}
		else
		{
			this.dice[2].GetComponent<MeshRenderer>().enabled = true;
			this.dice[3].GetComponent<MeshRenderer>().enabled = true;
			this.icoDamageMob.GetComponent<tk2dSprite>().color = Color.white;
			this.icoEffectMob.GetComponent<tk2dSprite>().color = Color.white;
		}
		InitDicePlayer();
		// Kinematic and gravity-free, so physics never moves the dice. The face shown comes only
		// from the rotation tweens below.
		dice[0].rigidbody.isKinematic = true;
		dice[1].rigidbody.isKinematic = true;
		dice[2].rigidbody.isKinematic = true;
		dice[3].rigidbody.isKinematic = true;
		dice[0].rigidbody.useGravity = false;
		dice[1].rigidbody.useGravity = false;
		dice[2].rigidbody.useGravity = false;
		dice[3].rigidbody.useGravity = false;
		Go.to(diceBar.transform, 0.2f, new GoTweenConfig().shake(new Vector3(50f, 20f, 0f), GoShakeType.Position, 1, false));
		Go.to(dice[0].transform, 0.2f, new GoTweenConfig().shake(new Vector3(50f, 20f, 0f), GoShakeType.Position, 1, false));
		Go.to(dice[1].transform, 0.2f, new GoTweenConfig().shake(new Vector3(50f, 20f, 0f), GoShakeType.Position, 1, false));
		Go.to(dice[2].transform, 0.2f, new GoTweenConfig().shake(new Vector3(50f, 20f, 0f), GoShakeType.Position, 1, false));
		Go.to(dice[3].transform, 0.2f, new GoTweenConfig().shake(new Vector3(50f, 20f, 0f), GoShakeType.Position, 1, false));
		// Random.Range with int arguments excludes the maximum, so each value is 1 to 6.
		this.diceFaceUp[0] = UnityEngine.Random.Range(1, 7);
		this.diceFaceUp[1] = UnityEngine.Random.Range(1, 7);
		this.diceFaceUp[2] = UnityEngine.Random.Range(1, 7);
		this.diceFaceUp[3] = UnityEngine.Random.Range(1, 7);
		// Each face value maps to a fixed Euler rotation that turns that face toward the camera.
		// Any other value would leave the die as it is.
		for (int j = 0; j < 4; j++)
		{
			switch (this.diceFaceUp[j])
			{
			case 1:
				Go.to(this.dice[j].transform, 0.2f, new GoTweenConfig().rotation(new Vector3(0f, 90f, 90f), true));
				break;
			case 2:
				Go.to(this.dice[j].transform, 0.2f, new GoTweenConfig().rotation(new Vector3(270f, 0f, 0f), true));
				break;
			case 3:
				Go.to(this.dice[j].transform, 0.2f, new GoTweenConfig().rotation(new Vector3(90f, 270f, 0f), true));
				break;
			case 4:
				Go.to(this.dice[j].transform, 0.2f, new GoTweenConfig().rotation(new Vector3(90f, 90f, 0f), true));
				break;
			case 5:
				Go.to(this.dice[j].transform, 0.2f, new GoTweenConfig().rotation(new Vector3(0f, 0f, 270f), true));
				break;
			case 6:
				Go.to(this.dice[j].transform, 0.2f, new GoTweenConfig().rotation(new Vector3(0f, 180f, 0f), true));
				break;
			}
		}
	}


	/// <summary>
	/// Heals by plusB through DrinkMe, with -1 as its second argument, then shows plusB in the
	/// over-life UI.
	/// </summary>
	private void ShowAfterLife()
	{
		AudioController.Play("Heal");
		DrinkMe(this.plusB, -1);
		UIManagerROGUE.Instance.ShowOverLife(this.plusB);
	}

	/// <summary>
	/// numi indexes cursorTextures directly, so it must be within that array.
	/// </summary>
	private void ShowParticle(int numi)
	{
		this.CursorParticle.SetActive(true);
		this.CursorParticle.renderer.material.mainTexture = this.cursorTextures[numi];
	}

	/// <summary>
	/// Shows the detail prefab for one face of one player die. tellMe is split by chArray into
	/// three tokens: a kind, a 1-based die number and a 1-based face number. A kind of "eff" picks
	/// the effect table; any other kind picks damage. Example: tokens "dmg", "2", "6" read
	/// damageDice[dieDamage of the player's second die, 5] and load "Prefabs/Dice/Damage" plus that
	/// value. int.Parse throws on tokens that are not numbers.
	/// </summary>
	private void diceinfo(string tellMe)
	{
		this.fondShowDice.SetActive(true);
		// Removes the previous detail first, so only one is ever shown under fondShowDice.
		UnityEngine.Object.DestroyImmediate(this.actualDetail2);
		this.indexTest = tellMe.Split(this.chArray);
		int num = 0;
		if (this.indexTest[0] == "eff")
		{
			num = 1;
		}
		int num2 = int.Parse(this.indexTest[1]);
		int num3 = int.Parse(this.indexTest[2]);
		num3--;
		num2--;
		int num4 = GameRPGData.playerDice[GlobalData.playerDiceSet[num2, GlobalData.PLAYER_CLASSNUM]].dieDamage;
		int num5 = GameRPGData.playerDice[GlobalData.playerDiceSet[num2, GlobalData.PLAYER_CLASSNUM]].dieEffect;
		if (num == 0)
		{
			int num6 = GameRPGData.damageDice[num4, num3];
			this.actualDetail2 = (Instantiate(Resources.Load("Prefabs/Dice/Damage" + num6) as GameObject, this.fondShowDice.transform.position, this.fondShowDice.transform.rotation) as GameObject);
		}
		else
		{
			int num7 = GameRPGData.effectDice[num5, num3];
			this.actualDetail2 = (Instantiate(Resources.Load("Prefabs/Dice/Effect" + num7) as GameObject, this.fondShowDice.transform.position, this.fondShowDice.transform.rotation) as GameObject);
		}
		this.actualDetail2.transform.parent = this.fondShowDice.transform;
		// Layer 16 is set on the whole hierarchy so that every child renders with the detail
		// panel.
		SetLayerRecursively(this.actualDetail2, 16);
		this.actualDetail2.transform.localPosition = new Vector3(-186f, 0f, -5f);
	}

	/// <summary>
	/// powerNum is 1-based from the button and becomes the slot index 0 to 2. A slot launches only
	/// at full charge (100), with input free, the attack resolved and no power spell or alt power
	/// already active. A second press on the power recorded in activeAltPower enters the launcher
	/// again. Powers whose launch set PowerSpell then take their else branch and are cancelled. Any
	/// other press only plays a refusal sound.
	/// </summary>
	private void AltPower(int powerNum)
	{
		powerNum--;
		if (GlobalData.AltPower[powerNum] == 100 && !GameManagerROGUE.cantClick && !GlobalData.questionAsk && GameManagerROGUE.attackResolved && !GlobalData.PowerSpell && !this.altActivated)
		{
			if (powerNum == 0)
			{
				this.LaunchAltUtil(this.numPower[GlobalData.PLAYER_CLASSNUM, powerNum]);
			}
			else if (powerNum == 1)
			{
				this.LaunchAltEscape(this.numPower[GlobalData.PLAYER_CLASSNUM, powerNum]);
			}
			else if (powerNum == 2)
			{
				this.LaunchAltAction(this.numPower[GlobalData.PLAYER_CLASSNUM, powerNum]);
			}
		}
		else if (!GameManagerROGUE.cantClick && !GlobalData.questionAsk && GameManagerROGUE.attackResolved && this.altActivated && GlobalData.activeAltPower == this.numPower[GlobalData.PLAYER_CLASSNUM, powerNum])
		{
			if (powerNum == 0)
			{
				this.LaunchAltUtil(this.numPower[GlobalData.PLAYER_CLASSNUM, powerNum]);
			}
			else if (powerNum == 1)
			{
				this.LaunchAltEscape(this.numPower[GlobalData.PLAYER_CLASSNUM, powerNum]);
			}
			else if (powerNum == 2)
			{
				this.LaunchAltAction(this.numPower[GlobalData.PLAYER_CLASSNUM, powerNum]);
			}
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}

	/// <summary>
	/// Rebuilds the three power icons from prefabs named "power{class}-{slot}" under their cadreP
	/// frames. The old icons are destroyed first, so repeated calls do not stack them.
	/// </summary>
	private void placeBackPower()
	{
		if (this.iconPower[0] != null)
		{
			UnityEngine.Object.DestroyImmediate(this.iconPower[0]);
		}
		if (this.iconPower[1] != null)
		{
			UnityEngine.Object.DestroyImmediate(this.iconPower[1]);
		}
		if (this.iconPower[2] != null)
		{
			UnityEngine.Object.DestroyImmediate(this.iconPower[2]);
		}
		this.gameM = GameObject.Find("GAMEMANAGER");
		this.iconPower[0] = (Instantiate(Resources.Load("Prefabs/GameUI/power" + GlobalData.PLAYER_CLASSNUM + "-1") as GameObject, this.cadreP[0].transform.position, transform.rotation) as GameObject);
		this.iconPower[0].transform.parent = this.cadreP[0].transform;
		this.iconPower[1] = (Instantiate(Resources.Load("Prefabs/GameUI/power" + GlobalData.PLAYER_CLASSNUM + "-2") as GameObject, this.cadreP[1].transform.position, transform.rotation) as GameObject);
		this.iconPower[1].transform.parent = this.cadreP[1].transform;
		this.iconPower[2] = (Instantiate(Resources.Load("Prefabs/GameUI/power" + GlobalData.PLAYER_CLASSNUM + "-3") as GameObject, this.cadreP[2].transform.position, transform.rotation) as GameObject);
		this.iconPower[2].transform.parent = this.cadreP[2].transform;
		// Button presses are sent to the object named "GAMEMANAGER".
		this.iconPower[0].GetComponent<tk2dButtonOriginal>().targetObject = this.gameM;
		this.iconPower[1].GetComponent<tk2dButtonOriginal>().targetObject = this.gameM;
		this.iconPower[2].GetComponent<tk2dButtonOriginal>().targetObject = this.gameM;
		this.powerSprite[0] = this.iconPower[0].GetComponent<tk2dSprite>();
		this.powerSprite[1] = this.iconPower[1].GetComponent<tk2dSprite>();
		this.powerSprite[2] = this.iconPower[2].GetComponent<tk2dSprite>();
		// Under 100 the icon is faded to 0.2 alpha and the percent text is shown. At 100 only the
		// text is hidden, and the new icon keeps its prefab colour.
		if (GlobalData.AltPower[0] < 100)
		{
			this.iconPower[0].GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
			this.percentPower[0].color = Color.white;
			this.percentPower[0].text = string.Empty + GlobalData.AltPower[0] + "%";
			this.percentPower[0].Commit();
		}
		else
		{
			this.percentPower[0].color = new Color(1f, 1f, 1f, 0f);
		}
		if (GlobalData.AltPower[1] < 100)
		{
			this.iconPower[1].GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
			this.percentPower[1].color = Color.white;
			this.percentPower[1].text = string.Empty + GlobalData.AltPower[1] + "%";
			this.percentPower[1].Commit();
		}
		else
		{
			this.percentPower[1].color = new Color(1f, 1f, 1f, 0f);
		}
		if (GlobalData.AltPower[2] < 100)
		{
			this.iconPower[2].GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
			this.percentPower[2].color = Color.white;
			this.percentPower[2].text = string.Empty + GlobalData.AltPower[2] + "%";
			this.percentPower[2].Commit();
		}
		else
		{
			this.percentPower[2].color = new Color(1f, 1f, 1f, 0f);
		}
	}

	/// <summary>
	/// Adds charge to all three slots and caps each at 100. Gains are 20/15/12, or 15/12/10 while
	/// VOID is set. Example: slot 2 at 90 gains 12, reaches 102 and is capped to 100, so its text
	/// is hidden and its icon turns white. Slot 1 at 40 under VOID becomes 55 and shows "55%".
	/// </summary>
	private void AddAltPower()
	{
		if (GlobalData.VOID)
		{
			GlobalData.AltPower[0] = GlobalData.AltPower[0] + 15;
			if (GlobalData.AltPower[0] > 100)
			{
				GlobalData.AltPower[0] = 100;
			}
			GlobalData.AltPower[1] = GlobalData.AltPower[1] + 12;
			if (GlobalData.AltPower[1] > 100)
			{
				GlobalData.AltPower[1] = 100;
			}
			GlobalData.AltPower[2] = GlobalData.AltPower[2] + 10;
			if (GlobalData.AltPower[2] > 100)
			{
				GlobalData.AltPower[2] = 100;
			}
			this.iconPower[0].GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
		}
		else
		{
			GlobalData.AltPower[0] = GlobalData.AltPower[0] + 20;
			if (GlobalData.AltPower[0] > 100)
			{
				GlobalData.AltPower[0] = 100;
			}
			GlobalData.AltPower[1] = GlobalData.AltPower[1] + 15;
			if (GlobalData.AltPower[1] > 100)
			{
				GlobalData.AltPower[1] = 100;
			}
			GlobalData.AltPower[2] = GlobalData.AltPower[2] + 12;
			if (GlobalData.AltPower[2] > 100)
			{
				GlobalData.AltPower[2] = 100;
			}
		}
		if (GlobalData.AltPower[0] < 100)
		{
			this.iconPower[0].GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
			this.percentPower[0].text = string.Empty + GlobalData.AltPower[0] + "%";
			this.percentPower[0].Commit();
		}
		else
		{
			this.percentPower[0].color = new Color(1f, 1f, 1f, 0f);
			this.iconPower[0].GetComponent<tk2dSprite>().color = Color.white;
		}
		if (GlobalData.AltPower[1] < 100)
		{
			this.iconPower[1].GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
			this.percentPower[1].text = string.Empty + GlobalData.AltPower[1] + "%";
			this.percentPower[1].Commit();
		}
		else
		{
			this.percentPower[1].color = new Color(1f, 1f, 1f, 0f);
			this.iconPower[1].GetComponent<tk2dSprite>().color = Color.white;
		}
		if (GlobalData.AltPower[2] < 100)
		{
			this.iconPower[2].GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
			this.percentPower[2].text = string.Empty + GlobalData.AltPower[2] + "%";
			this.percentPower[2].Commit();
		}
		else
		{
			this.percentPower[2].color = new Color(1f, 1f, 1f, 0f);
			this.iconPower[2].GetComponent<tk2dSprite>().color = Color.white;
		}
	}

	/// <summary>
	/// Handles the slot-0 power by id. Ids 7, 11 and 18 raise mobs, hidden objects or items to z -5
	/// for three seconds, then call BringBack*. Ids 12 and 15 arm a cursor-targeted spell by
	/// setting PowerSpell. Ids with no case do nothing.
	/// </summary>
	private void LaunchAltUtil(int numPower)
	{
		switch (numPower)
		{
		case 7:
			// The reveal powers need no spell pending and cantRun false. Otherwise they only play
			// a refusal sound.
			if (!GlobalData.PowerSpell && !GameManagerROGUE.cantRun)
			{
				float x = 0f;
				float y = 0f;
				AudioController.Play("CastSpell");
				this.altPowerAnim1.SetActive(true);
				for (int i = 0; i < GameManagerROGUE.listMonsters.Count; i++)
				{
					x = GameManagerROGUE.listMonsters[i].mob.transform.position.x;
					y = GameManagerROGUE.listMonsters[i].mob.transform.position.y;
					GameManagerROGUE.listMonsters[i].mob.transform.position = new Vector3(x, y, -5f);
				}
				base.Invoke("BringBackMobs", 3f);
				this.ValidateAlt(0);
			}
			else
			{
				AudioController.Play("NotGood");
			}
			break;
		case 11:
			if (!GlobalData.PowerSpell && !GameManagerROGUE.cantRun)
			{
				float x2 = 0f;
				float y2 = 0f;
				AudioController.Play("CastSpell");
				this.altPowerAnim1.SetActive(true);
				// Hidden entries whose object is gone are skipped. The others are activated before
				// being raised.
				for (int j = 0; j < this.listHidden.Count; j++)
				{
					if (this.listHidden[j].obj != null)
					{
						this.listHidden[j].obj.SetActive(true);
						x2 = this.listHidden[j].obj.transform.position.x;
						y2 = this.listHidden[j].obj.transform.position.y;
						this.listHidden[j].obj.transform.position = new Vector3(x2, y2, -5f);
					}
				}
				base.Invoke("BringBackHidden", 3f);
				this.ValidateAlt(0);
			}
			else
			{
				AudioController.Play("NotGood");
			}
			break;
		case 12:
			// The arm branch needs no wall, ice or power spell pending and cantRun false. Any
			// other state, such as a second press while armed, disarms instead: it clears
			// PowerSpell, runs ResetPower and UnValidateAlt(0).
			if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerROGUE.cantRun)
			{
				this.altPowerAnim1.SetActive(true);
				AudioController.Play("CastSpell");
				GlobalData.PowerSpell = true;
				if (GlobalData.showCursorEffect)
				{
					this.ShowParticle(16);
				}
				this.ValidateAlt(0);
			}
			else
			{
				this.altPowerAnim1.SetActive(false);
				GlobalData.PowerSpell = false;
				this.ResetPower();
				this.UnValidateAlt(0);
			}
			break;
		case 15:
			if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GameManagerROGUE.cantRun)
			{
				this.altPowerAnim1.SetActive(true);
				// Sets POWER_WizardEye along with PowerSpell, so the targeting code can tell which
				// spell is armed.
				GlobalData.POWER_WizardEye = true;
				AudioController.Play("CastSpell");
				if (GlobalData.showCursorEffect)
				{
					this.ShowParticle(18);
				}
				GlobalData.PowerSpell = true;
				this.ValidateAlt(0);
			}
			else
			{
				this.altPowerAnim1.SetActive(false);
				GlobalData.PowerSpell = false;
				this.ResetPower();
				this.UnValidateAlt(0);
			}
			break;
		case 18:
			if (!GlobalData.PowerSpell && !GameManagerROGUE.cantRun)
			{
				float x3 = 0f;
				float y3 = 0f;
				AudioController.Play("CastSpell");
				this.altPowerAnim1.SetActive(true);
				for (int k = 0; k < this.listItems.Count; k++)
				{
					if (this.listItems[k].obj != null)
					{
						x3 = this.listItems[k].obj.transform.position.x;
						y3 = this.listItems[k].obj.transform.position.y;
						this.listItems[k].obj.transform.position = new Vector3(x3, y3, -5f);
					}
				}
				base.Invoke("BringBackItems", 3f);
				this.ValidateAlt(0);
			}
			else
			{
				AudioController.Play("NotGood");
			}
			break;
		}
	}

	/// <summary>
	/// Handles the slot-1 power by id. Unlike the slot-0 powers, these do not check cantRun before
	/// arming. Ids 6, 10 and 17 arm a targeted spell and disarm on a repeat press. Ids 14 and 19
	/// resolve at once.
	/// </summary>
	private void LaunchAltEscape(int numPower)
	{
		switch (numPower)
		{
		case 6:
			if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
			{
				this.altPowerAnim2.SetActive(true);
				AudioController.Play("CastSpell");
				GlobalData.PowerSpell = true;
				if (GlobalData.showCursorEffect)
				{
					this.ShowParticle(13);
				}
				this.ValidateAlt(1);
				// While cantRun is set, the rush resolves at once against the mob at
				// MOB_LOCX/MOB_LOCY instead of waiting for a target.
				if (GameManagerROGUE.cantRun)
				{
					this.ResolveShieldRush(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
				}
			}
			else
			{
				this.altPowerAnim2.SetActive(false);
				GlobalData.PowerSpell = false;
				this.ResetPower();
				this.UnValidateAlt(1);
			}
			break;
		case 10:
			if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
			{
				this.altPowerAnim2.SetActive(true);
				AudioController.Play("CastSpell");
				GlobalData.PowerSpell = true;
				if (GlobalData.showCursorEffect)
				{
					this.ShowParticle(15);
				}
				this.ValidateAlt(1);
				// Same as above: while cantRun is set, the tumble resolves at once on the current
				// mob's position.
				if (GameManagerROGUE.cantRun)
				{
					this.ResolveTumble(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
				}
			}
			else
			{
				this.altPowerAnim2.SetActive(false);
				GlobalData.PowerSpell = false;
				this.ResetPower();
				this.UnValidateAlt(1);
			}
			break;
		case 14:
			if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
			{
				this.altPowerAnim2.SetActive(true);
				// Peace is applied at once and never sets PowerSpell, so there is nothing to
				// disarm. A blocked press only plays the refusal sound.
				AudioController.Play("Benediction");
				this.ValidateAlt(1);
				this.ResolvePeace();
			}
			else
			{
				AudioController.Play("NotGood");
			}
			break;
		case 17:
			if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
			{
				this.altPowerAnim2.SetActive(true);
				// POWER_Teleport marks which targeted spell PowerSpell is arming.
				GlobalData.POWER_Teleport = true;
				AudioController.Play("CastSpell");
				if (GlobalData.showCursorEffect)
				{
					this.ShowParticle(20);
				}
				GlobalData.PowerSpell = true;
				this.ValidateAlt(1);
			}
			else
			{
				this.altPowerAnim2.SetActive(false);
				GlobalData.PowerSpell = false;
				this.ResetPower();
				this.UnValidateAlt(1);
			}
			break;
		case 19:
			if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell)
			{
				// POWER_Vanish is set before ResolveVanish runs, so that code sees the flag
				// already set.
				GlobalData.POWER_Vanish = true;
				this.altPowerAnim2.SetActive(true);
				AudioController.Play("Benediction");
				this.ValidateAlt(1);
				this.ResolveVanish();
			}
			else
			{
				AudioController.Play("NotGood");
			}
			break;
		}
	}
}
