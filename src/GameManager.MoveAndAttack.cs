/*
 * Moves the hero across the tile grid, breaks walls and resolves melee blows against mobs, keeping
 * the level's string-coded object layer and the GlobalData position and stat fields in step with
 * what is drawn. moveDirectPosition snaps the hero into place; movePosition moves the hero with a
 * tween. destroyWall runs as a two-call sequence keyed on goDestroyWall: the first call charges
 * wall damage and moves, the second clears the tile and plays the hurt feedback. attackClickMob
 * either walks the stored path toward a mob or runs one exchange of blows. That exchange relies on
 * shared fight state (firstHit, firstDamage, inFight, toReplace and the aMobX/aMobY queue) that
 * lasts from the first hit until the mob dies.
 */
using UnityEngine;
using System;
using DG.Tweening;

public partial class GameManager : MonoBehaviour {

    /// <summary>
    /// Places the hero on the target cell at once, with no tween. The grid bookkeeping runs only
    /// while cantClick is false, but the camera update and any pending hit animation at the end run
    /// either way.
    /// </summary>
    void moveDirectPosition(int movex, int movey) {
        if (!GameManager.cantClick) {
            AudioController.Play("BruitsdePas");
            DestroyTagObjects("path");
            float x = GlobalData.PLAYER_LIFE;
            float posX = movex * 64;
            float posY = movey * 64;
            // testIndex fills indexTest from the cell under the hero. The guard leaves the cell
            // alone when it holds ITEM 6–10, ITEM 17–23 or WALL 2–3; for example indexTest of
            // ["ITEM","8"] keeps that item in place when the hero steps off.
            testIndex(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
            if (!(indexTest[0] == "ITEM" && (int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10)) && !(indexTest[0] == "ITEM" && (int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23)) && !(indexTest[0] == "WALL" && (int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3))) {
                // Writes the same "0-0-0-1" string that the kill code below writes into a vacated
                // mob cell.
                LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1";
            }
            // The destination gets the same protected-cell test, so the PLAYER marker never
            // overwrites those item or wall codes.
            testIndex(movex, movey);
            if (!(indexTest[0] == "ITEM" && (int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10)) && !(indexTest[0] == "ITEM" && (int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23)) && !(indexTest[0] == "WALL" && (int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3))) {
                LevelData.dataObjectsLayer[movex, movey] = "PLAYER-0-1-0";
            }
            // These comparisons read the old position, so they must stay above the two assignments
            // that overwrite PlayerPosX and PlayerPosY.
            int directionX = 0;
            int directionY = 0;
            if (movex > GlobalData.PlayerPosX) {
                directionX = 1;
            }
            if (movex < GlobalData.PlayerPosX) {
                directionX = -1;
            }
            if (movey > GlobalData.PlayerPosY) {
                directionY = 1;
            }
            if (movey < GlobalData.PlayerPosY) {
                directionY = -1;
            }
            GlobalData.PlayerPosX = movex;
            GlobalData.PlayerPosY = movey;
            // DOTween.Complete jumps every tween tagged "HitPlayer" or "move" to its end, so a
            // running tween cannot drag the hero away after the direct position write below.
            DG.Tweening.DOTween.Complete("HitPlayer");
            DG.Tweening.DOTween.Complete("move");
            // A cell is 64 world units, so cell (3,5) maps to (192,320); depth comes from
            // GlobalData.calcZ for that cell.
            playerHolder.transform.position = new Vector3(posX, posY, GlobalData.calcZ(movex, movey));
            testQuadDark();
            UIManager.Instance.UpdateLife();
            UIManager.Instance.UpdateLifeBar();
        }
        // With cameraPlayer set, the camera centres on the hero's new cell; otherwise MoveCam
        // decides the camera position.
        if (GlobalData.cameraPlayer) {
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
        }
        else {
            MoveCam();
        }
        // The flag is cleared before AnimeHit runs, so a pending hit animation plays once per
        // pending hit.
        if (AnimeHitPlayer) {
            AnimeHitPlayer = false;
            AnimeHit(player);
        }
    }

    /// <summary>
    /// Does the same grid bookkeeping as moveDirectPosition, but hands the world position to a
    /// tween helper instead of writing it. When moreThanOne is set, callers such as the approach
    /// loop in attackClickMob and the first wall pass call this once per step and then
    /// FinishMovePlayer.
    /// </summary>
    void movePosition(int movex, int movey) {
        if (!GameManager.cantClick) {
            AudioController.Play("BruitsdePas");
            DestroyTagObjects("path");
            float x = GlobalData.PLAYER_LIFE;
            float posX = movex * 64;
            float posY = movey * 64;
            testIndex(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
            if (!(indexTest[0] == "ITEM" && (int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10)) && !(indexTest[0] == "ITEM" && (int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23)) && !(indexTest[0] == "WALL" && (int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3))) {
                LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1";
            }
            testIndex(movex, movey);
            if (!(indexTest[0] == "ITEM" && (int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10)) && !(indexTest[0] == "ITEM" && (int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23)) && !(indexTest[0] == "WALL" && (int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3))) {
                LevelData.dataObjectsLayer[movex, movey] = "PLAYER-0-1-0";
            }
            int directionX = 0;
            int directionY = 0;
            if (movex > GlobalData.PlayerPosX) {
                directionX = 1;
            }
            if (movex < GlobalData.PlayerPosX) {
                directionX = -1;
            }
            if (movey > GlobalData.PlayerPosY) {
                directionY = 1;
            }
            if (movey < GlobalData.PlayerPosY) {
                directionY = -1;
            }
            GlobalData.PlayerPosX = movex;
            GlobalData.PlayerPosY = movey;
            // Completing the earlier tweens first stops the new tween from starting over an
            // unfinished one with the same id.
            DG.Tweening.DOTween.Complete("HitPlayer");
            DG.Tweening.DOTween.Complete("move");
            // ContinueMovePlayer takes each step of a path of several cells; SingleMovePlayer
            // moves one cell, using smoothMove to choose its style.
            if (moreThanOne) {
                ContinueMovePlayer(new Vector3(posX, posY, GlobalData.calcZ(movex, movey)));
            }
            else {
                SingleMovePlayer(new Vector3(posX, posY, GlobalData.calcZ(movex, movey)), smoothMove);
            }
        }
    }

    // The first pass's wall damage, shown by the second pass: CheckHitPlayer resets toModifLife in between.
    private int wallDamage;

    /// <summary>
    /// Has three branches. If no wall spell is active and goDestroyWall is false, the hero pays the
    /// wall cost and moves. If no wall spell is active and goDestroyWall is true, the tile is
    /// removed and the hurt feedback plays. If a wall spell is active, the spell breaks the tile
    /// for free and the hero stays put.
    /// </summary>
    void destroyWall(int movex, int movey) {
        AudioController.Play("DestroyWall");
        UIManager.Instance.wallActivated.SetActive(false);
        CursorParticle.SetActive(false);
        float x = GlobalData.PLAYER_LIFE;
        float posX = movex * 64;
        float posY = movey * 64;
        int damage = 0;
        // This runs before the branch choice, so the hero's current cell is handled the same way
        // in all three branches.
        testIndex(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
        if (!(indexTest[0] == "ITEM" && (int.Parse(indexTest[1]) >= 6 && int.Parse(indexTest[1]) <= 10)) && !(indexTest[0] == "ITEM" && (int.Parse(indexTest[1]) >= 17 && int.Parse(indexTest[1]) <= 23)) && !(indexTest[0] == "WALL" && (int.Parse(indexTest[1]) >= 2 && int.Parse(indexTest[1]) <= 3))) {
            LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY] = "0-0-0-1";
        }
        if (!GlobalData.WallSpell && !goDestroyWall) {
            // The wall's cell is stored in goDestroyX and goDestroyY during the first pass.
            goDestroyX = movex;
            goDestroyY = movey;
            // The cost comes from DamageTiles, indexed by zone, with zone 1 reading entry 0.
            // Classes other than 1 lose the full value.
            if (GlobalData.PLAYER_CLASSNUM != 1) {
                damage = LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1];
                GlobalData.PLAYER_LIFE -= LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1];
            }
            else {
                if (!GlobalData.BonusWalls) {
                    // Without BonusWalls, class 1 loses the tile value minus its rounded 30%; with
                    // a value of 20 that is 20 − 6 = 14 life.
                    damage = Mathf.RoundToInt((LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1]) * 0.3f);
                    GlobalData.PLAYER_LIFE -= (LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1] - Mathf.RoundToInt((LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1]) * 0.3f));
                }
                else {
                    // With BonusWalls, class 1 pays half the tile value, using integer division:
                    // 20 gives 10 and 15 gives 7.
                    damage = LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1] / 2;
                    GlobalData.PLAYER_LIFE -= LevelData.DamageTiles[GlobalData.DUNGEON_ZONE - 1] / 2;
                }
            }
            // The move happens on this first pass, before the tile is cleared, so any tween is
            // already under way when the second pass runs.
            movePosition(movex, movey);
            if (moreThanOne) {
                FinishMovePlayer(smoothMove);
            }
            // damage is reset to 0 on each call, so wallDamage keeps the charged amount for the
            // second pass; toModifLife is the red number CheckHitPlayer shows and clears.
            toModifLife = damage;
            wallDamage = damage;
            // Setting this sends the next call to the second branch; that branch resets it to
            // false, which rearms the sequence.
            goDestroyWall = true;
        }
        else if (!GlobalData.WallSpell && goDestroyWall) {
            goDestroyWall = false;
            // This branch writes the PLAYER marker without the protected-cell test used in
            // movement.
            LevelData.dataObjectsLayer[movex, movey] = "PLAYER-0-1-0";
            // The tile layer is set to false, the cell is marked false in world, and the tile
            // quads are erased and redrawn so the wall's graphic goes away.
            LevelData.dataTilesLayer[movex, movey] = false;
            world.MarkPosition(new Point3D(movex, movey, 0), false);
            EraseQuadTiles(movex, movey);
            DrawQuadTiles(movex, movey);
            GlobalData.PlayerPosX = movex;
            GlobalData.PlayerPosY = movey;
            DG.Tweening.DOTween.Complete("HitPlayer");
            // nothurt goes false, whether or not the hurt block below runs.
            nothurt = false;
            testQuadDark();
            MoveCam();
            UIManager.Instance.UpdateLife();
            UIManager.Instance.UpdateLifeBar();
            // Hurt feedback only plays while the hero is still alive.
            if (GlobalData.PLAYER_LIFE > 0 && !GlobalData.WallSpell) {
                UIManager.Instance.ShowPlayerDamages(wallDamage);
                // The voice clip name ends with the hero's gender value. The pitch is set only
                // when Play returns an AudioObject, so a clip that did not start is skipped.
                AudioObject r = AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
                AnimeHitPlayer = true;
                AnimeHit(player);
                if (r != null) {
                    r.audio.pitch = (AudioObject.TransformPitch(GlobalData.PLAYER_PITCH));
                }
                // The hit effect (playerPrefabs[3]) is parented to the hero at local z −5, so it
                // moves with the hero. Its name is also stored in hitPlayerName.
                GameObject hitEffect = (GameObject)Instantiate(LevelData.playerPrefabs[3], player.transform.position, transform.rotation);
                hitEffect.transform.parent = player.transform;
                hitEffect.transform.localPosition = new Vector3(0, 0, -5);
                hitEffect.name = "hitPlayer";
                hitPlayerName = "hitPlayer";
            }
        }
        else {
            // With the spell active, the wall breaks at no life cost and the hero does not move.
            // WallSpell is cleared, so the next wall goes back to the two-pass cost path.
            GameObject go = (GameObject)Instantiate(GameData.effectsPrefabs[0], transform.position, transform.rotation);
            go.transform.position = new Vector3(posX, posY, -4);
            go.name = "WallEffect";
            AudioController.Play("WallSpell");
            GameObject tempWallFlame;
            // GameObject.Find returns the first active object named "WallFlame", so only one such
            // object is destroyed per cast.
            tempWallFlame = GameObject.Find("WallFlame");
            Destroy(tempWallFlame);
            GlobalData.WallSpell = false;
            LevelData.dataTilesLayer[movex, movey] = false;
            world.MarkPosition(new Point3D(movex, movey, 0), false);
            EraseQuadTiles(movex, movey);
            DrawQuadTiles(movex, movey);
        }
    }

    /// <summary>
    /// Handles a tap on a mob. Either the hero walks the stored path until the mob is reachable, or
    /// one round of combat runs: status ticks, the mob's blow, the hero's blow, then kill cleanup.
    /// </summary>
    void attackClickMob(int movex, int movey) {
        // cantClickMob stays true unless the mob shares a row or column with the origin point and
        // lies within range + 1 cells. With range 2 the loop tests distances 1 to 3, so a mob
        // three cells up clears it; diagonal cells never do.
        bool cantClickMob = true;
        if (!inFight) {
            cursor.SetActive(false);
        }
        if (originPointX == movex) {
            for (int i = 1; i <= LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] + 1; i++) {
                if (originPointY + i == movey || originPointY - i == movey) {
                    cantClickMob = false;
                }
            }
        }
        else if (originPointY == movey) {
            for (int i = 1; i <= LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] + 1; i++) {
                if (originPointX + i == movex || originPointX - i == movex) {
                    cantClickMob = false;
                }
            }
        }
        goAttackX = movex;
        goAttackY = movey;
        // The approach branch needs all four: the fight has not started, the path has several
        // steps, no fight is in progress, and the mob is out of straight reach.
        if (firstHit && moreThanOne && !inFight && cantClickMob) {
            TestClickWater(GlobalData.PlayerMoveX, GlobalData.PlayerMoveY, GlobalData.PlayerToMove);
            moveToFight = true;
            int indexAttack = 1;
            // indexAttack becomes one past the last path index whose cell matches PlayerMoveX/Y.
            // If the match is at index 3, steps 1–3 are walked; with no match it stays 1 and no
            // step is taken. Entry 0 is never walked.
            for (int i = 1; i < aPathX.Count; i++) {
                if (aPathX[i] == GlobalData.PlayerMoveX && aPathY[i] == GlobalData.PlayerMoveY) {
                    indexAttack = i + 1;
                }
            }
            for (int i = 1; i < indexAttack; i++) {
                movePosition(aPathX[i], aPathY[i]);
            }
            // FinishMovePlayer runs once, after every movePosition call for the path.
            FinishMovePlayer(smoothMove);
        }
        else {
            moveToFight = false;
            // RefreshInfoFight runs only on the opening blow of a fight.
            if (firstHit) {
                UIManager.Instance.RefreshInfoFight(movex, movey);
            }
            // playerdamages is zeroed before TestPoison and TestFire, so only what those two calls
            // leave in it is shown here and taken off with ModifLifeDecal. It is zeroed again
            // afterwards, so the mob's blow below starts from 0.
            playerdamages = 0;
            TestPoison(1);
            TestFire(1);
            if (playerdamages > 0) {
                UIManager.Instance.UpdatePlayerStats();
                UIManager.Instance.ShowPlayerDamages(playerdamages);
                ModifLifeDecal(-playerdamages, -1);
                AnimeHit(player);
            }
            playerdamages = 0;
            // The board and mob-location fields point at the clicked cell for the rest of the
            // round; the queue branch may move MOB_LOC later.
            GlobalData.boardX = movex;
            GlobalData.boardY = movey;
            GlobalData.MOB_LOCX = movex;
            GlobalData.MOB_LOCY = movey;
            // An active ice spell replaces the whole exchange of blows with ResolveIceSpell.
            if (GlobalData.IceSpell) {
                ResolveIceSpell(movex, movey);
            }
            else {
                testValues(movex, movey);
                int PcAtt = 0;
                UIManager.Instance.refreshInfo();
                AudioObject r = AudioController.Play("Attack" + GlobalData.PLAYER_CLASSNUM);
                if (r != null) {
                    // Random.Range with int arguments excludes the maximum, so the pitch offset is
                    // between −10 and 10 inclusive.
                    int pitchMore = UnityEngine.Random.Range(-10, 11);
                    r.audio.pitch = (AudioObject.TransformPitch(pitchMore));
                }
                DestroyTagObjects("path");
                // Fight setup runs once per fight. It sets the in-fight flags and takes a snapshot
                // of the hero's cell plus each queued mob cell, the queue read from the back. The
                // kill branch writes these cells back.
                if (firstHit) {
                    inFight = true;
                    initFace();
                    GameManager.cantRun = true;
                    toReplace.Clear();
                    toReplaceX.Clear();
                    toReplaceY.Clear();
                    toReplace.Add(LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY]);
                    toReplaceX.Add(GlobalData.PlayerPosX);
                    toReplaceY.Add(GlobalData.PlayerPosY);
                    if (attackClicked && aMobX.Count != 0) {
                        for (int i = aMobX.Count - 1; i >= 0; i--) {
                            toReplace.Add(LevelData.dataObjectsLayer[aMobX[i], aMobY[i]]);
                            toReplaceX.Add(aMobX[i]);
                            toReplaceY.Add(aMobY[i]);
                        }
                    }
                    ombre.color = new Color(0.85f, 0.07f, 0.07f, 1.0f);
                    int locX = movex;
                    int locY = movey;
                    // The mob's object is found by the name "mob_x_y". Its tk2dSprite children are
                    // cached in multiScript2, and entries 0 and 4 are tinted.
                    activeMob = GameObject.Find("mob_" + locX + "_" + locY);
                    multiScript2 = activeMob.GetComponentsInChildren<tk2dSprite>();
                    if (GlobalData.PLAYER_CLASSNUM == 4) {
                        multiScript2[0].color = new Color(0.3f, 1.0f, 0.3f, 1.0f);
                    }
                    multiScript2[4].color = new Color(0.85f, 0.07f, 0.07f, 1.0f);
                    // An engagement bonus raises PLAYER_ATTACK_BONUS, and the total is rebuilt as
                    // attack × (1 + bonus × 10%). With attack 30 and bonus 2 the total is 30 + 6 =
                    // 36. The kill branch takes these same bonuses back off.
                    if (GlobalData.MOB_TYPE == 5 && GlobalData.BonusUndead) {
                        GlobalData.PLAYER_ATTACK_BONUS += 2;
                        float plus = ((GlobalData.PLAYER_ATTACK * ((GlobalData.PLAYER_ATTACK_BONUS * 10.0f) / 100.0f)));
                        GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + plus;
                        UIManager.Instance.UpdatePlayerStats();
                    }
                    if (GlobalData.MOB_TYPE == 4 && GlobalData.BonusPlant) {
                        GlobalData.PLAYER_ATTACK_BONUS += 1;
                        float plus = ((GlobalData.PLAYER_ATTACK * ((GlobalData.PLAYER_ATTACK_BONUS * 10.0f) / 100.0f)));
                        GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + plus;
                        UIManager.Instance.UpdatePlayerStats();
                    }
                    if (GlobalData.MOB_TYPE == 1 && GlobalData.BonusEarth) {
                        GlobalData.PLAYER_ATTACK_BONUS += 1;
                        float plus = ((GlobalData.PLAYER_ATTACK * ((GlobalData.PLAYER_ATTACK_BONUS * 10.0f) / 100.0f)));
                        GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + plus;
                        UIManager.Instance.UpdatePlayerStats();
                    }
                    // From now on the setup is skipped, and the next mob blow runs the
                    // once-per-fight effects under firstDamage.
                    firstHit = false;
                    firstDamage = true;
                    mobLifeBar = (GameObject)Instantiate(LevelData.mobsPrefabs[0], activeMob.transform.position, transform.rotation);
                    // The life bar uses offset (−31,−29) below BOSSLEVEL. At boss level it uses
                    // (−54,−54) when values[1] is 8 or 9 and (−31,−34) otherwise, always at z −4,
                    // as a child of the mob.
                    if (values[2] < GlobalData.BOSSLEVEL) {
                        mobLifeBar.transform.position = new Vector3(activeMob.transform.position.x - 31, activeMob.transform.position.y - 29, -4);
                    }
                    else {
                        if (values[1] == 8 || values[1] == 9) {
                            mobLifeBar.transform.position = new Vector3(activeMob.transform.position.x - 54, activeMob.transform.position.y - 54, -4);
                        }
                        else {
                            mobLifeBar.transform.position = new Vector3(activeMob.transform.position.x - 31, activeMob.transform.position.y - 34, -4);
                        }
                    }
                    mobLifeBar.transform.parent = activeMob.transform;
                    mobLifeBar.name = "mobLifeBar";
                }
                // The queue count is taken before the RemoveAt calls below, so the type 2 checks
                // later in this round see the count from the start of the round.
                int numMobs = aMobX.Count;
                // While the queue is not empty, the mob is moved to the head queue cell. Its data
                // cell and sprite name are rebuilt there, the old cell is cleared, and the head
                // entry is popped. The mob does not strike this round, so playerdamages stays 0.
                if (attackClicked && numMobs != 0) {
                    activeMob.transform.position = new Vector3(aMobX[0] * 64, aMobY[0] * 64, GlobalData.calcZ(aMobX[0], aMobY[0]));
                    LevelData.dataObjectsLayer[movex, movey] = "0-0-0-1";
                    LevelData.dataObjectsLayer[aMobX[0], aMobY[0]] = "MOB-" + values[1] + "-" + values[2] + "-" + values[3];
                    multiScript2[0].name = ("mob_" + aMobX[0] + "_" + aMobY[0]);
                    world.MarkPosition(new Point3D(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, 0), false);
                    GlobalData.MOB_LOCX = aMobX[0];
                    GlobalData.MOB_LOCY = aMobY[0];
                    aMobX.RemoveAt(0);
                    aMobY.RemoveAt(0);
                }
                else {
                    if (GlobalData.MOB_TYPE != 3) {
                        // The mob's blow is its attack total minus the hero's rounded defence
                        // total; type 3 mobs use base defence instead. With attack 25 against
                        // defence 18, the blow is 7.
                        playerdamages = GlobalData.MOB_ATTACK_TOTAL - Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
                        if (GlobalData.ResistPoison && GlobalData.MOB_TYPE == 4) {
                            // ResistPoison against type 4 adds a rounded 20% of defence: 18 + 4 =
                            // 22, so an attack of 25 deals 3.
                            playerdamages = GlobalData.MOB_ATTACK_TOTAL - (Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL) + Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL * 20.0f / 100.0f));
                        }
                    }
                    else {
                        playerdamages = GlobalData.MOB_ATTACK_TOTAL - Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE);
                    }
                    // Minimum damage is 10% of the attacker's attack, rounded up. With attack 25
                    // that is 3.
                    test = Mathf.CeilToInt((GlobalData.MOB_ATTACK_TOTAL) * 10f / 100f);
                    if (playerdamages < test) {
                        playerdamages = test;
                    }
                    // A type 2 mob with an empty queue adds MOB_REALLEVEL to its blow and heals
                    // itself by the same amount through HealMob.
                    if (GlobalData.MOB_TYPE == 2 && numMobs == 0) {
                        int loveLife = GlobalData.MOB_REALLEVEL;
                        playerdamages = playerdamages + loveLife;
                        HealMob(loveLife);
                    }
                    // The blow is applied unless the mob is already at zero life and FirstStrike
                    // is set.
                    if (GlobalData.MOB_LIFE > 0 || !GlobalData.FirstStrike) {
                        GlobalData.PLAYER_LIFE -= playerdamages;
                        UIManager.Instance.ShowPlayerDamages(playerdamages);
                        ModifLife(-playerdamages, GlobalData.MOB_TYPE + 1);
                    }
                    // These effects run only on the fight's first mob blow, because firstDamage is
                    // cleared at the end of the block.
                    if (firstDamage) {
                        if (GlobalData.MOB_TYPE == 5 || GlobalData.MOB_TYPE == 9) {
                            // Types 5 and 9 lower the hero's attack bonus by 2, or by 1 with
                            // ResistWeakness, and the total is rebuilt with the same formula as
                            // the engagement bonus.
                            GlobalData.WEAKNESS_FORCE += 1;
                            if (GlobalData.ResistWeakness) {
                                GlobalData.PLAYER_ATTACK_BONUS -= 1;
                            }
                            else {
                                GlobalData.PLAYER_ATTACK_BONUS -= 2;
                            }
                            float plus = ((GlobalData.PLAYER_ATTACK * ((GlobalData.PLAYER_ATTACK_BONUS * 10.0f) / 100.0f)));
                            GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + plus;
                            UIManager.Instance.WeaknessMalus();
                            initFace();
                        }
                        if (GlobalData.MOB_TYPE == 8) {
                            animatedFlame.SetActive(true);
                            // Type 8 sets isOnFire to 4, shows the dragon fire effect, and labels
                            // it with the zone's DamageFire entry in column 1.
                            GlobalData.isOnFire = 4;
                            AudioController.Play("FireOn");
                            firstFireDamages = true;
                            flameOn = true;
                            effectDragonFire.SetActive(true);
                            effectDragonFireTxt.text = "" + LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 1];
                            effectDragonFireTxt.Commit();
                        }
                        if (GlobalData.MOB_TYPE == 4 || GlobalData.MOB_TYPE == 9) {
                            // DamagePoison has three entries per zone. rapportLevel 2 in zone 3
                            // reads index 2 + 6 − 1 = 7. POISON_POWER only rises to the stronger
                            // value and never drops.
                            int dam = LevelData.DamagePoison[LevelData.rapportLevel[GlobalData.MOB_LEVEL] + 3 * (GlobalData.DUNGEON_ZONE - 1) - 1];
                            if (dam > GlobalData.POISON_POWER) {
                                GlobalData.POISON_POWER = dam;
                            }
                            GlobalData.isPoisoned = true;
                            GlobalData.POISON_FORCE += 1;
                            GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;
                            UIManager.Instance.PoisonMalus();
                            if (!GlobalData.ResistPoison) {
                                playerdamages += GlobalData.POISON_FORCE * GlobalData.POISON_POWER;
                            }
                            else {
                                // ResistPoison halves the stacked poison, rounded: force 3 × power
                                // 5 = 15 becomes 8.
                                playerdamages += Mathf.RoundToInt((GlobalData.POISON_FORCE * GlobalData.POISON_POWER) / 2f);
                            }
                            initFace();
                        }
                        firstDamage = false;
                    }
                }
                // The hero's blow has a floor of 10% of the hero's attack, rounded up. Thief
                // poison, for class 4, does not apply to mob types 4 and 5.
                PcAtt = Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL) - GlobalData.MOB_DEFENSE_TOTAL;
                test = Mathf.CeilToInt((GlobalData.PLAYER_ATTACK_TOTAL) * 10f / 100f);
                if (PcAtt < test) {
                    PcAtt = test;
                }
                if (PcAtt > 0) {
                    AnimeHitMob(activeMob);
                }
                if (GlobalData.PLAYER_CLASSNUM == 4 && GlobalData.MOB_TYPE != 4 && GlobalData.MOB_TYPE != 5) {
                    PcAtt += GlobalData.thiefPoison;
                }
                // ReflectDamages adds a rounded 20% of the mob's blow this round; a blow of 7 adds
                // 1.
                if (GlobalData.ReflectDamages && playerdamages > 0) {
                    PcAtt += Mathf.RoundToInt(playerdamages * 20.0f / 100.0f);
                }
                GlobalData.MOB_LIFE -= PcAtt;
                // A type 2 mob with an empty queue gets MOB_REALLEVEL back after the hero's blow,
                // and the regained amount is shown.
                if (GlobalData.MOB_TYPE == 2 && numMobs == 0) {
                    GlobalData.MOB_LIFE += GlobalData.MOB_REALLEVEL;
                    UIManager.Instance.ShowMobLife(GlobalData.MOB_REALLEVEL);
                }
                if (playerdamages > 0) {
                    AnimeHit(player);
                }
                UIManager.Instance.ShowMobDamages(PcAtt);
                // On a kill the fight flags are reset, so the next tap starts a fresh fight with
                // new setup.
                if (GlobalData.MOB_LIFE <= 0) {
                    GameManager.cantRun = false;
                    inFight = false;
                    initFace();
                    firstHit = true;
                    PlaceEffectMob(6);
                    secondTap = false;
                    // Because of operator precedence this reads as (type 4 and BonusPlant) or
                    // (type 1 and BonusEarth), matching the engagement bonuses above.
                    if (GlobalData.MOB_TYPE == 4 && GlobalData.BonusPlant || GlobalData.MOB_TYPE == 1 && GlobalData.BonusEarth) {
                        GlobalData.PLAYER_ATTACK_BONUS -= 1;
                        float plus = ((GlobalData.PLAYER_ATTACK * ((GlobalData.PLAYER_ATTACK_BONUS * 10.0f) / 100.0f)));
                        GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + plus;
                    }
                    if (GlobalData.MOB_TYPE == 5 && GlobalData.BonusUndead) {
                        GlobalData.PLAYER_ATTACK_BONUS -= 2;
                        float plus = ((GlobalData.PLAYER_ATTACK * ((GlobalData.PLAYER_ATTACK_BONUS * 10.0f) / 100.0f)));
                        GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + plus;
                    }
                    plusB = 0;
                    // Each bonus adds 20% of the maximum to life and to plusB. With both active and a
                    // maximum of 100, life gains 20 and then 20, capped at the maximum.
                    if (GlobalData.BonusRestoreLife) {
                        plusB += Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 20.0f / 100.0f);
                        GlobalData.PLAYER_LIFE += plusB;
                        if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) {
                            GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                        }
                    }
                    if (GlobalData.BonusLifeAfterFight) {
                        int bonusLife = Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 20.0f / 100.0f);
                        plusB += bonusLife;
                        GlobalData.PLAYER_LIFE += bonusLife;
                        if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) {
                            GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                        }
                    }
                    if (plusB > 0) {
                        Invoke("ModifLife2", 1.0f);
                        Invoke("ShowAfterLife", 1.0f);
                    }
                    Destroy(mobLifeBar);
                    ombre.color = Color.white;
                    ColorRarityPlayer();
                    // The mob's final cell is cleared first, and then every snapshotted cell is
                    // written back in order. A snapshotted cell that is also the mob's final cell
                    // therefore ends with its snapshot value.
                    world.MarkPosition(new Point3D(movex, movey, 0), false);
                    LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY] = "0-0-0-1";
                    for (int i = 0; i < toReplace.Count; i++) {
                        LevelData.dataObjectsLayer[toReplaceX[i], toReplaceY[i]] = toReplace[i];
                    }
                    // Killing the boss-level mob wins the level, but only if the hero is still
                    // alive.
                    if (GlobalData.MOB_LEVEL == GlobalData.BOSSLEVEL && GlobalData.PLAYER_LIFE > 0) {
                        UIManager.Instance.WinLevel();
                    }
                    else {
                        UIManager.Instance.UpdatePlayerStats();
                    }
                }
                // ModifLifeMob runs on every blow, including the killing one.
                ModifLifeMob(PcAtt);
                if (mobLifeBar != null) {
                    tk2dSprite mobLife = mobLifeBar.transform.GetComponent<tk2dSprite>();
                    // The bar's y scale is the life percentage: 30 of 120 life gives 25. The
                    // multiplications by 1.0f turn it into float division.
                    mobLife.scale = new Vector3(100, (GlobalData.MOB_LIFE * 1.0f / GlobalData.MOB_LIFEMAX * 1.0f) * 100, 100);
                }
            }
            playerdamages = 0;
            // After a queue step, MOB_LOC holds the mob's new cell, so the board and info panel
            // follow the mob.
            GlobalData.boardX = GlobalData.MOB_LOCX;
            GlobalData.boardY = GlobalData.MOB_LOCY;
            UIManager.Instance.refreshInfo();
        }
    }

    /// <summary>
    /// Only passes the target cell to testQuadDark2; the hero does not move.
    /// </summary>
    void goPlace(int movex, int movey) {
        float x = GlobalData.PLAYER_LIFE;
        testQuadDark2(movex, movey);
    }
}
