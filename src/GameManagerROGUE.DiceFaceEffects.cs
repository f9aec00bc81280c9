/*
 * Turns the four rolled dice faces into combat modifiers for the player and the mob, then
 * recomputes attack and defense totals, and also handles the dice-set chooser, the dice textures
 * and the attacked mob's sprite. ChooseDice opens or closes the chooser, and ChooseDiceSet writes
 * GlobalData.setDiceChosen and GlobalData.diceChosen, then calls InitDicePlayer to swap textures
 * and saves prefs. CalcDice later reads GlobalData.diceChosen and mobDiceChosen to look up face
 * codes in GameRPGData.damageDice and GameRPGData.effectDice. The methods share state through the
 * modif_* fields of this class and the static GlobalData values, so a die must be chosen before
 * its faces are calculated.
 */
using System.Timers;
using UnityEngine;

public partial class GameManagerROGUE : MonoBehaviour
{
    /// <summary>
    /// Reads diceFaceUp as four 1-based faces: index 0 is player damage, 1 player effect, 2 mob
    /// damage and 3 mob effect. Each face is mapped through a table to a code, and a switch applies
    /// that code; codes with no matching case change nothing. Damage codes overwrite the damage
    /// modifier, while attack and defense effect codes add to the current modifier. After the
    /// switches, the player totals are always recomputed, and the mob totals only when mobAdvance
    /// is 0.
    /// </summary>
    void CalcDice()
    {
        // The table row is the chosen die's dieDamage and the column is the face minus one, so a
        // face of 3 on a die with dieDamage 2 reads damageDice[2, 2]. A face of 0 would give
        // column -1.
        switch (GameRPGData.damageDice[GameRPGData.playerDice[GlobalData.diceChosen].dieDamage, diceFaceUp[0] - 1])
        {
            // Damage codes 1 to 8 rise from -80 to +100 (-80, -20, -10, 0, 10, 20, 50, 100). Only
            // code 1 plays the fumble sound instead of the class attack sound.
            case 1:
                modif_PlayerDamages = -80;
                AudioController.Play("Fumble");
                break;
            case 2:
                modif_PlayerDamages = -20;
                // The attack sound name is "Attack" followed by the class number. Random.Range
                // with int arguments excludes the upper bound, so R lies between -10 and 10
                // inclusive, and TransformPitch's result becomes the clip pitch.
                AudioObject AO = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                // Play can return null here, and the pitch is only changed when an AudioObject
                // came back. The same guard is repeated in every attack case below.
                if (AO != null)
                {
                    int R = UnityEngine.Random.Range(-10, 11);
                    AO.audio.pitch = AudioObject.TransformPitch(R);
                }
                break;
            case 3:
                modif_PlayerDamages = -10;
                AudioObject AO2 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (AO2 != null)
                {
                    int R2 = UnityEngine.Random.Range(-10, 11);
                    AO2.audio.pitch = AudioObject.TransformPitch(R2);
                }
                break;
            case 4:
                modif_PlayerDamages = 0;
                AudioObject AO3 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (AO3 != null)
                {
                    int R3 = UnityEngine.Random.Range(-10, 11);
                    AO3.audio.pitch = AudioObject.TransformPitch(R3);
                }
                break;
            case 5:
                modif_PlayerDamages = 10;
                AudioObject AO4 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (AO4 != null)
                {
                    int R4 = UnityEngine.Random.Range(-10, 11);
                    AO4.audio.pitch = AudioObject.TransformPitch(R4);
                }
                break;
            case 6:
                modif_PlayerDamages = 20;
                AudioObject AO5 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (AO5 != null)
                {
                    int R5 = UnityEngine.Random.Range(-10, 11);
                    AO5.audio.pitch = AudioObject.TransformPitch(R5);
                }
                break;
            case 7:
                modif_PlayerDamages = 50;
                AudioObject AO6 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (AO6 != null)
                {
                    int R6 = UnityEngine.Random.Range(-10, 11);
                    AO6.audio.pitch = AudioObject.TransformPitch(R6);
                }
                break;
            case 8:
                modif_PlayerDamages = 100;
                AudioObject AO7 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (AO7 != null)
                {
                    int R7 = UnityEngine.Random.Range(-10, 11);
                    AO7.audio.pitch = AudioObject.TransformPitch(R7);
                }
                break;
            case 9:
                // Code 9 sets the parry flag together with a -40 damage modifier. Code 10 also
                // sets it, but with +20 damage, and plays both the parry and attack sounds.
                modif_PlayerParade = true;
                modif_PlayerDamages = -40;
                AudioController.Play("Parry");
                break;
            case 10:
                modif_PlayerDamages = 20;
                modif_PlayerParade = true;
                AudioController.Play("Parry");
                AudioObject AO8 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (AO8 != null)
                {
                    int R8 = UnityEngine.Random.Range(-10, 11);
                    AO8.audio.pitch = AudioObject.TransformPitch(R8);
                }
                break;
        }

        // The effect face is looked up the same way: row dieEffect of the chosen player die,
        // column diceFaceUp[1] minus one.
        switch (GameRPGData.effectDice[GameRPGData.playerDice[GlobalData.diceChosen].dieEffect, diceFaceUp[1] - 1])
        {
            case 1:
                // Codes 1 to 4 change the attack or defense modifier by one step. Each step is
                // worth 10% in the total formulas at the end of this method, and because the step
                // is added rather than assigned, it stacks with whatever value the field already
                // holds.
                modif_PlayerAttack = modif_PlayerAttack + 1;
                break;
            case 2:
                modif_PlayerAttack = modif_PlayerAttack - 1;
                break;
            case 3:
                modif_PlayerDefense = modif_PlayerDefense + 1;
                break;
            case 4:
                modif_PlayerDefense = modif_PlayerDefense - 1;
                break;
            case 5:
                modif_FirstStrike = true;
                break;
            case 6:
                // Gold is capped at 999 after the gain. For example, 995 becomes 1005 and is then
                // clamped to 999.
                GlobalData.PLAYER_GOLD += 10;
                if (GlobalData.PLAYER_GOLD > 999)
                    GlobalData.PLAYER_GOLD = 999;
                // The stats display is refreshed right after the value changes so the capped
                // amount is what gets shown.
                UIManagerROGUE.Instance.UpdatePlayerStats();
                UIManagerROGUE.Instance.ShowOverBonus(80);
                AudioController.Play("Coins");
                break;
            case 7:
                // Piety follows the same rule as gold: +10, then clamped to 999.
                GlobalData.PLAYER_PIETY += 10;
                if (GlobalData.PLAYER_PIETY > 999)
                    GlobalData.PLAYER_PIETY = 999;
                UIManagerROGUE.Instance.UpdatePlayerStats();
                UIManagerROGUE.Instance.ShowOverBonus(11);
                AudioController.Play("Benediction");
                break;
            case 8:
                modif_healinfight = true;
                break;
            case 9:
                // Mana grows by 25% of its current value, rounded to an int, and is then capped at
                // PLAYER_MANAMAX. For example, 40 mana gains 10 and becomes 50, but with a maximum
                // of 45 it ends at 45. Zero mana stays zero.
                GlobalData.PLAYER_MANA += Mathf.RoundToInt(GlobalData.PLAYER_MANA * 25f / 100f);
                if (GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX)
                    GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
                UIManagerROGUE.Instance.UpdatePlayerStats();
                AudioController.Play("Mana");
                break;
            case 10:
                modif_PlayerSuperParade = true;
                break;
            case 11:
                // Codes 11 to 20 come in pairs per type index: the type index is (code - 11) / 2,
                // odd codes set +20 and even codes set -20. These assignments replace any earlier
                // value.
                modif_PlayerVsType[0] = 20;
                break;
            case 12:
                modif_PlayerVsType[0] = -20;
                break;
            case 13:
                modif_PlayerVsType[1] = 20;
                break;
            case 14:
                modif_PlayerVsType[1] = -20;
                break;
            case 15:
                modif_PlayerVsType[2] = 20;
                break;
            case 16:
                modif_PlayerVsType[2] = -20;
                break;
            case 17:
                modif_PlayerVsType[3] = 20;
                break;
            case 18:
                modif_PlayerVsType[3] = -20;
                break;
            case 19:
                modif_PlayerVsType[4] = 20;
                break;
            case 20:
                modif_PlayerVsType[4] = -20;
                break;
            case 21:
                // Codes 21 to 40 activate power number code - 20, so code 21 gives power 1 and
                // code 40 gives power 20. ResetPower runs first, then the spell button is tinted
                // white and the shown sprite is taken from numberShowSpell at activePower - 1.
                // That means numberShowSpell needs 20 entries for code 40.
                ResetPower();
                GlobalData.activePower = 1;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 22:
                ResetPower();
                GlobalData.activePower = 2;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 23:
                ResetPower();
                GlobalData.activePower = 3;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 24:
                ResetPower();
                GlobalData.activePower = 4;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 25:
                ResetPower();
                GlobalData.activePower = 5;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 26:
                ResetPower();
                GlobalData.activePower = 6;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 27:
                ResetPower();
                GlobalData.activePower = 7;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 28:
                ResetPower();
                GlobalData.activePower = 8;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 29:
                ResetPower();
                GlobalData.activePower = 9;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 30:
                ResetPower();
                GlobalData.activePower = 10;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 31:
                ResetPower();
                GlobalData.activePower = 11;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 32:
                ResetPower();
                GlobalData.activePower = 12;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 33:
                ResetPower();
                GlobalData.activePower = 13;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 34:
                ResetPower();
                GlobalData.activePower = 14;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 35:
                ResetPower();
                GlobalData.activePower = 15;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 36:
                ResetPower();
                GlobalData.activePower = 16;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 37:
                ResetPower();
                GlobalData.activePower = 17;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 38:
                ResetPower();
                GlobalData.activePower = 18;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 39:
                ResetPower();
                GlobalData.activePower = 19;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
            case 40:
                ResetPower();
                GlobalData.activePower = 20;
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
                AudioController.Play("CastSpell");
                break;
        }

        //MOB
        if (mobAdvance == 0)
        {
            // Mob faces are only applied when mobAdvance is 0; otherwise the mob modifiers keep
            // their previous values. The mob uses the same damage values as the player, but its
            // sounds differ: Roar plays on codes 7, 8 and 10.
            switch (GameRPGData.damageDice[GameRPGData.mobDice[mobDiceChosen].dieDamage, diceFaceUp[2] - 1])
            {
                case 1:
                    modif_MobDamages = -80;
                    break;
                case 2:
                    modif_MobDamages = -20;
                    break;
                case 3:
                    modif_MobDamages = -10;
                    break;
                case 4:
                    modif_MobDamages = 0;
                    break;
                case 5:
                    modif_MobDamages = 10;
                    break;
                case 6:
                    modif_MobDamages = 20;
                    break;
                case 7:
                    modif_MobDamages = 50;
                    AudioController.Play("Roar");
                    break;
                case 8:
                    modif_MobDamages = 100;
                    AudioController.Play("Roar");
                    break;
                case 9:
                    modif_MobParade = true;
                    modif_MobDamages = -40;
                    AudioController.Play("Parry");
                    break;
                case 10:
                    modif_MobDamages = 20;
                    modif_MobParade = true;
                    AudioController.Play("Parry");
                    AudioController.Play("Roar");
                    break;
            }

            // The mob effect switch handles only codes 1 to 4, 8, 10 and 41 to 50. Any other code,
            // such as the gold, mana or power codes, does nothing for the mob. For codes 41 to 50,
            // the type index is (code - 41) / 2, odd codes set +20 and even codes set -20.
            switch (GameRPGData.effectDice[GameRPGData.mobDice[mobDiceChosen].dieEffect, diceFaceUp[3] - 1])
            {
                case 1:
                    modif_MobAttack = modif_MobAttack + 1;
                    break;
                case 2:
                    modif_MobAttack = modif_MobAttack - 1;
                    break;
                case 3:
                    modif_MobDefense = modif_MobDefense + 1;
                    break;
                case 4:
                    modif_MobDefense = modif_MobDefense - 1;
                    break;
                case 8:
                    modif_healinfightMob = true;
                    break;
                case 10:
                    modif_MobSuperParade = true;
                    break;
                case 41:
                    modif_MobVsType[0] = 20;
                    break;
                case 42:
                    modif_MobVsType[0] = -20;
                    break;
                case 43:
                    modif_MobVsType[1] = 20;
                    break;
                case 44:
                    modif_MobVsType[1] = -20;
                    break;
                case 45:
                    modif_MobVsType[2] = 20;
                    break;
                case 46:
                    modif_MobVsType[2] = -20;
                    break;
                case 47:
                    modif_MobVsType[3] = 20;
                    break;
                case 48:
                    modif_MobVsType[3] = -20;
                    break;
                case 49:
                    modif_MobVsType[4] = 20;
                    break;
                case 50:
                    modif_MobVsType[4] = -20;
                    break;
            }

        }

        // The base is PLAYER_ATTACK plus equipment, and the percentage is (PLAYER_ATTACK_BONUS +
        // modif_PlayerAttack) × 10. For example, attack 10, equipment 5, bonus 1 and modifier 1
        // give 15 + 15 × 20 / 100 = 18. A negative sum lowers the total.
        float tempATK = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + ((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * ((GlobalData.PLAYER_ATTACK_BONUS + modif_PlayerAttack) * 10f) / 100f);
        // vsELEMENTS is added after the percentage step, so it is a flat amount that the bonus
        // does not scale.
        if (GlobalData.MOB_TYPE == 1) // POURFENDEUR ELEMENTAIRES
            tempATK += GlobalData.vsELEMENTS;

        GlobalData.PLAYER_ATTACK_TOTAL = tempATK;

        // Defense uses the same percentage formula as attack, with no mob-type bonus, and is
        // stored as an unrounded float.
        float tempDEF = GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP + ((GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP) * ((GlobalData.PLAYER_DEFENSE_BONUS + modif_PlayerDefense) * 10f) / 100f);
        GlobalData.PLAYER_DEFENSE_TOTAL = tempDEF;

        if (mobAdvance == 0)
        {
            // Mob totals use no equipment term and are rounded to int. For example, defense 12
            // with bonus 0 and modifier -1 gives 12 - 1.2 = 10.8, which rounds to 11.
            int tempMobDEF = Mathf.RoundToInt(GlobalData.MOB_DEFENSE + (GlobalData.MOB_DEFENSE * ((GlobalData.MOB_DEFENSE_BONUS + modif_MobDefense) * 10f) / 100f));
            GlobalData.MOB_DEFENSE_TOTAL = tempMobDEF;

            int tempMobAttack = Mathf.RoundToInt(GlobalData.MOB_ATTACK + (GlobalData.MOB_ATTACK * ((GlobalData.MOB_ATTACK_BONUS + modif_MobAttack) * 10f) / 100f));
            GlobalData.MOB_ATTACK_TOTAL = tempMobAttack;
        }
    }

    /// <summary>
    /// Builds a sprite name from the mob's zone, type, rank and the VOID flag, then sets that
    /// sprite from the given collection on mobFigure. For example, zone 2, type 1, rank 3 with VOID
    /// set gives "Zone2-Elemental3Alt".
    /// </summary>
    void ChangeSpriteAttackedMob(tk2dSpriteCollectionData dataSprite)
    {
        char[] MyChar = { '-' };
        // The object string at the mob's map cell is split on '-'. Only type 10 reads the result,
        // and it needs at least four parts for lineArray[3].
        string[] lineArray = LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY].Split(MyChar);

        string name = string.Empty;
        string altVoid = string.Empty;
        if (GlobalData.VOID)
        {
            altVoid = "Alt";
        }

        if (GlobalData.MOB_TYPE == 0)
        {
            name = "Zone" + GlobalData.MOB_ZONE + "-Basic" + GlobalData.MOB_RANK + altVoid;
        }
        else if (GlobalData.MOB_TYPE == 1)
        {
            name = "Zone" + GlobalData.MOB_ZONE + "-Elemental" + GlobalData.MOB_RANK + altVoid;
        }
        else if (GlobalData.MOB_TYPE == 2)
        {
            name = "Zone" + GlobalData.MOB_ZONE + "-Vampiric" + GlobalData.MOB_RANK + altVoid;
        }
        else if (GlobalData.MOB_TYPE == 3)
        {
            name = "Zone" + GlobalData.MOB_ZONE + "-Magical" + GlobalData.MOB_RANK + altVoid;
        }
        else if (GlobalData.MOB_TYPE == 4)
        {
            name = "Zone" + GlobalData.MOB_ZONE + "-Poisonous" + GlobalData.MOB_RANK + altVoid;
        }
        else if (GlobalData.MOB_TYPE == 5)
        {
            name = "Zone" + GlobalData.MOB_ZONE + "-Undead" + GlobalData.MOB_RANK + altVoid;
        }
        else if (GlobalData.MOB_TYPE == 6)
        {
            // Types 6 and 7 leave the rank out of the name but still take the Alt suffix.
            name = "Zone" + GlobalData.MOB_ZONE + "-Hidden1" + altVoid;
        }
        else if (GlobalData.MOB_TYPE == 7)
        {
            name = "Zone" + GlobalData.MOB_ZONE + "-Hidden2" + altVoid;
        }
        else if (GlobalData.MOB_TYPE == 8)//Dragon
        {
            // Dragon and demon names repeat the zone number in place of the rank and never take
            // the Alt suffix.
            name = "Zone" + GlobalData.MOB_ZONE + "-Dragon" + GlobalData.MOB_ZONE;
        }
        else if (GlobalData.MOB_TYPE == 9) //Demon
        {
            name = "Zone" + GlobalData.MOB_ZONE + "-Demon" + GlobalData.MOB_ZONE;
        }
        else if (GlobalData.MOB_TYPE == 10)//PNJ
        {
            // A type outside 0 to 10 leaves name empty, and that empty name is still passed to
            // SetSprite.
            name = "NPC" + lineArray[3];
        }

        mobFigure.SetSprite(dataSprite, name);
    }

    /// <summary>
    /// Swaps the textures of the four dice: index 0 is player damage, 1 player effect, 2 mob damage
    /// and 3 mob effect. The player textures come from playerDiceSet[setDiceChosen,
    /// PLAYER_CLASSNUM], not from diceChosen, so both must point to the same die, as ChooseDiceSet
    /// arranges. mobDiceChosen must already be set for the mob dice.
    /// </summary>
    void InitDicePlayer()
    {
        text1 = dice[0].renderer.material.mainTexture;
        text2 = dice[1].renderer.material.mainTexture;
        text3 = dice[2].renderer.material.mainTexture;
        text4 = dice[3].renderer.material.mainTexture;
        // The textures currently on the dice are unloaded before the new ones are loaded from the
        // "Textures/" resource folder and assigned.
        Resources.UnloadAsset(text1);
        Resources.UnloadAsset(text2);
        Resources.UnloadAsset(text3);
        Resources.UnloadAsset(text4);
        text1 = Resources.Load("Textures/" + GameRPGData.playerDice[GlobalData.playerDiceSet[GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM]].materialDamage) as Texture;
        text2 = Resources.Load("Textures/" + GameRPGData.playerDice[GlobalData.playerDiceSet[GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM]].materialEffect) as Texture;
        text3 = Resources.Load("Textures/" + GameRPGData.mobDice[mobDiceChosen].materialDamage) as Texture;
        text4 = Resources.Load("Textures/" + GameRPGData.mobDice[mobDiceChosen].materialEffect) as Texture;
        dice[0].renderer.material.mainTexture = text1;
        dice[1].renderer.material.mainTexture = text2;
        dice[2].renderer.material.mainTexture = text3;
        dice[3].renderer.material.mainTexture = text4;
    }

    /// <summary>
    /// Opens or closes the dice-set chooser. A press is accepted only when cantHitKey is false and
    /// either no question is pending or this chooser is the one already open, which lets it close
    /// itself. Opening shows both sets, and the chest only outside a fight; closing hides
    /// everything and clears questionAsk. A blocked press plays the NotGood sound.
    /// </summary>
    public void ChooseDice()
    {
        if (!cantHitKey && (!GlobalData.questionAsk || choosingSet))
        {
            AudioController.Play("Toggle");
            if (!choosingSet)
            {
                GlobalData.questionAsk = true;
                choosingSet = true;
                set1.SetActive(true);
                set2.SetActive(true);
                if (!inFight)
                {
                    chest.SetActive(true);
                }
            }
            else
            {
                fondShowDice.SetActive(false);
                GlobalData.questionAsk = false;
                choosingSet = false;
                set1.SetActive(false);
                set2.SetActive(false);
                chest.SetActive(false);
            }
        }
        else
        {
            AudioController.Play("NotGood");
        }
    }

    /// <summary>
    /// A number of 2 selects row 1 of playerDiceSet, and any other number selects row 0. The set
    /// and die indexes are written before InitDicePlayer, because that method loads textures from
    /// them. After that, the chooser is hidden, questionAsk is cleared and prefs are saved. The
    /// method does not check whether the chooser was open.
    /// </summary>
    void ChooseDiceSet(int number)
    {
        fondShowDice.SetActive(false);
        if (number == 2)
        {
            choosingSet = false;
            GlobalData.setDiceChosen = 1;
            GlobalData.diceChosen = GlobalData.playerDiceSet[1, GlobalData.PLAYER_CLASSNUM];
            InitDicePlayer();
            // ColorRarityPlayer is skipped whenever cantRun is true.
            if (!cantRun)
                ColorRarityPlayer();
            set1.SetActive(false);
            set2.SetActive(false);
            chest.SetActive(false);
            GlobalData.questionAsk = false;
            AudioController.Play("Click");
            // Prefs are saved only after the new set and die indexes have been written.
            SaveLevel.SavePlayerPrefs();
        }
        else
        {
            choosingSet = false;
            GlobalData.setDiceChosen = 0;
            GlobalData.diceChosen = GlobalData.playerDiceSet[0, GlobalData.PLAYER_CLASSNUM];
            InitDicePlayer();
            if (!cantRun)
                ColorRarityPlayer();
            set1.SetActive(false);
            set2.SetActive(false);
            chest.SetActive(false);
            GlobalData.questionAsk = false;
            AudioController.Play("Click");
            SaveLevel.SavePlayerPrefs();
        }
    }
}
