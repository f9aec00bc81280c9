using UnityEngine;

/// <summary>
/// One die of GameRPGData.playerDice: its rarity, the class that may use it, the rows of its damage
/// and effect faces, the two face textures, and where it is won (dungeon number and mode: 0 Puzzle,
/// 1 Boardgame, 2 Adv. Void, 3 Rogue, 4 Rogue Void).
/// </summary>
public class Dice : MonoBehaviour
{
    public Dice(int rarityD, string classeD, int classeNumD, int dieDamageD, int dieEffectD, string materialDamageD, string materialEffectD, int rewardLevelD, int rewardModeD)
    {
        rarity = rarityD;
        classe = classeD;
        classeNum = classeNumD;
        dieDamage = dieDamageD;
        dieEffect = dieEffectD;
        materialDamage = materialDamageD;
        materialEffect = materialEffectD;
        rewardLevel = rewardLevelD;
        rewardMode = rewardModeD;
    }

    public int rarity;
    public string classe;
    public int classeNum;
    public int dieDamage;
    public int dieEffect;
    public string materialDamage;
    public string materialEffect;
    public int rewardLevel;
    public int rewardMode;
}
