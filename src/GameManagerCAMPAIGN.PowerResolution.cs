/*
 * Resolves the effects of player powers on the campaign grid once a target cell has been chosen.
 * The push and tumble resolvers first find the monster at the target cell in listMonsters and
 * store its index in the shared numMob field. They then require the player to share a row or
 * column with that monster, with every cell between them free in LevelData's object, dark and tile
 * layers. The other resolvers change a monster's type and sprites, calm neighbouring monsters,
 * reveal dark tiles, move the player, or restore depth on monsters and hidden objects. Most of
 * them end in ResetPower, and while inFight several also reset listMonsters[numMob] to state 1
 * with full life and call RemoveDice, so numMob must already point at the intended monster.
 */
using UnityEngine;

using DG.Tweening;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
    /// <summary>
    /// Pushes the monster at (mobAtX, mobAtY) up to three cells away from the player, with the
    /// player stepping after it each time. This only happens when the player is lined up with the
    /// monster on a row or column and the cells between them are clear; otherwise it plays
    /// "NotGood" and changes nothing on the grid.
    /// </summary>
    private void ResolveShieldRush(int mobAtX, int mobAtY)
    {
        moreThanOne = false;
        // flagTemp ends the push loop at the first blocked destination, and testCount starts at 1
        // and stops the loop once it passes 3, so at most three pushes happen.
        bool flagTemp = false;
        int testCount = 1;

        // If several monsters share the cell, the last one in the list wins; if none matches,
        // numMob keeps whatever value an earlier call left in it.
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == mobAtX && listMonsters[i].locY == mobAtY)
            {
                numMob = i;
            }
        }

        bool frontFree;

        // frontFree stays false unless one of the four alignment branches below matches, so a
        // diagonal target or a target on the player's own cell falls straight through to
        // "NotGood".
        frontFree = false;

        // Same row with the player at a lower X: the monster is pushed toward higher X.
        if ((GlobalData.PlayerPosY == listMonsters[numMob].locY) && (GlobalData.PlayerPosX < listMonsters[numMob].locX))
        {
            frontFree = true;

            // Scans only the cells strictly between player and monster. A cell counts as free when
            // its object string equals the marker used here for an empty cell and both its dark
            // and tile flags are false. When the two are adjacent the loop body never runs and
            // frontFree stays true.
            for (int i = listMonsters[numMob].locX - 1; i > GlobalData.PlayerPosX; i--)
            {
                if ((LevelData.dataObjectsLayer[i, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0") || (LevelData.dataDarksLayer[i, GlobalData.PlayerPosY] || (LevelData.dataTilesLayer[i, GlobalData.PlayerPosY])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                // Held true while the pushes run and cleared again in the success branch after the
                // four direction branches.
                cantRun = true;

                // Trace: monster at (5,3) and player at (2,3), with x=6..8 clear. The monster goes
                // to 6, 7 and 8 while the player goes to 3, 4 and 5, and then testCount reaches 4
                // and the loop ends.
                do
                {
                    // The destination check reads only the object and tile layers, not the dark
                    // layer used in the path scan.
                    if ((LevelData.dataObjectsLayer[listMonsters[numMob].locX + 1, listMonsters[numMob].locY] == "0-0-0-1-0-0-0-0") && (!LevelData.dataTilesLayer[listMonsters[numMob].locX + 1, listMonsters[numMob].locY]))
                    {
                        // The monster's object string is copied to the new cell before the old
                        // cell is overwritten with the empty marker, so the string is not lost.
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX + 1, listMonsters[numMob].locY] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1-0-0-0-0";

                        // Keeps the world grid in step with the object layer: the old cell is
                        // unmarked and the new one marked.
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX + 1, listMonsters[numMob].locY, 0), true);

                        // locX is advanced before the rename so the GameObject name matches the
                        // monster's new cell.
                        listMonsters[numMob].locX = listMonsters[numMob].locX + 1;
                        // One grid cell is 64 world units, and the sign of the offset follows the
                        // direction of the grid step.
                        listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x + 64, listMonsters[numMob].mob.transform.position.y, listMonsters[numMob].mob.transform.position.z);
                        listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;
                        AudioController.Play("MoveMob");
                        listMonsters[numMob].mobAttack = false;
                        // The player follows by one cell each push, so the gap between player and
                        // monster stays the same.
                        movePosition(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
                        // State and round are zeroed on every push; when inFight, the block after
                        // the branches sets mobState back to 1.
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        else if ((GlobalData.PlayerPosY == listMonsters[numMob].locY) && (GlobalData.PlayerPosX > listMonsters[numMob].locX))
        {
            frontFree = true;

            for (int i = listMonsters[numMob].locX + 1; i < GlobalData.PlayerPosX; i++)
            {
                if ((LevelData.dataObjectsLayer[i, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0") || (LevelData.dataDarksLayer[i, GlobalData.PlayerPosY] || (LevelData.dataTilesLayer[i, GlobalData.PlayerPosY])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                cantRun = true;

                do
                {
                    if ((LevelData.dataObjectsLayer[listMonsters[numMob].locX - 1, listMonsters[numMob].locY] == "0-0-0-1-0-0-0-0") && (!LevelData.dataTilesLayer[listMonsters[numMob].locX - 1, listMonsters[numMob].locY]))
                    {
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX - 1, listMonsters[numMob].locY] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1-0-0-0-0";

                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX - 1, listMonsters[numMob].locY, 0), true);

                        listMonsters[numMob].locX = listMonsters[numMob].locX - 1;
                        listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x - 64, listMonsters[numMob].mob.transform.position.y, listMonsters[numMob].mob.transform.position.z);
                        listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;
                        AudioController.Play("MoveMob");
                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        else if ((GlobalData.PlayerPosX == listMonsters[numMob].locX) && (GlobalData.PlayerPosY < listMonsters[numMob].locY))
        {
            frontFree = true;

            for (int i = listMonsters[numMob].locY - 1; i > GlobalData.PlayerPosY; i--)
            {
                if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX, i] != "0-0-0-1-0-0-0-0") || (LevelData.dataDarksLayer[GlobalData.PlayerPosX, i] || (LevelData.dataTilesLayer[GlobalData.PlayerPosX, i])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                cantRun = true;

                do
                {
                    if ((LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY + 1] == "0-0-0-1-0-0-0-0") && (!LevelData.dataTilesLayer[listMonsters[numMob].locX, listMonsters[numMob].locY + 1]))
                    {
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY + 1] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1-0-0-0-0";

                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY + 1, 0), true);

                        listMonsters[numMob].locY = listMonsters[numMob].locY + 1;
                        listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x, listMonsters[numMob].mob.transform.position.y + 64, listMonsters[numMob].mob.transform.position.z);
                        listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;
                        AudioController.Play("MoveMob");
                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        else if ((GlobalData.PlayerPosX == listMonsters[numMob].locX) && (GlobalData.PlayerPosY > listMonsters[numMob].locY))
        {
            frontFree = true;

            for (int i = listMonsters[numMob].locY + 1; i < GlobalData.PlayerPosY; i++)
            {
                if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX, i] != "0-0-0-1-0-0-0-0") || (LevelData.dataDarksLayer[GlobalData.PlayerPosX, i] || (LevelData.dataTilesLayer[GlobalData.PlayerPosX, i])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                cantRun = true;

                do
                {
                    if ((LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY - 1] == "0-0-0-1-0-0-0-0") && (!LevelData.dataTilesLayer[listMonsters[numMob].locX, listMonsters[numMob].locY - 1]))
                    {
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY - 1] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1-0-0-0-0";

                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY - 1, 0), true);

                        listMonsters[numMob].locY = listMonsters[numMob].locY - 1;
                        listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x, listMonsters[numMob].mob.transform.position.y - 64, listMonsters[numMob].mob.transform.position.z);
                        listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;
                        AudioController.Play("MoveMob");
                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        // This branch runs on frontFree alone, so a lined-up cast whose first destination is
        // blocked still counts as a success with zero pushes.
        if (!frontFree)
        {
            AudioController.Play("NotGood");
        }
        else
        {
            cantRun = false;
            AudioController.Play("PowerSpell");
            ResetPower();

            // Runs after the pushes, so in a fight the target ends with mobState 1 and
            // GlobalData.MOB_LIFE life rather than the 0 set above, and the dice are removed.
            if (inFight)
            {
                ColorRarity(activeMob, activeMobRarity);
                activeMob.GetComponent<tk2dSprite>().color = Color.white;

                listMonsters[numMob].mobStatus.SetActive(true);
                anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                anim.Play("Sleeping");

                listMonsters[numMob].mobState = 1;
                listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;
                RemoveDice();
            }
        }
    }

    /// <summary>
    /// Moves the player in front of the monster at (mobAtX, mobAtY) and then up to three cells back
    /// away from it. It uses the same alignment and clear-path rules as ResolveShieldRush, but the
    /// monster itself never changes cell here.
    /// </summary>
    private void ResolveTumble(int mobAtX, int mobAtY)
    {
        moreThanOne = false;
        bool flagTemp = false;
        int testCount = 1;

        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == mobAtX && listMonsters[i].locY == mobAtY)
            {
                numMob = i;
            }
        }
        // The status object is shown before the path check, so it becomes visible in a fight even
        // when the tumble then fails with "NotGood".
        if (inFight)
        {
            listMonsters[numMob].mobStatus.SetActive(true);
        }

        bool frontFree;

        frontFree = false;

        // Same row with the player at a lower X.
        if ((GlobalData.PlayerPosY == listMonsters[numMob].locY) && (GlobalData.PlayerPosX < listMonsters[numMob].locX))
        {
            frontFree = true;

            for (int i = listMonsters[numMob].locX - 1; i > GlobalData.PlayerPosX; i--)
            {
                if ((LevelData.dataObjectsLayer[i, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0") || (LevelData.dataDarksLayer[i, GlobalData.PlayerPosY] || (LevelData.dataTilesLayer[i, GlobalData.PlayerPosY])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                cantRun = true;
                // Puts the player on the cell directly beside the monster on the player's side;
                // for a monster at (5,3) that is (4,3).
                movePosition(listMonsters[numMob].locX - 1, listMonsters[numMob].locY);
                do
                {
                    // Each pass tests the cell beyond GlobalData.PlayerPosX on the side away from
                    // the monster and calls movePosition on it only if its object string is the
                    // empty marker and it has no tile.
                    if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0") && (!LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY]))
                    {
                        movePosition(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
                        listMonsters[numMob].mobAttack = false;
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        else if ((GlobalData.PlayerPosY == listMonsters[numMob].locY) && (GlobalData.PlayerPosX > listMonsters[numMob].locX))
        {
            frontFree = true;

            for (int i = listMonsters[numMob].locX + 1; i < GlobalData.PlayerPosX; i++)
            {
                if ((LevelData.dataObjectsLayer[i, GlobalData.PlayerPosY] != "0-0-0-1-0-0-0-0") || (LevelData.dataDarksLayer[i, GlobalData.PlayerPosY] || (LevelData.dataTilesLayer[i, GlobalData.PlayerPosY])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                cantRun = true;
                movePosition(listMonsters[numMob].locX + 1, listMonsters[numMob].locY);
                do
                {
                    if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == "0-0-0-1-0-0-0-0") && (!LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY]))
                    {
                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        else if ((GlobalData.PlayerPosX == listMonsters[numMob].locX) && (GlobalData.PlayerPosY < listMonsters[numMob].locY))
        {
            frontFree = true;

            for (int i = listMonsters[numMob].locY - 1; i > GlobalData.PlayerPosY; i--)
            {
                if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX, i] != "0-0-0-1-0-0-0-0") || (LevelData.dataDarksLayer[GlobalData.PlayerPosX, i] || (LevelData.dataTilesLayer[GlobalData.PlayerPosX, i])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                cantRun = true;
                movePosition(listMonsters[numMob].locX, listMonsters[numMob].locY - 1);
                do
                {
                    if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == "0-0-0-1-0-0-0-0") && (!LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1]))
                    {
                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        else if ((GlobalData.PlayerPosX == listMonsters[numMob].locX) && (GlobalData.PlayerPosY > listMonsters[numMob].locY))
        {
            frontFree = true;

            for (int i = listMonsters[numMob].locY + 1; i < GlobalData.PlayerPosY; i++)
            {
                if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX, i] != "0-0-0-1-0-0-0-0") || (LevelData.dataDarksLayer[GlobalData.PlayerPosX, i] || (LevelData.dataTilesLayer[GlobalData.PlayerPosX, i])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                cantRun = true;
                movePosition(listMonsters[numMob].locX, listMonsters[numMob].locY + 1);
                do
                {
                    if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == "0-0-0-1-0-0-0-0") && (!LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1]))
                    {
                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        // Same closing as ResolveShieldRush: "NotGood" when not lined up or blocked, otherwise
        // cantRun is cleared and, in a fight, the target is reset and the dice removed.
        if (!frontFree)
        {
            AudioController.Play("NotGood");
        }
        else
        {
            cantRun = false;
            AudioController.Play("PowerSpell");
            ResetPower();

            if (inFight)
            {
                ColorRarity(activeMob, activeMobRarity);
                activeMob.GetComponent<tk2dSprite>().color = Color.white;

                listMonsters[numMob].mobStatus.SetActive(true);
                anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                anim.Play("Sleeping");

                listMonsters[numMob].mobState = 1;
                listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;
                RemoveDice();
            }
        }
    }

    /// <summary>
    /// Turns the monster at (mobAtX, mobAtY) into a different random type. It rewrites that
    /// monster's object-layer string and swaps its body and life-bar sprites to match.
    /// </summary>
    private void ResolveReincarnate(int mobAtX, int mobAtY)
    {
        AudioController.Play("Benediction2");
        string sTemp;
        int iRandom;
        string sBoss;
        string sAlt;

        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == mobAtX && listMonsters[i].locY == mobAtY)
            {
                numMob = i;
            }
        }

        // Random.Range with int bounds excludes the maximum, so picks run 0 to 5 and are redrawn
        // until they differ from the current type. If the current type is 3, a draw of 3 is
        // rejected and a draw of 1 is kept.
        do
        {
            iRandom = Random.Range(0, 6);
        } while (listMonsters[numMob].mobType == iRandom);

        listMonsters[numMob].mobType = iRandom;

        // The enum member name for the new type is the stem of both sprite names built below.
        sTemp = System.Enum.GetName(typeof(MobType), iRandom);
        // testValues is called for the monster's own cell just before values[2] to values[7] are
        // read into the new string.
        testValues(listMonsters[numMob].locX, listMonsters[numMob].locY);
        // Only the type field changes: with type 1 the cell becomes "MOB-1-" followed by values[2]
        // through values[7] joined with dashes.
        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "MOB-" + iRandom + "-" + values[2] + "-" + values[3] + "-" + values[4] + "-" + values[5] + "-" + values[6] + "-" + values[7];

        // The boss prefix comes from a global flag, not from the monster's own data.
        if (GlobalData.MOB_isBOSS)
        {
            sBoss = "BOSS-";
        }
        else
        {
            sBoss = string.Empty;
        }
        if (GlobalData.VOID)
        {
            sAlt = "-alt";
        }
        else
        {
            sAlt = string.Empty;
        }

        // Collects every tk2dSprite on the monster and its children; the life-bar sprite is taken
        // at index 4 of that array.
        multiScriptLife = listMonsters[numMob].mob.GetComponentsInChildren<tk2dSprite>();

        int spriteId;
        // The body sprite name is prefix, type name, rank and suffix, e.g. "BOSS-" + name + rank +
        // "-alt" when both flags are set.
        spriteId = listMonsters[numMob].mob.GetComponent<tk2dSprite>().GetSpriteIdByName(sBoss + sTemp + listMonsters[numMob].mobRank + sAlt);

        int lifeId;
        // The life-bar name takes the boss prefix but never the "-alt" suffix.
        lifeId = multiScriptLife[4].GetSpriteIdByName(sBoss + "fond3px-" + sTemp + listMonsters[numMob].mobRank);
        multiScriptLife[4].spriteId = lifeId;

        listMonsters[numMob].mob.GetComponent<tk2dSprite>().spriteId = spriteId;

        // Unlike the push and tumble resolvers, this one neither touches cantRun nor resets the
        // fight.
        ResetPower();
    }

    /// <summary>
    /// Puts every monster in the eight cells around the player back to state 0 and round 0 with the
    /// "Sleeping" animation. The cells are checked in the order east, north-east, north,
    /// north-west, west, south-west, south and south-east.
    /// </summary>
    private void ResolvePeace()
    {
        bool flagTemp = false;
        // numMobTemp is only read when flagTemp is set, so the -1 start value is never used as an
        // index.
        int numMobTemp = -1;

        // East neighbour; if two monsters share the cell, only the last one in the list is calmed.
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX + 1) && (listMonsters[i].locY == GlobalData.PlayerPosY))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        // Both search variables are reset before each neighbour so a hit on one cell cannot carry
        // over to the next.
        flagTemp = false;
        numMobTemp = -1;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX + 1) && (listMonsters[i].locY == GlobalData.PlayerPosY + 1))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        flagTemp = false;
        numMobTemp = -1;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX) && (listMonsters[i].locY == GlobalData.PlayerPosY + 1))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        flagTemp = false;
        numMobTemp = -1;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX - 1) && (listMonsters[i].locY == GlobalData.PlayerPosY + 1))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        flagTemp = false;
        numMobTemp = -1;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX - 1) && (listMonsters[i].locY == GlobalData.PlayerPosY))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        flagTemp = false;
        numMobTemp = -1;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX - 1) && (listMonsters[i].locY == GlobalData.PlayerPosY - 1))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        flagTemp = false;
        numMobTemp = -1;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX) && (listMonsters[i].locY == GlobalData.PlayerPosY - 1))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        flagTemp = false;
        numMobTemp = -1;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX + 1) && (listMonsters[i].locY == GlobalData.PlayerPosY - 1))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        flagTemp = false;

        // The closing runs whether or not any neighbour was found.
        cantRun = false;
        AudioController.Play("PowerSpell");
        ResetPower();

        // This uses numMob from an earlier lookup, not any neighbour found above. Because it runs
        // after the neighbour loops, that monster ends at mobState 1 even if it was just set to 0.
        if (inFight)
        {
            ColorRarity(activeMob, activeMobRarity);
            activeMob.GetComponent<tk2dSprite>().color = Color.white;

            listMonsters[numMob].mobStatus.SetActive(true);
            anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");

            listMonsters[numMob].mobState = 1;
            listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;
            RemoveDice();
        }
    }
    
    /// <summary>
    /// Reveals the dark tiles within two steps of the clicked cell, counting steps along rows and
    /// columns: the centre, two on each side in its row, three in each adjacent row and one two
    /// rows away, 13 cells in all. It also records the clicked cell.
    /// </summary>
    private void ResolveWizardEye(int ClickAtX, int ClickAtY)
    {
        GameObject dark;
        int iX = ClickAtX;
        int iY = ClickAtY;

        // GameObject.Find returns only active objects, so a missing or inactive "dark_x_y" object
        // yields null and that cell is skipped.
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        // The first five lookups keep iY at the clicked row and vary only iX.
        iX = ClickAtX - 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX - 2;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX + 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX + 2;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        // Row ClickAtY+1, columns -1 to +1.
        iX = ClickAtX - 1;
        iY = ClickAtY + 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX;
        iY = ClickAtY + 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX + 1;
        iY = ClickAtY + 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        // Two rows up, same column.
        iX = ClickAtX;
        iY = ClickAtY + 2;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        // Row ClickAtY-1, columns -1 to +1.
        iX = ClickAtX - 1;
        iY = ClickAtY - 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX;
        iY = ClickAtY - 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX + 1;
        iY = ClickAtY - 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        // Two rows down, same column.
        iX = ClickAtX;
        iY = ClickAtY - 2;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        AudioController.Play("PowerSpell");
        ResetPower();

        // Stored as "x-y", so a click at (12,7) adds "12-7"; nothing here checks for duplicates.
        GlobalData.wizardEyeLocCampaign.Add("" + ClickAtX + "-" + ClickAtY);
    }

    /// <summary>
    /// Moves the player straight to the clicked cell, centres the camera there and plays the
    /// teleport effect and sound.
    /// </summary>
    private void ResolveTeleport(int clickAtX, int clickAtY)
    {
        // Plays the clip through the legacy Animation component on the player.
        player.animation.Play("teleport");
        moveDirectPosition(clickAtX, clickAtY);
        CenterCamera(clickAtX, clickAtY);
        // Set here and not cleared in this method.
        cantRun = true;
        PlaceEffect(10);
        TracePath();

        // Invoke finds EndTeleport by its name string one second later, so renaming that method
        // means this string must change too.
        Invoke("EndTeleport", 1);

        // This fight reset runs at once, before EndTeleport is invoked.
        if (inFight)
        {
            ColorRarity(activeMob, activeMobRarity);
            activeMob.GetComponent<tk2dSprite>().color = Color.white;

            listMonsters[numMob].mobStatus.SetActive(true);
            anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");

            listMonsters[numMob].mobState = 1;
            listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;
            RemoveDice();
        }
        AudioController.Play("Teleport");
        ResetPower();
    }

    /// <summary>
    /// Makes the player half transparent and hides the shadow; in a fight it also resets the active
    /// monster and removes the dice.
    /// </summary>
    private void ResolveVanish()
    {
        cantRun = false;
        AudioController.Play("PowerSpell");
        // initFace runs before the fight reset and the colour changes below.
        initFace();

        if (inFight)
        {
            ColorRarity(activeMob, activeMobRarity);
            activeMob.GetComponent<tk2dSprite>().color = Color.white;

            listMonsters[numMob].mobStatus.SetActive(true);
            anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");

            listMonsters[numMob].mobState = 1;
            listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;
            RemoveDice();
        }
        // Alpha 0.5 on the player sprite, and alpha 0 on ombre so that sprite is fully
        // transparent.
        player.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.5f);
        ombre.color = new Color(1f, 1f, 1f, 0f);
    }

    private void ResolveBackstab()
    {

    }

    /// <summary>
    /// Puts every monster back at the depth given by its grid cell, keeping its on-screen x and y.
    /// </summary>
    private void BringBackMobs()
    {
        float savX = 0;
        float savY = 0;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            savX = listMonsters[i].mob.transform.position.x;
            savY = listMonsters[i].mob.transform.position.y;
            // Only z changes: GlobalData.calcZ derives it from locX and locY, so any z offset
            // applied earlier is undone.
            listMonsters[i].mob.transform.position = new Vector3(savX, savY, GlobalData.calcZ(listMonsters[i].locX, listMonsters[i].locY));
        }

        AudioController.Play("PowerSpell");
        ResetPower();
    }

    /// <summary>
    /// Restores the grid-based depth of each hidden object and then deactivates it.
    /// </summary>
    private void BringBackHidden()
    {
        float savX = 0;
        float savY = 0;
        for (int i = 0; i < listHidden.Count; i++)
        {
            // Entries whose object is gone are skipped; Unity's overloaded == also treats
            // destroyed objects as null here.
            if (listHidden[i].obj != null)
            {
                savX = listHidden[i].obj.transform.position.x;
                savY = listHidden[i].obj.transform.position.y;
                listHidden[i].obj.transform.position = new Vector3(savX, savY, GlobalData.calcZ(listHidden[i].locX, listHidden[i].locY));
                // Deactivated after its depth is restored, so it keeps the correct z if it is
                // activated again later.
                listHidden[i].obj.SetActive(false);
            }
        }

        AudioController.Play("PowerSpell");
        ResetPower();
    }
}
