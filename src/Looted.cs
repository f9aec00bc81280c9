/*
 * Records one looted item: type, id, tier, cursed and identified flags, a position, a charge count
 * and the GameObject showing it. All are set at construction and writable later.
 */
using UnityEngine;

public class Looted : MonoBehaviour {
  
  public Looted(int typeR, int idR, int tierR, bool cursedR, bool identifiedR, int positionR, int chargeR, GameObject itemR) {

    type=typeR;
    id = idR;
    tier = tierR;
    cursed = cursedR;
    identified = identifiedR;
    position = positionR;
    charge = chargeR;
    item = itemR;

  }
  
  public int type { get; set; }
  public int id { get; set; }
  public int tier { get; set; }
  public bool cursed{ get; set; }
  public bool identified{ get; set; }
  public int position{ get; set; }
  public int charge{ get; set; }
  public GameObject item{ get; set; }
  
  
}
