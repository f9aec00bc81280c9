/*
 * Builds the on-board path preview from the player to the selected cell, applies poison,
 * regeneration and fire damage each turn, and runs the shop and temple purchases. TracePath gets a
 * node chain from PathFinder and flattens it into the parallel lists aPathX, aPathY and aDir. It
 * reads the target cell through testValues, then spawns tiles tagged "path" that DestroyTagObjects
 * can later remove. The turn-effect and purchase methods share state through static GlobalData
 * fields and refresh the display through UIManagerROGUE.Instance. Most purchases test gold or
 * piety first and play "NotGood" when the test fails.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class GameManagerROGUE : MonoBehaviour
{
	/// <summary>
	/// Draws the path preview from the player's cell to (GlobalData.boardX, boardY). It returns
	/// without drawing when cantRun is set, when the target is on the dark layer, when the target
	/// is the player's own cell, or when FindPath finds no path.
	/// </summary>
	private void TracePath()
	{
		if (GameManagerROGUE.cantRun)
		{
			return;
		}
		if (LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY])
		{
			return;
		}
		if (GlobalData.PlayerPosX == GlobalData.boardX && GlobalData.PlayerPosY == GlobalData.boardY)
		{
			return;
		}
		// The result is a chain of nodes walked through next; the code treats the first node as
		// the player's cell and the second as the first step.
		this.pathFound = GameManagerROGUE.PathFinder.FindPath(this.world, new GameManagerROGUE.Point3D(GlobalData.PlayerPosX, GlobalData.PlayerPosY, 0), new GameManagerROGUE.Point3D(GlobalData.boardX, GlobalData.boardY, 0));
		if (this.pathFound == null)
		{
			return;
		}
		// These lists are fields reused on every call, so they are emptied first; the aMob lists
		// are only filled again when the target holds a mob.
		this.aPathX.Clear();
		this.aPathY.Clear();
		this.aMobX.Clear();
		this.aMobY.Clear();
		this.aDir.Clear();
		// pathIndex is the last index written to aPathX and aPathY; each new step's delta is
		// measured from that entry.
		int pathIndex = 0;
		bool stepAdded = false;
		bool blocked = false;
		int dx = this.pathFound.next.position.X - this.pathFound.position.X;
		int dy = this.pathFound.next.position.Y - this.pathFound.position.Y;
		int absDx = Mathf.Abs(dx);
		int absDy = Mathf.Abs(dy);
		// A diagonal first step is split into two orthogonal steps, so aDir only ever holds
		// orthogonal codes for it. The horizontal corner is tried first, then the vertical one.
		// Example: player at (3,3) and first node at (4,4) with (4,3) free gives (3,3) dir 0 and
		// (4,3) dir 1; (4,4) is then added with dir 4.
		if (absDx == 1 && absDy == 1)
		{
			if (this.world.PositionIsFree(new GameManagerROGUE.Point3D(GlobalData.PlayerPosX + dx, GlobalData.PlayerPosY, 0)))
			{
				this.aPathX.Add(GlobalData.PlayerPosX);
				this.aPathY.Add(GlobalData.PlayerPosY);
				// Index 0 is always the player's cell with code 0, so aDir[i] is the direction
				// taken to enter cell i.
				this.aDir.Add(0);
				this.aPathX.Add(GlobalData.PlayerPosX + dx);
				this.aPathY.Add(GlobalData.PlayerPosY);
				// Codes: +x gives 1 and -x gives 3; in the vertical branch +y gives 4 and -y gives
				// 2.
				if (dx == 1)
				{
					this.aDir.Add(1);
				}
				else
				{
					this.aDir.Add(3);
				}
				stepAdded = true;
				pathIndex++;
			}
			else if (this.world.PositionIsFree(new GameManagerROGUE.Point3D(GlobalData.PlayerPosX, GlobalData.PlayerPosY + dy, 0)))
			{
				this.aPathX.Add(GlobalData.PlayerPosX);
				this.aPathY.Add(GlobalData.PlayerPosY);
				this.aDir.Add(0);
				this.aPathX.Add(GlobalData.PlayerPosX);
				this.aPathY.Add(GlobalData.PlayerPosY + dy);
				if (dy == 1)
				{
					this.aDir.Add(4);
				}
				else
				{
					this.aDir.Add(2);
				}
				stepAdded = true;
				pathIndex++;
			}
			else
			{
				// With both corner cells blocked there is no orthogonal way round, so the path is
				// dropped and nothing is drawn.
				blocked = true;
				this.pathFound = null;
			}
		}
		if (!blocked)
		{
			if (stepAdded)
			{
				// After a split, the diagonal node becomes entry 2, and its direction is measured
				// from the corner cell stored at index 1.
				this.pathFound = this.pathFound.next;
				dx = this.pathFound.position.X - this.aPathX[1];
				dy = this.pathFound.position.Y - this.aPathY[1];
				this.aPathX.Add(this.pathFound.position.X);
				this.aPathY.Add(this.pathFound.position.Y);
				// Any delta other than dx 1, dx -1 or dy 1 falls through to code 2.
				if (dx == 1)
				{
					this.aDir.Add(1);
				}
				else if (dx == -1)
				{
					this.aDir.Add(3);
				}
				else if (dy == 1)
				{
					this.aDir.Add(4);
				}
				else
				{
					this.aDir.Add(2);
				}
				pathIndex++;
			}
			else
			{
				// Straight first step: the player's cell goes in at index 0 and the first node at
				// index 1.
				this.aPathX.Add(GlobalData.PlayerPosX);
				this.aPathY.Add(GlobalData.PlayerPosY);
				this.aDir.Add(0);
				this.pathFound = this.pathFound.next;
				dx = this.pathFound.position.X - GlobalData.PlayerPosX;
				dy = this.pathFound.position.Y - GlobalData.PlayerPosY;
				this.aPathX.Add(this.pathFound.position.X);
				this.aPathY.Add(this.pathFound.position.Y);
				if (dx == 1)
				{
					this.aDir.Add(1);
				}
				else if (dx == -1)
				{
					this.aDir.Add(3);
				}
				else if (dy == 1)
				{
					this.aDir.Add(4);
				}
				else
				{
					this.aDir.Add(2);
				}
				pathIndex++;
			}
			// Appends the remaining nodes. pathIndex advances with each append, so aPathX, aPathY
			// and aDir stay the same length.
			while (this.pathFound.next != null)
			{
				this.pathFound = this.pathFound.next;
				dx = this.pathFound.position.X - this.aPathX[pathIndex];
				dy = this.pathFound.position.Y - this.aPathY[pathIndex];
				this.aPathX.Add(this.pathFound.position.X);
				this.aPathY.Add(this.pathFound.position.Y);
				pathIndex++;
				if (dx == 1)
				{
					this.aDir.Add(1);
				}
				else if (dx == -1)
				{
					this.aDir.Add(3);
				}
				else if (dy == 1)
				{
					this.aDir.Add(4);
				}
				else
				{
					this.aDir.Add(2);
				}
			}
			// Parses the target cell's object-layer string; indexValues[0] then decides whether
			// the path ends on a mob.
			this.testValues(GlobalData.boardX, GlobalData.boardY);
			int index = this.aPathX.Count - 1;
			// The step count is one less than the cell count. For example, 5 entries give 4 moves.
			this.toMoveNumbers = this.aPathX.Count - 1;
			// Non-mob target: a tile is drawn for each middle cell, skipping index 0 (the player)
			// and the last entry (the target).
			if (this.indexValues[0] != "MOB")
			{
				for (int i = 1; i < this.aPathX.Count - 1; i++)
				{
					// The tile depends on the direction into cell i and the direction out of it
					// (aDir[i+1]). Same vertical code gives 0, same horizontal code gives 1, and
					// the turns give 2 to 5. Example: entering with 4 and leaving with 1 gives 2.
					// A pair matching none of these keeps the previous numPrefab.
					if ((this.aDir[i] == 2 && this.aDir[i + 1] == 2) || (this.aDir[i] == 4 && this.aDir[i + 1] == 4))
					{
						this.numPrefab = 0;
					}
					else if ((this.aDir[i] == 1 && this.aDir[i + 1] == 1) || (this.aDir[i] == 3 && this.aDir[i + 1] == 3))
					{
						this.numPrefab = 1;
					}
					else if ((this.aDir[i] == 4 && this.aDir[i + 1] == 1) || (this.aDir[i] == 3 && this.aDir[i + 1] == 2))
					{
						this.numPrefab = 2;
					}
					else if ((this.aDir[i] == 2 && this.aDir[i + 1] == 1) || (this.aDir[i] == 3 && this.aDir[i + 1] == 4))
					{
						this.numPrefab = 3;
					}
					else if ((this.aDir[i] == 1 && this.aDir[i + 1] == 4) || (this.aDir[i] == 2 && this.aDir[i + 1] == 3))
					{
						this.numPrefab = 4;
					}
					else if ((this.aDir[i] == 1 && this.aDir[i + 1] == 2) || (this.aDir[i] == 4 && this.aDir[i + 1] == 3))
					{
						this.numPrefab = 5;
					}
					GameObject pathTile = UnityEngine.Object.Instantiate<GameObject>(GameData.inPathPrefabs[this.numPrefab], base.transform.position, base.transform.rotation) as GameObject;
					pathTile.tag = "path";
					pathTile.transform.position = new Vector3((float)(this.aPathX[i] * 0x40), (float)(this.aPathY[i] * 0x40), -4f);
				}
				GameObject endTile;
				// End tile: index 16 under WallSpell, 17 under IceSpell, otherwise the arrival
				// code plus 5, which gives 6 to 9.
				if (GlobalData.WallSpell)
				{
					endTile = (UnityEngine.Object.Instantiate<GameObject>(GameData.inPathPrefabs[16], base.transform.position, base.transform.rotation) as GameObject);
				}
				else if (GlobalData.IceSpell)
				{
					endTile = (UnityEngine.Object.Instantiate<GameObject>(GameData.inPathPrefabs[17], base.transform.position, base.transform.rotation) as GameObject);
				}
				else
				{
					endTile = (UnityEngine.Object.Instantiate<GameObject>(GameData.inPathPrefabs[this.aDir[index] + 5], base.transform.position, base.transform.rotation) as GameObject);
				}
				endTile.tag = "path";
				// Board cells are multiplied by 64 (0x40) to get world positions; z is -4 for
				// every path tile.
				endTile.transform.position = new Vector3((float)(GlobalData.boardX * 0x40), (float)(GlobalData.boardY * 0x40), -4f);
				return;
			}
			// Mob target: the code walks back from the end along a straight run of the final
			// direction. It collects up to playerRange cells for the current class into aMobX and
			// aMobY, and sets where the player moves to.
			int prevIndex = this.aPathX.Count - 2;
			int lastIndex = this.aPathX.Count - 1;
			int range = LevelData.playerRange[GlobalData.PLAYER_CLASSNUM];
			int step = 0;
			// Each case steps one cell back against the arrival direction; for code 1 that is x-1.
			// The loop runs while the earlier steps share that code and range is left. Example:
			// cells (2,5) to (5,5) all entered with code 1, mob at (5,5), range 2: it collects
			// (4,5) and (3,5), and PlayerMove becomes (2,5).
			switch (this.aDir[this.aPathX.Count - 1])
			{
			case 1:
				while (range != 0 && this.aDir[prevIndex - step] == 1)
				{
					// Only a cell whose dataTilesLayer entry is false is collected, and only then
					// do range and step advance.
					if (!LevelData.dataTilesLayer[this.aPathX[lastIndex - step] - 1, this.aPathY[lastIndex - step]])
					{
						this.aMobX.Add(this.aPathX[lastIndex - step] - 1);
						this.aMobY.Add(this.aPathY[lastIndex - step]);
						range--;
						step++;
					}
				}
				// The move target is the cell just before the last collected one, where the run
				// toward the mob starts.
				GlobalData.PlayerMoveX = this.aPathX[lastIndex - step] - 1;
				GlobalData.PlayerMoveY = this.aPathY[lastIndex - step];
				break;
			case 2:
				while (range != 0 && this.aDir[prevIndex - step] == 2)
				{
					if (!LevelData.dataTilesLayer[this.aPathX[lastIndex - step], this.aPathY[lastIndex - step] + 1])
					{
						this.aMobX.Add(this.aPathX[lastIndex - step]);
						this.aMobY.Add(this.aPathY[lastIndex - step] + 1);
						range--;
						step++;
					}
				}
				GlobalData.PlayerMoveX = this.aPathX[lastIndex - step];
				GlobalData.PlayerMoveY = this.aPathY[lastIndex - step] + 1;
				break;
			case 3:
				while (range != 0 && this.aDir[prevIndex - step] == 3)
				{
					if (!LevelData.dataTilesLayer[this.aPathX[lastIndex - step] + 1, this.aPathY[lastIndex - step]])
					{
						this.aMobX.Add(this.aPathX[lastIndex - step] + 1);
						this.aMobY.Add(this.aPathY[lastIndex - step]);
						range--;
						step++;
					}
				}
				GlobalData.PlayerMoveX = this.aPathX[lastIndex - step] + 1;
				GlobalData.PlayerMoveY = this.aPathY[lastIndex - step];
				break;
			case 4:
				while (range != 0 && this.aDir[prevIndex - step] == 4)
				{
					if (!LevelData.dataTilesLayer[this.aPathX[lastIndex - step], this.aPathY[lastIndex - step] - 1])
					{
						this.aMobX.Add(this.aPathX[lastIndex - step]);
						this.aMobY.Add(this.aPathY[lastIndex - step] - 1);
						range--;
						step++;
					}
				}
				GlobalData.PlayerMoveX = this.aPathX[lastIndex - step];
				GlobalData.PlayerMoveY = this.aPathY[lastIndex - step] - 1;
				break;
			}
			// Normal tiles cover the middle cells before the collected run; the last aMobX.Count
			// cells before the target are left out here. Example: 6 entries and 2 collected cells
			// give walk tiles at 1 and 2, and run tiles at 3 and 4.
			step = 1;
			while (step < this.aPathX.Count - this.aMobX.Count - 1)
			{
				if ((this.aDir[step] == 2 && this.aDir[step + 1] == 2) || (this.aDir[step] == 4 && this.aDir[step + 1] == 4))
				{
					this.numPrefab = 0;
				}
				else if ((this.aDir[step] == 1 && this.aDir[step + 1] == 1) || (this.aDir[step] == 3 && this.aDir[step + 1] == 3))
				{
					this.numPrefab = 1;
				}
				else if ((this.aDir[step] == 4 && this.aDir[step + 1] == 1) || (this.aDir[step] == 3 && this.aDir[step + 1] == 2))
				{
					this.numPrefab = 2;
				}
				else if ((this.aDir[step] == 2 && this.aDir[step + 1] == 1) || (this.aDir[step] == 3 && this.aDir[step + 1] == 4))
				{
					this.numPrefab = 3;
				}
				else if ((this.aDir[step] == 1 && this.aDir[step + 1] == 4) || (this.aDir[step] == 2 && this.aDir[step + 1] == 3))
				{
					this.numPrefab = 4;
				}
				else if ((this.aDir[step] == 1 && this.aDir[step + 1] == 2) || (this.aDir[step] == 4 && this.aDir[step + 1] == 3))
				{
					this.numPrefab = 5;
				}
				GameObject walkTile = UnityEngine.Object.Instantiate<GameObject>(GameData.inPathPrefabs[this.numPrefab], base.transform.position, base.transform.rotation) as GameObject;
				walkTile.tag = "path";
				walkTile.transform.position = new Vector3((float)(this.aPathX[step] * 0x40), (float)(this.aPathY[step] * 0x40), -4f);
				step++;
			}
			step = this.aPathX.Count - this.aMobX.Count - 1;
			while (step < this.aPathX.Count - 1)
			{
				// Run cells use 11 for a vertical pair and 10 for a horizontal pair; any other
				// pair keeps the previous numPrefab.
				if ((this.aDir[step] == 2 && this.aDir[step + 1] == 2) || (this.aDir[step] == 4 && this.aDir[step + 1] == 4))
				{
					this.numPrefab = 11;
				}
				else if ((this.aDir[step] == 1 && this.aDir[step + 1] == 1) || (this.aDir[step] == 3 && this.aDir[step + 1] == 3))
				{
					this.numPrefab = 10;
				}
				GameObject chargeTile = UnityEngine.Object.Instantiate<GameObject>(GameData.inPathPrefabs[this.numPrefab], base.transform.position, base.transform.rotation) as GameObject;
				chargeTile.tag = "path";
				chargeTile.transform.position = new Vector3((float)(this.aPathX[step] * 0x40), (float)(this.aPathY[step] * 0x40), -4f);
				step++;
			}
			index = this.aPathX.Count - 1;
			GameObject targetTile;
			// Target tile: 17 under IceSpell, 18 under either power flag, otherwise the arrival
			// code plus 11, which gives 12 to 15.
			if (GlobalData.IceSpell)
			{
				targetTile = (UnityEngine.Object.Instantiate<GameObject>(GameData.inPathPrefabs[17], base.transform.position, base.transform.rotation) as GameObject);
			}
			else if (GlobalData.PowerSpell || GlobalData.PowerSpellAttack)
			{
				targetTile = (UnityEngine.Object.Instantiate<GameObject>(GameData.inPathPrefabs[18], base.transform.position, base.transform.rotation) as GameObject);
			}
			else
			{
				targetTile = (UnityEngine.Object.Instantiate<GameObject>(GameData.inPathPrefabs[this.aDir[index] + 11], base.transform.position, base.transform.rotation) as GameObject);
			}
			targetTile.tag = "path";
			targetTile.transform.position = new Vector3((float)(GlobalData.boardX * 0x40), (float)(GlobalData.boardY * 0x40), -4f);
		}
	}

	private void ReplaceVsMob()
	{
	}

	/// <summary>
	/// Destroys every object carrying the tag; with "path" it clears the tiles TracePath placed.
	/// Unity carries out Destroy at the end of the frame, not at once.
	/// </summary>
	private void DestroyTagObjects(string tagName)
	{
		GameObject[] array = GameObject.FindGameObjectsWithTag(tagName);
		foreach (GameObject taggedObject in array)
		{
			UnityEngine.Object.Destroy(taggedObject);
		}
	}

	/// <summary>
	/// Splits the object-layer string at (x,y) on chArray. Field 0 stays text in indexValues[0],
	/// and fields 1 to 3 are parsed into values[1..3]. When there are more than four fields, fields
	/// 4 to 7 are parsed as well. int.Parse throws on a field that is not a whole number.
	/// </summary>
	private void testValues(int x, int y)
	{
		this.indexValues = LevelData.dataObjectsLayer[x, y].Split(this.chArray);
		this.values[1] = int.Parse(this.indexValues[1]);
		this.values[2] = int.Parse(this.indexValues[2]);
		this.values[3] = int.Parse(this.indexValues[3]);
		if (this.indexValues.Length > 4)
		{
			this.values[4] = int.Parse(this.indexValues[4]);
			this.values[5] = int.Parse(this.indexValues[5]);
			this.values[6] = int.Parse(this.indexValues[6]);
			this.values[7] = int.Parse(this.indexValues[7]);
		}
	}

	/// <summary>
	/// Same parsing into indexValues2 and values2, and firsttwo also joins fields 0 and 1 with no
	/// separator.
	/// </summary>
	private void testValues2(int x, int y)
	{
		this.indexValues2 = LevelData.dataObjectsLayer[x, y].Split(this.chArray);
		this.firsttwo = this.indexValues2[0] + this.indexValues2[1];
		this.values2[1] = int.Parse(this.indexValues2[1]);
		this.values2[2] = int.Parse(this.indexValues2[2]);
		this.values2[3] = int.Parse(this.indexValues2[3]);
		if (this.indexValues2.Length > 4)
		{
			this.values2[4] = int.Parse(this.indexValues2[4]);
			this.values2[5] = int.Parse(this.indexValues2[5]);
			this.values2[6] = int.Parse(this.indexValues2[6]);
			this.values2[7] = int.Parse(this.indexValues2[7]);
		}
	}

	/// <summary>
	/// Only splits the cell string into indexTest, without parsing any field.
	/// </summary>
	private void testIndex(int x, int y)
	{
		this.indexTest = LevelData.dataObjectsLayer[x, y].Split(this.chArray);
	}

	/// <summary>
	/// Sets religion 1 and inReligion, removes the object named "QUESTION", then opens the temple
	/// view.
	/// </summary>
	private void ChooseDeity1()
	{
		AudioController.Play("Benediction");
		GlobalData.inReligion = true;
		GlobalData.religionChosen = 1;
		GameObject question = GameObject.Find("QUESTION");
		UnityEngine.Object.Destroy(question);
		UIManagerROGUE.Instance.ShowTemple();
	}

	/// <summary>
	/// Same as ChooseDeity1 but for religion 2, with its own sound.
	/// </summary>
	private void ChooseDeity2()
	{
		AudioController.Play("Benediction2");
		GlobalData.inReligion = true;
		GlobalData.religionChosen = 2;
		GameObject question = GameObject.Find("QUESTION");
		UnityEngine.Object.Destroy(question);
		UIManagerROGUE.Instance.ShowTemple();
	}

	/// <summary>
	/// force is the number of turns to apply. Poison adds POISON_FORCE times POISON_POWER to
	/// playerdamages, and the total is halved with either resistance. Example: playerdamages 0,
	/// force 3, power 2 gives 6, or 3 with resistance.
	/// </summary>
	private void TestPoison(int force)
	{
		if (GlobalData.isPoisoned)
		{
			this.playerdamages += GlobalData.POISON_FORCE * GlobalData.POISON_POWER;
			if (GlobalData.ResistPoison || GlobalData.CLOAKvsPOISON)
			{
				this.playerdamages /= 2;
			}
			// Each turn with rounds left applies playerdamages. Outside a fight it is added to
			// toPoisonDamage, where -1 means nothing is pending; in a fight it comes off life at
			// once. POISON_ROUND drops on every turn, even past zero.
			for (int round = 0; round < force; round++)
			{
				if (GlobalData.POISON_ROUND > 0)
				{
					if (!this.inFight)
					{
						if (this.toPoisonDamage == -1f)
						{
							this.toPoisonDamage = 0f;
						}
						this.toPoisonDamage += (float)this.playerdamages;
					}
					else
					{
						GlobalData.PLAYER_LIFE -= this.playerdamages;
					}
				}
				GlobalData.POISON_ROUND--;
			}
			// Once the rounds run out, the poison state is cleared, the poison display is removed
			// and the player colouring is refreshed.
			if (GlobalData.POISON_ROUND <= 0)
			{
				GlobalData.isPoisoned = false;
				GlobalData.POISON_FORCE = 0;
				GlobalData.POISON_POWER = 0;
				UIManagerROGUE.Instance.UpdatePlayerStats();
				UIManagerROGUE.Instance.RemovePoison();
				this.ColorRarityPlayer();
			}
		}
		if (GlobalData.POWER_Regen)
		{
			int regenCount = 0;
			// The do-while always heals at least once. It stops after force heals or when
			// POWER_RegenRound reaches 0; with force 0 the count never matches, so it runs until
			// the rounds are used up.
			do
			{
				// A heal is 20% of max life, rounded; in a fight it is 20% of that, rounded up.
				// Example: max 50 gives 10, or 2 in a fight.
				int heal = Mathf.RoundToInt((float)GlobalData.PLAYER_LIFEMAX * 20f / 100f);
				if (this.inFight)
				{
					heal = Mathf.CeilToInt((float)heal * 20f / 100f);
				}
				GlobalData.PLAYER_LIFE += heal;
				if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
				{
					GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
				}
				UIManagerROGUE.Instance.UpdatePlayerStats();
				GlobalData.POWER_RegenRound--;
				this.ModifLife(heal, -1);
				AudioController.Play("HealingTile");
				regenCount++;
			}
			while (regenCount != force && GlobalData.POWER_RegenRound > 0);
			if (GlobalData.POWER_RegenRound <= 0)
			{
				this.ResetPower();
			}
		}
	}

	/// <summary>
	/// isOnFire holds the remaining burn turns, and force is the number of turns passing; a force
	/// below zero counts as 0.
	/// </summary>
	private void TestFire(int force)
	{
		if (GlobalData.isOnFire != 0)
		{
			if (force <= 0)
			{
				force = 0;
			}
			// If the remaining turns fit within force, only those turns burn, every flame effect
			// is switched off and isOnFire is cleared. Example: isOnFire 3 and force 5 burn 3
			// turns. Otherwise force turns are taken off isOnFire.
			if (GlobalData.isOnFire <= force)
			{
				// The damage per turn comes from the DamageFire row for DUNGEON_MINIZONE - 1,
				// column 1. Halving for mob type 8 in a fight applies only on this finishing path.
				this.playerdamages += LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE - 1, 1] * GlobalData.isOnFire;
				force = GlobalData.isOnFire;
				if (this.inFight && GlobalData.MOB_TYPE == 8)
				{
					this.playerdamages = Mathf.CeilToInt((float)this.playerdamages / 2f);
				}
				if (GlobalData.FIRERESIST)
				{
					this.playerdamages /= 2;
				}
				AudioController.Play("FireOff");
				this.animatedFlame.SetActive(false);
				this.flameOn = false;
				this.effectFire.SetActive(false);
				this.effectDragonFire.SetActive(false);
				GlobalData.isOnFire = 0;
			}
			else
			{
				this.playerdamages += LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE - 1, 1] * force;
				GlobalData.isOnFire -= force;
				if (GlobalData.FIRERESIST)
				{
					this.playerdamages /= 2;
				}
			}
			// The life change uses the turns burnt, whichever path was taken above. It is deferred
			// into toFireDamage outside a fight, where -1 means nothing is pending.
			int fireDamage = LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE - 1, 1] * force;
			if (GlobalData.FIRERESIST)
			{
				fireDamage /= 2;
			}
			if (!this.inFight)
			{
				if (this.toFireDamage == -1f)
				{
					this.toFireDamage = 0f;
				}
				this.toFireDamage += (float)fireDamage;
			}
			else
			{
				GlobalData.PLAYER_LIFE -= (float)fireDamage;
			}
			// A life below zero marks the kill type as 4; nothing else in this method ends the
			// run.
			if (GlobalData.PLAYER_LIFE < 0f)
			{
				GlobalData.KillType = 4;
			}
		}
	}

	/// <summary>
	/// Removes the object found by its name. GameObject.Find only searches active objects.
	/// </summary>
	private void DestroyEffectWall()
	{
		GameObject wallEffect = GameObject.Find("WallEffect");
		UnityEngine.Object.Destroy(wallEffect);
	}

	private void DestroyEffectIce()
	{
		GameObject iceEffect = GameObject.Find("IceSpellEffect");
		UnityEngine.Object.Destroy(iceEffect);
	}

	private void DestroyEffectCure()
	{
		GameObject cureEffect = GameObject.Find("CureEffect");
		UnityEngine.Object.Destroy(cureEffect);
	}

	/// <summary>
	/// -1 maps to slot 0. The purchase needs gold at least equal to the price and inventory room.
	/// Gold is taken first, then the item is added for its type. If that type's slot is empty (-1),
	/// the item is also equipped and the upgrade display shown. buyItem1, 2 or 3 records the
	/// weapon, armor or accessory purchase.
	/// </summary>
	private void BuyEquip(int numItem)
	{
		if (numItem == -1)
		{
			numItem = 0;
		}
		if (GlobalData.PLAYER_GOLD >= InventoryROGUE.equip[numItem].price && !GlobalData.InventoryFull)
		{
			AudioController.Play("Cash");
			GlobalData.PLAYER_GOLD -= InventoryROGUE.equip[numItem].price;
			if (InventoryROGUE.equip[numItem].type == "Weapon")
			{
				if (GlobalData.weaponEquiped == -1)
				{
					this.ShowUpgradePlayer();
					GlobalData.buyItem1 = true;
					InventoryROGUE.Instance.AddShopItem(numItem);
					InventoryROGUE.Instance.EquipItem(numItem, false, GlobalData.DUNGEON_BASEZONE);
				}
				else
				{
					GlobalData.buyItem1 = true;
					InventoryROGUE.Instance.AddShopItem(numItem);
				}
			}
			else if (InventoryROGUE.equip[numItem].type == "Armor")
			{
				if (GlobalData.armorEquiped == -1)
				{
					this.ShowUpgradePlayer();
					GlobalData.buyItem2 = true;
					InventoryROGUE.Instance.AddShopItem(numItem);
					InventoryROGUE.Instance.EquipItem(numItem, false, GlobalData.DUNGEON_BASEZONE);
				}
				else
				{
					GlobalData.buyItem2 = true;
					InventoryROGUE.Instance.AddShopItem(numItem);
				}
			}
			else if (InventoryROGUE.equip[numItem].type == "Accessory")
			{
				if (GlobalData.accessoryEquiped == -1)
				{
					this.ShowUpgradePlayer();
					GlobalData.buyItem3 = true;
					InventoryROGUE.Instance.AddShopItem(numItem);
					InventoryROGUE.Instance.EquipItem(numItem, false, GlobalData.DUNGEON_BASEZONE);
				}
				else
				{
					GlobalData.buyItem3 = true;
					InventoryROGUE.Instance.AddShopItem(numItem);
				}
			}
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}

	/// <summary>
	/// Costs 100 gold and can be bought only while buyItem4 is false; DrinkHeal sets it back to
	/// false.
	/// </summary>
	private void BuyPotion()
	{
		if (GlobalData.PLAYER_GOLD >= 100 && !GlobalData.buyItem4)
		{
			AudioController.Play("Cash");
			GlobalData.PLAYER_GOLD -= 100;
			UIManagerROGUE.Instance.ShowPotion();
			UIManagerROGUE.Instance.UpdatePlayerStats();
			GlobalData.buyItem4 = true;
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}

	/// <summary>
	/// Costs 50 gold; refused when manaTaken equals 20.
	/// </summary>
	private void BuyMana()
	{
		if (GlobalData.PLAYER_GOLD >= 50 && GlobalData.manaTaken != 20)
		{
			AudioController.Play("Cash");
			UIManagerROGUE.Instance.TakeManaCharm();
			GlobalData.PLAYER_GOLD -= 50;
			UIManagerROGUE.Instance.UpdatePlayerStats();
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}

	/// <summary>
	/// Costs 50 gold; refused when chikenTaken equals 20.
	/// </summary>
	private void BuyChicken()
	{
		if (GlobalData.PLAYER_GOLD >= 50 && GlobalData.chikenTaken != 20)
		{
			AudioController.Play("Cash");
			UIManagerROGUE.Instance.TakeChicken();
			GlobalData.PLAYER_GOLD -= 50;
			UIManagerROGUE.Instance.UpdatePlayerStats();
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}

	/// <summary>
	/// Removes the shop item for this class and the potion button, frees the potion slot, and heals
	/// half of max life, capped at the max.
	/// </summary>
	private void DrinkHeal()
	{
		GameObject shopItem = GameObject.Find("ShopItem4" + GlobalData.PLAYER_CLASS);
		UnityEngine.Object.Destroy(shopItem);
		GameObject potionButton = GameObject.Find("buttonUI6");
		UnityEngine.Object.Destroy(potionButton);
		GlobalData.buyItem4 = false;
		this.PlaceEffect(9);
		AudioController.Play("HealingTile");
		GlobalData.PLAYER_LIFE += GlobalData.PLAYER_LIFEMAX / 2f;
		if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
		{
			GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
		}
		UIManagerROGUE.Instance.UpdatePlayerStats();
	}

	/// <summary>
	/// Costs 40 piety. Curses 2 and 3 double life and mana along with their maxima before all four
	/// curse flags and their icons are cleared. Poison is then cleared as well.
	/// </summary>
	private void BuyCleansing()
	{
		if (GlobalData.PLAYER_PIETY >= 40)
		{
			AudioController.Play("Benediction");
			GlobalData.PLAYER_PIETY -= 40;
			AudioController.Play("CastSpell");
			if (GlobalData.Cursed[2])
			{
				GlobalData.PLAYER_LIFE *= 2f;
				GlobalData.PLAYER_LIFEMAX *= 2f;
			}
			if (GlobalData.Cursed[3])
			{
				GlobalData.PLAYER_MANA *= 2f;
				GlobalData.PLAYER_MANAMAX *= 2f;
			}
			GlobalData.Cursed[0] = false;
			GlobalData.Cursed[1] = false;
			GlobalData.Cursed[2] = false;
			GlobalData.Cursed[3] = false;
			this.cursed[0].SetActive(false);
			this.cursed[1].SetActive(false);
			this.cursed[2].SetActive(false);
			this.cursed[3].SetActive(false);
			UIManagerROGUE.Instance.UpdatePlayerStats();
			GameObject cureEffect = UnityEngine.Object.Instantiate<GameObject>(GameData.effectsPrefabs[1], this.player.transform.position, base.transform.rotation) as GameObject;
			cureEffect.transform.parent = this.player.transform;
			cureEffect.transform.localPosition = new Vector3(0f, 0f, -4f);
			cureEffect.name = "CureEffect";
			UIManagerROGUE.Instance.ActiveSpell2();
			GlobalData.isPoisoned = false;
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			// Weakness is given back to attack: WEAKNESS_FORCE points with ResistWeakness, twice
			// that without.
			if (GlobalData.ResistWeakness)
			{
				GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE;
			}
			else
			{
				GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE * 2;
			}
			// Each bonus point is worth 10% of base plus equipment attack. Example: attack 10,
			// equipment 5 and bonus 2 give 15 * 20 / 100 = 3, so the total is 18.
			float attackBonus = (GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * (GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
			GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + attackBonus;
			GlobalData.WEAKNESS_FORCE = 0;
			UIManagerROGUE.Instance.UpdatePlayerStats();
			this.ToCancel();
			this.ColorRarityPlayer();
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}

	/// <summary>
	/// Costs 50 piety and is refused while benediction 1 or 2 is held. Max life rises by LifeBonus
	/// percent, rounded up, and life is refilled. Example: max 73 gives ceil(7.3) = 8, so the new
	/// max is 81.
	/// </summary>
	private void BuyIshtar1()
	{
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2)
		{
			AudioController.Play("Benediction");
			GlobalData.deity1Bene1 = true;
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 1;
			GlobalData.LifeBonus = 10;
			GlobalData.ResistPoison = false;
			GlobalData.PLAYER_LIFEMAX += Mathf.CeilToInt(GlobalData.PLAYER_LIFEMAX * GlobalData.LifeBonus / 100f);
			GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
			UIManagerROGUE.Instance.ShowBenediction();
			UIManagerROGUE.Instance.UpdatePlayerStats();
			this.ToCancel();
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}

	/// <summary>
	/// Costs 100 piety and needs benediction 1. It moves to 2, turns on poison resistance and
	/// clears any current poison.
	/// </summary>
	private void BuyIshtar2()
	{
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1)
		{
			AudioController.Play("Benediction");
			GlobalData.deity1Bene2 = true;
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 2;
			GlobalData.ResistPoison = true;
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			GlobalData.isPoisoned = false;
			UIManagerROGUE.Instance.RemovePoison();
			GameObject cureEffect = UnityEngine.Object.Instantiate<GameObject>(GameData.effectsPrefabs[1], this.player.transform.position, base.transform.rotation) as GameObject;
			cureEffect.transform.parent = this.player.transform;
			cureEffect.transform.localPosition = new Vector3(0f, 0f, -4f);
			cureEffect.name = "CureEffect";
			this.ColorRarityPlayer();
			UIManagerROGUE.Instance.ShowBenediction();
			UIManagerROGUE.Instance.UpdatePlayerStats();
			this.ToCancel();
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}

	/// <summary>
	/// Costs 50 piety and is refused while benediction 3 or 4 is held. It sets MOB_ATTACK_MALUS to
	/// 1.
	/// </summary>
	private void BuyMarduk1()
	{
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4)
		{
			AudioController.Play("Benediction2");
			GlobalData.deity2Bene1 = true;
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 3;
			GlobalData.ResistWeakness = false;
			GlobalData.MOB_ATTACK_MALUS = 1;
			UIManagerROGUE.Instance.ShowBenediction();
			UIManagerROGUE.Instance.UpdatePlayerStats();
			this.ToCancel();
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}

	/// <summary>
	/// Costs 100 piety and needs benediction 3. The loop adds one attack bonus point for each point
	/// of WEAKNESS_FORCE.
	/// </summary>
	private void BuyMarduk2()
	{
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3)
		{
			AudioController.Play("Benediction2");
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.deity2Bene2 = true;
			GlobalData.BenedictionChosen = 4;
			GlobalData.ResistWeakness = true;
			for (int i = 0; i < GlobalData.WEAKNESS_FORCE; i++)
			{
				GlobalData.PLAYER_ATTACK_BONUS++;
			}
			UIManagerROGUE.Instance.ShowBenediction();
			UIManagerROGUE.Instance.UpdatePlayerStats();
			this.ToCancel();
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}

	/// <summary>
	/// Uses the same benediction slots 1 and 2 as BuyIshtar1, granting BonusPlant.
	/// </summary>
	private void Silvanus1()
	{
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2)
		{
			AudioController.Play("Benediction2");
			GlobalData.deity1Bene1 = true;
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 1;
			GlobalData.BonusPlant = true;
			UIManagerROGUE.Instance.ShowBenediction();
			UIManagerROGUE.Instance.UpdatePlayerStats();
			this.ToCancel();
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}

	/// <summary>
	/// Costs 100 piety and needs benediction 1. It moves to 2 with the same poison resistance and
	/// cure as BuyIshtar2.
	/// </summary>
	private void Silvanus2()
	{
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1)
		{
			AudioController.Play("Benediction");
			GlobalData.deity1Bene2 = true;
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 2;
			GlobalData.ResistPoison = true;
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			GlobalData.isPoisoned = false;
			UIManagerROGUE.Instance.RemovePoison();
			GameObject cureEffect = UnityEngine.Object.Instantiate<GameObject>(GameData.effectsPrefabs[1], this.player.transform.position, base.transform.rotation) as GameObject;
			cureEffect.transform.parent = this.player.transform;
			cureEffect.transform.localPosition = new Vector3(0f, 0f, -4f);
			cureEffect.name = "CureEffect";
			this.ColorRarityPlayer();
			UIManagerROGUE.Instance.ShowBenediction();
			UIManagerROGUE.Instance.UpdatePlayerStats();
			this.ToCancel();
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}

	/// <summary>
	/// Uses slots 3 and 4 like BuyMarduk1, granting BonusEarth for 50 piety.
	/// </summary>
	private void Dunatis1()
	{
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4)
		{
			AudioController.Play("Benediction2");
			GlobalData.deity2Bene1 = true;
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 3;
			GlobalData.BonusEarth = true;
			UIManagerROGUE.Instance.ShowBenediction();
			UIManagerROGUE.Instance.UpdatePlayerStats();
			this.ToCancel();
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}
}
