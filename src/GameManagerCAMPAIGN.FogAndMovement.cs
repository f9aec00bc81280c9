/*
 * Moves the player across the campaign grid, reveals dark cells around it and breaks walls, with
 * cells 64 world units apart so cell (x, y) sits at (x*64, y*64). movePosition and
 * moveDirectPosition each rewrite the string objects layer, clearing the old cell and writing a
 * PLAYER entry at the new one, then update GlobalData.PlayerPosX/Y and reveal darkness; the first
 * animates the move, the second snaps to it. destroyWall works over two calls tracked by
 * goDestroyWall: the first charges damage and moves onto the wall, and the second clears the tile
 * and shows the hit. Its WallSpell branch instead clears a wall in a single call, and goPlace
 * reveals a 3×3 block without moving.
 */
using UnityEngine;
using GenericPopup;
using DG.Tweening;


public partial class GameManagerCAMPAIGN : MonoBehaviour {

    /// <summary>
    /// Reveals every dark cell in the 3×3 block centred on (goX, goY): the centre first, then left
    /// and right, then the row below (y-1), then the row above (y+1). There is no bounds check, so
    /// goX and goY must be at least one cell away from every edge of dataDarksLayer or the array
    /// access throws. Cells already revealed are skipped, so a second call on the same spot does
    /// nothing.
    /// </summary>
    private void testQuadDark2(int goX,int goY) {

        int xc1=goX;
        int yc1=goY;
        int xm1 = xc1 - 1;
        int xp1 = xc1 + 1;
        int yp1 = yc1 + 1;
        int ym1 = yc1 - 1;
        // hiting records whether any cell was revealed and heal sums the healing applied, so each
        // sound plays once at the end rather than once per cell.
        bool hiting = false;
        int heal = 0;
        // Each revealed cell follows the same steps: destroy its dark overlay object, spawn the
        // shatter effect (prefab 3) in front of the map at z -4, and clear the flag so it cannot
        // be revealed again.
        if (LevelData.dataDarksLayer[xc1,yc1]) {
            hiting = true;
            DestroyImmediate(darksLayer[xc1,yc1]);
            GameObject expPixel = Instantiate(GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation) as GameObject;
            expPixel.transform.position = new Vector3(xc1 * 64, yc1 * 64, -4);
            expPixel.tag = "shatter";
            LevelData.dataDarksLayer[xc1, yc1] = false;
            // testValues2 fills indexValues2 and values2 for this cell, and the condition below
            // reads them, so it must run after this call and before the next cell overwrites them.
            testValues2(xc1,yc1);
            // Only cells that are not tiles, not MOB or WALL, and not ITEM with type 0–5, 8–15 or
            // 27–33 are passed to world.MarkPosition with false; every other cell keeps its mark.
            if ((!LevelData.dataTilesLayer[xc1,yc1])&&(indexValues2[0]!="MOB")&&(indexValues2[0]!="WALL")&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=0)&&(values2[1]<=5))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=8)&&(values2[1]<=15))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1] >= 27) && (values2[1] <= 33)))))
            {
                world.MarkPosition(new Point3D(xc1, yc1, 0), false);
            }
            // Healing is checked per cell against the current life, so it stops once life is full:
            // with life 80, max 100 and a heal of 15, three revealed cells give 95, then 100
            // (clamped), then nothing, leaving heal at 30.
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
                heal+=LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
                // Mathf.Clamp keeps life between -DamageTiles and PLAYER_LIFEMAX for the current
                // minizone; DUNGEON_MINIZONE is 1-based, hence the -1 index into both tables.
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                // ModifLifeTile gets this cell's coordinates, and only when healing was applied to
                // it.
                ModifLifeTile(xc1, yc1);
            }
        }

        // The eight blocks that follow repeat the centre's steps for each neighbour, so a change
        // to one block must be copied to all nine.
        if (LevelData.dataDarksLayer[xm1, yc1]) {
            hiting = true;
            DestroyImmediate(darksLayer[xm1,yc1]);
            GameObject expPixel = Instantiate(GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation) as GameObject;
            expPixel.transform.position = new Vector3(xm1 * 64, yc1 * 64, -4);
            expPixel.tag = "shatter";
            LevelData.dataDarksLayer[xm1, yc1] = false;
            testValues2(xm1,yc1);
            if ((!LevelData.dataTilesLayer[xm1,yc1])&&(indexValues2[0]!="MOB")&&(indexValues2[0]!="WALL")&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=0)&&(values2[1]<=5))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=8)&&(values2[1]<=15))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1] >= 27) && (values2[1] <= 33))))) {
                world.MarkPosition(new Point3D(xm1, yc1, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
                heal+=LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(xm1, yc1);
            }
        }

        if (LevelData.dataDarksLayer[xp1, yc1]) {
            hiting = true;
            DestroyImmediate(darksLayer[xp1,yc1]);
            GameObject expPixel = Instantiate(GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation) as GameObject;
            expPixel.transform.position = new Vector3(xp1 * 64, yc1 * 64, -4);
            expPixel.tag = "shatter";
            LevelData.dataDarksLayer[xp1, yc1] = false;
            testValues2(xp1,yc1);
            if ((!LevelData.dataTilesLayer[xp1,yc1])&&(indexValues2[0]!="MOB")&&(indexValues2[0]!="WALL")&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=0)&&(values2[1]<=5))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=8)&&(values2[1]<=15))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1] >= 27) && (values2[1] <= 33))))) {
                world.MarkPosition(new Point3D(xp1, yc1, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
                heal+=LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(xp1, yc1);
            }
        }

        // Row below (y-1), left to right.
        if (LevelData.dataDarksLayer[xm1, ym1]) {
            hiting = true;
            DestroyImmediate(darksLayer[xm1,ym1]);
            GameObject expPixel = Instantiate(GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation) as GameObject;
            expPixel.transform.position = new Vector3(xm1 * 64, ym1 * 64, -4);
            expPixel.tag = "shatter";
            LevelData.dataDarksLayer[xm1, ym1] = false;
            testValues2(xm1,ym1);
            if ((!LevelData.dataTilesLayer[xm1,ym1])&&(indexValues2[0]!="MOB")&&(indexValues2[0]!="WALL")&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=0)&&(values2[1]<=5))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=8)&&(values2[1]<=15))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1] >= 27) && (values2[1] <= 33))))) {
                world.MarkPosition(new Point3D(xm1, ym1, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
                heal+=LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(xm1, ym1);
            }
        }

        if (LevelData.dataDarksLayer[xc1, ym1]) {
            hiting = true;
            DestroyImmediate(darksLayer[xc1,ym1]);
            GameObject expPixel = Instantiate(GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation) as GameObject;
            expPixel.transform.position = new Vector3(xc1 * 64, ym1 * 64, -4);
            expPixel.tag = "shatter";
            LevelData.dataDarksLayer[xc1, ym1] = false;
            testValues2(xc1,ym1);
            if ((!LevelData.dataTilesLayer[xc1,ym1])&&(indexValues2[0]!="MOB")&&(indexValues2[0]!="WALL")&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=0)&&(values2[1]<=5))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=8)&&(values2[1]<=15))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1] >= 27) && (values2[1] <= 33))))) {
                world.MarkPosition(new Point3D(xc1, ym1, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
                heal+=LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(xc1, ym1);
            }
        }

        if (LevelData.dataDarksLayer[xp1, ym1]) {
            hiting = true;
            DestroyImmediate(darksLayer[xp1,ym1]);
            GameObject expPixel = Instantiate(GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation) as GameObject;
            expPixel.transform.position = new Vector3(xp1 * 64, ym1 * 64, -4);
            expPixel.tag = "shatter";
            LevelData.dataDarksLayer[xp1, ym1] = false;
            testValues2(xp1,ym1);
            if ((!LevelData.dataTilesLayer[xp1,ym1])&&(indexValues2[0]!="MOB")&&(indexValues2[0]!="WALL")&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=0)&&(values2[1]<=5))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=8)&&(values2[1]<=15))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1] >= 27) && (values2[1] <= 33))))) {
                world.MarkPosition(new Point3D(xp1, ym1, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
                heal+=LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(xp1, ym1);
            }
        }

        // Row above (y+1), left to right.
        if (LevelData.dataDarksLayer[xm1, yp1]) {
            hiting = true;
            DestroyImmediate(darksLayer[xm1,yp1]);
            GameObject expPixel = Instantiate(GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation) as GameObject;
            expPixel.transform.position = new Vector3(xm1 * 64, yp1 * 64, -4);
            expPixel.tag = "shatter";
            LevelData.dataDarksLayer[xm1, yp1] = false;
            testValues2(xm1,yp1);
            if ((!LevelData.dataTilesLayer[xm1,yp1])&&(indexValues2[0]!="MOB")&&(indexValues2[0]!="WALL")&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=0)&&(values2[1]<=5))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=8)&&(values2[1]<=15))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1] >= 27) && (values2[1] <= 33))))) {
                world.MarkPosition(new Point3D(xm1, yp1, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
                heal += LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(xm1, yp1);
            }
        }

        if (LevelData.dataDarksLayer[xc1, yp1]) {
            hiting = true;
            DestroyImmediate(darksLayer[xc1,yp1]);
            GameObject expPixel = Instantiate(GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation) as GameObject;
            expPixel.transform.position = new Vector3(xc1 * 64, yp1 * 64, -4);
            expPixel.tag = "shatter";
            LevelData.dataDarksLayer[xc1, yp1] = false;
            testValues2(xc1,yp1);
            if ((!LevelData.dataTilesLayer[xc1,yp1])&&(indexValues2[0]!="MOB")&&(indexValues2[0]!="WALL")&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=0)&&(values2[1]<=5))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=8)&&(values2[1]<=15))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1] >= 27) && (values2[1] <= 33))))) {
                world.MarkPosition(new Point3D(xc1, yp1, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
                heal+=LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(xc1, yp1);
            }
        }

        if (LevelData.dataDarksLayer[xp1, yp1]) {
            hiting = true;
            DestroyImmediate(darksLayer[xp1,yp1]);
            GameObject expPixel = Instantiate(GameData.effectsPrefabs[3], this.transform.position, this.transform.rotation) as GameObject;
            expPixel.transform.position = new Vector3(xp1 * 64, yp1 * 64, -4);
            expPixel.tag = "shatter";
            LevelData.dataDarksLayer[xp1, yp1] = false;
            testValues2(xp1,yp1);
            if ((!LevelData.dataTilesLayer[xp1,yp1])&&(indexValues2[0]!="MOB")&&(indexValues2[0]!="WALL")&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=0)&&(values2[1]<=5))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1]>=8)&&(values2[1]<=15))))&&
                (!(indexValues2[0]=="ITEM"&&((values2[1] >= 27) && (values2[1] <= 33))))) {
                world.MarkPosition(new Point3D(xp1, yp1, 0), false);
            }
            if (GlobalData.PLAYER_LIFE < GlobalData.PLAYER_LIFEMAX) {
                heal+=LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
                GlobalData.PLAYER_LIFE = Mathf.Clamp(GlobalData.PLAYER_LIFE + LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE - 1], -LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1], GlobalData.PLAYER_LIFEMAX);
                ModifLifeTile(xp1, yp1);
            }
        }

        // The healing sound needs both some healing and nothurt; a false nothurt mutes it for this
        // call only, because it is set back to true at the end.
        if (heal != 0&&nothurt) {
            AudioController.Play("HealingTile");
        }
        if (hiting) {
            AudioController.Play("DiscoverDark");
        }
        nothurt = true;
    }



    /// <summary>
    /// Teleports the player to (movex, movey) with no tween, then updates the grid data and the
    /// life display. The camera follow and the pending hit animation below run even when cantClick
    /// blocks the move itself.
    /// </summary>
    private void moveDirectPosition(int movex,int movey) {
        if (!cantClick) {
            AudioController.Play("BruitsdePas");
            DestroyTagObjects("path");

            float hpl = GlobalData.PLAYER_LIFE ;
            float FXGetX = movex * 64;
            float FXGetY = movey * 64;
            // testIndex fills indexTest for the player's current cell. Unless it holds ITEM 6–10,
            // ITEM 17–23 or WALL 2–3, the cell is overwritten with the entry "0-0-0-1-0-0-0-0", so
            // those kinds stay in the objects layer. indexTest[1] is parsed only when the kind is
            // ITEM or WALL, and must then be an integer or int.Parse throws.
            testIndex(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
            if(!(indexTest[0]=="ITEM" && (int.Parse(indexTest[1])>=6&&int.Parse(indexTest[1])<=10))&&
               !(indexTest[0]=="ITEM" && (int.Parse(indexTest[1])>=17&&int.Parse(indexTest[1])<=23))&&
               !(indexTest[0]=="WALL" && (int.Parse(indexTest[1])>=2&&int.Parse(indexTest[1])<=3))
                )
               LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY]="0-0-0-1-0-0-0-0";
            // The same rule applies at the destination: the PLAYER entry is written only if the
            // cell holds none of those kinds, and otherwise the player is not recorded in the
            // objects layer there.
            testIndex(movex,movey);
            if(!(indexTest[0]=="ITEM" && (int.Parse(indexTest[1])>=6&&int.Parse(indexTest[1])<=10))&&
                 !(indexTest[0]=="ITEM" && (int.Parse(indexTest[1])>=17&&int.Parse(indexTest[1])<=23))&&
                 !(indexTest[0]=="WALL" && (int.Parse(indexTest[1])>=2&&int.Parse(indexTest[1])<=3))
                 )
               LevelData.dataObjectsLayer[movex, movey] = "PLAYER-0-1-0-0-0-0-0-0";
            int xpm=0;
            int ypm=0;
            if(movex>GlobalData.PlayerPosX)
                xpm=1;
            if(movex<GlobalData.PlayerPosX)
                xpm=-1;
            if(movey>GlobalData.PlayerPosY)
                ypm=1;
            if(movey<GlobalData.PlayerPosY)
                ypm=-1;
            // PlayerPosX/Y change only after both objects-layer writes, which needed the old
            // position to clear the previous cell.
            GlobalData.PlayerPosX = movex;
            GlobalData.PlayerPosY = movey;

            // DOTween.Complete with an id jumps every tween with that id to its end, so a running
            // hit or move tween cannot keep moving playerHolder after the direct placement below.
            DG.Tweening.DOTween.Complete("HitPlayer");
            DG.Tweening.DOTween.Complete("move");
            // The z value comes from GlobalData.calcZ for the destination cell.
            playerHolder.transform.position = new Vector3(FXGetX, FXGetY, GlobalData.calcZ(movex, movey));
            testQuadDark();
            UIManagerCAMPAIGN.Instance.UpdateLife();
            UIManagerCAMPAIGN.Instance.UpdateLifeBar();
            
        }
        // Runs whether or not the move happened, so the camera follows the stored player position
        // in either case.
        if (GlobalData.cameraPlayer) {
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
        }
        else {
            MoveCam();
        }
        // AnimeHitPlayer is a one-shot flag: it is cleared before AnimeHit so the hit animation
        // plays once.
        if (AnimeHitPlayer) {
            AnimeHitPlayer = false;
            AnimeHit(player);
        }

    }



    /// <summary>
    /// Animated counterpart of moveDirectPosition, with the same objects-layer and position
    /// updates. The sprite is moved by ContinueMovePlayer when moreThanOne is set and by
    /// SingleMovePlayer with smoothMove otherwise. Afterwards it reveals darkness and checks mob
    /// status, but it touches neither the camera nor the life UI.
    /// </summary>
    private void movePosition(int movex,int movey) {
        if (!cantClick) {
            AudioController.Play("BruitsdePas");
            DestroyTagObjects("path");

            float hpl = GlobalData.PLAYER_LIFE ;
            float FXGetX = movex * 64;
            float FXGetY = movey * 64;
            testIndex(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
            if(!(indexTest[0]=="ITEM" && (int.Parse(indexTest[1])>=6&&int.Parse(indexTest[1])<=10))&&
               !(indexTest[0]=="ITEM" && (int.Parse(indexTest[1])>=17&&int.Parse(indexTest[1])<=23))&&
               !(indexTest[0]=="WALL" && (int.Parse(indexTest[1])>=2&&int.Parse(indexTest[1])<=3))
                )
               LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY]="0-0-0-1-0-0-0-0";
            testIndex(movex,movey);
            if(!(indexTest[0]=="ITEM" && (int.Parse(indexTest[1])>=6&&int.Parse(indexTest[1])<=10))&&
                 !(indexTest[0]=="ITEM" && (int.Parse(indexTest[1])>=17&&int.Parse(indexTest[1])<=23))&&
                 !(indexTest[0]=="WALL" && (int.Parse(indexTest[1])>=2&&int.Parse(indexTest[1])<=3))
                 )
               LevelData.dataObjectsLayer[movex, movey] = "PLAYER-0-1-0-0-0-0-0-0";


            GlobalData.PlayerPosX = movex;
            GlobalData.PlayerPosY = movey;

            // Completing the "move" tweens first makes a new move start from the end point of the
            // previous one.
            DG.Tweening.DOTween.Complete("HitPlayer");
            DG.Tweening.DOTween.Complete("move");
            if (moreThanOne) {
                ContinueMovePlayer(new Vector3(FXGetX, FXGetY, GlobalData.calcZ(movex,movey)));
            }
            else {
                SingleMovePlayer(new Vector3(FXGetX, FXGetY, GlobalData.calcZ(movex,movey)),smoothMove);

            }
            // testQuadDark and TestMobStatus run as soon as the tween starts, not when it
            // finishes, and PlayerPosX/Y already hold the destination.
            testQuadDark();
            TestMobStatus();

        }
    }



    // The first pass's wall damage, shown by the second pass: CheckHitPlayer resets toModifLife in between.
    private int wallDamage;

    /// <summary>
    /// Without the wall spell, each wall takes two calls keyed on goDestroyWall: the first charges
    /// damage and moves the player onto the wall, and the second clears the tile and shows the hit.
    /// With GlobalData.WallSpell set, one call clears the wall with no damage and no player
    /// movement.
    /// </summary>
    private void destroyWall(int movex,int movey) {
        AudioController.Play("DestroyWall");
        UIManagerCAMPAIGN.Instance.wallActivated.SetActive(false);
        CursorParticle.SetActive(false);
        float hpl = GlobalData.PLAYER_LIFE;
        float FXGetX = movex * 64;
        float FXGetY = movey * 64;
        int toHit = 0;
        // Clears the player's current cell under the same kind exceptions as the move methods;
        // this runs on every call, including the spell branch.
        testIndex(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
        if(!(indexTest[0]=="ITEM" && (int.Parse(indexTest[1])>=6&&int.Parse(indexTest[1])<=10))&&
            !(indexTest[0]=="ITEM" && (int.Parse(indexTest[1])>=17&&int.Parse(indexTest[1])<=23))&&
            !(indexTest[0]=="WALL" && (int.Parse(indexTest[1])>=2&&int.Parse(indexTest[1])<=3))
          )
            LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY]="0-0-0-1-0-0-0-0";
        // First pass: goDestroyX/Y keep the target, and the damage D comes from DamageTiles for
        // the current minizone.
        if (!GlobalData.WallSpell && !goDestroyWall) {
            goDestroyX = movex;
            goDestroyY = movey;
            // Classes other than 1 take the full D, which is also added to statTotalReceive.
            if (GlobalData.PLAYER_CLASSNUM != 1) {
                toHit = LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1];
                GlobalData.PLAYER_LIFE -= LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1];
                GlobalData.statTotalReceive += LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1];
            }
            else if (!GlobalData.BonusWalls) {
                // Class 1 without BonusWalls: toHit is round(D × 0.3) and life drops by D minus
                // that, so D = 10 gives toHit 3 and a loss of 7.
                toHit = Mathf.RoundToInt(LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] * 0.3f);
                GlobalData.PLAYER_LIFE -= LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] - Mathf.RoundToInt(LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] * 0.3f);
            }
			else {
				// Class 1 with BonusWalls takes half of D by integer division, so D = 7 costs 3.
				toHit = LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1]/2;
				GlobalData.PLAYER_LIFE -= LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE-1]/2;
                GlobalData.statTotalReceive += LevelData.DamageTiles[GlobalData.DUNGEON_MINIZONE - 1] / 2;
			}
            // movePosition places the player on the wall cell in the data and starts its
            // animation; with moreThanOne set, FinishMovePlayer completes that move at once.
            movePosition(movex,movey);
            if (moreThanOne)
            {
                FinishMovePlayer(smoothMove);
            }
            // Kept in wallDamage because the local toHit is 0 again on the second call.
            toModifLife = toHit;
            wallDamage = toHit;
            // Raising goDestroyWall sends the next call to the second branch.
            goDestroyWall = true;
        }
        else if(!GlobalData.WallSpell && goDestroyWall) {
            // Second pass: the wall cell gets the PLAYER entry without the kind check and its tile
            // flag is cleared, and the surrounding quad tiles are erased and redrawn so the gap
            // shows.
            goDestroyWall = false;
            LevelData.dataObjectsLayer[movex, movey] = "PLAYER-0-1-0-0-0-0-0-0";
            LevelData.dataTilesLayer[movex,movey] = false;
            world.MarkPosition(new Point3D(movex, movey, 0), false);
            EraseQuadTiles(movex, movey);
            DrawQuadTiles(movex, movey);
            GlobalData.PlayerPosX = movex;
            GlobalData.PlayerPosY = movey;
            DG.Tweening.DOTween.Complete("HitPlayer");
            // Lowered before the reveal; in testQuadDark2 a false nothurt mutes the healing sound
            // for one call.
            nothurt = false;
            testQuadDark();
            MoveCam();
            UIManagerCAMPAIGN.Instance.UpdateLife();
            UIManagerCAMPAIGN.Instance.UpdateLifeBar();
            // Hit feedback appears only if life is still above 0: the wallDamage number, an Ouch
            // sound chosen by PLAYER_GENDER with PLAYER_PITCH applied if it started, and a hit
            // effect parented to the player at local z -5.
            if (GlobalData.PLAYER_LIFE > 0 && !GlobalData.WallSpell) {
                UIManagerCAMPAIGN.Instance.ShowPlayerDamages(wallDamage);
                AudioObject boing = AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
                AnimeHitPlayer = true;
                AnimeHit(player);
                if (boing != null)
                    boing.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                GameObject bang = Instantiate(LevelData.playerPrefabs[3], player.transform.position, this.transform.rotation) as GameObject;
                bang.transform.parent = player.transform;
                bang.transform.localPosition = new Vector3(0, 0, -5);
                bang.name = "hitPlayer";
                hitPlayerName = "hitPlayer";
                TestMobStatus();
            }
        }
        else {
            // Wall-spell branch: the "WallFlame" object is destroyed and WallSpell cleared, so the
            // next wall goes through the two damage passes again.
            GameObject FXWall = Instantiate(GameData.effectsPrefabs[0], this.transform.position, this.transform.rotation) as GameObject;
            FXWall.transform.position = new Vector3(FXGetX, FXGetY, -4);
            FXWall.name = "WallEffect";
            AudioController.Play("WallSpell");
            GameObject wallEffect = GameObject.Find("WallFlame");
            Destroy(wallEffect);
            GlobalData.WallSpell = false;
            LevelData.dataTilesLayer[movex,movey] = false;
            world.MarkPosition(new Point3D(movex, movey, 0), false);
            EraseQuadTiles(movex, movey);
            DrawQuadTiles(movex, movey);
        }

    }

    /// <summary>
    /// Reveals the 3×3 block around (movex, movey) without moving the player, under testQuadDark2's
    /// one-cell-from-the-edge rule.
    /// </summary>
    void goPlace(int movex,int movey) {
        float hpl = GlobalData.PLAYER_LIFE;
        testQuadDark2(movex, movey);
    }

}
