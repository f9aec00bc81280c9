/*
 * Holds the state of one monster on the board: its GameObject, grid cell (locX, locY), type, rank,
 * level, zone, state, round, rarity, boss flag and life, plus the GameObjects for its status
 * display and life bar.
 */
using UnityEngine;

public class Monster : MonoBehaviour {
  
  /// <summary>
  /// Copies every argument into the property of the same stem without checks, so callers own the
  /// ranges of all values.
  /// </summary>
  public Monster(GameObject mobM, int locXM, int locYM, int mobTypeM, int mobRankM, int mobLevelM, int mobZoneM, int mobStateM, GameObject mobStatusM, int mobRoundM, bool mobAttackM, int mobRarityM, bool isBossM, int mobLifeM, GameObject mobBarM) {  
    
    mob = mobM;
    locX = locXM;
    locY = locYM;
    mobType = mobTypeM;
    mobRank = mobRankM;
    mobLevel = mobLevelM;
    mobZone = mobZoneM;
    mobState = mobStateM;
    mobStatus = mobStatusM;
    mobRound = mobRoundM;
    mobAttack = mobAttackM;
    mobRarity = mobRarityM;
    isBoss = isBossM;
    mobLife = mobLifeM;
    mobBar = mobBarM;

  }

  public GameObject mob { get; set; }
  public int locX { get; set; }
  public int locY { get; set; }
  public int mobType { get; set; }
  public int mobRank { get; set; }
  public int mobLevel { get; set; }
  public int mobZone { get; set; }
  public int mobState { get; set; }
  public GameObject mobStatus { get; set; }
  public int mobRound { get; set; }
  
  public bool mobAttack { get; set; }
  
  public int mobRarity { get; set; }
  public bool isBoss { get; set; }
  public int mobLife { get; set; }
  public GameObject mobBar { get; set; }

  
}
