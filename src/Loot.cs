/*
 * Holds one item's catalogue data: name, type and rarity strings, an id, a price, whether it is
 * usable, and five per-class flags. The constructor sets all of them, and they stay writable
 * afterwards.
 */
using UnityEngine;

public class Loot : MonoBehaviour {
  
  public Loot(string nameR, string typeR, string rarityR, int idR, int priceR, bool usableR, bool classe0R, bool classe1R, bool classe2R, bool classe3R, bool classe4R) {  

	name = nameR;
	type = typeR;
	rarity = rarityR;
	id = idR;
	price = priceR;
	usable = usableR;
	classe0 = classe0R;
	classe1 = classe1R;
	classe2 = classe2R;
	classe3 = classe3R;
	classe4 = classe4R;

  }

  public string name { get; set; }
  public string type { get; set; }
  public string rarity { get; set; }
  public int id { get; set; }
  public int price { get; set; }
  public bool usable { get; set; }
  public bool classe0 { get; set; }
  public bool classe1 { get; set; }
  public bool classe2 { get; set; }
  public bool classe3 { get; set; }
  public bool classe4 { get; set; }

  


  
}
