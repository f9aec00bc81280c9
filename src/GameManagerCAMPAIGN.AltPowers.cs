using UnityEngine;
using System;
using System.Linq;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
        /// <summary>
        /// Ends a won fight and runs its consequences in a fixed order: alt-power charge, equipment
        /// charges, attack bonus rollback, post-fight healing, board cleanup, loot or exit
        /// teleporter, and finally removal of the mob. listMonsters[numMob] is read several times
        /// along the way, so the RemoveAt at the end must stay last.
        /// </summary>
        private void KillTheMob ()
        {
                // Set first so the rest of the game sees the fight as closing while the delayed
                // calls below are still pending.
                finishingFight = true;
                PlaceEffectMob (6);
                AddAltPower ();
                // Each kill adds one charge to each of the three equipment slots. A slot's mini
                // power icon is shown once it has three or more charges and its power is not -1.
                GlobalData.weaponCharge++;
                GlobalData.armorCharge++;
                GlobalData.accessoryCharge++;
                // The single & evaluates both operands, but on bools it gives the same result as
                // &&, so the icon appears only when both conditions hold.
                if (GlobalData.weaponCharge >= 3 & GlobalData.weaponPower != -1) {
                        miniPower [0].SetActive (true);  
                }
        
                if (GlobalData.armorCharge >= 3 & GlobalData.armorPower != -1) {
                        miniPower [1].SetActive (true);  
                }
        
                if (GlobalData.accessoryCharge >= 3 & GlobalData.accessoryPower != -1) {
                        miniPower [2].SetActive (true);  
                }

                // The kill is counted per mob type, using MOB_TYPE as the index.
                GlobalData.statMobKilled [GlobalData.MOB_TYPE]++;
                // For these mob types, a set bonus flag lowers the attack bonus by one point (two
                // for type 5 below), and the total attack is then recomputed.
                if ((GlobalData.MOB_TYPE == 4 & GlobalData.BonusPlant) || (GlobalData.MOB_TYPE == 1 & GlobalData.BonusEarth)) {
                        GlobalData.PLAYER_ATTACK_BONUS--;
                        // Each bonus point is worth 10% of base plus equipment attack. For
                        // example, with a base plus equipment of 20 and a bonus of 3, the total is
                        // 20 + 20*30/100 = 26.
                        float _tempAttack = (GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) + ((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * (GlobalData.PLAYER_ATTACK_BONUS * 10.0f) / 100.0f);
                        GlobalData.PLAYER_ATTACK_TOTAL = _tempAttack;

                }  
                if (GlobalData.MOB_TYPE == 5 & GlobalData.BonusUndead) {
                        GlobalData.PLAYER_ATTACK_BONUS -= 2;

                        float _tempAttack = (GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) + ((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * (GlobalData.PLAYER_ATTACK_BONUS * 10.0f) / 100.0f);
                        GlobalData.PLAYER_ATTACK_TOTAL = _tempAttack;

                } 

                // plusB adds up all healing from this kill. It is a field because ShowAfterLife
                // reads it one second later, so nothing should change it in between.
                plusB = 0;
        
                if (GlobalData.BonusRestoreLife) {
                        // Restores 20% of max life, rounded. With LIFEMAX 57 this is 57*20/100 =
                        // 11.4, which rounds to 11. Life is then capped at the maximum.
                        plusB = plusB + Mathf.RoundToInt (GlobalData.PLAYER_LIFEMAX * 20f / 100f);
         
                        GlobalData.PLAYER_LIFE += plusB;
                        if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) {
                                GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                        }
                } 
                if (GlobalData.BonusLifeAfterFight) {
                        // This second flag adds another 20% on its own, so with both flags set and
                        // LIFEMAX 57, plusB becomes 22. Life is capped again after this step.
                        int bonusLife = Mathf.RoundToInt (GlobalData.PLAYER_LIFEMAX * 20f / 100f);
                        plusB = plusB + bonusLife;

                        GlobalData.PLAYER_LIFE += bonusLife;

                        if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) {
                                GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                        }
                }
                // The life update and the heal popup start only if some healing happened. Both are
                // delayed by one second and both depend on plusB.
                if (plusB > 0) {
                        Invoke ("ModifLife2", 1.0f);
                        Invoke ("ShowAfterLife", 1.0f);
                }
                listMonsters [numMob].mobBar.SetActive (false);
                ombre.color = activeMobColor [rariplayer];
                // The mob's cell is passed to world.MarkPosition with false, and its object-layer
                // entry is overwritten with the same string that stopFire writes for a cleared
                // cell.
                world.MarkPosition (new Point3D (GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, 0), false);
                LevelData.dataObjectsLayer [GlobalData.MOB_LOCX, GlobalData.MOB_LOCY] = "0-0-0-1-0-0-0-0";
                // Without the click-to-dismiss option the dice bar is removed after two seconds.
                // With it, the dismiss button and the dark overlay stay up until the player
                // clicks.
                if (!GlobalData.clickdicebar) {
                        Invoke ("RemoveDice", 2.0f);
                } else {
                        clickDismiss.SetActive (true);
                        fondNoirTotalF.SetActive (true);
                }
                // Writes saved object-layer entries back to the board. toReplace, toReplaceX and
                // toReplaceY are parallel lists, so the X and Y lists must be at least as long as
                // toReplace.
                for (int loot = 0; loot < toReplace.Count; loot++) {
                        LevelData.dataObjectsLayer [toReplaceX [loot], toReplaceY [loot]] = toReplace [loot];
                }

                // The exit teleporter appears when a boss dies, or when the mob being killed is
                // the last one in the list. The count is checked before RemoveAt, so a count of 1
                // means this mob. Loot drops only in the remaining case, which also covers a
                // player left with zero life.
                if (GlobalData.MOB_isBOSS & GlobalData.PLAYER_LIFE > 0) {
                        PlaceEndTeleporter ();
                                                UIManagerCAMPAIGN.Instance.UpdatePlayerStats (); 
                } else if (listMonsters.Count <= 1 & GlobalData.PLAYER_LIFE > 0) {
                        PlaceEndTeleporter ();
                                                UIManagerCAMPAIGN.Instance.UpdatePlayerStats (); 
                } else {
                        UIManagerCAMPAIGN.Instance.UpdatePlayerStats (); 
                        DropLoot (GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, listMonsters [numMob].mobRarity);
                }
                // The board position is moved to the mob's cell.
                GlobalData.boardX = GlobalData.MOB_LOCX;
                GlobalData.boardY = GlobalData.MOB_LOCY;
        
                UIManagerCAMPAIGN.Instance.refreshInfo (); 
                listMonsters.RemoveAt (numMob);
        }
       /// <summary>
       /// Spawns a green number popup at the mob, offset by (-8, -9) at depth -10, and shows `life`
       /// as up to three digits. Digits above the hundreds are dropped because of the %10 step.
       /// </summary>
       private void HealMob (int life)
        {
                bool zero = false;
                bool zero2 = false;
                string color = "Green";
                int type = 5;
                GameObject con = Instantiate (GameData.inBoardPrefabs [type], activeMob.transform.position, transform.rotation) as GameObject;
                con.transform.position = new Vector3(activeMob.transform.position.x - 8, activeMob.transform.position.y - 9, -10);
                int total3 = 0;
                int total2 = 0;
                int total1 = 0;
                // Splits the number into digits. With life = 47: total3 = 7, total2 = 4, total1 =
                // 0.
                total3 = life % 10;
                total2 = (life / 10) % 10;
                total1 = (life / 100) % 10;

                // These flags pick how many digit sprites to fill. zero2 means there is no
                // hundreds digit, and zero means there is no tens digit.
                if (total2 < 1) {
                        zero = true;
                }
                if (total1 < 1) {
                        zero2 = true;
                }

                multiScriptLife = con.GetComponentsInChildren<tk2dSprite> ();

                // The three-digit case fills sprites 3, 2 and 1 with the ones, tens and hundreds
                // digits. Sprite 0 is never changed here.
                if (!zero2) {
                        int b = multiScriptLife [3].GetSpriteIdByName (color + "Number" + total3); 
                        multiScriptLife [3].spriteId = b;
                        int c = multiScriptLife [2].GetSpriteIdByName (color + "Number" + total2); 
                        multiScriptLife [2].spriteId = c;
                        int d = multiScriptLife [1].GetSpriteIdByName (color + "Number" + total1); 
                        multiScriptLife [1].spriteId = d;
                }  else if (!zero) {
                        int a1 = multiScriptLife [2].GetSpriteIdByName (color + "Number" + total3); 
                        multiScriptLife [2].spriteId = a1;
                        int b1 = multiScriptLife [1].GetSpriteIdByName (color + "Number" + total2); 
                        multiScriptLife [1].spriteId = b1;       
             
                } else {
                        int a = multiScriptLife [1].GetSpriteIdByName (color + "Number" + total3); 
                        multiScriptLife [1].spriteId = a;               
        
                }
        }
        /// <summary>
        /// Matches HealMob digit for digit, but the popup is anchored on the player instead of the
        /// active mob.
        /// </summary>
        private void HealPlayer (int life)
        {
                bool zero = false;
                bool zero2 = false;
                string color = "Green";
                int type = 5;
                GameObject con = Instantiate (GameData.inBoardPrefabs [type], player.transform.position, transform.rotation) as GameObject;
                con.transform.position = new Vector3(player.transform.position.x - 8, player.transform.position.y - 9, -10);
                int total3 = 0;
                int total2 = 0;
                int total1 = 0;
                total3 = life % 10;
                total2 = (life / 10) % 10;
                total1 = (life / 100) % 10;

                if (total2 < 1) {
                        zero = true;
                }
                if (total1 < 1) {
                        zero2 = true;
                }

                multiScriptLife = con.GetComponentsInChildren<tk2dSprite> ();

                if (!zero2) {
                        int b = multiScriptLife [3].GetSpriteIdByName (color + "Number" + total3); 
                        multiScriptLife [3].spriteId = b;
                        int c = multiScriptLife [2].GetSpriteIdByName (color + "Number" + total2); 
                        multiScriptLife [2].spriteId = c;
                        int d = multiScriptLife [1].GetSpriteIdByName (color + "Number" + total1); 
                        multiScriptLife [1].spriteId = d;
                }  else if (!zero) {
                        int a1 = multiScriptLife [2].GetSpriteIdByName (color + "Number" + total3); 
                        multiScriptLife [2].spriteId = a1;
                        int b1 = multiScriptLife [1].GetSpriteIdByName (color + "Number" + total2); 
                        multiScriptLife [1].spriteId = b1;       
             
                } else {
                        int a = multiScriptLife [1].GetSpriteIdByName (color + "Number" + total3); 
                        multiScriptLife [1].spriteId = a;               
        
                }
        }
        /// <summary>
        /// Clears the key, run and click locks and the pending-question flag, which lets the player
        /// act again.
        /// </summary>
        public void OkNow ()
        {
                cantHitKey = false;
                cantRun = false;
                cantClick = false;
                GlobalData.questionAsk = false;
        }
        void nada ()
        {
        }
        /// <summary>
        /// Places each active protection icon in the next free slot of miniPowerPos, so the icons
        /// stay packed with no gaps. For example, with Antidote off and both Vaccine and
        /// DivineLight on, Vaccine takes slot 0 and DivineLight takes slot 1. miniActive ends as
        /// the number of icons shown.
        /// </summary>
        void placeBackMini ()
        {
                // All three icons are hidden first, so a protection that has ended disappears.
                aprotectPoison.SetActive (false);
                aprotectUndead.SetActive (false);
                adivineLight.SetActive (false);
                miniActive = 0;
                if (GlobalData.POWER_Antidote) {
                        aprotectPoison.SetActive (true);
                        aprotectPoison.transform.localPosition = miniPowerPos [miniActive];
                        miniActive++;
                }
                if (GlobalData.POWER_Vaccine) {
                        aprotectUndead.SetActive (true);
                        aprotectUndead.transform.localPosition = miniPowerPos [miniActive];
                        miniActive++;
                }
                if (GlobalData.POWER_DivineLight) {
                        adivineLight.SetActive (true);
                        adivineLight.transform.localPosition = miniPowerPos [miniActive];
                        miniActive++;
                }

        }
        /// <summary>
        /// Chooses the portrait sprite from numIDFace[class, gender, status]. Gender is 1 only when
        /// the string is exactly "Female".
        /// </summary>
        void initFace ()
        {
                int genderNum = 0;
                if (GlobalData.PLAYER_GENDER == "Female") {
                        genderNum = 1;
                }
                // Status checks run in priority order: in fight with poison is 4, in fight with
                // weakness is 5, in fight only is 1, poison outside a fight is 2, weakness outside
                // a fight is 3, and anything else is 0.
                int status = 0;
                if (inFight && GlobalData.POISON_FORCE > 0) {
                        status = 4;
                } else if (inFight && GlobalData.WEAKNESS_FORCE > 0) {
                        status = 5;
                } else if (inFight) {
                        status = 1;
                } else if (GlobalData.POISON_FORCE > 0) {
                        status = 2;
                } else if (GlobalData.WEAKNESS_FORCE > 0) {
                        status = 3;
                }

                playerFace.spriteId = numIDFace [GlobalData.PLAYER_CLASSNUM, genderNum, status];
        }
        /// <summary>
        /// Ends the ice spell on tile (iciX, iciY). Tiles are 64 world units apart, which places
        /// the effect at (iciX*64, iciY*64) at depth -4.
        /// </summary>
        void stopFire (int iciX, int iciY)
        {
        float tempXfire = iciX * 64;
        float tempYfire = iciY * 64;
                UIManagerCAMPAIGN.Instance.iceActivated.SetActive (false);
        AudioController.Play("IceSpell");
        // The fire-off sound plays one second after the ice sound.
        Invoke ("soundOffFire", 1.0f);
                // The existing flame object is looked up by name, so only the first object named
                // "IceFlame" is destroyed.
                GameObject pufIce = GameObject.Find ("IceFlame");
                Destroy (pufIce);
                GlobalData.IceSpell = false;
                GameObject effectIce = Instantiate (GameData.effectsPrefabs [2], transform.position, transform.rotation) as GameObject;
                effectIce.transform.position = new Vector3 (tempXfire, tempYfire, -4);
                effectIce.name = "IceSpellEffect";
                // The object entry for the tile is reset, its tile and special-tile flags are
                // cleared, and the pathfinding grid is updated through MarkPosition.
                LevelData.dataObjectsLayer [iciX, iciY] = "0-0-0-1-0-0-0-0";
        
                LevelData.dataTilesLayer [iciX, iciY] = false;
                LevelData.dataSpecialTilesLayer [iciX, iciY] = 0;
                world.MarkPosition (new Point3D (iciX, iciY, 0), false);
                // The loop bounds are exclusive at iciX+1 and iciY+1, so the fire objects
                // destroyed are at columns iciX-1 and iciX and rows iciY-1 and iciY, four cells in
                // all.
                for (int x = iciX-1; x< iciX + 1; x++) {
                        for (int y = iciY-1; y< iciY + 1; y++) {
                                Destroy (fireLayer [x, y]);
                        }
                }
                DrawQuadWalls (iciX, iciY, 2);
        }
        void soundOffFire ()
        {
                AudioController.Play("FireOff");
        }
        /// <summary>
        /// Opens the dice bar for a roll. It recenters the camera, shows the hands, resets dice 0–3
        /// to the positions of dice 5–8 with random spins, rolls four faces and tweens each die to
        /// that face.
        /// </summary>
        void HideRollDice ()
        {
        AudioController.Play("Dice");

                CenterCamera (GlobalData.PlayerPosX, GlobalData.PlayerPosY);
                StartCoroutine (WaitForCamera ());
                diceBar.SetActive (true);
                humanHand.SetActive (true);
                monsterHand.SetActive (true);
                ClickDice.SetActive (false);
                playerShadow1.SetActive (false);
                playerShadow2.SetActive (false);
                dice [4].SetActive (true);
                for (int test = 0; test < 4; test ++) {
                dice[test].SetActive (true);
                dice [test].transform.position = dice [test + 5].transform.position;
                dice [test].transform.rotation = UnityEngine.Random.rotation; 
        }
        // When aMobX has entries, the mob's dice (2 and 3) and its damage and effect icons are
        // hidden. Otherwise they are shown.
        if (aMobX.Count != 0) {
            dice [2].GetComponent<MeshRenderer> ().enabled = false;
            dice [3].GetComponent<MeshRenderer> ().enabled = false; 
                        icoDamageMob.GetComponent<tk2dSprite> ().color = Color.clear;
                        icoEffectMob.GetComponent<tk2dSprite> ().color = Color.clear;
        } else {
            dice [2].GetComponent<MeshRenderer> ().enabled = true;
            dice [3].GetComponent<MeshRenderer> ().enabled = true;
                        icoDamageMob.GetComponent<tk2dSprite> ().color = Color.white;
                        icoEffectMob.GetComponent<tk2dSprite> ().color = Color.white;
        }
        InitDicePlayer ();
                // The dice are made kinematic with no gravity so that only the tweens below move
                // them and physics does not interfere.
                dice [0].rigidbody.isKinematic = true;
                dice [1].rigidbody.isKinematic = true;
                dice [2].rigidbody.isKinematic = true;
                dice [3].rigidbody.isKinematic = true;
                dice [0].rigidbody.useGravity = false;
                dice [1].rigidbody.useGravity = false;
                dice [2].rigidbody.useGravity = false;
                dice [3].rigidbody.useGravity = false;
                
                Go.to (diceBar.transform, 0.2f, new GoTweenConfig ().shake (new Vector3 (50.0f, 20.0f, 0f)));
                Go.to (dice [0].transform, 0.2f, new GoTweenConfig ().shake (new Vector3 (50.0f, 20.0f, 0f)));
                Go.to (dice [1].transform, 0.2f, new GoTweenConfig ().shake (new Vector3 (50.0f, 20.0f, 0f)));
                Go.to (dice [2].transform, 0.2f, new GoTweenConfig ().shake (new Vector3 (50.0f, 20.0f, 0f)));
                Go.to (dice [3].transform, 0.2f, new GoTweenConfig ().shake (new Vector3 (50.0f, 20.0f, 0f)));

                // Random.Range with int bounds excludes the maximum, so each face is between 1 and
                // 6.
                diceFaceUp [0] = UnityEngine.Random.Range (1, 7);
                diceFaceUp [1] = UnityEngine.Random.Range (1, 7);
                diceFaceUp [2] = UnityEngine.Random.Range (1, 7);
                diceFaceUp [3] = UnityEngine.Random.Range (1, 7);
        
                for (int ii = 0; ii < 4; ii++) {
                // Each face value maps to one fixed rotation tween, so the die shows the value
                // that was stored in diceFaceUp.
                switch (diceFaceUp [ii]) {
                case 1:
                Go.to (dice [ii].transform, 0.2f, new GoTweenConfig().rotation (new Vector3(0, 90, 90),true));
                        break;
                case 2:
                Go.to (dice [ii].transform, 0.2f, new GoTweenConfig().rotation (new Vector3(270, 0, 0),true));
                        break;
                    case 3:
                Go.to (dice [ii].transform, 0.2f, new GoTweenConfig().rotation (new Vector3(90, 270, 0),true));
                        break;
                    case 4:
                Go.to (dice [ii].transform, 0.2f, new GoTweenConfig().rotation (new Vector3(90, 90, 0),true));
                        break;
                    case 5:
                Go.to (dice [ii].transform, 0.2f, new GoTweenConfig().rotation (new Vector3(0, 0, 270),true));
                        break;
                    case 6:
        Go.to (dice [ii].transform, 0.2f, new GoTweenConfig().rotation (new Vector3(0f, 180f, 0f),true));
                        break;
                }
        }
        }
        /// <summary>
        /// Called one second after KillTheMob, and shows the healing total held in plusB.
        /// </summary>
        void ShowAfterLife ()
        {
        AudioController.Play("Heal");
                DrinkMe (plusB, -1);
                UIManagerCAMPAIGN.Instance.ShowOverLife (plusB);
        }
        /// <summary>
        /// Turns on the cursor particle and sets its texture from cursorTextures[numi], so numi
        /// must be a valid index into that array.
        /// </summary>
        void ShowParticle (int numi)
        {
                CursorParticle.SetActive (true);
                CursorParticle.renderer.material.mainTexture = cursorTextures [numi];

        }

        /// <summary>
        /// Shows a detail panel for one die face. tellMe is split on chArray into a kind token, a
        /// 1-based die number and a 1-based face number. A kind of "eff" selects the effect table
        /// and any other kind selects the damage table. For example, tokens eff, 2, 3 give die
        /// index 1 and face index 2.
        /// </summary>
        void diceinfo (string tellMe)
        {
                fondShowDice.SetActive (true);
                // The previous detail object is destroyed first, so only one detail panel exists
                // at a time.
                DestroyImmediate (actualDetail2);  
                indexTest = tellMe.Split (chArray);
                int nume = 0;
                if (indexTest [0] == "eff")
                        nume = 1;
                // int.Parse throws if the second or third token is not a number.
                int cargo = int.Parse (indexTest [1]);
                int cargo2 = int.Parse (indexTest [2]);
                cargo2--;
                cargo--;
                // The die is found through the player's dice set for the current class. Its damage
                // or effect row, read at the face index, gives the prefab suffix that is loaded
                // from Resources.
                int cargoDice = GameRPGData.playerDice [GlobalData.playerDiceSet [cargo, GlobalData.PLAYER_CLASSNUM]].dieDamage;
                int cargoDiceEf = GameRPGData.playerDice [GlobalData.playerDiceSet [cargo, GlobalData.PLAYER_CLASSNUM]].dieEffect; 
                if (nume == 0) {
                        int cargoF = GameRPGData.damageDice [cargoDice, cargo2];
                        actualDetail2 = Instantiate ((Resources.Load ("Prefabs/Dice/Damage" + cargoF) as GameObject), fondShowDice.transform.position, fondShowDice.transform.rotation) as GameObject;     
                } else {
                        int cargoFE = GameRPGData.effectDice [cargoDiceEf, cargo2];
                        actualDetail2 = Instantiate ((Resources.Load ("Prefabs/Dice/Effect" + cargoFE) as GameObject), fondShowDice.transform.position, fondShowDice.transform.rotation) as GameObject;     
                }
                actualDetail2.transform.parent = fondShowDice.transform;
                // The panel is moved to layer 16 along with all its children, then placed at a
                // fixed local offset inside fondShowDice.
                SetLayerRecursively (actualDetail2, 16);
                actualDetail2.transform.localPosition = new Vector3 (-186f, 0f, -5f);
        }
        /// <summary>
        /// Handles a click on alt power button 1, 2 or 3, which is made 0-based here. A fully
        /// charged power (100) is launched only when no input lock, question, unresolved attack,
        /// pending power spell or active alt is in the way. The second branch calls the same
        /// launcher again for the power that is already active, and the toggle cases in the
        /// launchers use that call to cancel. Any other click plays the refusal sound.
        /// </summary>
        void AltPower (int powerNum)
        {
        
                powerNum--;
                if (GlobalData.AltPower [powerNum] == 100 && !cantClick && !GlobalData.questionAsk && attackResolved && !GlobalData.PowerSpell && !altActivated) {
                if (powerNum == 0) {
                        LaunchAltUtil (numPower [GlobalData.PLAYER_CLASSNUM, powerNum]);
                } else if (powerNum == 1) {
                        LaunchAltEscape (numPower [GlobalData.PLAYER_CLASSNUM, powerNum]);
                } else if (powerNum == 2) {
                        LaunchAltAction (numPower [GlobalData.PLAYER_CLASSNUM, powerNum]);
                }
                } else if (!cantClick && !GlobalData.questionAsk && attackResolved && altActivated && GlobalData.activeAltPower == numPower [GlobalData.PLAYER_CLASSNUM, powerNum]) {
                        if (powerNum == 0) {
                                LaunchAltUtil (numPower [GlobalData.PLAYER_CLASSNUM, powerNum]);
                        } else if (powerNum == 1) {
                                LaunchAltEscape (numPower [GlobalData.PLAYER_CLASSNUM, powerNum]);
                        } else if (powerNum == 2) {
                                LaunchAltAction (numPower [GlobalData.PLAYER_CLASSNUM, powerNum]);
                        }
                } else {
                        AudioController.Play("NotGood");
                }       
        }
        /// <summary>
        /// Rebuilds the three power icons for the current class from Resources
        /// (power&lt;class&gt;-1 to -3), parents each one to its frame, and points its button at
        /// the GAMEMANAGER object. Existing icons are destroyed first, which prevents duplicates.
        /// </summary>
        void placeBackPower ()
        {
                if (iconPower [0] != null) {
                        DestroyImmediate (iconPower [0]);
                }
                if (iconPower [1] != null) {
                        DestroyImmediate (iconPower [1]);
                }
                if (iconPower [2] != null) {
                        DestroyImmediate (iconPower [2]);
                }
                gameM = GameObject.Find ("GAMEMANAGER");
                iconPower [0] = Instantiate ((Resources.Load ("Prefabs/GameUI/power" + GlobalData.PLAYER_CLASSNUM + "-1") as GameObject), cadreP [0].transform.position, transform.rotation) as GameObject;
                iconPower [0].transform.parent = cadreP [0].transform;
                iconPower [1] = Instantiate ((Resources.Load ("Prefabs/GameUI/power" + GlobalData.PLAYER_CLASSNUM + "-2") as GameObject), cadreP [1].transform.position, transform.rotation) as GameObject;
                iconPower [1].transform.parent = cadreP [1].transform;
                iconPower [2] = Instantiate ((Resources.Load ("Prefabs/GameUI/power" + GlobalData.PLAYER_CLASSNUM + "-3") as GameObject), cadreP [2].transform.position, transform.rotation) as GameObject;
                iconPower [2].transform.parent = cadreP [2].transform;
        
                iconPower [0].GetComponent<tk2dButtonOriginal> ().targetObject = gameM;
                iconPower [1].GetComponent<tk2dButtonOriginal> ().targetObject = gameM;
                iconPower [2].GetComponent<tk2dButtonOriginal> ().targetObject = gameM;
        
                powerSprite [0] = iconPower [0].GetComponent<tk2dSprite> ();
                powerSprite [1] = iconPower [1].GetComponent<tk2dSprite> (); 
                powerSprite [2] = iconPower [2].GetComponent<tk2dSprite> (); 
                
                // A power below 100 gets an icon at 20% alpha and shows its percentage. A full
                // power hides the label by giving it zero alpha.
                if (GlobalData.AltPower [0] < 100) { 
                        iconPower [0].GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0.2f);
                percentPower[0].color = Color.white;
                        percentPower [0].text = string.Empty + GlobalData.AltPower [0] + "%";
                        percentPower [0].Commit ();
                } else {
                percentPower[0].color = new Color(1f,1f,1f,0f);
                }
        
                if (GlobalData.AltPower [1] < 100) { 
                        iconPower [1].GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0.2f);
                percentPower[1].color = Color.white;
                        percentPower [1].text = string.Empty + GlobalData.AltPower [1] + "%";
                        percentPower [1].Commit ();
                } else {
                percentPower[1].color = new Color(1f,1f,1f,0f);
                }
        
                if (GlobalData.AltPower [2] < 100) { 
                        iconPower [2].GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0.2f);
                percentPower[2].color = Color.white;
                        percentPower [2].text = string.Empty + GlobalData.AltPower [2] + "%";
                        percentPower [2].Commit ();
                } else {
                percentPower[2].color = new Color(1f,1f,1f,0f);
                }  
        }

        /// <summary>
        /// Adds charge to all three alt powers after a kill. With VOID set the gains are 15, 12 and
        /// 10; otherwise they are 20, 15 and 12. Each value is capped at 100, so 90 + 20 stops at
        /// 100. The icons and labels are then refreshed.
        /// </summary>
        void AddAltPower ()
        {
                if (GlobalData.VOID) {
                        GlobalData.AltPower [0] = GlobalData.AltPower [0] + 15;
                        if (GlobalData.AltPower [0] > 100) {
                                GlobalData.AltPower [0] = 100;
                        }
                        GlobalData.AltPower [1] = GlobalData.AltPower [1] + 12;
                        if (GlobalData.AltPower [1] > 100) {
                                GlobalData.AltPower [1] = 100;
                        }
                        GlobalData.AltPower [2] = GlobalData.AltPower [2] + 10;
                        if (GlobalData.AltPower [2] > 100) {
                                GlobalData.AltPower [2] = 100;
                        }
                        iconPower [0].GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0.2f);

                } else {
                        GlobalData.AltPower [0] = GlobalData.AltPower [0] + 20;
                        if (GlobalData.AltPower [0] > 100) {
                                GlobalData.AltPower [0] = 100;
                        }
                        GlobalData.AltPower [1] = GlobalData.AltPower [1] + 15;
                        if (GlobalData.AltPower [1] > 100) {
                                GlobalData.AltPower [1] = 100;
                        }
                        GlobalData.AltPower [2] = GlobalData.AltPower [2] + 12;
                        if (GlobalData.AltPower [2] > 100) {
                                GlobalData.AltPower [2] = 100;
                        }
                }
		
                // A power below 100 stays dimmed and shows its percent text. A full power is shown
                // at full color and its label is hidden.
                if (GlobalData.AltPower [0] < 100) { 

                        iconPower [0].GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0.2f);
                        percentPower [0].text = string.Empty + GlobalData.AltPower [0] + "%";
                        percentPower [0].Commit ();
                } else {
			percentPower[0].color = new Color(1f,1f,1f,0f);
			iconPower[0].GetComponent<tk2dSprite>().color = Color.white;
                }

                if (GlobalData.AltPower [1] < 100) { 

                        iconPower [1].GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0.2f);
                        percentPower [1].text = string.Empty + GlobalData.AltPower [1] + "%";
                        percentPower [1].Commit ();
                } else {
			percentPower[1].color = new Color(1f,1f,1f,0f);
			iconPower[1].GetComponent<tk2dSprite>().color = Color.white;
                }

                if (GlobalData.AltPower [2] < 100) { 

                        iconPower [2].GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0.2f);
                        percentPower [2].text = string.Empty + GlobalData.AltPower [2] + "%";
                        percentPower [2].Commit ();
                } else {
			percentPower[2].color = new Color(1f,1f,1f,0f);
			iconPower[2].GetComponent<tk2dSprite>().color = Color.white;
		}
        }

        /// <summary>
        /// Runs the first alt power for the given class power id. Cases 7, 11 and 18 move mobs,
        /// hidden objects or items to depth -5 for three seconds, then call the matching BringBack
        /// method. Cases 12 and 15 arm a power spell that targets with the cursor, and are
        /// cancelled when called while one is already armed.
        /// </summary>
        void LaunchAltUtil (int numPower)
        {
                switch (numPower) {

                case 7:
                        if (!GlobalData.PowerSpell && !cantRun) {
                                float mobtempX = 0f;
                                float mobtempY = 0f;
                                AudioController.Play("CastSpell");

                                altPowerAnim1.SetActive (true);
                                // Only the z coordinate changes, to -5. BringBackMobs, called
                                // three seconds later, is expected to restore the mobs.
                                for (int a = 0; a < listMonsters.Count; a++) {
                                mobtempX = listMonsters[a].mob.transform.position.x;
                                mobtempY = listMonsters[a].mob.transform.position.y;

                                listMonsters [a].mob.transform.position = new Vector3 (mobtempX, mobtempY, -5f);

                                }
                                Invoke ("BringBackMobs", 3);
                                ValidateAlt (0);
                        } else {
                        AudioController.Play("NotGood");
                        }
                        break;

                case 11: //see hiddens
                        if (!GlobalData.PowerSpell && !cantRun) {
                                float tempX2 = 0f;
                                float tempY2 = 0f;
                                AudioController.Play("CastSpell");

                                altPowerAnim1.SetActive (true);
                                for (int a = 0; a < listHidden.Count; a++) {
                                // Null entries are skipped. Each remaining hidden object is
                                // activated and moved to depth -5 until BringBackHidden runs.
                                if (listHidden[a].obj != null){
                                    listHidden[a].obj.SetActive(true); 
                                    tempX2 = listHidden[a].obj.transform.position.x;
                                    tempY2 = listHidden[a].obj.transform.position.y;
                                    listHidden[a].obj.transform.position = new Vector3(tempX2, tempY2, -5);
                                        }

                        }
                                Invoke ("BringBackHidden", 3);
                                ValidateAlt (0);
                        } else {
                        AudioController.Play("NotGood");
                        }
                        break;

                case 12: //wall
                        // If another spell is pending, this same call works as a cancel: it clears
                        // PowerSpell, resets the power and un-validates slot 0. That is how a
                        // second click from AltPower turns the spell off.
                        if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
                                altPowerAnim1.SetActive (true);
                                AudioController.Play("CastSpell");
                                // PowerSpell stays set until the target is chosen or the spell is
                                // cancelled, and while it is set other alt powers are blocked in
                                // AltPower.
                                GlobalData.PowerSpell = true;
                                if (GlobalData.showCursorEffect) {
                                        ShowParticle (16); 
                                }
                                ValidateAlt (0);
                        } else {
                                altPowerAnim1.SetActive (false);
                                GlobalData.PowerSpell = false;
                                ResetPower ();
                                UnValidateAlt (0);
                        }
                        break;
                case 15: //Wizard eye
                        if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell && !cantRun) {
                                altPowerAnim1.SetActive (true);
                                GlobalData.POWER_WizardEye = true;
                                AudioController.Play("CastSpell");
                                if (GlobalData.showCursorEffect) {
                                        ShowParticle (18); 
                                }
                                GlobalData.PowerSpell = true;
                                ValidateAlt (0);
                        } else {
                                altPowerAnim1.SetActive (false);
                                GlobalData.PowerSpell = false;
                                ResetPower ();
                                UnValidateAlt (0);
                        }
                        break;
                      
                case 18: //see items
                        if (!GlobalData.PowerSpell && !cantRun) {
                                float tempX2 = 0f;
                                float tempY2 = 0f;
                                AudioController.Play("CastSpell");

                                altPowerAnim1.SetActive (true);
                                for (int a = 0; a < listItems.Count; a++) {
                                if (listItems[a].obj != null){
                                    tempX2 = listItems[a].obj.transform.position.x;
                                    tempY2 = listItems[a].obj.transform.position.y;
                                    listItems[a].obj.transform.position = new Vector3(tempX2, tempY2, -5);
                                        }
                        }
                                Invoke ("BringBackItems", 3);
                                ValidateAlt (0);
                        } else {
                        AudioController.Play("NotGood");
                        }
                        break;
                               
                }

        }
        /// <summary>
        /// Runs the second alt power. Shield rush, tumble and port arm a pending power spell and
        /// are cancelled by a repeat call. Benediction and vanish resolve at once and have no
        /// cancel path, so a blocked attempt only plays the refusal sound.
        /// </summary>
        void LaunchAltEscape (int numPower)
        {
                switch (numPower) {
                                
                case 6: //shield rush
                        if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
                                altPowerAnim2.SetActive (true);
                                AudioController.Play("CastSpell");
                                GlobalData.PowerSpell = true;
                                if (GlobalData.showCursorEffect) {
                                        ShowParticle (13); 
                                }
                                ValidateAlt (1);
                                // When running is locked, the rush is resolved at once against the
                                // current mob's cell. Otherwise it waits for the player to choose
                                // a target.
                                if (cantRun) {
                                ResolveShieldRush(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);
                                }
                        } else {
                                altPowerAnim2.SetActive (false);
                                GlobalData.PowerSpell = false;
                                ResetPower ();
                                UnValidateAlt (1);
                        }
                        break;
                case 10: //tumble
                        if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
                                altPowerAnim2.SetActive (true);
                                AudioController.Play("CastSpell");
                                GlobalData.PowerSpell = true;
                                if (GlobalData.showCursorEffect) {
                                        ShowParticle (15); 
                                }
                                ValidateAlt (1);
                                // As with shield rush, a locked run resolves the tumble right away
                                // at the mob's position.
                                if (cantRun) {
                                ResolveTumble(GlobalData.MOB_LOCX,GlobalData.MOB_LOCY);

                                }
                        } else {
                                altPowerAnim2.SetActive (false);
                                GlobalData.PowerSpell = false;
                                ResetPower ();
                                UnValidateAlt (1);
                        }
                        break;
                                
                case 14: //Benediction
                        if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
                                altPowerAnim2.SetActive (true);
                                AudioController.Play("Benediction");
                                ValidateAlt (1);
                                ResolvePeace ();
                        } else {
                        AudioController.Play("NotGood");
                        }
                        break;

                case 17: //Wizard's port
                        if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
                                altPowerAnim2.SetActive (true);
                                // POWER_Teleport marks the pending port until it is resolved or
                                // cancelled through ResetPower.
                                GlobalData.POWER_Teleport = true;
                                AudioController.Play("CastSpell");
                                if (GlobalData.showCursorEffect) {
                                        ShowParticle (20); 
                                }
                                GlobalData.PowerSpell = true;
                                ValidateAlt (1);
                        } else {
                                altPowerAnim2.SetActive (false);
                                GlobalData.PowerSpell = false;
                                ResetPower ();
                                UnValidateAlt (1);
                        }
                        break;
                case 19: //vanish
                        if (!GlobalData.WallSpell && !GlobalData.IceSpell && !GlobalData.PowerSpell) {
                                // POWER_Vanish is set before ResolveVanish is called, so that the
                                // flag is already set when the effect resolves.
                                GlobalData.POWER_Vanish = true;
                                altPowerAnim2.SetActive (true);
                                AudioController.Play("Benediction");
                                ValidateAlt (1);
                                ResolveVanish ();
                        } else {
                        AudioController.Play("NotGood");
                        }
                        break;
                }
        }
}
