/*
 * LaunchSpell handles a two-click interaction on the dice-power control. The first click arms it:
 * the sprite turns green and a slide sound plays. The second click disarms it and casts whatever
 * power GlobalData.activePower holds. Casting reads and writes shared GlobalData flags (WallSpell,
 * IceSpell, PowerSpell, PowerSpellAttack and the POWER_* markers) together with this class's
 * cantRun, inFight and attackResolved state. Some powers only raise a flag for other code to act
 * on later, some consume the power at once, and some act immediately: they damage the current mob,
 * call a Resolve* method, or bring objects forward for three seconds. A refused cast either plays
 * "NotGood" or calls RestoreDicePower, depending on the power.
 */
using DG.Tweening;
using UnityEngine;

public partial class GameManagerRPG : MonoBehaviour {

    /// <summary>
    /// Handles the click on the dice-power control. It returns nothing; all effects are side
    /// effects on GlobalData, scene objects and audio.
    /// </summary>
    private void LaunchSpell() {
        // The non-short-circuit & still yields an ordinary boolean AND here. While a click is
        // blocked, a question is shown or alt is active, the click is ignored silently, with no
        // sound and no change of arm state.
        if (!cantClick & !GlobalData.questionAsk & !altActivated) {
            // activePower 0 means no power is held. A held power is also refused until the current
            // attack has resolved, and the arm state is left untouched.
            if (GlobalData.activePower == 0 || !attackResolved) {
                AudioController.Play("NotGood");
            } else {
                if (dicePowerCliked) {
                    // The control is disarmed and reset to white before the dispatch. Because of
                    // this, even a refused cast needs a fresh arming click to try again.
                    dicePowerCliked = false;
                    DicePowerSprite.color = Color.white;
                    switch (GlobalData.activePower) {
                        case 1:
                            // This is the common guard: no wall, ice or power spell may be
                            // pending, and the player must not be locked in place. Setting
                            // PowerSpell below then makes later casts of most other powers fail
                            // this same guard.
                            if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell
                                & !cantRun) {
                                powerActivated.SetActive(true);
                                AudioController.Play("CastSpell");
                                if (GlobalData.showCursorEffect)
                                    ShowParticle(2);
                                GlobalData.PowerSpell = true;
                            }
                            else {
                                // A refused cast of this power gives the dice power back instead
                                // of only playing the error sound.
                                RestoreDicePower();
                            }
                            break;
                        case 2:
                            if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell
                                & !cantRun) {
                                // Powers 2, 3 and 13 (outside a fight) are consumed at once.
                                // activePower is set to 0, so the next armed click falls into the
                                // "NotGood" branch at the top.
                                GlobalData.POWER_Vaccine = true;
                                AudioController.Play("CastSpell");
                                GlobalData.activePower = 0;

                                placeBackMini();
                                // The spell button is dimmed to 20% alpha, and the selected-spell
                                // sprite switches to id 69 to show that no power is held.
                                SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
                                SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
                            }
                            else {
                                // Unlike powers 1 and 4, a refusal here does not call
                                // RestoreDicePower.
                                AudioController.Play("NotGood");
                            }
                            break;

                        case 3:
                            if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell
                                & !cantRun) {
                                // This follows the same consume-immediately pattern as power 2;
                                // only the flag it raises differs.
                                GlobalData.POWER_Antidote = true;
                                AudioController.Play("CastSpell");
                                GlobalData.activePower = 0;

                                placeBackMini();
                                SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
                                SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
                            }
                            else {
                                AudioController.Play("NotGood");
                            }
                            break;
                        case 4:
                            if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell
                                & !cantRun) {
                                powerActivated.SetActive(true);
                                AudioController.Play("CastSpell");
                                // This is the same as power 1, except for which particle effect is
                                // shown.
                                GlobalData.PowerSpell = true;
                                if (GlobalData.showCursorEffect)
                                    ShowParticle(3);
                            }
                            else {
                                RestoreDicePower();
                            }
                            break;
                        case 5:
                            // Wall and ice spells are not checked here, and PowerSpell is never
                            // set. POWER_Reach alone stops a second cast from stacking.
                            if (!GlobalData.PowerSpell & !cantRun & !GlobalData.POWER_Reach) {
                                GlobalData.POWER_Reach = true;
                                AudioController.Play("CastSpell");
                                // The range bonus is applied directly to the current class's range
                                // entry, so a range of 2 becomes 3 for as long as the entry keeps
                                // it.
                                LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] = LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] + 1;
                                powerActivated.SetActive(true);
                            }
                            else if (GlobalData.POWER_Reach) {
                                AudioController.Play("NotGood");
                            }
                            else {
                                GlobalData.POWER_Reach = false;
                                RestoreDicePower();
                            }
                            break;
                        case 6:
                            // This guard has no cantRun check. When the player is locked in place,
                            // for example beside a mob, the shield rush resolves at once against
                            // the mob's stored location. Otherwise only the flag is raised.
                            if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell) {
                                powerActivated.SetActive(true);
                                AudioController.Play("CastSpell");
                                GlobalData.PowerSpell = true;
                                if (GlobalData.showCursorEffect)
                                    ShowParticle(4);
                                if (cantRun)
                                    ResolveShieldRush(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
                            }
                            else {
                                RestoreDicePower();
                            }
                            break;
                        case 7:
                            // This reveal does not set PowerSpell, so it does not block later
                            // casts.
                            if (!GlobalData.PowerSpell & !cantRun) {
                                float x = 0f;
                                float y = 0f;
                                AudioController.Play("CastSpell");
                                powerActivated.SetActive(true);
                                // Each monster keeps its x and y but is moved to z = -5, which
                                // brings it in front. The loop reads .mob from every entry with no
                                // null check, unlike the hidden-object and item loops below.
                                for (int i = 0; i < listMonsters.Count; i++) {
                                    x = listMonsters[i].mob.transform.position.x;
                                    y = listMonsters[i].mob.transform.position.y;
                                    listMonsters[i].mob.transform.position = new Vector3(x, y, -5);
                                }
                                // Unity's Invoke calls BringBackMobs by name after 3 seconds. The
                                // name must match an existing method on this class, or the
                                // monsters stay forward.
                                Invoke("BringBackMobs", 3);
                            }
                            else {
                                AudioController.Play("NotGood");
                            }
                            break;
                        case 8:
                            // The two branches have identical bodies. In effect, regen casts
                            // whenever no power spell is pending and the player is either free to
                            // move or in a fight. The timer is set to 4 rounds.
                            if (!GlobalData.PowerSpell & !cantRun) {
                                GlobalData.POWER_Regen = true;
                                GlobalData.POWER_RegenRound = 4;
                                AudioController.Play("CastSpell");
                                powerActivated.SetActive(true);
                            }
                            else if (!GlobalData.PowerSpell & inFight) {
                                GlobalData.POWER_Regen = true;
                                GlobalData.POWER_RegenRound = 4;
                                AudioController.Play("CastSpell");
                                powerActivated.SetActive(true);
                            }
                            else {
                                AudioController.Play("NotGood");
                            }
                            break;
                        case 9:
                            if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell
                                & !GlobalData.PowerSpellAttack & !cantRun) {
                                GlobalData.POWER_Shot = true;
                                powerActivated.SetActive(true);
                                AudioController.Play("CastSpell");
                                GlobalData.PowerSpellAttack = true;
                                if (GlobalData.showCursorEffect)
                                    ShowParticle(5);
                            }
                            else if (!GlobalData.PowerSpell & inFight) {
                                AudioController.Play("PowerSpell");
                                // Damage is 30% of max life, rounded, then 20% of that, rounded
                                // up. For max life 50: 30*50/100 = 15, then 15*20/100 = 3, so 3
                                // damage. For max life 7: 2.1 rounds to 2, then 0.4 ceils to 1.
                                // The ceiling means any round value of at least 1 gives at least 1
                                // damage.
                                int damage = Mathf.RoundToInt(30f * GlobalData.MOB_LIFEMAX / 100f);
                                damage = Mathf.CeilToInt(damage * 20f / 100f);
                                GlobalData.MOB_LIFE -= damage;
                                UIManagerRPG.Instance.ShowMobDamages(damage);
                                // At zero or below the mob dies. Otherwise the damage is passed on
                                // and the health bar is rescaled.
                                if (GlobalData.MOB_LIFE <= 0) {
                                    KillTheMob();
                                }
                                else {
                                    ModifLifeMob(damage);
                                    tk2dSprite component = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
                                    // The bar's y scale is the life fraction times 100, so 47 of
                                    // 50 life gives 94. The 1f factors keep the ratio in floating
                                    // point.
                                    component.scale = new Vector3(100f, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f) * 100f, 100f);
                                }
                                // The power is reset after direct damage, whether or not the mob
                                // died.
                                ResetPower();
                            }
                            else {
                                // This branch also clears both attack flags when they were set by
                                // an earlier cast of this power, before the dice power is
                                // restored.
                                GlobalData.POWER_Shot = false;
                                GlobalData.PowerSpellAttack = false;
                                RestoreDicePower();
                            }
                            break;
                        case 10:
                            // This matches power 6, with a tumble instead of a shield rush. It
                            // resolves immediately only when the player is locked in place.
                            if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell) {
                                powerActivated.SetActive(true);
                                AudioController.Play("CastSpell");
                                GlobalData.PowerSpell = true;
                                if (GlobalData.showCursorEffect)
                                    ShowParticle(6);
                                if (cantRun)
                                    ResolveTumble(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
                            }
                            else {
                                RestoreDicePower();
                            }
                            break;
                        case 11:
                            // This reveals hidden objects for three seconds. Like the other
                            // reveals, it neither sets nor needs any flag beyond the guard.
                            if (!GlobalData.PowerSpell & !cantRun) {
                                float x = 0f;
                                float y = 0f;
                                AudioController.Play("CastSpell");
                                powerActivated.SetActive(true);
                                for (int i = 0; i < listHidden.Count; i++) {
                                    // Null entries are skipped, so destroyed objects in the list
                                    // do not break the loop. Each surviving object is activated
                                    // and moved to z = -5.
                                    if (listHidden[i].obj != null) {
                                        listHidden[i].obj.SetActive(true);
                                        x = listHidden[i].obj.transform.position.x;
                                        y = listHidden[i].obj.transform.position.y;
                                        listHidden[i].obj.transform.position = new Vector3(x, y, -5);
                                    }
                                }
                                // BringBackHidden runs after 3 seconds through Unity's name-based
                                // Invoke.
                                Invoke("BringBackHidden", 3);
                            }
                            else {
                                AudioController.Play("NotGood");
                            }
                            break;
                        case 12:
                            if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell
                                & !cantRun) {
                                powerActivated.SetActive(true);
                                AudioController.Play("CastSpell");
                                GlobalData.PowerSpell = true;
                                if (GlobalData.showCursorEffect)
                                    ShowParticle(7);
                            }
                            else {
                                RestoreDicePower();
                            }
                            break;
                        case 13:
                            if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell
                                & !cantRun) {
                                // Outside a fight this power is consumed immediately, as powers 2
                                // and 3 are.
                                GlobalData.POWER_DivineLight = true;
                                AudioController.Play("CastSpell");
                                GlobalData.activePower = 0;

                                placeBackMini();
                                SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
                                SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
                            }
                            else if (!GlobalData.PowerSpell & inFight & GlobalData.MOB_TYPE == 5) {
                                AudioController.Play("PowerSpell");
                                // This uses 50% of max life instead of 30%. For max life 50: 25,
                                // then 25*20/100 = 5, so 5 damage.
                                int damage = Mathf.RoundToInt(50f * GlobalData.MOB_LIFEMAX / 100f);
                                damage = Mathf.CeilToInt(damage * 20f / 100f);
                                GlobalData.MOB_LIFE -= damage;
                                UIManagerRPG.Instance.ShowMobDamages(damage);
                                if (GlobalData.MOB_LIFE <= 0) {
                                    KillTheMob();
                                }
                                else {
                                    ModifLifeMob(damage);
                                    tk2dSprite component2 = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
                                    component2.scale = new Vector3(100f, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f) * 100f, 100f);
                                }
                                ResetPower();
                            }
                            else {
                                AudioController.Play("NotGood");
                            }
                            break;
                        case 14:
                            // There is no cantRun check, and no flag is set here. ResolvePeace
                            // does the work directly, with the benediction sound in place of the
                            // cast sound.
                            if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell) {
                                powerActivated.SetActive(true);
                                AudioController.Play("Benediction");
                                ResolvePeace();
                            }
                            else {
                                AudioController.Play("NotGood");
                            }
                            break;
                        case 15:
                            if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell
                                & !cantRun) {
                                powerActivated.SetActive(true);
                                // The wizard-eye marker is raised along with PowerSpell. A refused
                                // cast clears the marker before restoring the dice power.
                                GlobalData.POWER_WizardEye = true;
                                AudioController.Play("CastSpell");
                                if (GlobalData.showCursorEffect)
                                    ShowParticle(9);
                                GlobalData.PowerSpell = true;
                            }
                            else {
                                GlobalData.POWER_WizardEye = false;
                                RestoreDicePower();
                            }
                            break;
                        case 16:
                            if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell
                                & !GlobalData.PowerSpellAttack & !cantRun) {
                                GlobalData.POWER_FireMissile = true;
                                powerActivated.SetActive(true);
                                AudioController.Play("CastSpell");
                                if (GlobalData.showCursorEffect)
                                    ShowParticle(10);
                                GlobalData.PowerSpellAttack = true;
                            }
                            else if (!GlobalData.PowerSpell & inFight) {
                                AudioController.Play("PowerSpell");
                                // This uses 40% of max life. For max life 12: 4.8 rounds to 5,
                                // then 5*20/100 = 1, so 1 damage. For max life 50: 20 becomes 4.
                                int damage = Mathf.RoundToInt(40f * GlobalData.MOB_LIFEMAX / 100f);
                                damage = Mathf.CeilToInt(damage * 20f / 100f);
                                GlobalData.MOB_LIFE -= damage;
                                UIManagerRPG.Instance.ShowMobDamages(damage);
                                if (GlobalData.MOB_LIFE <= 0) {
                                    KillTheMob();
                                }
                                else {
                                    ModifLifeMob(damage);
                                    tk2dSprite component3 = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
                                    component3.scale = new Vector3(100f, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f) * 100f, 100f);
                                }
                                ResetPower();
                            }
                            else {
                                // A refusal outside a fight drops any armed fire-missile state and
                                // gives the dice power back.
                                GlobalData.PowerSpellAttack = false;
                                GlobalData.POWER_FireMissile = false;
                                RestoreDicePower();
                            }
                            break;
                        case 17:
                            // Teleport has no cantRun check, so it can be armed while the player
                            // is locked in place.
                            if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell) {
                                powerActivated.SetActive(true);
                                GlobalData.POWER_Teleport = true;
                                AudioController.Play("CastSpell");
                                if (GlobalData.showCursorEffect)
                                    ShowParticle(11);
                                GlobalData.PowerSpell = true;
                            }
                            else {
                                GlobalData.POWER_Teleport = false;
                                RestoreDicePower();
                            }
                            break;
                        case 18:
                            if (!GlobalData.PowerSpell & !cantRun) {
                                float x = 0f;
                                float y = 0f;
                                AudioController.Play("CastSpell");
                                powerActivated.SetActive(true);
                                // Items keep their x and y and are moved to z = -5. Null entries
                                // are skipped, the same way as in the hidden-object reveal.
                                for (int i = 0; i < listItems.Count; i++) {
                                    if (listItems[i].obj != null) {
                                        x = listItems[i].obj.transform.position.x;
                                        y = listItems[i].obj.transform.position.y;
                                        listItems[i].obj.transform.position = new Vector3(x, y, -5);
                                    }
                                }
                                // BringBackItems restores the items after 3 seconds through
                                // Unity's name-based Invoke.
                                Invoke("BringBackItems", 3);
                            }
                            else {
                                AudioController.Play("NotGood");
                            }
                            break;
                        case 19:
                            if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell) {
                                // The vanish marker is raised before ResolveVanish runs, so it is
                                // already set during that call. There is no cantRun check.
                                GlobalData.POWER_Vanish = true;
                                powerActivated.SetActive(true);
                                AudioController.Play("Benediction");
                                ResolveVanish();
                            }
                            else
                                AudioController.Play("NotGood");
                            break;
                        case 20:
                            if (!GlobalData.WallSpell & !GlobalData.IceSpell & !GlobalData.PowerSpell
                                & !GlobalData.PowerSpellAttack & !cantRun) {
                                GlobalData.POWER_BackStab = true;
                                powerActivated.SetActive(true);
                                AudioController.Play("CastSpell");
                                if (GlobalData.showCursorEffect)
                                    ShowParticle(12);
                                GlobalData.PowerSpellAttack = true;
                            }
                            else if (!GlobalData.PowerSpell & inFight) {
                                AudioController.Play("PowerSpell");
                                int damage = Mathf.RoundToInt(40f * GlobalData.MOB_LIFEMAX / 100f);
                                damage = Mathf.CeilToInt(damage * 20f / 100f);
                                GlobalData.MOB_LIFE -= damage;
                                UIManagerRPG.Instance.ShowMobDamages(damage);
                                if (GlobalData.MOB_LIFE <= 0) {
                                    KillTheMob();
                                }
                                else {
                                    ModifLifeMob(damage);
                                    tk2dSprite component4 = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
                                    component4.scale = new Vector3(100f, (GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f) * 100f, 100f);
                                }
                                ResetPower();
                            }
                            else {
                                // Both the backstab marker and the attack flag are cleared before
                                // the dice power is restored.
                                GlobalData.PowerSpellAttack = false;
                                GlobalData.POWER_BackStab = false;
                                RestoreDicePower();
                            }
                            break;
                    }
                }
                else {
                    // The first click only arms the power. The green tint and the slide sound mark
                    // the armed state, and the next click performs the cast.
                    dicePowerCliked = true;
                    DicePowerSprite.color = new Color(0.57f, 0.93f, 0.36f, 1);
                    AudioController.Play("Slide");
                }
            }
        }
    }
}
