/*
 * Clears darkness from the 3x3 block of tiles around a position. testQuadDark applies the zone's
 * fire damage once while firstFireDamages is set, then testQuadDark2 reveals each of the nine
 * tiles through RevealDarkTile and plays sounds from the combined result. Each revealed tile
 * spawns a shatter effect, may be marked in the world, and heals the player below maximum.
 */
#pragma warning disable 1591

using UnityEngine;
using System;
using DG.Tweening;
using Random = System.Random;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Paired by index into (dx, dy). For example, k = 3 gives (-1, -1). Index 0 is the centre
    /// tile.
    /// </summary>
    private static readonly int[] quadOffsetsX = { 0, -1, 1, -1, 0, 1, -1, 0, 1 };
    private static readonly int[] quadOffsetsY = { 0, 0, 0, -1, -1, -1, 1, 1, 1 };

    private void testQuadDark()
    {
        int posX = GlobalData.PlayerPosX;
        int posY = GlobalData.PlayerPosY;
        if (firstFireDamages)
        {
            GlobalData.PLAYER_LIFE -= LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 0];
            firstFireDamages = false;
        }
        testQuadDark2(posX, posY);
    }

    private void testQuadDark2(int goX, int goY)
    {
        int healed = 0;
        bool discovered = false;
        for (int k = 0; k < quadOffsetsX.Length; k++)
        {
            if (RevealDarkTile(goX + quadOffsetsX[k], goY + quadOffsetsY[k], ref healed))
            {
                discovered = true;
            }
        }
        // The healing sound needs some heal this pass and nothurt set. nothurt is set back to true
        // after every pass.
        if (!(healed == 0) & nothurt)
        {
            AudioController.Play("HealingTile");
        }
        if (discovered)
        {
            AudioController.Play("DiscoverDark");
        }
        nothurt = true;
    }

    private bool RevealDarkTile(int x, int y, ref int healed)
    {
        // Tiles that are already lit return false and add no heal.
        if (!LevelData.dataDarksLayer[x, y])
        {
            return false;
        }
        DestroyImmediate(darksLayer[x, y]);
        GameObject shatter = Instantiate(GameData.effectsPrefabs[3], transform.position, transform.rotation) as GameObject;
        // Tiles are 64 units apart, so tile (2, 3) is placed at (128, 192).
        shatter.transform.position = new Vector3(x * 64f, y * 64f, -4f);
        shatter.tag = "shatter";
        LevelData.dataDarksLayer[x, y] = false;
        // Fills indexValues2 and values2 for this tile, which the test below reads.
        testValues2(x, y);
        if (!LevelData.dataTilesLayer[x, y] & indexValues2[0] != "MOB" & indexValues2[0] != "WALL"
            & !(indexValues2[0] == "ITEM" & (values2[1] >= 0 & values2[1] <= 5))
            & !(indexValues2[0] == "ITEM" & (values2[1] >= 8 & values2[1] <= 15))
            & !(indexValues2[0] == "ITEM" & (values2[1] >= 28 & values2[1] <= 33)))
        {
            world.MarkPosition(new Point3D(x, y, 0), false);
        }
        if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX)
        {
            int heal = LevelData.HealTiles[GlobalData.DUNGEON_ZONE - 1];
            healed += heal;
            // Life is capped at PLAYER_LIFEMAX. The floor is the negated tile damage for the zone.
            GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + heal, (float)(-LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1]), GlobalData.PLAYER_LIFEMAX);
            ModifLifeTile(x, y);
        }
        return true;
    }
}
#pragma warning restore 1591
