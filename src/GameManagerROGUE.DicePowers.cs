/*
 * Handles the dice power button: the first press arms it by tinting it green, and a second press
 * casts whatever power GlobalData.activePower selects. Each case checks the shared GlobalData
 * spell flags and the cantRun and inFight fields before acting. A successful cast does one of four
 * things: raises a flag and shows powerActivated so the power is resolved later, spends the power
 * at once and dims the spell button, lifts objects to depth -5 and schedules their return by
 * Invoke, or deals direct damage to the current mob. A refused cast either plays NotGood or hands
 * the power back through RestoreDicePower.
 */
using UnityEngine;
using DG.Tweening;

public partial class GameManagerROGUE : MonoBehaviour {

private void LaunchSpell(){ //TIMER power
  // Nothing happens at all while clicks are blocked, a question is open or altActivated is set,
  // not even the refusal sound.
  if(!cantClick && !GlobalData.questionAsk && !altActivated){
    // An activePower of 0 means the power is spent or absent, and an unresolved attack also blocks
    // casting. Both refuse with a sound and leave the armed state untouched.
    if(GlobalData.activePower == 0 || !attackResolved) { //not this round
      AudioController.Play("NotGood");
    }
    else {
        // Casting takes two presses. This branch is the second press, and the else branch below is
        // the first.
        if(dicePowerCliked){
          // The armed state and the white tint are cleared before the switch. Every outcome,
          // including refusals and activePower values with no case here, therefore leaves the
          // button unarmed.
          dicePowerCliked = false;
          DicePowerSprite.color = Color.white;
         
          switch(GlobalData.activePower){
			case 1:{ //Mind Blast
              // This is the common guard: no wall, ice or power spell may be pending, and cantRun
              // must be false. On success only PowerSpell is raised, so the effect is resolved
              // elsewhere. On refusal RestoreDicePower hands the power back.
              if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun){
                powerActivated.SetActive(true);
                AudioController.Play("CastSpell");
                if(GlobalData.showCursorEffect) ShowParticle(2);
                GlobalData.PowerSpell = true;
              }
              else RestoreDicePower();
              break;
            }
            case 2:{ //Vaccinate
              // Vaccinate takes effect immediately. Setting activePower to 0 spends it, so a later
              // press stops at the check on activePower == 0.
              if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun){
                GlobalData.POWER_Vaccine = true;
                AudioController.Play("CastSpell");
                GlobalData.activePower = 0;
                placeBackMini();
                // The spell button is dimmed to 20% alpha and the selected sprite is switched to
                // sprite 69. The same pattern is used by Antidote and Speedy.
                SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
				SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
              }
              else AudioController.Play("NotGood");
              break;
            }
			case 3:{ //Antidote
              if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun){
                GlobalData.POWER_Antidote = true;
                AudioController.Play("CastSpell");
                GlobalData.activePower = 0;
                placeBackMini();
                SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
				SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
                
              }
              else AudioController.Play("NotGood");
              break;
            }
           case 4:{ //Disappear
              if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun){
                powerActivated.SetActive(true);
                AudioController.Play("CastSpell");
                if(GlobalData.showCursorEffect) ShowParticle(3);
                GlobalData.PowerSpell = true;
              }
              else RestoreDicePower();
              break;
            }
            case 5:{ //Pique Longue or Reach
              // Reach skips the wall and ice checks but refuses a second cast while POWER_Reach is
              // set. Because of that guard, the range increase below cannot stack. The final else
              // runs only when PowerSpell or cantRun blocked the cast.
              if(!GlobalData.PowerSpell && !cantRun && !GlobalData.POWER_Reach){
                GlobalData.POWER_Reach = true;
                AudioController.Play("CastSpell");
                // The range is stored per class in LevelData.playerRange, and this cast adds one
                // to the entry for the current class.
                LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]++;
                powerActivated.SetActive(true);
              }
              else if(GlobalData.POWER_Reach) AudioController.Play("NotGood");
              else { GlobalData.POWER_Reach = false; RestoreDicePower();} //only at rest
              break;
            }
            case 6:{ //RUBBER
              // This guard has no cantRun condition. When cantRun is true, the shield rush is
              // resolved at once against the mob at MOB_LOCX/MOB_LOCY instead of waiting.
              if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell){
                powerActivated.SetActive(true);
                AudioController.Play("CastSpell");
                if(GlobalData.showCursorEffect) ShowParticle(4);
                GlobalData.PowerSpell = true;
                if(cantRun) ResolveShieldRush(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY); //special case!
              }
              else RestoreDicePower();
              break;
            }
			case 7:{ //Manoeuvre
              if(!GlobalData.PowerSpell && !cantRun){ //AlievrOnly   
                float posx = 0f;
                float posy = 0f;
                AudioController.Play("CastSpell");
                powerActivated.SetActive(true);
                // Every monster keeps its x and y but is moved to z = -5.
                for(int i=0;i<listMonsters.Count;i++){
                  posx = listMonsters[i].mob.transform.position.x;
                  posy = listMonsters[i].mob.transform.position.y;
                  listMonsters[i].mob.transform.position = new Vector3(posx, posy, -5f);
                }
                // Invoke calls BringBackMobs by its string name after 3 seconds, so renaming that
                // method silently breaks the restore.
                Invoke("BringBackMobs", 3f);
              }
              else AudioController.Play("NotGood");
              break;
            }
            case 8:{ //Courage
              // Both branches apply the same 4-round regeneration. The second branch lets Courage
              // be cast while cantRun is set, provided inFight is true.
              if(!GlobalData.PowerSpell && !cantRun){
                 GlobalData.POWER_Regen = true;
                 GlobalData.POWER_RegenRound = 4;
                 AudioController.Play("CastSpell");
                 powerActivated.SetActive(true);
              }
              else if(!GlobalData.PowerSpell && inFight){
                 GlobalData.POWER_Regen = true;
                 GlobalData.POWER_RegenRound = 4;
                 AudioController.Play("CastSpell");
                 powerActivated.SetActive(true);
               }
              else AudioController.Play("NotGood");
              break;
            }
			case 9:{ //Poison Flask
              // The attack spells Poison Flask, Orage Magique and Heur Perilleuse also refuse
              // while PowerSpellAttack is set. On success they raise POWER_Shot and
              // PowerSpellAttack for later resolution instead of PowerSpell.
              if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GlobalData.PowerSpellAttack && !cantRun){
                GlobalData.POWER_Shot = true;
                 powerActivated.SetActive(true);
                AudioController.Play("CastSpell");
                if(GlobalData.showCursorEffect) ShowParticle(5);
                GlobalData.PowerSpellAttack = true;
              }
              else if(!GlobalData.PowerSpell && inFight){
                AudioController.Play("PowerSpell");
                // This is the in-fight branch: damage is 30% of MOB_LIFEMAX rounded, then 20% of
                // that rounded up. For example, MOB_LIFEMAX 50 gives RoundToInt(15) = 15, then
                // CeilToInt(3) = 3. The ceiling makes any result above zero at the first step deal
                // at least 1.
                int newLife = Mathf.RoundToInt((30f * GlobalData.MOB_LIFEMAX/100f));
                newLife = Mathf.CeilToInt(newLife*20f/100f);
                GlobalData.MOB_LIFE -= newLife;
                UIManagerROGUE.Instance.ShowMobDamages(newLife);

                // A mob at 0 or below is killed, and in that case the life bar is not rescaled.
                if(GlobalData.MOB_LIFE <= 0)  KillTheMob();
                else {
                  ModifLifeMob(newLife);
                  tk2dSprite spr = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
                  // Only the bar's y scale tracks remaining life as a percentage. For example, 30
                  // of 40 life gives 75.
                  spr.scale = new Vector3(100f, (GlobalData.MOB_LIFE*1f)/(GlobalData.MOB_LIFEMAX*1f)*100f, 100);
                }

                // ResetPower runs in every outcome of this branch, whether or not the mob died.
                ResetPower();
              }
              else {
                // These flags are already false or blocked on this path. They are cleared so that
                // RestoreDicePower starts from a state with no attack pending.
                GlobalData.PowerSpellAttack = false;
                GlobalData.POWER_Shot = false;
                RestoreDicePower();
              }
              break;
            }
            case 10:{ //FeyStep
              if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell){
                powerActivated.SetActive(true);
                AudioController.Play("CastSpell");
                if(GlobalData.showCursorEffect) ShowParticle(6);
                GlobalData.PowerSpell = true;
                // The pattern matches RUBBER: no cantRun check, and when cantRun is set the tumble
                // resolves immediately at the mob's location.
                if(cantRun) ResolveTumble(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY); //special case!
              }
              else RestoreDicePower();
              break;
            }
			case 11:{ //NightPower
              if(!GlobalData.PowerSpell && !cantRun){  //AlieverOnly
                float posx = 0f;
                float posy = 0f;

                AudioController.Play("CastSpell");
                powerActivated.SetActive(true);
                for(int i=0;i<listHidden.Count;i++){
                  // Null entries are skipped, so destroyed objects left in listHidden do not
                  // throw. Each remaining entry is activated before it is moved.
                  if(listHidden[i].obj != null){

                    listHidden[i].obj.SetActive(true);
                    posx = listHidden[i].obj.transform.position.x;
                    posy = listHidden[i].obj.transform.position.y;
                    listHidden[i].obj.transform.position = new Vector3(posx, posy, -5f); 
                  } 
                }
                // BringBackHidden is called by name after 3 seconds, the same mechanism as
                // Manoeuvre.
                Invoke("BringBackHidden", 3f);
              }
              else AudioController.Play("NotGood");
              break;
            }
            case 12:{ //Berserk
              if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun){
                powerActivated.SetActive(true);
                AudioController.Play("CastSpell");
                if(GlobalData.showCursorEffect) ShowParticle(7);
                GlobalData.PowerSpell = true;
              }
              else RestoreDicePower();
              break;
            }
            case 13:{ //Speedy
              if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun){
                GlobalData.POWER_DivineLight = true;
                AudioController.Play("CastSpell");
                // Outside a fight, Speedy is spent immediately in the same way as Vaccinate.
                GlobalData.activePower = 0;
                placeBackMini();
                SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
                SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
              }
              else if(!GlobalData.PowerSpell && inFight && GlobalData.MOB_TYPE == 5){
                AudioController.Play("PowerSpell");

                // In a fight, this branch runs only against MOB_TYPE 5, and the base is 50%. For
                // example, a max of 37 gives 18.5, which RoundToInt rounds to the even value 18.
                // CeilToInt(3.6) then gives 4 damage.
                int newLife = Mathf.RoundToInt((50f * GlobalData.MOB_LIFEMAX/100f));
                newLife = Mathf.CeilToInt(newLife*20f/100f);
                GlobalData.MOB_LIFE -= newLife;
                UIManagerROGUE.Instance.ShowMobDamages(newLife);

                if(GlobalData.MOB_LIFE <= 0)  KillTheMob();
                else {
                  ModifLifeMob(newLife);
                  tk2dSprite spr = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
                  spr.scale = new Vector3(100f, (GlobalData.MOB_LIFE*1f)/(GlobalData.MOB_LIFEMAX*1f)*100f, 100);
                }

                ResetPower();
              }
              else AudioController.Play("NotGood");
              break;
            }
			case 15:{ //Bon Oeil
              if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun){
                powerActivated.SetActive(true);
                 // POWER_WizardEye is raised alongside PowerSpell. On refusal it is cleared before
                 // the power is restored.
                 GlobalData.POWER_WizardEye = true;
                AudioController.Play("CastSpell");
                if(GlobalData.showCursorEffect) ShowParticle(9);
                GlobalData.PowerSpell = true;
              }
              else { GlobalData.POWER_WizardEye = false; RestoreDicePower();} //only at rest
              break;
            }
            case 16:{ //Orage Magique
              if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GlobalData.PowerSpellAttack && !cantRun){
                GlobalData.POWER_FireMissile = true;
                powerActivated.SetActive(true);
                AudioController.Play("CastSpell");
                if(GlobalData.showCursorEffect) ShowParticle(10);
                GlobalData.PowerSpellAttack = true;
              }
              else if(!GlobalData.PowerSpell && inFight){
                AudioController.Play("PowerSpell");
                // The damage is 40% of max, then 20% rounded up. For example, a max of 50 gives 20
                // and then 4.
                int newLife = Mathf.RoundToInt((40f * GlobalData.MOB_LIFEMAX/100f));
                newLife = Mathf.CeilToInt(newLife*20f/100f);
                GlobalData.MOB_LIFE -= newLife;
                UIManagerROGUE.Instance.ShowMobDamages(newLife);

                if(GlobalData.MOB_LIFE <= 0)  KillTheMob();
                else {
                  ModifLifeMob(newLife);
                  tk2dSprite spr = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
                  spr.scale = new Vector3(100f, (GlobalData.MOB_LIFE*1f)/(GlobalData.MOB_LIFEMAX*1f)*100f, 100);
                }

                ResetPower();
              }
              else {
                GlobalData.PowerSpellAttack = false;
                GlobalData.POWER_FireMissile = false;
                RestoreDicePower();
              }
              break;
            }
            case 17:{ //Lumiere
              // Lumiere skips the cantRun check, so it can be armed in either state.
              // POWER_Teleport is cleared again on refusal.
              if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell){
                powerActivated.SetActive(true);
                GlobalData.POWER_Teleport = true;
                AudioController.Play("CastSpell");
                if(GlobalData.showCursorEffect) ShowParticle(11);
                GlobalData.PowerSpell = true;
              }
              else { GlobalData.POWER_Teleport = false; RestoreDicePower();} //only at rest
              break;
            }
            case 18:{ //ProdigeIntellect
              if(!GlobalData.PowerSpell && !cantRun){   //AlieverOnly
                float posx = 0f;
                float posy = 0f;

                AudioController.Play("CastSpell");
                powerActivated.SetActive(true);
                for(int i=0;i<listItems.Count;i++){
                  // Like NightPower, null item entries are skipped. Unlike it, the items are not
                  // activated, only moved.
                  if(listItems[i].obj != null){
          
                      posx = listItems[i].obj.transform.position.x;
                      posy = listItems[i].obj.transform.position.y;
                      listItems[i].obj.transform.position = new Vector3(posx, posy, -5f); 
                    } 
                  }
                Invoke("BringBackItems", 3f);
              }
              else AudioController.Play("NotGood");
              break;
            }
            case 19:{ //Ascension
              if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell){
                // Ascension raises neither PowerSpell nor PowerSpellAttack. It resolves
                // immediately through ResolveVanish and plays Benediction instead of CastSpell.
                GlobalData.POWER_Vanish = true;
                powerActivated.SetActive(true);
                AudioController.Play("Benediction");
                ResolveVanish();
              }
              else AudioController.Play("NotGood");
              break;
            }
            case 20:{ //Heur Perilleuse
              if(!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GlobalData.PowerSpellAttack && !cantRun){
                GlobalData.POWER_BackStab = true;
                powerActivated.SetActive(true);
                AudioController.Play("CastSpell");
                if(GlobalData.showCursorEffect) ShowParticle(12);
                GlobalData.PowerSpellAttack = true;
              }
              else if(!GlobalData.PowerSpell && inFight){
                AudioController.Play("PowerSpell");
                // This uses the same 40% then 20% ceiling damage as Orage Magique.
                int newLife = Mathf.RoundToInt((40f * GlobalData.MOB_LIFEMAX/100f));
                newLife = Mathf.CeilToInt(newLife*20f/100f);
                GlobalData.MOB_LIFE -= newLife;
                UIManagerROGUE.Instance.ShowMobDamages(newLife);

                if(GlobalData.MOB_LIFE <= 0)  KillTheMob();
                else {
                  ModifLifeMob(newLife);
                  tk2dSprite spr = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
                  spr.scale = new Vector3(100f, (GlobalData.MOB_LIFE*1f)/(GlobalData.MOB_LIFEMAX*1f)*100f, 100);
                }

                ResetPower();
              }
              else {
                GlobalData.PowerSpellAttack = false;
                GlobalData.POWER_BackStab = false;
                RestoreDicePower();
              }
              break;
            }
          }
        }
        else{ //first press
          // This first press only arms the button: the light green tint marks the armed state and
          // the Slide sound plays. The power itself is not checked until the second press.
          dicePowerCliked = true;
          DicePowerSprite.color = new Color(0.57f, 0.93f, 0.36f, 1f);
          AudioController.Play("Slide");
        }
    }
  }
}
}
