/*
 * Drives the dice-roll presentation, the popup that shows one die face, and each class's three
 * alternate powers. AltPower turns a 1-based slot number into a power id through
 * numPower[class,slot] and passes it to LaunchAltUtil, LaunchAltEscape or LaunchAltAction. Those
 * methods either arm or spend the power through ValidateAlt, or cancel it and refund the charge
 * through UnValidateAlt. Charge lives in GlobalData.AltPower as a percentage capped at 100:
 * AddAltPower raises it, placeBackPower rebuilds the icons from it, and 100 means the power is
 * usable. The flags GlobalData.PowerSpell, PowerSpellAttack, altActivated, cantRun and inFight are
 * shared across all these methods and decide which branch runs.
 */
using System;
using UnityEngine;

using DG.Tweening;

public partial class GameManagerRPG : MonoBehaviour
{
	/// <summary>
	/// Shows the dice bar and both hands, then places the first four dice on the anchors
	/// dice[5]..dice[8], so dice must hold at least nine entries. The dice are made kinematic with
	/// gravity off so only the tweens move them. Each die gets a random face from 1 to 6, which is
	/// stored in diceFaceUp and then shown by a rotation tween.
	/// </summary>
	private void HideRollDice()
	{
		AudioController.Play ("Dice");
		CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
		StartCoroutine(WaitForCamera());
		diceBar.SetActive(true);
		humanHand.SetActive(true);
		monsterHand.SetActive(true);
		ClickDice.SetActive(false);
		playerShadow1.SetActive(false);
		playerShadow2.SetActive(false);
		dice[4].SetActive(true);
		for(int ix=0;ix<4;ix++)
		{
			dice[ix].SetActive(true);
			dice[ix].transform.position = dice[ix+5].transform.position;
			dice[ix].transform.rotation = UnityEngine.Random.rotation;
		}
		// When aMobX has entries, the mob dice (indices 2 and 3) are hidden and the mob damage and
		// effect icons are made fully transparent. Otherwise they are shown and reset to white.
		if(aMobX.Count!=0)
		{
			dice[2].GetComponent<MeshRenderer>().enabled = false;
			dice[3].GetComponent<MeshRenderer>().enabled = false;
			icoDamageMob.GetComponent<tk2dSprite>().color = Color.clear;
			icoEffectMob.GetComponent<tk2dSprite>().color = Color.clear;
		}
		else
		{
			dice[2].GetComponent<MeshRenderer>().enabled = true;
			dice[3].GetComponent<MeshRenderer>().enabled = true;
			icoDamageMob.GetComponent<tk2dSprite>().color = Color.white;
			icoEffectMob.GetComponent<tk2dSprite>().color = Color.white;
		}
		
		InitDicePlayer();
		
		
		// Kinematic bodies with gravity off are not moved by physics, so the shake and rotation
		// tweens below are not disturbed by it.
		dice[0].rigidbody.isKinematic = true;
		dice[1].rigidbody.isKinematic = true;
		dice[2].rigidbody.isKinematic = true;
		dice[3].rigidbody.isKinematic = true;
		dice[0].rigidbody.useGravity = false;
		dice[1].rigidbody.useGravity = false;
		dice[2].rigidbody.useGravity = false;
		dice[3].rigidbody.useGravity = false;
		
		// All five shakes run for 0.2 s with the same amplitude, so the bar and the four dice
		// shake together.
		Go.to(diceBar.transform,0.2f,new GoTweenConfig().shake(new Vector3(50f, 20f, 0f), GoShakeType.Position));
		Go.to(dice[0].transform,0.2f,new GoTweenConfig().shake(new Vector3(50f, 20f, 0f), GoShakeType.Position));
		Go.to(dice[1].transform,0.2f,new GoTweenConfig().shake(new Vector3(50f, 20f, 0f), GoShakeType.Position));
		Go.to(dice[2].transform,0.2f,new GoTweenConfig().shake(new Vector3(50f, 20f, 0f), GoShakeType.Position));
		Go.to(dice[3].transform,0.2f,new GoTweenConfig().shake(new Vector3(50f, 20f, 0f), GoShakeType.Position));
		
		// This overwrites the random rotation set above with each anchor's rotation, so every face
		// tween starts from the same known orientation.
		for(int j=0;j<4;j++)
		{
			dice[j].transform.rotation = dice[j+5].transform.rotation;
		}

		// The int overload of Random.Range excludes its upper bound, so each value is 1 to 6.
		diceFaceUp[0] = UnityEngine.Random.Range(1,7);
		diceFaceUp[1] = UnityEngine.Random.Range(1,7);
		diceFaceUp[2] = UnityEngine.Random.Range(1,7);
		diceFaceUp[3] = UnityEngine.Random.Range(1,7);
		for(int i=0;i<4;i++)
		{
			// Each face value maps to one fixed Euler rotation, tweened over 0.2 s from the anchor
			// orientation set just above. A value outside 1 to 6 would match no case and leave the
			// die unrotated.
			switch(diceFaceUp[i])
			{
			case 1:
				Go.to(dice[i].transform,0.2f,new GoTweenConfig().rotation(new Vector3(0f,90f,90f),true));
				break;
			case 2:
				Go.to(dice[i].transform,0.2f,new GoTweenConfig().rotation(new Vector3(270f,0f,0f),true));
				break;
			case 3:
				Go.to(dice[i].transform,0.2f,new GoTweenConfig().rotation(new Vector3(90f,270f,0f),true));
				break;
			case 4:
				Go.to(dice[i].transform,0.2f,new GoTweenConfig().rotation(new Vector3(90f,90f,0f),true));
				break;
			case 5:
				Go.to(dice[i].transform,0.2f,new GoTweenConfig().rotation(new Vector3(0f,0f,270f),true));
				break;
			case 6:
				Go.to(dice[i].transform,0.2f,new GoTweenConfig().rotation(new Vector3(0f,180f,0f),true));
				break;
			}
		}
	}
	
	/// <summary>
	/// Plays the heal sound, passes plusB to DrinkMe with -1, then has the UI show the same plusB
	/// amount.
	/// </summary>
	private void ShowAfterLife()
	{
		AudioController.Play ("Heal");
		DrinkMe(plusB,-1);
		
		UIManagerRPG.Instance.ShowOverLife(plusB);

	}
	
	/// <summary>
	/// tellMe is split by chArray into three parts: a kind, a 1-based die number and a 1-based face
	/// number. A kind of "eff" selects the effect table and any other kind selects the damage
	/// table. For example, parts "eff","2","5" give dN=1 and fN=4, and the prefab loaded is
	/// "Prefabs/Dice/Effect" followed by effectDice[dieE,4]. Fewer than three parts, or a part that
	/// is not an integer, makes the indexing or Int32.Parse throw.
	/// </summary>
	private void diceinfo(string tellMe)
	{
		fondShowDice.SetActive(true);
		// The previous detail object is destroyed first, so only one face detail is shown under
		// fondShowDice at a time.
		DestroyImmediate(actualDetail2);
		indexTest = tellMe.Split(chArray);
		int type = 0;
		if(indexTest[0]=="eff")
		{
			type = 1;
		}
		int dN = Int32.Parse(indexTest[1]);
		int fN = Int32.Parse(indexTest[2]);
		fN--;
		dN--;
		// The player's die is looked up through playerDiceSet for the current class. That die
		// supplies two table rows, one for the damage face and one for the effect face.
		int dieD = GameRPGData.playerDice[GlobalData.playerDiceSet[dN,GlobalData.PLAYER_CLASSNUM]].dieDamage;
		int dieE = GameRPGData.playerDice[GlobalData.playerDiceSet[dN,GlobalData.PLAYER_CLASSNUM]].dieEffect;
		
		if(type==0)
		{
			int vRND = GameRPGData.damageDice[dieD,fN];
			actualDetail2 = Instantiate(Resources.Load("Prefabs/Dice/Damage"+vRND),fondShowDice.transform.position,fondShowDice.transform.rotation) as GameObject;
		}
		else
		{
			int vEND = GameRPGData.effectDice[dieE,fN];
			actualDetail2 = Instantiate(Resources.Load("Prefabs/Dice/Effect"+vEND),fondShowDice.transform.position,fondShowDice.transform.rotation) as GameObject;
		}
		
		actualDetail2.transform.parent = fondShowDice.transform;
		// The detail is moved to layer 16 together with all its children and placed at z -5.
		// effectinfo does neither of these steps.
		SetLayerRecursively(actualDetail2, 16);
		actualDetail2.transform.localPosition = new Vector3(-186f,0f,-5f);
	}
	
	/// <summary>
	/// numi indexes cursorTextures directly, so it must be lower than that array's length.
	/// </summary>
	private void ShowParticle(int numi)
	{
		CursorParticle.SetActive(true);
		CursorParticle.renderer.material.mainTexture = cursorTextures[numi];
	}
	
	/// <summary>
	/// Follows the same parsing and table lookup as diceinfo. The difference is that the layer is
	/// left as the prefab's own and the detail sits at z -2 instead of -5.
	/// </summary>
	private void effectinfo(string tellMe)
	{
		fondShowDice.SetActive(true);
		DestroyImmediate(actualDetail2);
		indexTest = tellMe.Split(chArray);
		int type = 0;
		if(indexTest[0]=="eff")
		{
			type = 1;
		}
		int dN = Int32.Parse(indexTest[1]);
		int fN = Int32.Parse(indexTest[2]);
		fN--;
		dN--;
		int dieD = GameRPGData.playerDice[GlobalData.playerDiceSet[dN,GlobalData.PLAYER_CLASSNUM]].dieDamage;
		int dieE = GameRPGData.playerDice[GlobalData.playerDiceSet[dN,GlobalData.PLAYER_CLASSNUM]].dieEffect;
		
		if(type==0)
		{
			int vRND = GameRPGData.damageDice[dieD,fN];
			actualDetail2 = Instantiate(Resources.Load("Prefabs/Dice/Damage"+vRND),fondShowDice.transform.position,fondShowDice.transform.rotation) as GameObject;
		}
		else
		{
			int vEND = GameRPGData.effectDice[dieE,fN];
			actualDetail2 = Instantiate(Resources.Load("Prefabs/Dice/Effect"+vEND),fondShowDice.transform.position,fondShowDice.transform.rotation) as GameObject;
		}
		
		actualDetail2.transform.parent = fondShowDice.transform;
		actualDetail2.transform.localPosition = new Vector3(-186f,0f,-2f);
	}
	
	/// <summary>
	/// powerNum arrives 1-based (1 to 3) and is turned into the slot index 0 to 2. The
	/// non-short-circuit &amp; evaluates every operand, which gives the same result as &amp;&amp;
	/// here because all operands are plain bools.
	/// </summary>
	private void AltPower(int powerNum)
	{
		powerNum--;
		// First case: the slot is fully charged, nothing else is pending and no alternate power is
		// active, so the power is launched.
		if(GlobalData.AltPower[powerNum]==100 & !cantClick & !GlobalData.questionAsk & attackResolved & !GlobalData.PowerSpell & !altActivated)
		{
			if(powerNum==0)
			{
				LaunchAltUtil(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
			}
			else if(powerNum==1)
			{
				LaunchAltEscape(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
			}
			else if(powerNum==2)
			{
				LaunchAltAction(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
			}
		}
		else if(!cantClick & !GlobalData.questionAsk & attackResolved & altActivated & GlobalData.activeAltPower==numPower[GlobalData.PLAYER_CLASSNUM,powerNum])
		{
			if(powerNum==0)
			{
				LaunchAltUtil(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
			}
			else if(powerNum==1)
			{
				LaunchAltEscape(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
			}
			else if(powerNum==2)
			{
				LaunchAltAction(numPower[GlobalData.PLAYER_CLASSNUM,powerNum]);
			}
		}
		else
		{
			AudioController.Play ("NotGood");
		}
	}
	
	/// <summary>
	/// Rebuilds the three power icons from the prefabs "power&lt;class&gt;-1" to
	/// "power&lt;class&gt;-3", parents each one to its frame in cadreP, and points their buttons at
	/// gameM. A slot below 100 is dimmed to alpha 0.2 and shows its percentage. A full slot hides
	/// the text and keeps the prefab's own sprite color.
	/// </summary>
	private void placeBackPower()
	{
		if(iconPower[0]!=null) { DestroyImmediate(iconPower[0]); }
		if(iconPower[1]!=null) { DestroyImmediate(iconPower[1]); }
		if(iconPower[2]!=null) { DestroyImmediate(iconPower[2]); }
		iconPower[0] = Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-1"),cadreP[0].transform.position, transform.rotation) as GameObject;
		iconPower[0].transform.parent = cadreP[0].transform;
		iconPower[1] = Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-2"),cadreP[1].transform.position, transform.rotation) as GameObject;
		iconPower[1].transform.parent = cadreP[1].transform;
		iconPower[2] = Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-3"),cadreP[2].transform.position, transform.rotation) as GameObject;
		iconPower[2].transform.parent = cadreP[2].transform;
		
		iconPower[0].GetComponent<tk2dButtonOriginal>().targetObject = gameM;
		iconPower[1].GetComponent<tk2dButtonOriginal>().targetObject = gameM;
		iconPower[2].GetComponent<tk2dButtonOriginal>().targetObject = gameM;
		
		// powerSprite caches the sprite components of the new icons. The later code in this file
		// still calls GetComponent each time.
		powerSprite[0] = iconPower[0].GetComponent<tk2dSprite>();
		powerSprite[1] = iconPower[1].GetComponent<tk2dSprite>();
		powerSprite[2] = iconPower[2].GetComponent<tk2dSprite>();
		
		if(GlobalData.AltPower[0]<100)
		{
			iconPower[0].GetComponent<tk2dSprite>().color = new Color(1f,1f,1f, 0.2f);
			percentPower[0].color = Color.white;
			percentPower[0].text = ""+GlobalData.AltPower[0] + "%";
			percentPower[0].Commit ();
		}
		else
		{
			percentPower[0].color = new Color(1f,1f,1f,0f);
		}
		if(GlobalData.AltPower[1]<100)
		{
			iconPower[1].GetComponent<tk2dSprite>().color = new Color(1f,1f,1f, 0.2f);
			percentPower[1].color = Color.white;
			percentPower[1].text = ""+GlobalData.AltPower[1] + "%";
			percentPower[1].Commit ();
		}
		else
		{
			percentPower[1].color = new Color(1f,1f,1f,0f);
		}
		if(GlobalData.AltPower[2]<100)
		{
			iconPower[2].GetComponent<tk2dSprite>().color = new Color(1f,1f,1f, 0.2f);
			percentPower[2].color = Color.white;
			percentPower[2].text = ""+GlobalData.AltPower[2] + "%";
			percentPower[2].Commit ();
		}
		else
		{
			percentPower[2].color = new Color(1f,1f,1f,0f);
		}
		
		
	}
	
	/// <summary>
	/// Adds charge to all three slots. With GlobalData.VOID the steps are 15, 12 and 10; otherwise
	/// they are 20, 15 and 12. Each slot is capped at 100, so 90 + 15 = 105 becomes 100.
	/// </summary>
	private void AddAltPower()
	{
		
		if(GlobalData.VOID)
		{
			GlobalData.AltPower[0] = GlobalData.AltPower[0] + 15;
			if(GlobalData.AltPower[0]>100)
			{
				GlobalData.AltPower[0] = 100;
			}
			GlobalData.AltPower[1] = GlobalData.AltPower[1] + 12;
			if(GlobalData.AltPower[1]>100)
			{
				GlobalData.AltPower[1] = 100;
			}
			GlobalData.AltPower[2] = GlobalData.AltPower[2] + 10;
			if(GlobalData.AltPower[2]>100)
			{
				GlobalData.AltPower[2] = 100;
			}
		}
		else
		{
			GlobalData.AltPower[0] = GlobalData.AltPower[0] + 20;
			if(GlobalData.AltPower[0]>100)
			{
				GlobalData.AltPower[0] = 100;
			}
			GlobalData.AltPower[1] = GlobalData.AltPower[1] + 15;
			if(GlobalData.AltPower[1]>100)
			{
				GlobalData.AltPower[1] = 100;
			}
			GlobalData.AltPower[2] = GlobalData.AltPower[2] + 12;
			if(GlobalData.AltPower[2]>100)
			{
				GlobalData.AltPower[2] = 100;
			}
		}
		
		// Below 100, only the dimmed icon and the text are refreshed. The text's color stays
		// whatever ValidateAlt or placeBackPower last set. At 100, the text is hidden and the icon
		// turns fully white.
		if(GlobalData.AltPower[0]<100)
		{
			iconPower[0].GetComponent<tk2dSprite>().color = new Color(1f,1f,1f, 0.2f);
			percentPower[0].text = ""+GlobalData.AltPower[0] + "%";
			percentPower[0].Commit ();
		}
		else
		{
			percentPower[0].color = new Color(1f,1f,1f,0f);
			iconPower[0].GetComponent<tk2dSprite>().color = Color.white;
		}
		if(GlobalData.AltPower[1]<100)
		{
			iconPower[1].GetComponent<tk2dSprite>().color = new Color(1f,1f,1f, 0.2f);
			percentPower[1].text = ""+GlobalData.AltPower[1] + "%";
			percentPower[1].Commit ();
		}
		else
		{
			percentPower[1].color = new Color(1f,1f,1f,0f);
			iconPower[1].GetComponent<tk2dSprite>().color = Color.white;
		}
		if(GlobalData.AltPower[2]<100)
		{
			iconPower[2].GetComponent<tk2dSprite>().color = new Color(1f,1f,1f, 0.2f);
			percentPower[2].text = ""+GlobalData.AltPower[2] + "%";
			percentPower[2].Commit ();
		}
		else
		{
			percentPower[2].color = new Color(1f,1f,1f,0f);
			iconPower[2].GetComponent<tk2dSprite>().color = Color.white;
		}
	}

	/// <summary>
	/// Handles the slot-0 powers by id. An id that matches no case does nothing: no sound plays and
	/// no charge is spent.
	/// </summary>
	private void LaunchAltUtil(int numPower)
	{
		switch(numPower)
		{
		// Pulls every monster forward to z -5 so it is visible. BringBackMobs is scheduled by name
		// through Invoke after 3 s, so renaming that method breaks the call without a compile
		// error.
		case 7: //Spell_BackToFirstRow
			if(!GlobalData.PowerSpell & !cantRun)
			{
				float xMob = 0f;
				float yMob = 0f;
				AudioController.Play ("CastSpell");
				altPowerAnim1.SetActive(true);
				for(int ii=0;ii<listMonsters.Count;ii++)
				{
					xMob = listMonsters[ii].mob.transform.position.x;
					yMob = listMonsters[ii].mob.transform.position.y;
					listMonsters[ii].mob.transform.position = new Vector3(xMob,yMob,-5f);
				}
				Invoke ("BringBackMobs",3f);
				ValidateAlt(0);
			}
			else
			{
				AudioController.Play ("NotGood");
			}
			break;
		case 11: //Spell_FindPassage
			if(!GlobalData.PowerSpell & !cantRun)
			{
				float xH = 0f;
				float yH = 0f;
				AudioController.Play ("CastSpell");
				altPowerAnim1.SetActive(true);
				// Null entries in listHidden are skipped. Each remaining object is activated and
				// brought forward, and BringBackHidden is called by name after 3 s.
				for(int hi=0;hi<listHidden.Count;hi++)
				{
					if(listHidden[hi].obj!=null)
					{
						listHidden[hi].obj.SetActive(true);
						xH = listHidden[hi].obj.transform.position.x;
						yH = listHidden[hi].obj.transform.position.y;
						listHidden[hi].obj.transform.position = new Vector3(xH,yH,-5f);
					}
				}
				Invoke ("BringBackHidden",3f);
				ValidateAlt(0);
			}
			else
			{
				AudioController.Play ("NotGood");
			}
			break;
		// Works as a toggle. If no wall, ice or power spell is set and running is allowed,
		// PowerSpell is set and the charge is spent. In every other case the power is cancelled
		// and the charge is refunded to 100, and that includes the second click, when PowerSpell
		// is already true.
		case 12: //Spell_Inspire
			if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell & !cantRun)
			{
				altPowerAnim1.SetActive(true);
				AudioController.Play ("CastSpell");
				GlobalData.PowerSpell = true;
				if(GlobalData.showCursorEffect) { ShowParticle(16); }
				ValidateAlt(0);
			}
			else
			{
				altPowerAnim1.SetActive(false);
				GlobalData.PowerSpell = false;
				ResetPower();
				UnValidateAlt(0);
				
			}
			break;
		// Follows the same toggle pattern as the case above, and also sets the POWER_WizardEye
		// flag.
		case 15: //Spell_WizardEye
			if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell & !cantRun)
			{
				altPowerAnim1.SetActive(true);
				GlobalData.POWER_WizardEye = true;
				AudioController.Play ("CastSpell");
				if(GlobalData.showCursorEffect) { ShowParticle(18); }
				GlobalData.PowerSpell = true;
				ValidateAlt(0);
			}
			else
			{
				altPowerAnim1.SetActive(false);
				GlobalData.PowerSpell = false;
				ResetPower();
				UnValidateAlt(0);
				
			}
			break;
		// Brings every non-null item in listItems to z -5, then calls BringBackItems by name after
		// 3 s.
		case 18: //Spell_ShowItems
			if(!GlobalData.PowerSpell & !cantRun)
			{
				float xI = 0f;
				float yI = 0f;
				AudioController.Play ("CastSpell");
				altPowerAnim1.SetActive(true);
				for(int ii=0;ii<listItems.Count;ii++)
				{
					if(listItems[ii].obj!=null)
					{
						xI = listItems[ii].obj.transform.position.x;
						yI = listItems[ii].obj.transform.position.y;
						listItems[ii].obj.transform.position = new Vector3(xI,yI,-5f);
					}
				}
				Invoke ("BringBackItems",3f);
				ValidateAlt(0);
			}
			else
			{
				AudioController.Play ("NotGood");
			}
			break;
			
		}
	}
	
	/// <summary>
	/// Handles the slot-1 powers. Unlike slot 0, these do not check cantRun before arming.
	/// </summary>
	private void LaunchAltEscape(int numPower)
	{
		switch(numPower)
		{
		// Arms the rush as a toggled power spell. If cantRun is already set, it resolves at once
		// against GlobalData.MOB_LOCX and MOB_LOCY.
		case 6: //AbilShield_Rush
			if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell)
			{
				altPowerAnim2.SetActive(true);
				AudioController.Play ("CastSpell");
				GlobalData.PowerSpell = true;
				if(GlobalData.showCursorEffect) { ShowParticle(13); }
				ValidateAlt(1);
				if(cantRun)
				{
					ResolveShieldRush(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
				}
			}
			else
			{
				altPowerAnim2.SetActive(false);
				GlobalData.PowerSpell = false;
				ResetPower();
				UnValidateAlt(1);

			}
			break;
		// Follows the same pattern as the rush, but resolves through ResolveTumble.
		case 10: //AbilShield_Tumble
			if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell)
			{
				altPowerAnim2.SetActive(true);
				AudioController.Play ("CastSpell");
				GlobalData.PowerSpell = true;
				if(GlobalData.showCursorEffect) { ShowParticle(15); }
				ValidateAlt(1);
				if(cantRun)
				{
					ResolveTumble(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
				}
			}
			else
			{
				altPowerAnim2.SetActive(false);
				GlobalData.PowerSpell = false;
				ResetPower();
				UnValidateAlt(1);
			}
			break;
		// This power is one-shot: it spends the charge and resolves immediately without setting
		// PowerSpell, so there is nothing to toggle off. When it is blocked, it only plays a
		// sound.
		case 14: //AbilShield_Peace
			if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell)
			{
				altPowerAnim2.SetActive(true);
				AudioController.Play ("Benediction");
				ValidateAlt(1);
				ResolvePeace();
			}
			else
			{
				AudioController.Play ("NotGood");
			}
			break;
		// Toggles like the other armed powers, and sets POWER_Teleport on arming. The cancel
		// branch leaves POWER_Teleport unchanged here.
		case 17: //AbilShield_Teleport
			if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell)
			{
				altPowerAnim2.SetActive(true);
				GlobalData.POWER_Teleport = true;
				AudioController.Play ("CastSpell");
				if(GlobalData.showCursorEffect) { ShowParticle(20); }
				GlobalData.PowerSpell = true;
				ValidateAlt(1);
			}
			else
			{
				altPowerAnim2.SetActive(false);
				GlobalData.PowerSpell = false;
				ResetPower();
				UnValidateAlt(1);
				
			}
			break;
		// Also one-shot: the flag is set before ResolveVanish runs, and the charge is spent first.
		case 19: //AbilShield_Vanish
			if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell)
			{
				GlobalData.POWER_Vanish = true;
				altPowerAnim2.SetActive(true);
				AudioController.Play ("Benediction");
				ValidateAlt(1);
				ResolveVanish();
			}
			else
			{
				AudioController.Play ("NotGood");
			}
			break;
		}
	}
	
	/// <summary>
	/// Handles the slot-2 powers. Most of them have two ways to fire: armed for later when running
	/// is allowed, or applied at once when inFight is set.
	/// </summary>
	private void LaunchAltAction(int numPower)
	{
		switch(numPower)
		{
		// Both branches set up regeneration for 4 rounds, either outside the cantRun state or
		// during a fight. If PowerSpell is set, neither branch applies and only a sound plays.
		case 8: //Spell_Regen
			if(!GlobalData.PowerSpell & !cantRun)
			{
				GlobalData.POWER_Regen = true;
				GlobalData.POWER_RegenRound = 4;
				AudioController.Play ("CastSpell");
				altPowerAnim3.SetActive(true);
				ValidateAlt(2);
			}
			else if(!GlobalData.PowerSpell & inFight)
			{
				GlobalData.POWER_Regen = true;
				GlobalData.POWER_RegenRound = 4;
				AudioController.Play ("CastSpell");
				altPowerAnim3.SetActive(true);
				ValidateAlt(2);
			}
			else
			{
				AudioController.Play ("NotGood");
			}
			break;
		// Outside cantRun, this arms PowerSpellAttack for a later shot. In a fight, it deals
		// damage at once.
		case 9: //Spell_QuickShot
			if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell & !GlobalData.PowerSpellAttack & !cantRun)
			{
				GlobalData.POWER_Shot = true;
				altPowerAnim3.SetActive(true);
				AudioController.Play ("CastSpell");
				GlobalData.PowerSpellAttack = true;
				if(GlobalData.showCursorEffect) { ShowParticle(14); }
				ValidateAlt(2);
			}
			else if(!GlobalData.PowerSpell & inFight)
			{
				AudioController.Play ("PowerSpell");
				// Immediate damage is 20% of 30% of the mob's max life: the first step rounds to
				// nearest and the second rounds up. For example, MOB_LIFEMAX 57 gives
				// RoundToInt(17.1) = 17, then CeilToInt(3.4) = 4.
				int PowerDamage = Mathf.RoundToInt(30f*GlobalData.MOB_LIFEMAX/100f);
				PowerDamage = Mathf.CeilToInt(PowerDamage*20f/100f);
				GlobalData.MOB_LIFE -= PowerDamage;
				UIManagerRPG.Instance.ShowMobDamages(PowerDamage);
				if(GlobalData.MOB_LIFE<=0)
				{
					KillTheMob();
				}
				else
				{
					ModifLifeMob(PowerDamage);
					// If the mob survives, its life bar's y scale is set to the remaining life as
					// a percentage of max. For example, 53 of 57 gives about 93.
					tk2dSprite mobBarSprite = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
					mobBarSprite.scale = new Vector3(100,(GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f)*100,100);
				}
				ValidateAlt(2);
				ResetPower();
			}
			else
			{
				altPowerAnim3.SetActive(false);
				GlobalData.PowerSpellAttack = false;
				ResetPower();
				UnValidateAlt(2);
			}
			break;
		// Outside cantRun, this selects the divine light spell: activePower is cleared, the mini
		// icons are replaced, and the spell button is dimmed.
		case 13: //Spell_Smite_Undead
			if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell & !cantRun)
			{
				GlobalData.POWER_DivineLight = true;
				AudioController.Play ("CastSpell");
				GlobalData.activePower = 0;
				placeBackMini();
				SpellButton.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.2f);
				SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
				ValidateAlt(2);
				// ValidateAlt sets altActivated to true, so it must be cleared afterward.
				// Otherwise AltPower would route the next click on this slot into its toggle
				// branch.
				altActivated = false;
			}
			else if(!GlobalData.PowerSpell & inFight & GlobalData.MOB_TYPE==5)
			{
				AudioController.Play ("PowerSpell");
				int PowerDamage = Mathf.RoundToInt(50f*GlobalData.MOB_LIFEMAX/100f);
				PowerDamage = Mathf.CeilToInt(PowerDamage*20f/100f);
				GlobalData.MOB_LIFE -= PowerDamage;
				UIManagerRPG.Instance.ShowMobDamages(PowerDamage);
				if(GlobalData.MOB_LIFE<=0)
				{
					KillTheMob();
				}
				else
				{
					ModifLifeMob(PowerDamage);
					tk2dSprite mobBarSprite = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
					mobBarSprite.scale = new Vector3(100,(GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f)*100,100);
				}
				ValidateAlt(2);
				ResetPower();
			}
			else
			{
				AudioController.Play ("NotGood");
			}
			break;
		// Follows the same pattern as the quick shot, with 40% instead of 30%. MOB_LIFEMAX 57
		// gives RoundToInt(22.8) = 23, then CeilToInt(4.6) = 5.
		case 16: //Spell_FireMissile
			if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell & !GlobalData.PowerSpellAttack & !cantRun)
			{
				GlobalData.POWER_FireMissile = true;
				altPowerAnim3.SetActive(true);
				AudioController.Play ("CastSpell");
				if(GlobalData.showCursorEffect) { ShowParticle(19); }
				GlobalData.PowerSpellAttack = true;
				ValidateAlt(2);
			}
			else if(!GlobalData.PowerSpell & inFight)
			{
				AudioController.Play ("PowerSpell");
				int PowerDamage = Mathf.RoundToInt(40f*GlobalData.MOB_LIFEMAX/100f);
				PowerDamage = Mathf.CeilToInt(PowerDamage*20f/100f);
				GlobalData.MOB_LIFE -= PowerDamage;
				UIManagerRPG.Instance.ShowMobDamages(PowerDamage);
				if(GlobalData.MOB_LIFE<=0)
				{
					KillTheMob();
				}
				else
				{
					ModifLifeMob(PowerDamage);
					tk2dSprite mobBarSprite = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
					mobBarSprite.scale = new Vector3(100,(GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f)*100,100);
				}
				ValidateAlt(2);
				ResetPower();
			}
			else
			{
				altPowerAnim3.SetActive(false);
				GlobalData.PowerSpellAttack = false;
				ResetPower();
				UnValidateAlt(2);
			}
			break;
		// Follows the same arming pattern and the same 40% immediate-damage formula as the fire
		// missile, but sets POWER_BackStab.
		case 20: //Spell_BackStab
			if(!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell & !GlobalData.PowerSpellAttack & !cantRun)
			{
				GlobalData.POWER_BackStab = true;
				altPowerAnim3.SetActive(true);
				AudioController.Play ("CastSpell");
				if(GlobalData.showCursorEffect) { ShowParticle(21); }
				GlobalData.PowerSpellAttack = true;
				ValidateAlt(2);
			}
			else if(!GlobalData.PowerSpell & inFight)
			{
				AudioController.Play ("PowerSpell");
				int PowerDamage = Mathf.RoundToInt(40f*GlobalData.MOB_LIFEMAX/100f);
				PowerDamage = Mathf.CeilToInt(PowerDamage*20f/100f);
				GlobalData.MOB_LIFE -= PowerDamage;
				UIManagerRPG.Instance.ShowMobDamages(PowerDamage);
				if(GlobalData.MOB_LIFE<=0)
				{
					KillTheMob();
				}
				else
				{
					ModifLifeMob(PowerDamage);
					tk2dSprite mobBarSprite = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
					mobBarSprite.scale = new Vector3(100,(GlobalData.MOB_LIFE*1f/GlobalData.MOB_LIFEMAX*1f)*100,100);
				}
				ValidateAlt(2);
				ResetPower();
			}
			else
			{
				altPowerAnim3.SetActive(false);
				GlobalData.PowerSpellAttack = false;
				ResetPower();
				UnValidateAlt(2);
			}
			break;
		}
	}
	
	/// <summary>
	/// Spends a slot. Its charge drops to 0, the power id is recorded in activeAltPower, and the
	/// icon is dimmed with "0%" shown. AltPower's second branch compares against this recorded id.
	/// </summary>
	private void ValidateAlt(int powerNum)
	{
		altActivated = true;
		AudioController.Play ("Spell");
		GlobalData.AltPower[powerNum] = 0;
		GlobalData.activeAltPower = numPower[GlobalData.PLAYER_CLASSNUM,powerNum];
		iconPower[powerNum].GetComponent<tk2dSprite>().color = new Color(1f,1f,1f, 0.2f);
		percentPower[powerNum].color = Color.white;
		percentPower[powerNum].text = ""+GlobalData.AltPower[powerNum] + "%";
		percentPower[powerNum].Commit ();
	}
	
	/// <summary>
	/// Refunds a slot to full charge and hides the cursor particle. altActivated is cleared, but
	/// activeAltPower is still set to this slot's id.
	/// </summary>
	private void UnValidateAlt(int powerNum)
	{
		altActivated = false;
		AudioController.Play ("Debuff");
		GlobalData.AltPower[powerNum] = 100;
		GlobalData.activeAltPower = numPower[GlobalData.PLAYER_CLASSNUM,powerNum];
		iconPower[powerNum].GetComponent<tk2dSprite>().color = Color.white;
		percentPower[powerNum].color = new Color(1f,1f,1f,0f);
		CursorParticle.SetActive(false);
	}
	
	/// <summary>
	/// Clears the PowerSpell flag and hides the activation marker and cursor particle.
	/// PowerSpellAttack and the alternate power charges are left unchanged.
	/// </summary>
	private void RestoreDicePower()
	{
		powerActivated.SetActive(false);
		CursorParticle.SetActive(false);
		AudioController.Play ("Debuff");
		GlobalData.PowerSpell = false;
	}
}
