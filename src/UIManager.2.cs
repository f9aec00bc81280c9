using UnityEngine;

public partial class UIManager : MonoBehaviour {

    /// <summary>
    /// Shows the equipped weapon, armor or accessory as a mini icon in its HUD slot (ShopItem1Pos
    /// to ShopItem3Pos). The icon is named "miniItemShop" plus the slot number, the name the
    /// inventories use to remove it; an icon already in the slot is replaced.
    /// </summary>
    public void ShowWeapon(int numItem, int tier)
    {
        ShowMiniEquip(1, shopItem1, numItem, tier);
    }

    public void ShowArmor(int numItem, int tier)
    {
        ShowMiniEquip(2, shopItem2, numItem, tier);
    }

    public void ShowAccessory(int numItem, int tier)
    {
        ShowMiniEquip(3, shopItem3, numItem, tier);
    }

    void ShowMiniEquip(int slot, GameObject shopItem, int numItem, int tier)
    {
        DestroyImmediate(GameObject.Find("miniItemShop" + slot));
        GameObject prefab = Resources.Load("Prefabs/GameUI/Tier" + tier + "/MiniItem" + numItem) as GameObject;
        if (prefab == null)
        {
            prefab = GameData.gamePrefabs[1 + slot] as GameObject;
        }
        GameObject tempoItem = Instantiate(prefab, shopItem.transform.position, transform.rotation) as GameObject;
        tempoItem.transform.parent = shopItem.transform;
        tempoItem.transform.localPosition = new Vector3(0, 0, -4);
        tempoItem.GetComponent<tk2dButtonTooltip>().targetObject = gameM;
        tempoItem.name = "miniItemShop" + slot;
    }
}
