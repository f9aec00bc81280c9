/*
 * Resolves one dice roll of a fight and manages which dice set the player uses. CalcDice reads the
 * face-up values in diceFaceUp (slots 0 and 1 for the player's damage and effect dice, 2 and 3 for
 * the mob's). It looks each one up in the GameRPGData tables for the chosen die, turns the result
 * code into modif_ fields, sounds and stat changes, and then writes the attack and defense totals
 * into GlobalData. ChooseDice opens and closes the set chooser, and ChooseDiceSet commits a set,
 * reloads the dice textures through InitDicePlayer and saves. ChangeSpriteAttackedMob builds a
 * sprite name from the mob's type, zone and rank.
 */
using UnityEngine;
using DG.Tweening;

public partial class GameManagerRPG : MonoBehaviour
{
    /// <summary>
    /// Turns the four face-up values into modifiers and then recomputes totals, so the mob and
    /// player totals at the end always reflect this roll's modifiers. Every diceFaceUp entry it
    /// reads must be at least 1 and no wider than the table row, or the array lookup throws. The
    /// attack and defense modifiers are added to, not assigned, and this method never resets them,
    /// so their starting value is whatever they held before the call.
    /// </summary>
    void CalcDice()
    {
        // The row is the dieDamage of playerDice[GlobalData.diceChosen], and the column is the
        // face value minus one, so face 3 reads column 2. Codes 1 to 8 set modif_PlayerDamages in
        // steps from -80 up to 100. A code outside 1 to 10 matches no case and leaves
        // modif_PlayerDamages as it was.
        switch (GameRPGData.damageDice[GameRPGData.playerDice[GlobalData.diceChosen].dieDamage, diceFaceUp[0] - 1])
        {
            // A fumble plays only its own sound, with no attack sound and no pitch change.
            case 1:
                modif_PlayerDamages = -80;
                AudioController.Play("Fumble");
                break;
            case 2:
                modif_PlayerDamages = -20;
                // The sound key carries the class number, so class 2 plays "Attack2". The null
                // check skips the pitch change when Play returns no object.
                AudioObject sndAttack2 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (sndAttack2 != null)
                {
                    // Random.Range with int arguments excludes the upper bound, so this picks one
                    // of 21 values from -10 to 10 inclusive before TransformPitch converts it.
                    int randomPitch = Random.Range(-10, 11);
                    sndAttack2.audio.pitch = AudioObject.TransformPitch(randomPitch);
                }
                break;
            case 3:
                modif_PlayerDamages = -10;
                AudioObject sndAttack3 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (sndAttack3 != null)
                {
                    int randomPitch = Random.Range(-10, 11);
                    sndAttack3.audio.pitch = AudioObject.TransformPitch(randomPitch);
                }                
                break;
            case 4:
                modif_PlayerDamages = 0;
                AudioObject sndAttack4 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (sndAttack4 != null)
                {
                    int randomPitch = Random.Range(-10, 11);
                    sndAttack4.audio.pitch = AudioObject.TransformPitch(randomPitch);
                }                
                break;
            case 5:
                modif_PlayerDamages = 10;
                AudioObject sndAttack5 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (sndAttack5 != null)
                {
                    int randomPitch = Random.Range(-10, 11);
                    sndAttack5.audio.pitch = AudioObject.TransformPitch(randomPitch);
                }
                break;
            case 6:
                modif_PlayerDamages = 20;
                AudioObject sndAttack6 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (sndAttack6 != null)
                {
                    int randomPitch = Random.Range(-10, 11);
                    sndAttack6.audio.pitch = AudioObject.TransformPitch(randomPitch);
                }                
                break;
            case 7:
                modif_PlayerDamages = 50;
                AudioObject sndAttack7 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (sndAttack7 != null)
                {
                    int randomPitch = Random.Range(-10, 11);
                    sndAttack7.audio.pitch = AudioObject.TransformPitch(randomPitch);
                }                
                break;
            case 8:
                modif_PlayerDamages = 100;
                AudioObject sndAttack8 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (sndAttack8 != null)
                {
                    int randomPitch = Random.Range(-10, 11);
                    sndAttack8.audio.pitch = AudioObject.TransformPitch(randomPitch);
                }                
                break;
            case 9:
                // Code 9 is a parry with -40 damage and no attack sound. Code 10 combines the
                // parry flag with +20 damage and plays both the parry and attack sounds.
                modif_PlayerParade = true;
                modif_PlayerDamages = -40;
                AudioController.Play("Parry");
                break;
            case 10:
                modif_PlayerDamages = 20;
                modif_PlayerParade = true;
                AudioController.Play("Parry");
                AudioObject sndAttack10 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (sndAttack10 != null)
                {
                    int randomPitch = Random.Range(-10, 11);
                    sndAttack10.audio.pitch = AudioObject.TransformPitch(randomPitch);
                }
                break;
        }
        // The effect die uses the same lookup scheme with dieEffect as the row and diceFaceUp[1]
        // minus one as the column. Codes other than 1 to 40 do nothing here.
        switch (GameRPGData.effectDice[GameRPGData.playerDice[GlobalData.diceChosen].dieEffect, diceFaceUp[1] - 1])
        {
            case 1:
                // Because this is +=, a result stacks on the existing value. For example, a
                // previous +1 followed by another +1 gives 2, which the attack formula below turns
                // into +20%.
                modif_PlayerAttack += 1;
                break;
            case 2:
                modif_PlayerAttack -= 1;
                break;
            case 3:
                modif_PlayerDefense += 1;
                break;
            case 4:
                modif_PlayerDefense -= 1;
                break;
            case 5:
                modif_FirstStrike = true;
                break;
            case 6:
                // Gold is capped at 999. For example, 995 + 10 = 1005 is clamped to 999, so the
                // full bonus is not always received.
                GlobalData.PLAYER_GOLD += 10;
                if (GlobalData.PLAYER_GOLD > 999)
                    GlobalData.PLAYER_GOLD = 999;

                // The stats panel is refreshed after the clamp, so it shows the capped value.
                UIManagerRPG.Instance.UpdatePlayerStats();
                UIManagerRPG.Instance.ShowOverBonus(80);
                AudioController.Play("Coins");
                break;
            case 7:
                // Piety follows the same +10 and 999 cap as gold, with its own UI bonus and sound.
                GlobalData.PLAYER_PIETY += 10;
                if (GlobalData.PLAYER_PIETY > 999)
                    GlobalData.PLAYER_PIETY = 999;

                UIManagerRPG.Instance.UpdatePlayerStats();
                UIManagerRPG.Instance.ShowOverBonus(11);
                AudioController.Play("Benediction");
                break;
            case 8:
                modif_healinfight = true;
                break;
            case 9:
                // Adds 25% of current mana, rounded with Mathf.RoundToInt, which rounds halves to
                // even. For example, mana 30 gives 7.5, which rounds to 8, for 38. Mana 0 gains
                // nothing.
                GlobalData.PLAYER_MANA +=
                    Mathf.RoundToInt(GlobalData.PLAYER_MANA * 25f / 100f);

                // The clamp runs after the gain, so mana never ends above PLAYER_MANAMAX even when
                // the 25% would overshoot it.
                if (GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX)
                    GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;

                UIManagerRPG.Instance.UpdatePlayerStats();
                AudioController.Play("Mana");
                break;
            case 10:
                modif_PlayerSuperParade = true;
                break;
            case 11:
                // Codes 11 to 20 come in pairs, one per modif_PlayerVsType slot from 0 to 4: the
                // odd code sets +20 and the even code sets -20. These are plain assignments, so a
                // new result replaces an earlier one instead of stacking.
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
                // Codes 21 to 40 select power number code minus 20, so code 23 selects power 3 and
                // shows numberShowSpell[2]. ResetPower runs before the new power is set.
                // numberShowSpell needs at least 20 entries for code 40.
                ResetPower();
                GlobalData.activePower = 1;
                // The spell button is tinted white and the selected-spell sprite is switched to
                // the new power before the cast sound plays.
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower-1];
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
        // Mob dice are resolved only when mobAdvance is 0. Otherwise the mob modifiers and MOB_
        // totals keep their previous values.
        if (mobAdvance == 0)
        {
            // The mob uses the same damageDice table as the player, with its row taken from
            // mobDice[mobDiceChosen] and its face from slot 2. Only codes 7, 8 and 10 play "Roar",
            // and codes 9 and 10 play "Parry".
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
            // The mob effect switch handles only codes 1 to 4, 8, 10 and 41 to 50. Gold, piety,
            // mana, first strike and power codes do nothing for a mob.
            switch (GameRPGData.effectDice[GameRPGData.mobDice[mobDiceChosen].dieEffect, diceFaceUp[3] - 1])
            {
                case 1:
                    modif_MobAttack += 1;
                    break;
                case 2:
                    modif_MobAttack -= 1;
                    break;
                case 3:
                    modif_MobDefense += 1;
                    break;
                case 4:
                    modif_MobDefense -= 1;
                    break;
                case 8:
                    modif_healinfightMob = true;
                    break;
                case 10:
                    modif_MobSuperParade = true;
                    break;
                // Codes 41 to 50 fill modif_MobVsType with the same odd +20 and even -20 pairing
                // that codes 11 to 20 use for the player.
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
        // The base is attack plus equipment bonus, and each point of bonus plus modifier adds 10%
        // of that base. For example, base 20, bonus 1 and modifier 1 give 20 + 20 × 20 / 100 = 24.
        // The result stays a float and is not rounded.
        float playerAttack = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + (((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * ((GlobalData.PLAYER_ATTACK_BONUS + modif_PlayerAttack) * 10f) / 100f));
        // When MOB_TYPE is 1, vsELEMENTS is added as a flat amount after the percentage step, so
        // it is not scaled by the bonus.
        if (GlobalData.MOB_TYPE == 1)
        {
            playerAttack += GlobalData.vsELEMENTS;
        }
        GlobalData.PLAYER_ATTACK_TOTAL = playerAttack;
        // Defense uses the same formula as attack, with its own base, equipment bonus and
        // modifier, and no mob-type term.
        float playerDefense = (GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP + (((GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP) * ((GlobalData.PLAYER_DEFENSE_BONUS + modif_PlayerDefense) * 10f) / 100f)));
        GlobalData.PLAYER_DEFENSE_TOTAL = playerDefense;
        if (mobAdvance == 0)
        {
            // The mob formula has no equipment term and rounds the result. For example, defense
            // 15, bonus 0 and modifier -1 give 15 - 1.5 = 13.5, which RoundToInt turns into 14.
            int mobDefense = Mathf.RoundToInt(GlobalData.MOB_DEFENSE + ((GlobalData.MOB_DEFENSE * ((GlobalData.MOB_DEFENSE_BONUS + modif_MobDefense) * 10f) / 100f)));
            GlobalData.MOB_DEFENSE_TOTAL = mobDefense;
            int mobAttack = Mathf.RoundToInt(GlobalData.MOB_ATTACK + ((GlobalData.MOB_ATTACK * ((GlobalData.MOB_ATTACK_BONUS + modif_MobAttack) * 10f) / 100f)));
            GlobalData.MOB_ATTACK_TOTAL = mobAttack;
        }
    }

    /// <summary>
    /// Builds the sprite name from zone, mob type and rank, then applies it from the given
    /// collection. For example, zone 2, type 0, rank 3 with VOID set gives "Zone2-Basic3Alt". Types
    /// 6 and 7 drop the rank, types 8 and 9 repeat the zone number in place of the rank and ignore
    /// VOID, and type 10 uses the fourth field of the map cell. Any other type leaves the name
    /// empty when it is passed to SetSprite.
    /// </summary>
    void ChangeSpriteAttackedMob(tk2dSpriteCollectionData dataSprite)
    {
        char[] charSeparator = new char[] { '-' };
        // The map cell at the mob's location is split on '-' for every type, so the cell must not
        // be null. Only the NPC branch reads the result, and that branch needs at least four
        // parts.
        string[] mobData = LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY].Split(charSeparator);
        string animation = string.Empty;
        string strOrbVoid = string.Empty;
        // The "Alt" suffix is appended only by the branches for types 0 to 7.
        if (GlobalData.VOID)
        {
            strOrbVoid = "Alt";
        }
        if (GlobalData.MOB_TYPE == 0)
        {
            animation = "Zone" + GlobalData.DUNGEON_ZONE + "-Basic" + GlobalData.MOB_RANK + strOrbVoid;
        }
        else if (GlobalData.MOB_TYPE == 1)
        {
            animation = "Zone" + GlobalData.DUNGEON_ZONE + "-Elemental" + GlobalData.MOB_RANK + strOrbVoid;
        }
        else if (GlobalData.MOB_TYPE == 2)
        {
            animation = "Zone" + GlobalData.DUNGEON_ZONE + "-Vampiric" + GlobalData.MOB_RANK + strOrbVoid;
        }
        else if (GlobalData.MOB_TYPE == 3)
        {
            animation = "Zone" + GlobalData.DUNGEON_ZONE + "-Magical" + GlobalData.MOB_RANK + strOrbVoid;
        }
        else if (GlobalData.MOB_TYPE == 4)
        {
            animation = "Zone" + GlobalData.DUNGEON_ZONE + "-Poisonous" + GlobalData.MOB_RANK + strOrbVoid;
        }
        else if (GlobalData.MOB_TYPE == 5)
        {
            animation = "Zone" + GlobalData.DUNGEON_ZONE + "-Undead" + GlobalData.MOB_RANK + strOrbVoid;
        }
        else if (GlobalData.MOB_TYPE == 6)
        {
            animation = "Zone" + GlobalData.DUNGEON_ZONE + "-Hidden1" + strOrbVoid;
        }
        else if (GlobalData.MOB_TYPE == 7)
        {
            animation = "Zone" + GlobalData.DUNGEON_ZONE + "-Hidden2" + strOrbVoid;
        }
        else if (GlobalData.MOB_TYPE == 8)
        {
            animation = "Zone" + GlobalData.DUNGEON_ZONE + "-Dragon" + GlobalData.DUNGEON_ZONE;
        }
        else if (GlobalData.MOB_TYPE == 9)
        {
            animation = "Zone" + GlobalData.DUNGEON_ZONE + "-Demon" + GlobalData.DUNGEON_ZONE;
        }
        else if (GlobalData.MOB_TYPE == 10)
        {
            animation = "NPC" + mobData[3];
        }
        mobFigure.GetComponent<tk2dSprite>().SetSprite(dataSprite, animation);
    }

    /// <summary>
    /// Swaps the textures on the four dice for the current selection. Dice 0 and 1 take the
    /// player's damage and effect materials, and dice 2 and 3 take the mob's. The player die index
    /// comes from playerDiceSet[setDiceChosen, PLAYER_CLASSNUM], so setDiceChosen must be set
    /// before this runs, as ChooseDiceSet does.
    /// </summary>
    void InitDicePlayer()
    {
        text1 = dice[0].renderer.material.mainTexture;
        text2 = dice[1].renderer.material.mainTexture;
        text3 = dice[2].renderer.material.mainTexture;
        text4 = dice[3].renderer.material.mainTexture;
        // The old textures are captured first and then unloaded with Resources.UnloadAsset before
        // the new ones are loaded, so the previous set does not stay in memory alongside the new
        // one.
        Resources.UnloadAsset(text1);
        Resources.UnloadAsset(text2);
        Resources.UnloadAsset(text3);
        Resources.UnloadAsset(text4);
        // Each path is "Textures/" plus the die's material name. The as cast yields null when the
        // load returns nothing or a non-Texture asset, and that null is then assigned to the die.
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
    /// Toggles the dice-set chooser. It is refused, with the "NotGood" sound, when cantHitKey is
    /// set or another question is open. The exception is when choosingSet is already true, so the
    /// chooser's own open state never blocks closing it.
    /// </summary>
    public void ChooseDice()
    {
        if (!cantHitKey && (!GlobalData.questionAsk || choosingSet))
        {
            AudioController.Play("Toggle");
            if (!choosingSet)
            {
                // Opening claims questionAsk, which blocks other prompts that check it, and shows
                // both set options. The chest is shown only outside a fight.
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
                // Closing hides the dice preview, both options and the chest, and releases
                // questionAsk without changing the chosen set.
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
    /// Commits a set choice. A number of 2 selects set index 1, and any other value selects set
    /// index 0. Both branches then run the same steps.
    /// </summary>
    void ChooseDiceSet(int number)
    {
        fondShowDice.SetActive(false);
        if (number == 2)
        {
            choosingSet = false;
            // setDiceChosen and diceChosen are updated before InitDicePlayer, because that method
            // reads setDiceChosen to pick the textures and CalcDice reads diceChosen for the table
            // row.
            GlobalData.setDiceChosen = 1;
            GlobalData.diceChosen = GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM];
            InitDicePlayer();
            // The rarity coloring is skipped while cantRun is set, but the textures are still
            // swapped.
            if (!cantRun)
            {
                ColorRarityPlayer();
            }
            set1.SetActive(false);
            set2.SetActive(false);
            chest.SetActive(false);
            GlobalData.questionAsk = false;
            AudioController.Play("Click");
            // The choice is saved after the UI is closed and questionAsk is released, so the
            // stored set matches what the dice now show.
            SaveLevel.SavePlayerPrefs();
        }
        else
        {
            choosingSet = false;
            GlobalData.setDiceChosen = 0;
            GlobalData.diceChosen = GlobalData.playerDiceSet[0, GlobalData.PLAYER_CLASSNUM];
            InitDicePlayer();
            if (!cantRun)
            {
                ColorRarityPlayer();
            }
            set1.SetActive(false);
            set2.SetActive(false);
            chest.SetActive(false);
            GlobalData.questionAsk = false;
            AudioController.Play("Click");
            SaveLevel.SavePlayerPrefs();
        }
    }
}
