/*
 * Turns the faces rolled on four dice into combat modifiers, picks the sprite for the mob being
 * fought, and runs the screen where the player picks a dice set. CalcDice reads diceFaceUp[0..3]:
 * the first two are the player's damage and effect dice, the last two the mob's. It looks each
 * face up in the GameRPGData damage and effect tables, writes the modif_ fields and plays sounds,
 * then recomputes attack and defense totals into GlobalData. ChooseDice opens or closes the set
 * choice (set1, set2, chest) and holds GlobalData.questionAsk while it is open. ChooseDiceSet
 * records the pick, calls InitDicePlayer to swap the die textures, closes the choice and saves
 * player prefs.
 */
using UnityEngine;
using System;
using DG.Tweening;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
    /// <summary>
    /// Builds a sprite name from the mob's zone, type, rank and the VOID flag, then sets it on
    /// mobFigure. For example, zone 2, type 1, rank 3 with VOID set gives "Zone2-Elemental3Alt".
    /// For a MOB_TYPE outside 0–10 the name stays empty.
    /// </summary>
    private void ChangeSpriteAttackedMob(tk2dSpriteCollectionData dataSprite)
    {
        // The object-layer entry at the mob's cell is split on every call, but only field 3 is
        // read, and only for type 10.
        string[] dataObjects = LevelData.dataObjectsLayer[GlobalData.MOB_LOCX,GlobalData.MOB_LOCY].Split(chArray);
		string myFigure = string.Empty;
        string myVoid = string.Empty;
        // The "Alt" suffix is appended only for types 0–7; the dragon, demon and NPC names never
        // get it.
        if (GlobalData.VOID)
        {
            myVoid = "Alt";
        }
        if (GlobalData.MOB_TYPE == 0)
        {
            myFigure = "Zone" + GlobalData.MOB_ZONE + "-Basic" + GlobalData.MOB_RANK + myVoid;
        }
        else if (GlobalData.MOB_TYPE == 1)
        {
            myFigure = "Zone" + GlobalData.MOB_ZONE + "-Elemental" + GlobalData.MOB_RANK + myVoid;
        }
        else if (GlobalData.MOB_TYPE == 2)
        {
            myFigure = "Zone" + GlobalData.MOB_ZONE + "-Vampiric" + GlobalData.MOB_RANK + myVoid;
        }
        else if (GlobalData.MOB_TYPE == 3)
        {
            myFigure = "Zone" + GlobalData.MOB_ZONE + "-Magical" + GlobalData.MOB_RANK + myVoid;
        }
        else if (GlobalData.MOB_TYPE == 4)
        {
            myFigure = "Zone" + GlobalData.MOB_ZONE + "-Poisonous" + GlobalData.MOB_RANK + myVoid;
        }
        else if (GlobalData.MOB_TYPE == 5)
        {
            myFigure = "Zone" + GlobalData.MOB_ZONE + "-Undead" + GlobalData.MOB_RANK + myVoid;
        }
        else if (GlobalData.MOB_TYPE == 6)
        {
            // Types 6 and 7 leave the rank out, so every rank of these types in a zone shares one
            // sprite name.
            myFigure = "Zone" + GlobalData.MOB_ZONE + "-Hidden1" + myVoid;
        }
        else if (GlobalData.MOB_TYPE == 7)
        {
            myFigure = "Zone" + GlobalData.MOB_ZONE + "-Hidden2" + myVoid;
        }
        else if (GlobalData.MOB_TYPE == 8)
        {
            // Types 8 and 9 repeat the zone number instead of the rank, so zone 4, type 8 gives
            // "Zone4-Dragon4".
            myFigure = "Zone" + GlobalData.MOB_ZONE + "-Dragon" + GlobalData.MOB_ZONE;
        }
        else if (GlobalData.MOB_TYPE == 9)
        {
            myFigure = "Zone" + GlobalData.MOB_ZONE + "-Demon" + GlobalData.MOB_ZONE;
        }
        else if (GlobalData.MOB_TYPE == 10)
        {
            // Type 10 takes its name from the map data rather than from GlobalData, e.g. "NPC"
            // followed by the fourth field of the split entry.
            myFigure = "NPC" + dataObjects[3];
        }
        mobFigure.SetSprite(dataSprite, myFigure);
    }
    /// <summary>
    /// Turns the current face-up values into modifiers for both sides, then recomputes the attack
    /// and defense totals. It must run after diceFaceUp holds the roll and after
    /// GlobalData.diceChosen and mobDiceChosen pick the dice in play. Damage, parry and type
    /// modifiers are overwritten. Attack and defense modifiers are only stepped up or down, so they
    /// build on whatever those fields already hold.
    /// </summary>
    private void CalcDice()
    {
        #region CALCDICEPLAYER
        // Row is the chosen player die's dieDamage, column is the face minus one, so faces are
        // 1-based: face 1 reads column 0. The resulting code is assigned to modif_PlayerDamages
        // rather than added to it, from -80 for code 1 up to 100 for code 8. A code outside 1–10
        // leaves the field unchanged.
        switch (GameRPGData.damageDice[GameRPGData.playerDice[GlobalData.diceChosen].dieDamage, diceFaceUp[0] - 1])
        {
            case 1:
                modif_PlayerDamages = -80;
                AudioController.Play("Fumble");
                break;
            case 2:
                modif_PlayerDamages = -20;
                AudioObject audioObj = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (audioObj != null)
                {
                    // The int overload of Random.Range excludes its upper bound, so the pitch
                    // offset is a whole number from -10 to 10. AudioObject.TransformPitch converts
                    // it before it is applied.
                    float pitch = UnityEngine.Random.Range(-10, 11);
                    audioObj.audio.pitch = AudioObject.TransformPitch(pitch);
                }
                break;
            case 3:
                modif_PlayerDamages = -10;
                AudioObject audioObj1 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (audioObj1 != null)
                {
                    float pitch = UnityEngine.Random.Range(-10, 11);
                    audioObj1.audio.pitch = AudioObject.TransformPitch(pitch);
                }
                break;
            case 4:
                modif_PlayerDamages = 0;
                AudioObject audioObj2 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (audioObj2 != null)
                {
                    float pitch = UnityEngine.Random.Range(-10, 11);
                    audioObj2.audio.pitch = AudioObject.TransformPitch(pitch);
                }
                break;
            case 5:
                modif_PlayerDamages = 10;
                AudioObject audioObj3 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (audioObj3 != null)
                {
                    float pitch = UnityEngine.Random.Range(-10, 11);
                    audioObj3.audio.pitch = AudioObject.TransformPitch(pitch);
                }
                break;
            case 6:
                modif_PlayerDamages = 20;
                AudioObject audioObj4 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (audioObj4 != null)
                {
                    float pitch = UnityEngine.Random.Range(-10, 11);
                    audioObj4.audio.pitch = AudioObject.TransformPitch(pitch);
                }
                break;
            case 7:
                modif_PlayerDamages = 50;
                AudioObject audioObj5 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (audioObj5 != null)
                {
                    float pitch = UnityEngine.Random.Range(-10, 11);
                    audioObj5.audio.pitch = AudioObject.TransformPitch(pitch);
                }
                break;
            case 8:
                modif_PlayerDamages = 100;
                AudioObject audioObj6 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (audioObj6 != null)
                {
                    float pitch = UnityEngine.Random.Range(-10, 11);
                    audioObj6.audio.pitch = AudioObject.TransformPitch(pitch);
                }
                break;
            // Code 9 sets parry with a -40 damage modifier and plays only the parry sound. Code 10
            // sets parry with +20 and plays both the parry sound and the attack sound.
            case 9:
                modif_PlayerParade = true;
                modif_PlayerDamages = -40;
                AudioController.Play("Parry");
                break;
            case 10:
                modif_PlayerDamages = 20;
                modif_PlayerParade = true;
                AudioController.Play("Parry");
                AudioObject audioObj7 = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (audioObj7 != null)
                {
                    float pitch = UnityEngine.Random.Range(-10, 11);
                    audioObj7.audio.pitch = AudioObject.TransformPitch(pitch);
                }
                break;
        }

        // The effect die is looked up the same way. Codes 1–4 step attack or defense, 5–10 are
        // one-off bonuses, 11–20 set a +20 or -20 modifier against one of five mob types, and
        // 21–40 activate a power. Codes outside 1–40 do nothing.
        switch (GameRPGData.effectDice[GameRPGData.playerDice[GlobalData.diceChosen].dieEffect, diceFaceUp[1] - 1])
        {
            case 1:
                // Each step here is worth 10% once the totals are computed at the end of this
                // method.
                modif_PlayerAttack++;
                break;
            case 2:
                modif_PlayerAttack--;
                break;
            case 3:
                modif_PlayerDefense++;
                break;
            case 4:
                modif_PlayerDefense--;
                break;
            case 5:
                modif_FirstStrike = true;
                break;
            case 6:
                // Gold and piety gains are capped at 999, so gold at 995 becomes 999 rather than
                // 1005.
                GlobalData.PLAYER_GOLD += 10;
                if (GlobalData.PLAYER_GOLD > 999)
                {
                    GlobalData.PLAYER_GOLD = 999;
                }
                UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                UIManagerCAMPAIGN.Instance.ShowOverBonus(80);
                AudioController.Play("Coins");
                break;
            case 7:
                GlobalData.PLAYER_PIETY += 10;
                if (GlobalData.PLAYER_PIETY > 999)
                {
                    GlobalData.PLAYER_PIETY = 999;
                }
                UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                UIManagerCAMPAIGN.Instance.ShowOverBonus(11);
                AudioController.Play("Benediction");
                break;
            case 8:
                modif_healinfight = true;
                break;
            case 9:
                // Adds a quarter of the current mana, rounded with Mathf.RoundToInt and capped at
                // PLAYER_MANAMAX. Mana 40 becomes 50, and mana 0 stays 0.
                GlobalData.PLAYER_MANA += Mathf.RoundToInt((GlobalData.PLAYER_MANA * 25f) / 100f);
                if (GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX)
                {
                    GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
                }
                UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                AudioController.Play("Mana");
                break;
            case 10:
                modif_PlayerSuperParade = true;
                break;
            // The codes come in pairs: the odd code sets +20 and the even code sets -20, at index
            // (code - 11) / 2. Code 15, for example, sets modif_PlayerVsType[2] to 20. Each roll
            // replaces the earlier value.
            case 11:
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
            // Code n activates power n - 20 after ResetPower, lights the spell button, and shows
            // numberShowSpell[power - 1]. Code 21 therefore shows numberShowSpell[0], and code 40
            // needs numberShowSpell to hold at least 20 entries.
            case 21:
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
        #endregion

        #region CALCDICEMOB
        // The mob's dice are read only when mobAdvance is 0. Otherwise every mob modifier and both
        // mob totals keep their previous values.
        if (mobAdvance == 0)
        {
            // Uses the same damage table as the player, but with the mob die's row and
            // diceFaceUp[2]. Codes 1–6 play no sound, 7, 8 and 10 play a roar, and 9 and 10 play
            // the parry sound.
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

            // The mob handles only part of the effect table: codes 1–4, 8 and 10, plus its own
            // type codes 41–50. Codes 5–7, 9 and 11–40 leave the mob unchanged.
            switch (GameRPGData.effectDice[GameRPGData.mobDice[mobDiceChosen].dieEffect, diceFaceUp[3] - 1])
            {
                case 1:
                    modif_MobAttack++;
                    break;
                case 2:
                    modif_MobAttack--;
                    break;
                case 3:
                    modif_MobDefense++;
                    break;
                case 4:
                    modif_MobDefense--;
                    break;
                case 8:
                    modif_healinfightMob = true;
                    break;
                case 10:
                    modif_MobSuperParade = true;
                    break;
                // Mob type codes follow the same pairing as the player's but start at 41, so code
                // 45 sets modif_MobVsType[2] to 20.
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
        #endregion

        // The base attack plus equipment is scaled by 10% per bonus step. For example, attack 10,
        // equipment 2, bonus 1 and modifier 1 give 12 + 12 × 20 / 100 = 14.4. A negative step
        // total scales it down, and the result stays a float.
        float preManageMySkills = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + (GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * ((GlobalData.PLAYER_ATTACK_BONUS + modif_PlayerAttack) * 10f) / 100f;
        // Against type 1 mobs, vsELEMENTS is added after the percentage step, so it is a flat
        // bonus that the attack bonus does not scale.
        if (GlobalData.MOB_TYPE == 1)
        {
            preManageMySkills = preManageMySkills + GlobalData.vsELEMENTS;
        }
        GlobalData.PLAYER_ATTACK_TOTAL = preManageMySkills;
        // Defense uses the same formula with the defense fields and has no mob-type bonus.
        float preManageHardening = GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP + (GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP) * ((GlobalData.PLAYER_DEFENSE_BONUS + modif_PlayerDefense) * 10f) / 100f;
        GlobalData.PLAYER_DEFENSE_TOTAL = preManageHardening;

        if (mobAdvance == 0)
        {
            // Mob totals have no equipment term and are rounded to an int. Defense 7 with a net
            // step of -1 gives 7 - 0.7 = 6.3, which becomes 6.
            int preManageItemDefense = Mathf.RoundToInt(GlobalData.MOB_DEFENSE + GlobalData.MOB_DEFENSE * ((GlobalData.MOB_DEFENSE_BONUS + modif_MobDefense) * 10f) / 100f);
            GlobalData.MOB_DEFENSE_TOTAL = preManageItemDefense;
            int preManageItemAttack = Mathf.RoundToInt(GlobalData.MOB_ATTACK + GlobalData.MOB_ATTACK * ((GlobalData.MOB_ATTACK_BONUS + modif_MobAttack) * 10f) / 100f);
            GlobalData.MOB_ATTACK_TOTAL = preManageItemAttack;
        }
    }

    /// <summary>
    /// A value of 2 selects set index 1, and any other value selects set index 0. Both branches do
    /// the same work apart from that index. GlobalData.diceChosen is read from playerDiceSet by set
    /// and class.
    /// </summary>
    private void ChooseDiceSet(int number)
    {
        fondShowDice.SetActive(false);
        if (number == 2)
        {
            choosingSet = false;
            GlobalData.setDiceChosen = 1;
            GlobalData.diceChosen = GlobalData.playerDiceSet[1, GlobalData.PLAYER_CLASSNUM];
            // InitDicePlayer reads GlobalData.setDiceChosen, so it has to run after that field is
            // assigned above.
            InitDicePlayer();
            // Rarity colouring is skipped while cantRun is set.
            if (!cantRun)
            {
                ColorRarityPlayer();
            }
            set1.SetActive(false);
            set2.SetActive(false);
            chest.SetActive(false);
            // Clearing questionAsk and choosingSet lets ChooseDice accept input again. The choice
            // is then written with SavePlayerPrefs.
            GlobalData.questionAsk = false;
            AudioController.Play("Click");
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

    /// <summary>
    /// Unloads the four textures currently on the dice materials, then loads replacements from
    /// Resources under "Textures/". dice[0] and dice[1] take the selected set's player damage and
    /// effect materials, and dice[2] and dice[3] take the materials of mobDiceChosen. The player
    /// die is found through playerDiceSet with setDiceChosen and the class number, which matches
    /// what ChooseDiceSet stores in diceChosen.
    /// </summary>
    private void InitDicePlayer()
    {
        text1 = dice[0].renderer.material.mainTexture;
        text2 = dice[1].renderer.material.mainTexture;
        text3 = dice[2].renderer.material.mainTexture;
        text4 = dice[3].renderer.material.mainTexture;
        // The current textures are released before the new ones are loaded, so the dice show a
        // texture only after the loads below are assigned.
        Resources.UnloadAsset(text1);
        Resources.UnloadAsset(text2);
        Resources.UnloadAsset(text3);
        Resources.UnloadAsset(text4);
        // Resources.Load returns null when nothing exists at the path, and the cast with as then
        // yields null, leaving that die without a texture.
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
    /// Opens the dice-set choice on the first call and closes it on the next without changing the
    /// chosen set. Input is accepted only when cantHitKey is clear, and only when no other question
    /// is open or this choice is the open one. Otherwise the "NotGood" sound plays.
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
                // The chest option is offered only outside a fight; set1 and set2 are always
                // shown.
                if (!inFight)
                {
                    chest.SetActive(true);
                }
            }
            else
            {
                // This close path hides the same objects as ChooseDiceSet, so both ways out leave
                // questionAsk and choosingSet cleared.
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
}
