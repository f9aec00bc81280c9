using UnityEngine;
using System.Collections;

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

    /// <summary>
    /// Victory on the dice boards. Editor tries and online levels end as on the puzzle board; a
    /// level of the story shows the level-won panel and advances the given progress slot (none
    /// below 0), not the puzzle's, and grants no puzzle reward.
    /// </summary>
    protected void WinBoard(int progress)
    {
        if (GlobalData.GameMode != "NORMAL")
        {
            WinLevel();
            return;
        }
        GlobalData.questionAsk = true;
        StartCoroutine(VictoryBoard(progress));
    }

    IEnumerator VictoryBoard(int progress)
    {
        yield return new WaitForSeconds(1);

        victoire = Instantiate(GameData.questionsPrefabs[0], questionPlace.transform.position, transform.rotation) as GameObject;
        victoire.transform.parent = questionPlace.transform;
        victoire.transform.localPosition = new Vector3(0, 120, -2);
        victoire.name = "Victory";
        AudioController.Play("LevelUp");
        yield return new WaitForSeconds(0.8f);

        victoire2 = Instantiate(GameData.questionsPrefabs[5], questionPlace.transform.position, transform.rotation) as GameObject;
        victoire2.transform.parent = questionPlace.transform;
        victoire2.transform.localPosition = new Vector3(0, 0, -2);
        GameObject.Find("NEXTLEVEL").GetComponent<tk2dButtonClassic>().targetObject = gameM;
        GameObject.Find("MAINMENU").GetComponent<tk2dButtonClassic>().targetObject = gameM;
        GameObject.Find("MAPMENU").GetComponent<tk2dButtonClassic>().targetObject = gameM;
        AudioObject cured = AudioController.Play("OhYeah" + GlobalData.PLAYER_GENDER);
        if (cured != null)
        {
            cured.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
        }

        if (progress >= 0 && GlobalData.numberLevelToLoad == GlobalData.LevelReached[progress])
        {
            GlobalData.LevelReached[progress]++;
        }
        SaveLevel.SavePlayerPrefs();
    }
}
