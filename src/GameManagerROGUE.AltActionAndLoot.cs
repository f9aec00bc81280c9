/*
 * Runs the alternate (slot 2) powers, the equipment powers and loot drops, and also builds the
 * fight-preview text, the wizard-eye reveal, hit shakes and a save-and-reload of the board. Most
 * methods read and write the static GlobalData fields directly, so the order in which they run
 * matters. LaunchAltAction either arms a power for a later attack or applies it at once, then uses
 * ValidateAlt or UnValidateAlt to charge or refund slot 2. DropLoot rolls what a dead mob leaves.
 * It then records the drop both as a spawned GameObject in objectsLayer and as a text entry in
 * LevelData.dataObjectsLayer.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public partial class GameManagerROGUE : MonoBehaviour
{
    /// <summary>
    /// Only power ids 8, 9, 13, 16 and 20 do anything; any other value falls through the switch
    /// with no effect. Every branch that succeeds charges slot 2 through ValidateAlt. The numPower
    /// parameter hides the numPower table field inside this method only.
    /// </summary>
    private void LaunchAltAction(int numPower)
    {
        switch (numPower)
        {
            case 8:
                // Regen is granted for 4 rounds when no dice PowerSpell is pending and either the
                // player can run or is in a fight. Both branches apply the same effect.
                if (!GlobalData.PowerSpell && !cantRun)
                {
                    GlobalData.POWER_Regen = true;
                    GlobalData.POWER_RegenRound = 4;
                    AudioController.Play("CastSpell");
                    altPowerAnim3.SetActive(true);
                    ValidateAlt(2);
                    return;
                }
                else if (!GlobalData.PowerSpell && inFight)
                {
                    GlobalData.POWER_Regen = true;
                    GlobalData.POWER_RegenRound = 4;
                    AudioController.Play("CastSpell");
                    altPowerAnim3.SetActive(true);
                    ValidateAlt(2);
                    return;
                }
                else
                {
                    AudioController.Play("NotGood");
                    return;
                }

            case 9:
                // First branch: no wall, ice, dice or power-attack spell is pending and the player
                // can run. It only arms POWER_Shot and sets PowerSpellAttack, so the effect lands
                // on a later attack.
                if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GlobalData.PowerSpellAttack && !cantRun)
                {
                    GlobalData.POWER_Shot = true;
                    altPowerAnim3.SetActive(true);
                    AudioController.Play("CastSpell");
                    GlobalData.PowerSpellAttack = true;
                    if (GlobalData.showCursorEffect)
                    {
                        ShowParticle(14);
                    }

                    ValidateAlt(2);
                    return;
                }
                else if (!GlobalData.PowerSpell && inFight)
                {
                    AudioController.Play("PowerSpell");
                    // Damage is 30% of max life, then 20% of that, so 6% overall. With MOB_LIFEMAX
                    // 200: RoundToInt(60)=60, then CeilToInt(12)=12.
                    int num = Mathf.RoundToInt(30f * GlobalData.MOB_LIFEMAX / 100f);
                    num = Mathf.CeilToInt(num * 20f / 100f);
                    GlobalData.MOB_LIFE -= num;
                    UIManagerROGUE.Instance.ShowMobDamages(num);
                    // A mob at or below zero goes through KillTheMob. Only a surviving mob gets
                    // its life bar rescaled.
                    if (GlobalData.MOB_LIFE <= 0)
                    {
                        KillTheMob();
                    }
                    else
                    {
                        ModifLifeMob(num);
                        tk2dSprite component = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
                        // The bar's Y scale is remaining life as a percentage. With 150 of 200
                        // left, 150/200*100 gives 75, while X and Z stay at 100.
                        component.scale = new Vector3(100f, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100f, 100f);
                    }

                    ValidateAlt(2);
                    ResetPower();
                    return;
                }
                else
                {
                    altPowerAnim3.SetActive(false);
                    GlobalData.PowerSpellAttack = false;
                    ResetPower();
                    UnValidateAlt(2);
                    return;
                }

            case 13:
                // Divine Light takes effect at once rather than waiting for an attack. It clears
                // activePower, dims the spell button and sets the selected-spell sprite.
                if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun)
                {
                    GlobalData.POWER_DivineLight = true;
                    AudioController.Play("CastSpell");
                    GlobalData.activePower = 0;
                    placeBackMini();
                    SpellButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
                    SpellSelected.GetComponent<tk2dSprite>().spriteId = 69;
                    ValidateAlt(2);
                    // ValidateAlt has just set altActivated to true. It is cleared again here so
                    // that no alt power counts as armed after this instant cast.
                    altActivated = false;
                    return;
                }
                else if (!GlobalData.PowerSpell && inFight && GlobalData.MOB_TYPE == 5)
                {
                    AudioController.Play("PowerSpell");
                    // 50% then 20% gives 10% of max life. With MOB_LIFEMAX 200: 100, then
                    // CeilToInt(20)=20.
                    int num2 = Mathf.RoundToInt(50f * GlobalData.MOB_LIFEMAX / 100f);
                    num2 = Mathf.CeilToInt(num2 * 20f / 100f);
                    GlobalData.MOB_LIFE -= num2;
                    UIManagerROGUE.Instance.ShowMobDamages(num2);
                    if (GlobalData.MOB_LIFE <= 0)
                    {
                        KillTheMob();
                    }
                    else
                    {
                        ModifLifeMob(num2);
                        tk2dSprite component2 = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
                        component2.scale = new Vector3(100f, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100f, 100f);
                    }

                    ValidateAlt(2);
                    ResetPower();
                    return;
                }
                else
                {
                    AudioController.Play("NotGood");
                    return;
                }

            case 16:
                // Uses the same three-way pattern as case 9: arm, hit directly in a fight, or
                // cancel and refund. Only the flag, the cursor particle id and the damage
                // percentage differ.
                if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GlobalData.PowerSpellAttack && !cantRun)
                {
                    GlobalData.POWER_FireMissile = true;
                    altPowerAnim3.SetActive(true);
                    AudioController.Play("CastSpell");
                    if (GlobalData.showCursorEffect)
                    {
                        ShowParticle(19);
                    }

                    GlobalData.PowerSpellAttack = true;
                    ValidateAlt(2);
                    return;
                }
                else if (!GlobalData.PowerSpell && inFight)
                {
                    AudioController.Play("PowerSpell");
                    // 40% then 20% gives 8% of max life. With MOB_LIFEMAX 200: 80, then
                    // CeilToInt(16)=16. CeilToInt keeps any positive max life at one damage or
                    // more.
                    int num3 = Mathf.RoundToInt(40f * GlobalData.MOB_LIFEMAX / 100f);
                    num3 = Mathf.CeilToInt(num3 * 20f / 100f);
                    GlobalData.MOB_LIFE -= num3;
                    UIManagerROGUE.Instance.ShowMobDamages(num3);
                    if (GlobalData.MOB_LIFE <= 0)
                    {
                        KillTheMob();
                    }
                    else
                    {
                        ModifLifeMob(num3);
                        tk2dSprite component3 = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
                        component3.scale = new Vector3(100f, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100f, 100f);
                    }

                    ValidateAlt(2);
                    ResetPower();
                    return;
                }
                else
                {
                    altPowerAnim3.SetActive(false);
                    GlobalData.PowerSpellAttack = false;
                    ResetPower();
                    UnValidateAlt(2);
                    return;
                }

            case 20:
                // Has the same structure as case 16 with the same 8% direct damage. It arms
                // POWER_BackStab and shows cursor particle 21.
                if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !GlobalData.PowerSpellAttack && !cantRun)
                {
                    GlobalData.POWER_BackStab = true;
                    altPowerAnim3.SetActive(true);
                    AudioController.Play("CastSpell");
                    if (GlobalData.showCursorEffect)
                    {
                        ShowParticle(21);
                    }

                    GlobalData.PowerSpellAttack = true;
                    ValidateAlt(2);
                    return;
                }
                else if (!GlobalData.PowerSpell && inFight)
                {
                    AudioController.Play("PowerSpell");
                    // With MOB_LIFEMAX 55: RoundToInt(22)=22, then CeilToInt(4.4)=5.
                    int num4 = Mathf.RoundToInt(40f * GlobalData.MOB_LIFEMAX / 100f);
                    num4 = Mathf.CeilToInt(num4 * 20f / 100f);
                    GlobalData.MOB_LIFE -= num4;
                    UIManagerROGUE.Instance.ShowMobDamages(num4);
                    if (GlobalData.MOB_LIFE <= 0)
                    {
                        KillTheMob();
                    }
                    else
                    {
                        ModifLifeMob(num4);
                        tk2dSprite component4 = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
                        component4.scale = new Vector3(100f, GlobalData.MOB_LIFE * 1f / GlobalData.MOB_LIFEMAX * 1f * 100f, 100f);
                    }

                    ValidateAlt(2);
                    ResetPower();
                    return;
                }
                else
                {
                    altPowerAnim3.SetActive(false);
                    GlobalData.PowerSpellAttack = false;
                    ResetPower();
                    UnValidateAlt(2);
                    return;
                }
        }
    }

    /// <summary>
    /// Marks the alt slot as spent. The stored percentage drops to 0, the icon is dimmed to 20%
    /// alpha and the label shows "0%". activeAltPower is looked up in the numPower table field by
    /// player class and slot.
    /// </summary>
    private void ValidateAlt(int powerNum)
    {
        altActivated = true;
        AudioController.Play("Spell");
        GlobalData.AltPower[powerNum] = 0;
        // numPower here is the class-by-slot table field, not the LaunchAltAction parameter of the
        // same name.
        GlobalData.activeAltPower = numPower[GlobalData.PLAYER_CLASSNUM, powerNum];
        iconPower[powerNum].GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.2f);
        percentPower[powerNum].color = Color.white;
        percentPower[powerNum].text = string.Empty + GlobalData.AltPower[powerNum] + "%";
        percentPower[powerNum].Commit();
    }

    /// <summary>
    /// Undoes ValidateAlt. The slot returns to 100%, the icon goes back to full white and the
    /// percentage label becomes fully transparent. The cursor particle armed by the power is hidden
    /// too.
    /// </summary>
    private void UnValidateAlt(int powerNum)
    {
        altActivated = false;
        AudioController.Play("Debuff");
        GlobalData.AltPower[powerNum] = 100;
        GlobalData.activeAltPower = numPower[GlobalData.PLAYER_CLASSNUM, powerNum];
        iconPower[powerNum].GetComponent<tk2dSprite>().color = Color.white;
        percentPower[powerNum].color = new Color(1f, 1f, 1f, 0f);
        CursorParticle.SetActive(false);
    }

    /// <summary>
    /// Cancels a pending dice power. It hides the activation marker and the cursor particle, then
    /// clears GlobalData.PowerSpell, which the LaunchAltAction checks read.
    /// </summary>
    private void RestoreDicePower()
    {
        powerActivated.SetActive(false);
        CursorParticle.SetActive(false);
        AudioController.Play("Debuff");
        GlobalData.PowerSpell = false;
    }

    /// <summary>
    /// Fills the four preview labels with the attack minus defense for both sides. modplay and
    /// modmob are percentage modifiers applied to the base damage of the player and the mob.
    /// </summary>
    private void UpdateFightDetail(int modplay, int modmob)
    {
        // Base damage to the mob. With an attack of 30, mob defense 10 and bouncedamage 0, the
        // result is 20. Against MOB_TYPE 1 the vsELEMENTS bonus is added to the attack as well.
        int num = Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL) - GlobalData.MOB_DEFENSE_TOTAL + bouncedamage;
        if (GlobalData.MOB_TYPE == 1)
        {
            num = Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL) + GlobalData.vsELEMENTS - GlobalData.MOB_DEFENSE_TOTAL + bouncedamage;
        }

        if (reUpPlayer)
        {
            reUpPlayerTxt.SetActive(true);
        }

        if (reUpMob)
        {
            reUpMobTxt.SetActive(true);
        }

        // The leech and bounce extras are only shown when non-zero. They get an inline tk2d colour
        // code so they stand out in the formula.
        string text = string.Empty;
        if (leechdamage != 0)
        {
            text = "^C15f2ddff+" + leechdamage;
        }

        string text2 = string.Empty;
        if (bouncedamage != 0)
        {
            text2 = "^C15f2ddff+" + bouncedamage;
        }

        int num3 = Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
        // Against MOB_TYPE 4 with ResistPoison, the defense gains 20%. A defense of 50 counts as
        // 60. Against MOB_TYPE 3 only base defense plus equipment counts.
        if (GlobalData.ResistPoison && GlobalData.MOB_TYPE == 4)
        {
            num3 = Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL) + Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL * 20f / 100f);
        }
        else if (GlobalData.MOB_TYPE == 3)
        {
            num3 = Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE) + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP;
        }

        // Base damage to the player, using the adjusted defense num3 from above plus any leech
        // damage.
        int num2 = GlobalData.MOB_ATTACK_TOTAL - num3 + leechdamage;

        playerDetailStart.text = Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL) + "-" + GlobalData.MOB_DEFENSE_TOTAL + text2 + "=";
        // Uses a non-short-circuit &, so both sides are always evaluated. The result is the same
        // as with && here.
        if (GlobalData.MOB_TYPE == 1 & GlobalData.vsELEMENTS > 0)
        {
            int num4 = Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL) + GlobalData.vsELEMENTS;
            playerDetailStart.text = "^C15f2ddff" + num4 + "^Cffffffff-" + GlobalData.MOB_DEFENSE_TOTAL + text2 + "=";
        }

        playerDetailStart.Commit();
        // mobAdvance other than zero blanks both mob labels, so the mob's side of the formula is
        // only shown when it is 0.
        if (mobAdvance == 0)
        {
            mobDetailStart.text = GlobalData.MOB_ATTACK_TOTAL + "-" + num3 + text + "=";
            mobDetailStart.Commit();
        }
        else
        {
            mobDetailStart.text = string.Empty;
            mobDetailStart.Commit();
        }

        // The percentage modifier is applied to the base and rounded. A base of 20 with modplay 25
        // gives 20 + RoundToInt(5) = 25, and with modplay -50 it gives 20 - 10 = 10.
        mobdamages = num + Mathf.RoundToInt(num * modplay / 100f);
        playerdamages = num2 + Mathf.RoundToInt(num2 * modmob / 100f);
        // When reUpMob is set, the player's damage is replaced by 10% of the mob's attack, rounded
        // up. An attack of 0 or less is treated as 10, so the result is at least 1.
        if (reUpMob)
        {
            float num5 = GlobalData.MOB_ATTACK_TOTAL;
            if (GlobalData.MOB_ATTACK_TOTAL <= 0)
            {
                num5 = 10f;
            }

            playerdamages = Mathf.CeilToInt(num5 * 10f / 100f);
        }

        // The same override for the player side. An attack of 45 gives CeilToInt(4.5) = 5 damage
        // to the mob.
        if (reUpPlayer)
        {
            float num6 = GlobalData.PLAYER_ATTACK_TOTAL;
            if (GlobalData.PLAYER_ATTACK_TOTAL <= 0f)
            {
                num6 = 10f;
            }

            mobdamages = Mathf.CeilToInt(num6 * 10f / 100f);
        }

        string text3;
        // The modifier suffix is only added when the modifier is non-zero. Negative and positive
        // values use different colour codes, and positive ones get an explicit "+".
        if (modplay < 0)
        {
            text3 = "^Cff1a1aff" + modplay + "%^Cfc971bff=" + mobdamages + string.Empty;
        }
        else if (modplay > 0)
        {
            text3 = "^C00ff00ff+" + modplay + "%^Cfc971bff=" + mobdamages + string.Empty;
        }
        else
        {
            text3 = string.Empty;
        }

        string text4;
        if (modmob < 0)
        {
            text4 = "^Cff1a1aff" + modmob + "%^Cfc971bff=" + playerdamages + string.Empty;
        }
        else if (modmob > 0)
        {
            text4 = "^C00ff00ff+" + modmob + "%^Cfc971bff=" + playerdamages + string.Empty;
        }
        else
        {
            text4 = string.Empty;
        }

        playerDetailEnd.text = num + text3;
        playerDetailEnd.Commit();
        if (mobAdvance == 0)
        {
            mobDetailEnd.text = num2 + text4;
            mobDetailEnd.Commit();
            return;
        }

        mobDetailEnd.text = string.Empty;
        mobDetailEnd.Commit();
    }

    /// <summary>
    /// Each GlobalData.wizardEyeLocRogue entry holds two integers split on chArray. Around each
    /// point, the thirteen dark tiles within a Manhattan distance of 2 have their sprite set to id
    /// 19.
    /// </summary>
    private void retraceWizardEye()
    {
        string[] array = new string[2];
        for (int i = 0; i < GlobalData.wizardEyeLocRogue.Count; i++)
        {
            array = GlobalData.wizardEyeLocRogue[i].Split(chArray);
            // int.Parse throws on an entry that is not a whole number. Entries are expected to
            // hold exactly two numeric fields.
            int num=int.Parse(array[0]);
            int num2=int.Parse(array[1]);
            int num3 = num;
            int num4 = num2;
            GameObject gameObject = GameObject.Find("dark_" + num3 + "_" + num4);
            // Tiles are found by the name "dark_<x>_<y>". Positions off the board or with no such
            // object are skipped silently through the null check.
            if (gameObject != null)
            {
                gameObject.GetComponent<tk2dSprite>().spriteId = 19;
            }

            num3 = num - 1;
            gameObject = GameObject.Find("dark_" + num3 + "_" + num4);
            if (gameObject != null)
            {
                gameObject.GetComponent<tk2dSprite>().spriteId = 19;
            }

            num3 = num - 2;
            gameObject = GameObject.Find("dark_" + num3 + "_" + num4);
            if (gameObject != null)
            {
                gameObject.GetComponent<tk2dSprite>().spriteId = 19;
            }

            num3 = num + 1;
            gameObject = GameObject.Find("dark_" + num3 + "_" + num4);
            if (gameObject != null)
            {
                gameObject.GetComponent<tk2dSprite>().spriteId = 19;
            }

            num3 = num + 2;
            gameObject = GameObject.Find("dark_" + num3 + "_" + num4);
            if (gameObject != null)
            {
                gameObject.GetComponent<tk2dSprite>().spriteId = 19;
            }

            // The next eight lookups cover the rows above and below: three tiles at y+1, one at
            // y+2, three at y-1 and one at y-2.
            num3 = num - 1;
            num4 = num2 + 1;
            gameObject = GameObject.Find("dark_" + num3 + "_" + num4);
            if (gameObject != null)
            {
                gameObject.GetComponent<tk2dSprite>().spriteId = 19;
            }

            num3 = num;
            num4 = num2 + 1;
            gameObject = GameObject.Find("dark_" + num3 + "_" + num4);
            if (gameObject != null)
            {
                gameObject.GetComponent<tk2dSprite>().spriteId = 19;
            }

            num3 = num + 1;
            num4 = num2 + 1;
            gameObject = GameObject.Find("dark_" + num3 + "_" + num4);
            if (gameObject != null)
            {
                gameObject.GetComponent<tk2dSprite>().spriteId = 19;
            }

            num3 = num;
            num4 = num2 + 2;
            gameObject = GameObject.Find("dark_" + num3 + "_" + num4);
            if (gameObject != null)
            {
                gameObject.GetComponent<tk2dSprite>().spriteId = 19;
            }

            num3 = num - 1;
            num4 = num2 - 1;
            gameObject = GameObject.Find("dark_" + num3 + "_" + num4);
            if (gameObject != null)
            {
                gameObject.GetComponent<tk2dSprite>().spriteId = 19;
            }

            num3 = num;
            num4 = num2 - 1;
            gameObject = GameObject.Find("dark_" + num3 + "_" + num4);
            if (gameObject != null)
            {
                gameObject.GetComponent<tk2dSprite>().spriteId = 19;
            }

            num3 = num + 1;
            num4 = num2 - 1;
            gameObject = GameObject.Find("dark_" + num3 + "_" + num4);
            if (gameObject != null)
            {
                gameObject.GetComponent<tk2dSprite>().spriteId = 19;
            }

            num3 = num;
            num4 = num2 - 2;
            gameObject = GameObject.Find("dark_" + num3 + "_" + num4);
            if (gameObject != null)
            {
                gameObject.GetComponent<tk2dSprite>().spriteId = 19;
            }
        }
    }

    /// <summary>
    /// Toggles the inventory panel. The inventoryOn flag decides whether MoveOut or MoveIn runs and
    /// is flipped before the call.
    /// </summary>
    private void CallInv()
    {
        if (!inventoryOn)
        {
            inventoryOn = true;
            InventoryObj.GetComponent<InventoryROGUE>().MoveOut();
            return;
        }

        inventoryOn = false;
        InventoryObj.GetComponent<InventoryROGUE>().MoveIn();
    }

    /// <summary>
    /// Up to three 1-10 rolls decide what drops. The first roll decides whether anything drops, the
    /// second picks equipment, potion or scroll, and the third picks the equipment rarity. The drop
    /// goes on cell (x, y).
    /// </summary>
    private void DropLoot(int x, int y, int rariMob)
    {
        AudioObject audioObject = AudioController.Play("Toggle");
        // The thresholds are compared against Random.Range(1, 11), which yields 1 to 10. num is
        // the chance out of 10 of any drop, and num2 is the chance of equipment. Rolls up to num3
        // give a potion. num4 and num5 are the rare and uncommon cut-offs.
        int num = 1;
        int num2 = 1;
        int num3 = 5;
        int num4 = 1;
        int num5 = 4;
        // Progress is read from LevelReached[1], or from LevelReached[2] when GlobalData.VOID is
        // set. Both branches use the same thresholds at 32 and 63.
        if (!GlobalData.VOID)
        {
            // Below 32, every equipment drop is common. If the player's level is below the mob's,
            // the drop chance and the equipment chance both rise from 1 to 2 and num3 rises to 6.
            if (GlobalData.LevelReached[1] < 32)
            {
                num4 = 0;
                num5 = 0;
                if (GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
                {
                    num = 2;
                    num2 = 2;
                    num3 = 6;
                }
            }
            else if (GlobalData.LevelReached[1] < 63)
            {
                num4 = 0;
                num5 = 3;
                if (GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
                {
                    num5 = 4;
                    num = 2;
                    num2 = 2;
                    num3 = 6;
                }
            }
            else
            {
                // From 63 up, equipment is 10% rare, 30% uncommon and 60% common. Against a
                // higher-level mob it becomes 20% rare, 40% uncommon and 40% common.
                num4 = 1;
                num5 = 4;
                if (GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
                {
                    num = 2;
                    num2 = 2;
                    num3 = 6;
                    num4 = 2;
                    num5 = 6;
                }
            }
        }
        else
        {
            if (GlobalData.LevelReached[2] < 32)
            {
                num4 = 0;
                num5 = 0;
                if (GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
                {
                    num = 2;
                    num2 = 2;
                    num3 = 6;
                }
            }
            else if (GlobalData.LevelReached[2] < 63)
            {
                num4 = 0;
                num5 = 3;
                if (GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
                {
                    num5 = 4;
                    num = 2;
                    num2 = 2;
                    num3 = 6;
                }
            }
            else
            {
                num4 = 1;
                num5 = 4;
                if (GlobalData.PLAYER_LEVEL < GlobalData.MOB_REALLEVEL)
                {
                    num = 2;
                    num2 = 2;
                    num3 = 6;
                    num4 = 2;
                    num5 = 6;
                }
            }
        }

        // A mob with rariMob 3 always drops, because of the || below. num6 is still rolled either
        // way.
        if (rariMob == 3)
        {
            num = 5;
        }

        int num6 = Random.Range(1, 11);
        if (num6 <= num || rariMob == 3)
        {
            // Example with num2 1 and num3 5: a roll of 1 gives equipment, 2 to 5 give a potion
            // and 6 to 10 give a scroll.
            int num7 = Random.Range(1, 11);
            if (num7 <= num2)
            {
                int num8 = Random.Range(1, 11);
                int num10;
                int num9;
                if (num8 <= num4)
                {
                    // The loot*ToFind lists hold indexes into the matching InventoryROGUE pool.
                    // When a list is non-empty the pick is limited to those entries, otherwise any
                    // item in the whole pool can be chosen.
                    if (lootrareToFind.Count == 0)
                    {
                        num10 = Random.Range(0, InventoryROGUE.poolRareClass.Count);
                        num9 = InventoryROGUE.poolRareClass[num10];
                    }
                    else
                    {
                        num10 = Random.Range(0, lootrareToFind.Count);
                        num9 = InventoryROGUE.poolRareClass[lootrareToFind[num10]];
                    }
                }
                else if (num8 <= num5)
                {
                    if (lootuncoToFind.Count == 0)
                    {
                        num10 = Random.Range(0, InventoryROGUE.poolUncommonClass.Count);
                        num9 = InventoryROGUE.poolUncommonClass[num10];
                    }
                    else
                    {
                        num10 = Random.Range(0, lootuncoToFind.Count);
                        num9 = InventoryROGUE.poolUncommonClass[lootuncoToFind[num10]];
                    }
                }
                else if (lootcommonToFind.Count == 0)
                {
                    num10 = Random.Range(0, InventoryROGUE.poolCommonClass.Count);
                    num9 = InventoryROGUE.poolCommonClass[num10];
                }
                else
                {
                    num10 = Random.Range(0, lootcommonToFind.Count);
                    num9 = InventoryROGUE.poolCommonClass[lootcommonToFind[num10]];
                }
                // The prefab folder tier follows DUNGEON_MINIZONE but is capped at 4. Zone 6
                // therefore loads from Tier4.
                int num11 = GlobalData.DUNGEON_MINIZONE;
                if (num11 > 4)
                {
                    num11 = 4;
                }

                // The prefab path is built from the item's type, rarity and id. The object is then
                // moved onto the grid at 64 units per cell, with a Z one above calcZ for that
                // cell.
                objectsLayer[x,y] = Instantiate(Resources.Load("Prefabs/Drop/Tier" + num11 + "/Drop" + InventoryROGUE.equip[num9].type + InventoryROGUE.equip[num9].rarity + InventoryROGUE.equip[num9].id), base.transform.position, base.transform.rotation) as GameObject;
                objectsLayer[x,y].transform.position = new Vector3(x * 64f, y * 64f, GlobalData.calcZ(x, y) + 1f);
                // The saved text entry records the item id so that the drop survives a save and
                // reload. The cell is then flagged through world.MarkPosition.
                LevelData.dataObjectsLayer[x,y] = "ITEM-24-" + num9 + "-0-0-0-0-0";
                world.MarkPosition(new Point3D(x, y, 0), true);
                return;
            }

            if (num7 <= num3)
            {
                // The potion id runs from 1 to 6 + GlobalData.officialDone, because the upper
                // bound is exclusive. KnownPotionsRogue is indexed from 0, hence num12 - 1.
                int num12 = Random.Range(1, 7 + GlobalData.officialDone);
                // An unidentified potion spawns the generic DropPotion0 prefab. The data string
                // still stores the real id, so identity is kept for later.
                if (!GlobalData.KnownPotionsRogue[num12 - 1])
                {
                    objectsLayer[x, y] = Instantiate(Resources.Load("Prefabs/Drop/DropPotion0"), base.transform.position, base.transform.rotation) as GameObject;
                }
                else
                {
                    objectsLayer[x, y] =
                        Instantiate(Resources.Load("Prefabs/Drop/DropPotion" + num12), base.transform.position,
                            base.transform.rotation) as GameObject;
                }

                objectsLayer[x,y].transform.position = new Vector3(x * 64f, y * 64f, GlobalData.calcZ(x, y) + 1f);
                LevelData.dataObjectsLayer[x,y] = "ITEM-25-" + num12 + "-0-0-0-0-0";
                world.MarkPosition(new Point3D(x, y, 0), true);
                return;
            }

            // Scroll ids are 1 to 30. Like potions, unidentified scrolls show DropScroll0 but are
            // saved under their real id.
            int num13 = Random.Range(1, 31);
            if (!GlobalData.KnownScrollsRogue[num13 - 1])
            {
                objectsLayer[x, y] = Instantiate(Resources.Load("Prefabs/Drop/DropScroll0"), base.transform.position, base.transform.rotation) as GameObject;
            }
            else
            {
                objectsLayer[x, y] =
                    Instantiate(Resources.Load("Prefabs/Drop/DropScroll" + num13), base.transform.position,
                        base.transform.rotation) as GameObject;
            }

            objectsLayer[x,y].transform.position = new Vector3(x * 64f, y * 64f, GlobalData.calcZ(x, y) + 1f);
            LevelData.dataObjectsLayer[x,y] = "ITEM-26-" + num13 + "-0-0-0-0-0";
            world.MarkPosition(new Point3D(x, y, 0), true);
        }
    }

    /// <summary>
    /// Shakes the player's sprite when hit, but only if animations are enabled and the target
    /// exists.
    /// </summary>
    private void AnimeHit(GameObject target)
    {
        if (GlobalData.ShowAnim && target != null)
        {
            // DOTween.Complete on the id ends any shake still running first. This way a fast
            // second hit does not stack two punches or leave the sprite offset or scaled.
            DOTween.Complete("HitPlayer");
            target.transform.DOPunchPosition(new Vector3(4f, -10f, 0f), 0.4f, 50, 1f, false).SetId("HitPlayer");
            target.transform.DOPunchScale(new Vector3(0.1f, 0.2f, 0f), 0.4f, 50, 1f).SetId("HitPlayer");
        }
    }

    /// <summary>
    /// Same shake as AnimeHit, but tagged "HitMob". Completing the mob's tweens therefore never
    /// cuts short the player's, and the reverse holds too.
    /// </summary>
    private void AnimeHitMob(GameObject target)
    {
        if (GlobalData.ShowAnim && target != null)
        {
            DOTween.Complete("HitMob");
            target.transform.DOPunchPosition(new Vector3(4f, -10f, 0f), 0.4f, 50, 1f, false).SetId("HitMob");
            target.transform.DOPunchScale(new Vector3(0.1f, 0.2f, 0f), 0.4f, 50, 1f).SetId("HitMob");
        }
    }

    /// <summary>
    /// Saves the current run and reloads the DungeonBoardRogue scene from that save point.
    /// Inventory text, epic positions and damaged mobs are prepared before SavePointRogue is
    /// called.
    /// </summary>
    public void ShowAllTraps()
    {
        InventoryROGUE.Instance.ConvertInventoryToText();
        WhereAreMyEpics();
        PlaceDamagedMobs();
        SaveLevel.SavePointRogue();
        // These flags are set before LoadPointRogue, PrepReload and the scene load, so the reload
        // treats this as a return to a save point rather than a new game or the next level.
        // MOB_LIFE is zeroed.
        GlobalData.ExistSavePointROGUE = true;
        GlobalData.newRogueGame = false;
        GlobalData.nextRogueLevel = false;
        GlobalData.loadbackRogue = true;
        GlobalData.MOB_LIFE = 0;
        GlobalData.ReloadSavePointROGUE = true;
        GlobalData.reloadBoard = true;
        LoadLevelo.LoadPointRogue();
        PrepReload();
        SaveLevel.SavePlayerPrefs();
        LoadingTXT.SetActive(true);
        // The scene load comes last, after player prefs are saved and the loading text is shown.
        Application.LoadLevel("DungeonBoardRogue");
    }

    /// <summary>
    /// An equipment power can only fire once GlobalData.weaponCharge is at least 3. A charge of 2
    /// is refused with the "FireOff" sound.
    /// </summary>
    public void UseWeapon()
    {
        bool flag = false;
        if (GlobalData.weaponCharge < 3)
        {
            flag = true;
        }

        // While cantRun is true, power ids -2, 1 and 8 are refused even at full charge.
        if (cantRun && (GlobalData.weaponPower == -2 || GlobalData.weaponPower == 1 || GlobalData.weaponPower == 8))
        {
            flag = true;
        }

        if (!flag)
        {
            miniPower[0].SetActive(false);
            // Id -2 still goes to LaunchSpell2, but it leaves activePower unchanged.
            if (GlobalData.weaponPower != -2)
            {
                GlobalData.activePower = GlobalData.weaponPower;
            }

            LaunchSpell2(GlobalData.weaponPower, false);
            // Charge resets to 0 only after LaunchSpell2 has run, so the slot needs 3 more charges
            // before it can be used again.
            GlobalData.weaponCharge = 0;
            return;
        }
        AudioController.Play("FireOff");
    }

    /// <summary>
    /// Same rules as UseWeapon, applied to armorCharge, armorPower and mini icon 1.
    /// </summary>
    public void UseArmor()
    {
        bool flag = false;
        if (GlobalData.armorCharge < 3)
        {
            flag = true;
        }

        if (cantRun && (GlobalData.armorPower == -2 || GlobalData.armorPower == 1 || GlobalData.armorPower == 8))
        {
            flag = true;
        }

        if (!flag)
        {
            miniPower[1].SetActive(false);
            if (GlobalData.armorPower != -2)
            {
                GlobalData.activePower = GlobalData.armorPower;
            }

            LaunchSpell2(GlobalData.armorPower, false);
            GlobalData.armorCharge = 0;
            return;
        }
        AudioController.Play("FireOff");
    }

    /// <summary>
    /// Same rules as UseWeapon, applied to accessoryCharge, accessoryPower and mini icon 2.
    /// </summary>
    public void UseAccessory()
    {
        bool flag = false;
        if (GlobalData.accessoryCharge < 3)
        {
            flag = true;
        }

        if (cantRun && (GlobalData.accessoryPower == -2 || GlobalData.accessoryPower == 1 || GlobalData.accessoryPower == 8))
        {
            flag = true;
        }

        if (!flag)
        {
            miniPower[2].SetActive(false);
            if (GlobalData.accessoryPower != -2)
            {
                GlobalData.activePower = GlobalData.accessoryPower;
            }

            LaunchSpell2(GlobalData.accessoryPower, false);
            GlobalData.accessoryCharge = 0;
            return;
        }
        AudioController.Play("FireOff");
    }
}
