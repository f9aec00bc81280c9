using UnityEngine;

public class UIManagerRPG : UIManager {

    public static new UIManagerRPG Instance { get { return UIManager.Instance as UIManagerRPG; } }

    // RPG progress is kept in slot 1, or 2 for the VOID set (as the RPG map reads it).
    public new void WinLevel()
    {
        WinBoard(GlobalData.VOID && !GlobalData.isLiteVersion ? 2 : 1);
    }

    /// <summary>
    /// Shows the detail card of an equipped item. The message ends with the slot number 1 to 3
    /// (weapon, armor, accessory), the inventory positions 41 to 43.
    /// </summary>
    public void ShowDetectedEquip(string itemdetect)
    {
        int slot = 1;
        if (itemdetect.EndsWith("2")) { slot = 2; }
        else if (itemdetect.EndsWith("3")) { slot = 3; }
        Inventory.Instance.ShowInvInfo("inv-" + (40 + slot));
    }
}
