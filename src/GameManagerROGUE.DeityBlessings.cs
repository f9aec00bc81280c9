/*
 * Handles the buttons that buy deity blessings with piety kept in GlobalData. Every handler
 * follows one pattern: check piety and the BenedictionChosen step, and on success play a sound,
 * set a deityNBeneM flag, deduct the cost, record the new step, apply the bonus, refresh the
 * benediction and stats UI, then call ToCancel; on failure it only plays "NotGood".
 * BenedictionChosen is the shared state linking them: 1 and 2 mark the first and second blessing
 * on the deity1 track (Hel, Hecate, Kali), and 3 and 4 mark them on the deity2 track (Dunatis,
 * Idun, Tyche, Ratri). A second blessing is only accepted while the step still holds its track's
 * first-blessing value.
 */
using UnityEngine;

// The blessing buttons of the other deity panels ShowTemple opens (Dunatis's second blessing, Hel,
// Idun, Hecate, Tyche, Kali, Ratri), on the same rules as BuyIshtar1..Dunatis1 in piece 11.
public partial class GameManagerROGUE : MonoBehaviour
{
    /// <summary>
    /// Second deity2 blessing costs 100 piety and needs step 3, which Idun1, Tyche1 and Ratri1 set
    /// here. With 120 piety it leaves 20 and moves the step to 4; with 99 piety, or any other step,
    /// nothing in GlobalData changes.
    /// </summary>
    private void Dunatis2()
    {
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 4;
            GlobalData.BonusWalls = true;
            // The UI refreshes run after every GlobalData change, so whatever they read from it
            // already holds the new values.
            UIManagerROGUE.Instance.ShowBenediction();
            UIManagerROGUE.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    private void Hel1()
    {
        // First deity1 blessing costs 50 piety and is refused only when the step is already 1 or
        // 2. It assigns 1 outright, so a step of 3 or 4 from the other track is replaced and
        // BenedictionChosen records only the latest purchase.
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity1Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 1;
            GlobalData.BonusUndead = true;
            UIManagerROGUE.Instance.ShowBenediction();
            UIManagerROGUE.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    private void Hel2()
    {
        // Requires step 1, so it is reachable only after Hel1, Hecate1 or Kali1 and before any
        // deity2 first blessing replaces that step.
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity1Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 2;
            GlobalData.ResistWeakness = true;
            // Adds WEAKNESS_FORCE to the attack bonus one step at a time; with WEAKNESS_FORCE 3
            // the bonus goes from 2 to 5, and a value of zero or below adds nothing.
            for (int i = 0; i < GlobalData.WEAKNESS_FORCE; i++)
            {
                GlobalData.PLAYER_ATTACK_BONUS++;
            }
            UIManagerROGUE.Instance.ShowBenediction();
            UIManagerROGUE.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
    private void Idun1()
    {
        // Mirror of Hel1 for the deity2 track: refused only on steps 3 or 4, and writing 3
        // replaces a step of 1 or 2.
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 3;
            GlobalData.BonusLifeAfterFight = true;
            // Refills life to the current maximum at purchase time, in addition to setting
            // BonusLifeAfterFight.
            GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
            UIManagerROGUE.Instance.ShowBenediction();
            UIManagerROGUE.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    private void Idun2()
    {
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 4;
            GlobalData.ResistPoison = true;

            // Clears force, power and the poisoned flag together, then RemovePoison updates the
            // UI, so a poisoned player is cured on the spot as well as gaining ResistPoison.
            GlobalData.POISON_FORCE = 0;
            GlobalData.POISON_POWER = 0;
            GlobalData.isPoisoned = false;
            UIManagerROGUE.Instance.RemovePoison();
            // Spawns effect prefab 1 at the player's position with this object's rotation, then
            // parents it to the player and places it at local (0, 0, -4), so it follows the
            // player.
            GameObject theEffect = Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation) as GameObject;
            theEffect.transform.parent = player.transform;
            theEffect.transform.localPosition = new Vector3(0, 0, -4);
            theEffect.name = "CureEffect";
            ColorRarityPlayer();
            UIManagerROGUE.Instance.ShowBenediction();
            UIManagerROGUE.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
    private void Hecate1()
    {
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity1Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 1;
            GlobalData.BonusMana = true;
            // ManaBonus is raised by 10 while current and maximum mana each gain 10f, so the gap
            // between them stays the same: 25/40 becomes 35/50.
            GlobalData.ManaBonus += 10;
            GlobalData.PLAYER_MANA += 10f;
            GlobalData.PLAYER_MANAMAX += 10f;
            UIManagerROGUE.Instance.ShowBenediction();
            UIManagerROGUE.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    private void Hecate2()
    {
        // Second deity1 blessing; like Hel2 it needs step 1 and 100 piety, and it moves the step
        // to 2.
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity1Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 2;
            GlobalData.BonusSpell = true;
            UIManagerROGUE.Instance.ShowBenediction();
            UIManagerROGUE.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
    private void Tyche1()
    {
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 3;
            // Adds a flat 1 to the attack bonus once, alongside the BonusDamages flag.
            GlobalData.PLAYER_ATTACK_BONUS++;
            GlobalData.BonusDamages = true;
            UIManagerROGUE.Instance.ShowBenediction();
            UIManagerROGUE.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    private void Tyche2()
    {
        // Same gate as Dunatis2 and Idun2: 100 piety and step 3, ending on step 4.
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 4;
            GlobalData.ReflectDamages = true;
            UIManagerROGUE.Instance.ShowBenediction();
            UIManagerROGUE.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
    private void Kali1()
    {
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity1Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 1;

            // Doubles the current thiefPoison value, so 3 becomes 6 and 0 stays 0.
            GlobalData.thiefPoison = GlobalData.thiefPoison * 2;

            GlobalData.BonusPoison = true;
            UIManagerROGUE.Instance.ShowBenediction();
            UIManagerROGUE.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    private void Kali2()
    {
        // Same cure sequence as Idun2, but on the deity1 track, gated on step 1 and ending on step
        // 2.
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity1Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 2;
            GlobalData.ResistPoison = true;

            GlobalData.POISON_FORCE = 0;
            GlobalData.POISON_POWER = 0;
            GlobalData.isPoisoned = false;
            UIManagerROGUE.Instance.RemovePoison();
            // Same spawn and parenting as the cure effect in Idun2, placed at local (0, 0, -4)
            // under the player.
            GameObject theEffect = Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation) as GameObject;
            theEffect.transform.parent = player.transform;
            theEffect.transform.localPosition = new Vector3(0, 0, -4);
            theEffect.name = "CureEffect";
            ColorRarityPlayer();
            UIManagerROGUE.Instance.ShowBenediction();
            UIManagerROGUE.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
    private void Ratri1()
    {
        if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene1 = true;
            GlobalData.PLAYER_PIETY -= 50;
            GlobalData.BenedictionChosen = 3;
            // Sets MOB_ATTACK_MALUS to 1 instead of adding to it, so any earlier value is
            // replaced.
            GlobalData.MOB_ATTACK_MALUS = 1;
            GlobalData.BonusEvade = true;
            UIManagerROGUE.Instance.ShowBenediction();
            UIManagerROGUE.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }

    private void Ratri2()
    {
        if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3)
        {
            AudioController.Play("Benediction2");
            GlobalData.deity2Bene2 = true;
            GlobalData.PLAYER_PIETY -= 100;
            GlobalData.BenedictionChosen = 4;
            GlobalData.BonusBlind = true;
            // Also sets MOB_ATTACK_MALUS instead of adding: buying Ratri1 and then Ratri2 ends at
            // 2, not 3.
            GlobalData.MOB_ATTACK_MALUS = 2;
            UIManagerROGUE.Instance.ShowBenediction();
            UIManagerROGUE.Instance.UpdatePlayerStats();
            ToCancel();
        }
        else { AudioController.Play("NotGood"); }
    }
}
