/*
 * Rebuilds the editor's side panel for whichever tool button is active by destroying the preview
 * objects made on the last call and instantiating fresh ones from EditorData prefab arrays. For
 * the tile tools (activeButton 1 and 5) it respawns the four palette tiles under their slots,
 * swaps the "tileselected" preview for the current tileToDraw, and for two of the tiles writes a
 * title and a row of number sprites chosen by GlobalData.DUNGEON_ZONE. For the mob and item tools
 * (3 and 4) it sets toggle indicator sprites from randomPlace and limitedItems, shows or hides
 * controls by dungeon mode, and swaps the "MobSelected" or "ItemSelected" preview. Objects are
 * found again by name on every call, so the names assigned here are what the next call depends on.
 */
using System;
using DarkTonic.MasterAudio;
using Prime31;
using UnityEngine;


public partial class EditorManager : MonoBehaviour
{
	/// <summary>
	/// Reads activeButton, tileToDraw, mobSelected, objSelected, baseLevelSelected, randomPlace and
	/// limitedItems plus GlobalData flags, and only changes scene objects. The two tile blocks are
	/// separate ifs and the mob and item blocks an if/else-if, but since activeButton holds a
	/// single value at most one block does work; any other value leaves the scene untouched.
	/// </summary>
	private void InitFondDraw()
	{
		// Small tile panel: palette copies come from editorItems[0..3] and the preview of the
		// chosen tile from editorItems[4..7].
		if (activeButton == 1)
		{
			// The fields are refilled by name from the scene just before being destroyed;
			// GameObject.Find returns only active objects, so an inactive copy would not be found
			// here and would stay in the scene.
			forcewall = GameObject.Find("forcewall");
			hardwall = GameObject.Find("hardwall");
			firewall = GameObject.Find("firewall");
			watertile = GameObject.Find("watertile");
			// DestroyImmediate rather than Destroy removes the old objects at once, so the
			// same-named copies created below are the only ones a later GameObject.Find can
			// return; a deferred Destroy would leave the old copy findable until the frame ends.
			// After this the four fields refer to destroyed objects, which compare equal to null
			// under Unity's overloaded ==.
			UnityEngine.Object.DestroyImmediate(forcewall);
			UnityEngine.Object.DestroyImmediate(hardwall);
			UnityEngine.Object.DestroyImmediate(firewall);
			UnityEngine.Object.DestroyImmediate(watertile);
			// Each palette prefab is spawned at its slot's world position and rotation, renamed to
			// the exact name the lookup above searches for, and parented to the slot so it moves
			// with the panel.
			GameObject gameObject = UnityEngine.Object.Instantiate(EditorData.editorItems[0], tile1.transform.position, tile1.transform.rotation) as GameObject;
			gameObject.name = "forcewall";
			gameObject.transform.parent = tile1.transform;
			GameObject gameObject2 = UnityEngine.Object.Instantiate(EditorData.editorItems[1], tile2.transform.position, tile2.transform.rotation) as GameObject;
			gameObject2.name = "hardwall";
			gameObject2.transform.parent = tile2.transform;
			GameObject gameObject3 = UnityEngine.Object.Instantiate(EditorData.editorItems[2], tile3.transform.position, tile3.transform.rotation) as GameObject;
			gameObject3.name = "firewall";
			gameObject3.transform.parent = tile3.transform;
			GameObject gameObject4 = UnityEngine.Object.Instantiate(EditorData.editorItems[3], tile4.transform.position, tile4.transform.rotation) as GameObject;
			gameObject4.name = "watertile";
			gameObject4.transform.parent = tile4.transform;
			// tileselectedPos anchors the preview of the current tile; the previous "tileselected"
			// preview is removed first so that exactly one exists after the branch below, or none
			// when tileToDraw is not 1 to 4.
			GameObject gameObject5 = GameObject.Find("tileselectedPos");
			GameObject gameObject6 = GameObject.Find("tileselected");
			UnityEngine.Object.DestroyImmediate(gameObject6);
			// Base index of the small-panel preview prefabs: tileToDraw 1..4 maps to
			// editorItems[4..7], e.g. tileToDraw 3 gives 4 + 2 = 6. The offsets num2 and num3 are
			// zero here, so the preview sits on the anchor's origin.
			int num = 4;
			float num2 = 0f;
			float num3 = 0f;
			if (tileToDraw == 1)
			{
				GameObject gameObject7 = UnityEngine.Object.Instantiate(EditorData.editorItems[num], gameObject5.transform.position, gameObject5.transform.rotation) as GameObject;
				gameObject7.name = "tileselected";
				gameObject7.transform.parent = gameObject5.transform;
				// Setting localPosition after parenting replaces the world position kept by the
				// parent assignment, putting the preview at the given offset from the anchor with
				// z at -3.
				gameObject7.transform.localPosition = new Vector3(num2, num3, -3f);
				// The title text and the three number slots are looked up by name on each call; if
				// one is missing or inactive, Find returns null and the GetComponent call on it
				// below throws a NullReferenceException.
				GameObject gameObject8 = GameObject.Find("TextPencil1");
				GameObject gameObject9 = GameObject.Find("numberbonus1");
				GameObject gameObject10 = GameObject.Find("numberbonus2");
				GameObject gameObject11 = GameObject.Find("numberbonus3");
				// Each zone from 1 to 5 sets its own title and slot indices; a zone outside that
				// range leaves the title and number sprites as an earlier call left them.
				if (GlobalData.DUNGEON_ZONE == 1)
				{
					// tk2dTextMesh needs Commit after its text changes for the mesh to be rebuilt
					// with the new string.
					gameObject8.GetComponent<tk2dTextMesh>().text = "WALL OF FORCE";
					gameObject8.GetComponent<tk2dTextMesh>().Commit();
					// The non-short-circuit & of two bools is true only when VOID is false and
					// DUNGEON_MODE is not 1; then the first set of indices is used, otherwise the
					// second. For zone 1 that is numiRedNumbers[1], [0], [10] against [2], [0],
					// [10].
					if (!GlobalData.VOID & !(GlobalData.DUNGEON_MODE == 1))
					{
						gameObject9.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
						gameObject10.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject11.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
					}
					else
					{
						gameObject9.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
						gameObject10.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject11.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
					}
				}
				else if (GlobalData.DUNGEON_ZONE == 2)
				{
					gameObject8.GetComponent<tk2dTextMesh>().text = "WALL OF FORCE II";
					gameObject8.GetComponent<tk2dTextMesh>().Commit();
					// Same split as zone 1; the second set here is the one the big panel uses for
					// zone 2 regardless of the flags.
					if (!GlobalData.VOID & !(GlobalData.DUNGEON_MODE == 1))
					{
						gameObject9.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[6];
						gameObject10.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject11.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
					}
					else
					{
						gameObject9.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
						gameObject10.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
						gameObject11.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					}
				}
				else if (GlobalData.DUNGEON_ZONE == 3)
				{
					gameObject8.GetComponent<tk2dTextMesh>().text = "WALL OF FORCE III";
					gameObject8.GetComponent<tk2dTextMesh>().Commit();
					if (!GlobalData.VOID & !(GlobalData.DUNGEON_MODE == 1))
					{
						gameObject9.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
						gameObject10.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
						gameObject11.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					}
					else
					{
						gameObject9.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
						gameObject10.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
						gameObject11.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					}
				}
				else if (GlobalData.DUNGEON_ZONE == 4)
				{
					gameObject8.GetComponent<tk2dTextMesh>().text = "WALL OF FORCE IV";
					gameObject8.GetComponent<tk2dTextMesh>().Commit();
					if (!GlobalData.VOID & !(GlobalData.DUNGEON_MODE == 1))
					{
						gameObject9.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
						gameObject10.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[6];
						gameObject11.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					}
					else
					{
						gameObject9.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[3];
						gameObject10.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
						gameObject11.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					}
				}
				else if (GlobalData.DUNGEON_ZONE == 5)
				{
					gameObject8.GetComponent<tk2dTextMesh>().text = "WALL OF FORCE V";
					gameObject8.GetComponent<tk2dTextMesh>().Commit();
					if (!GlobalData.VOID & !(GlobalData.DUNGEON_MODE == 1))
					{
						gameObject9.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
						gameObject10.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
						gameObject11.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					}
					else
					{
						gameObject9.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[4];
						gameObject10.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
						gameObject11.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					}
				}
			}
			else if (tileToDraw == 2)
			{
				// The second and fourth tiles only swap the preview; the title and number slots
				// keep whatever an earlier call wrote.
				GameObject gameObject12 = UnityEngine.Object.Instantiate(EditorData.editorItems[num + 1], gameObject5.transform.position, gameObject5.transform.rotation) as GameObject;
				gameObject12.name = "tileselected";
				gameObject12.transform.parent = gameObject5.transform;
				gameObject12.transform.localPosition = new Vector3(num2, num3, -3f);
			}
			else if (tileToDraw == 3)
			{
				GameObject gameObject13 = UnityEngine.Object.Instantiate(EditorData.editorItems[num + 2], gameObject5.transform.position, gameObject5.transform.rotation) as GameObject;
				gameObject13.name = "tileselected";
				gameObject13.transform.parent = gameObject5.transform;
				gameObject13.transform.localPosition = new Vector3(num2, num3, -3f);
				// This tile fills six number slots rather than three, each found by name in the
				// same way.
				GameObject gameObject14 = GameObject.Find("TextPencil1");
				GameObject gameObject15 = GameObject.Find("numberbonus1");
				GameObject gameObject16 = GameObject.Find("numberbonus2");
				GameObject gameObject17 = GameObject.Find("numberbonus3");
				GameObject gameObject18 = GameObject.Find("numberbonus4");
				GameObject gameObject19 = GameObject.Find("numberbonus5");
				GameObject gameObject20 = GameObject.Find("numberbonus6");
				if (GlobalData.DUNGEON_ZONE == 1)
				{
					gameObject14.GetComponent<tk2dTextMesh>().text = "WALL OF FIRE";
					gameObject14.GetComponent<tk2dTextMesh>().Commit();
					// Same VOID and DUNGEON_MODE split as the first tile, each side giving one
					// numiRedNumbers index per slot, numberbonus1 through numberbonus6 in order.
					if (!GlobalData.VOID & !(GlobalData.DUNGEON_MODE == 1))
					{
						gameObject15.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
						gameObject16.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
						gameObject17.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
						gameObject18.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[3];
						gameObject19.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
						gameObject20.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
					}
					else
					{
						gameObject15.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
						gameObject16.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject17.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
						gameObject18.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
						gameObject19.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
						gameObject20.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
					}
				}
				else if (GlobalData.DUNGEON_ZONE == 2)
				{
					gameObject14.GetComponent<tk2dTextMesh>().text = "WALL OF FIRE II";
					gameObject14.GetComponent<tk2dTextMesh>().Commit();
					if (!GlobalData.VOID & !(GlobalData.DUNGEON_MODE == 1))
					{
						gameObject15.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
						gameObject16.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
						gameObject17.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
						gameObject18.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
						gameObject19.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[3];
						gameObject20.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
					}
					else
					{
						gameObject15.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
						gameObject16.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject17.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
						gameObject18.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
						gameObject19.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
						gameObject20.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
					}
				}
				else if (GlobalData.DUNGEON_ZONE == 3)
				{
					gameObject14.GetComponent<tk2dTextMesh>().text = "WALL OF FIRE III";
					gameObject14.GetComponent<tk2dTextMesh>().Commit();
					if (!GlobalData.VOID & !(GlobalData.DUNGEON_MODE == 1))
					{
						gameObject15.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
						gameObject16.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject17.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
						gameObject18.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
						gameObject19.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
						gameObject20.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
					}
					else
					{
						gameObject15.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
						gameObject16.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject17.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject18.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
						gameObject19.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject20.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
					}
				}
				else if (GlobalData.DUNGEON_ZONE == 4)
				{
					gameObject14.GetComponent<tk2dTextMesh>().text = "WALL OF FIRE IV";
					gameObject14.GetComponent<tk2dTextMesh>().Commit();
					if (!GlobalData.VOID & !(GlobalData.DUNGEON_MODE == 1))
					{
						gameObject15.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[7];
						gameObject16.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
						gameObject17.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
						gameObject18.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[3];
						gameObject19.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[8];
						gameObject20.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
					}
					else
					{
						gameObject15.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
						gameObject16.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
						gameObject17.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject18.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[7];
						gameObject19.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
						gameObject20.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
					}
				}
				else if (GlobalData.DUNGEON_ZONE == 5)
				{
					gameObject14.GetComponent<tk2dTextMesh>().text = "WALL OF FIRE X";
					gameObject14.GetComponent<tk2dTextMesh>().Commit();
					if (!GlobalData.VOID & !(GlobalData.DUNGEON_MODE == 1))
					{
						gameObject15.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
						gameObject16.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject17.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject18.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
						gameObject19.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject20.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
					}
					else
					{
						gameObject15.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
						gameObject16.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject17.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject18.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
						gameObject19.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
						gameObject20.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					}
				}
			}
			else if (tileToDraw == 4)
			{
				GameObject gameObject21 = UnityEngine.Object.Instantiate(EditorData.editorItems[num + 3], gameObject5.transform.position, gameObject5.transform.rotation) as GameObject;
				gameObject21.name = "tileselected";
				gameObject21.transform.parent = gameObject5.transform;
				gameObject21.transform.localPosition = new Vector3(num2, num3, -3f);
			}
		}
		// Large tile panel: the same steps as the small panel but with the big* slots and names,
		// preview prefabs from editorItems[8..11], and a fixed offset for the preview.
		if (activeButton == 5)
		{
			// These copies carry names distinct from the small panel's, so the two panels' palette
			// lookups never find each other's objects.
			bigforcewall = GameObject.Find("bigforcewall");
			bighardwall = GameObject.Find("bighardwall");
			bigfirewall = GameObject.Find("bigfirewall");
			bigwatertile = GameObject.Find("bigwatertile");
			UnityEngine.Object.DestroyImmediate(bigforcewall);
			UnityEngine.Object.DestroyImmediate(bighardwall);
			UnityEngine.Object.DestroyImmediate(bigfirewall);
			UnityEngine.Object.DestroyImmediate(bigwatertile);
			GameObject gameObject22 = UnityEngine.Object.Instantiate(EditorData.editorItems[0], bigtile1.transform.position, bigtile1.transform.rotation) as GameObject;
			gameObject22.name = "bigforcewall";
			gameObject22.transform.parent = bigtile1.transform;
			GameObject gameObject23 = UnityEngine.Object.Instantiate(EditorData.editorItems[1], bigtile2.transform.position, bigtile2.transform.rotation) as GameObject;
			gameObject23.name = "bighardwall";
			gameObject23.transform.parent = bigtile2.transform;
			GameObject gameObject24 = UnityEngine.Object.Instantiate(EditorData.editorItems[2], bigtile3.transform.position, bigtile3.transform.rotation) as GameObject;
			gameObject24.name = "bigfirewall";
			gameObject24.transform.parent = bigtile3.transform;
			GameObject gameObject25 = UnityEngine.Object.Instantiate(EditorData.editorItems[3], bigtile4.transform.position, bigtile4.transform.rotation) as GameObject;
			gameObject25.name = "bigwatertile";
			gameObject25.transform.parent = bigtile4.transform;
			// Both panels share the tileselectedPos anchor and the "tileselected" name, so
			// building one panel's preview removes the other's.
			GameObject gameObject26 = GameObject.Find("tileselectedPos");
			GameObject gameObject27 = GameObject.Find("tileselected");
			UnityEngine.Object.DestroyImmediate(gameObject27);
			// Base index 8 puts tileToDraw 1..4 on editorItems[8..11], e.g. tileToDraw 4 gives 8 +
			// 3 = 11. The preview is placed at (29, -34, -3) relative to the anchor instead of on
			// its origin.
			int num4 = 8;
			float num5 = 29f;
			float num6 = -34f;
			if (tileToDraw == 1)
			{
				GameObject gameObject28 = UnityEngine.Object.Instantiate(EditorData.editorItems[num4], gameObject26.transform.position, gameObject26.transform.rotation) as GameObject;
				gameObject28.name = "tileselected";
				gameObject28.transform.parent = gameObject26.transform;
				gameObject28.transform.localPosition = new Vector3(num5, num6, -3f);
				GameObject gameObject29 = GameObject.Find("TextPencil1");
				GameObject gameObject30 = GameObject.Find("numberbonus1");
				GameObject gameObject31 = GameObject.Find("numberbonus2");
				GameObject gameObject32 = GameObject.Find("numberbonus3");
				// No VOID or DUNGEON_MODE split here: for every zone the indices equal the small
				// panel's second set, e.g. zone 1 gives [2], [0], [10].
				if (GlobalData.DUNGEON_ZONE == 1)
				{
					gameObject29.GetComponent<tk2dTextMesh>().text = "WALL OF FORCE";
					gameObject29.GetComponent<tk2dTextMesh>().Commit();
					gameObject30.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
					gameObject31.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					gameObject32.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
				}
				else if (GlobalData.DUNGEON_ZONE == 2)
				{
					gameObject29.GetComponent<tk2dTextMesh>().text = "WALL OF FORCE II";
					gameObject29.GetComponent<tk2dTextMesh>().Commit();
					gameObject30.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
					gameObject31.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
					gameObject32.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
				}
				else if (GlobalData.DUNGEON_ZONE == 3)
				{
					gameObject29.GetComponent<tk2dTextMesh>().text = "WALL OF FORCE III";
					gameObject29.GetComponent<tk2dTextMesh>().Commit();
					gameObject30.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
					gameObject31.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
					gameObject32.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
				}
				else if (GlobalData.DUNGEON_ZONE == 4)
				{
					gameObject29.GetComponent<tk2dTextMesh>().text = "WALL OF FORCE IV";
					gameObject29.GetComponent<tk2dTextMesh>().Commit();
					gameObject30.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[3];
					gameObject31.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
					gameObject32.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
				}
				else if (GlobalData.DUNGEON_ZONE == 5)
				{
					gameObject29.GetComponent<tk2dTextMesh>().text = "WALL OF FORCE X";
					gameObject29.GetComponent<tk2dTextMesh>().Commit();
					gameObject30.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[4];
					gameObject31.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
					gameObject32.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
				}
			}
			else if (tileToDraw == 2)
			{
				// As on the small panel, the second and fourth tiles leave the labels untouched.
				GameObject gameObject33 = UnityEngine.Object.Instantiate(EditorData.editorItems[num4 + 1], gameObject26.transform.position, gameObject26.transform.rotation) as GameObject;
				gameObject33.name = "tileselected";
				gameObject33.transform.parent = gameObject26.transform;
				gameObject33.transform.localPosition = new Vector3(num5, num6, -3f);
			}
			else if (tileToDraw == 3)
			{
				GameObject gameObject34 = UnityEngine.Object.Instantiate(EditorData.editorItems[num4 + 2], gameObject26.transform.position, gameObject26.transform.rotation) as GameObject;
				gameObject34.name = "tileselected";
				gameObject34.transform.parent = gameObject26.transform;
				gameObject34.transform.localPosition = new Vector3(num5, num6, -3f);
				GameObject gameObject35 = GameObject.Find("TextPencil1");
				GameObject gameObject36 = GameObject.Find("numberbonus1");
				GameObject gameObject37 = GameObject.Find("numberbonus2");
				GameObject gameObject38 = GameObject.Find("numberbonus3");
				GameObject gameObject39 = GameObject.Find("numberbonus4");
				GameObject gameObject40 = GameObject.Find("numberbonus5");
				GameObject gameObject41 = GameObject.Find("numberbonus6");
				// Again one fixed set per zone, equal to the small panel's second set for the same
				// zone.
				if (GlobalData.DUNGEON_ZONE == 1)
				{
					gameObject35.GetComponent<tk2dTextMesh>().text = "WALL OF FIRE";
					gameObject35.GetComponent<tk2dTextMesh>().Commit();
					gameObject36.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
					gameObject37.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					gameObject38.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
					gameObject39.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
					gameObject40.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
					gameObject41.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
				}
				else if (GlobalData.DUNGEON_ZONE == 2)
				{
					gameObject35.GetComponent<tk2dTextMesh>().text = "WALL OF FIRE II";
					gameObject35.GetComponent<tk2dTextMesh>().Commit();
					gameObject36.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
					gameObject37.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					gameObject38.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
					gameObject39.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
					gameObject40.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
					gameObject41.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
				}
				else if (GlobalData.DUNGEON_ZONE == 3)
				{
					gameObject35.GetComponent<tk2dTextMesh>().text = "WALL OF FIRE III";
					gameObject35.GetComponent<tk2dTextMesh>().Commit();
					gameObject36.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
					gameObject37.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					gameObject38.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					gameObject39.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
					gameObject40.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					gameObject41.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
				}
				else if (GlobalData.DUNGEON_ZONE == 4)
				{
					gameObject35.GetComponent<tk2dTextMesh>().text = "WALL OF FIRE IV";
					gameObject35.GetComponent<tk2dTextMesh>().Commit();
					gameObject36.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
					gameObject37.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
					gameObject38.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					gameObject39.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[7];
					gameObject40.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[5];
					gameObject41.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[10];
				}
				else if (GlobalData.DUNGEON_ZONE == 5)
				{
					gameObject35.GetComponent<tk2dTextMesh>().text = "WALL OF FIRE X";
					gameObject35.GetComponent<tk2dTextMesh>().Commit();
					gameObject36.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[2];
					gameObject37.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					gameObject38.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					gameObject39.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[1];
					gameObject40.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
					gameObject41.GetComponent<tk2dSprite>().spriteId = numiRedNumbers[0];
				}
			}
			else if (tileToDraw == 4)
			{
				GameObject gameObject42 = UnityEngine.Object.Instantiate(EditorData.editorItems[num4 + 3], gameObject26.transform.position, gameObject26.transform.rotation) as GameObject;
				gameObject42.name = "tileselected";
				gameObject42.transform.parent = gameObject26.transform;
				gameObject42.transform.localPosition = new Vector3(num5, num6, -3f);
			}
		}
		if (activeButton == 3)
		{
			// The indicator pair shows its first state when random placement is off or mob 7 is
			// selected, and the second state otherwise; the values are sprite ids within each
			// sprite's collection.
			if (randomPlace == 0 || mobSelected == 7)
			{
				NoRandomShow.GetComponent<tk2dSprite>().spriteId = 105;
				randomOff.GetComponent<tk2dSprite>().spriteId = 54;
			}
			else
			{
				NoRandomShow.GetComponent<tk2dSprite>().spriteId = 106;
				randomOff.GetComponent<tk2dSprite>().spriteId = 66;
			}
			// limitedItems picks between two sprite ids on the same toggle sprite.
			if (limitedItems)
			{
				limitedOff.GetComponent<tk2dSprite>().spriteId = 47;
			}
			else
			{
				limitedOff.GetComponent<tk2dSprite>().spriteId = 28;
			}
			// With DUNGEON_MODE 1 the onClick object and the random toggle are hidden, otherwise
			// both shown. This runs before the mob branches so the mob 7 branch below can hide
			// randomOff again afterwards.
			if (GlobalData.DUNGEON_MODE == 1)
			{
				onClick.SetActive(false);
				randomOff.SetActive(false);
			}
			else
			{
				onClick.SetActive(true);
				randomOff.SetActive(true);
			}
			// The old preview goes immediately for the same name-lookup reason as the tiles; if
			// mobSelected is above 9 no new preview is made and the slot stays empty.
			UnityEngine.Object.DestroyImmediate(GameObject.Find("MobSelected"));
			if (mobSelected < 6)
			{
				// Mobs 0..5 each own three consecutive prefabs, picked by the rapport level of the
				// selected base level, which must be 1..3 to stay in that mob's group. Example:
				// mobSelected 2 with rapportLevel 3 gives 2 * 3 + 2 = 8; a rapport of 4 would land
				// on mob 3's first prefab.
				GameObject gameObject43 = UnityEngine.Object.Instantiate(EditorData.showMobPrefabs[mobSelected * 3 + (LevelData.rapportLevel[baseLevelSelected] - 1)], mobShowLoc.transform.position, mobShowLoc.transform.rotation) as GameObject;
				gameObject43.name = "MobSelected";
				gameObject43.transform.parent = mobShowLoc.transform;
			}
			else if (mobSelected == 6)
			{
				// Mobs 6..9 each have a single prefab, at indices 18..21, directly after the 18
				// slots used by mobs 0..5.
				GameObject gameObject44 = UnityEngine.Object.Instantiate(EditorData.showMobPrefabs[18], mobShowLoc.transform.position, mobShowLoc.transform.rotation) as GameObject;
				gameObject44.name = "MobSelected";
				gameObject44.transform.parent = mobShowLoc.transform;
			}
			else if (mobSelected == 7)
			{
				// Overrides the activation done at the dungeon-mode check above, so mob 7 never
				// shows the random toggle, in line with its indicator being forced to the first
				// state earlier.
				randomOff.SetActive(false);
				GameObject gameObject45 = UnityEngine.Object.Instantiate(EditorData.showMobPrefabs[19], mobShowLoc.transform.position, mobShowLoc.transform.rotation) as GameObject;
				gameObject45.name = "MobSelected";
				gameObject45.transform.parent = mobShowLoc.transform;
			}
			else if (mobSelected == 8)
			{
				GameObject gameObject46 = UnityEngine.Object.Instantiate(EditorData.showMobPrefabs[20], mobShowLoc.transform.position, mobShowLoc.transform.rotation) as GameObject;
				gameObject46.name = "MobSelected";
				gameObject46.transform.parent = mobShowLoc.transform;
			}
			else if (mobSelected == 9)
			{
				GameObject gameObject47 = UnityEngine.Object.Instantiate(EditorData.showMobPrefabs[21], mobShowLoc.transform.position, mobShowLoc.transform.rotation) as GameObject;
				gameObject47.name = "MobSelected";
				gameObject47.transform.parent = mobShowLoc.transform;
			}
			// Both calls come after the new preview exists, so they run against the current
			// mobSelected.
			UpdateMobStats();
			RestoreSubButtonMobs();
		}
		else if (activeButton == 4)
		{
			// The item panel repeats the mob panel's steps with its own indicator objects; items
			// above index 10 are handled like mob 7, with random placement shown in the first
			// state and the toggle hidden.
			if (randomPlace == 0 || objSelected > 10)
			{
				NoRandomShowItem.GetComponent<tk2dSprite>().spriteId = 105;
				randomOffItem.GetComponent<tk2dSprite>().spriteId = 54;
			}
			else
			{
				NoRandomShowItem.GetComponent<tk2dSprite>().spriteId = 106;
				randomOffItem.GetComponent<tk2dSprite>().spriteId = 66;
			}
			if (limitedItems)
			{
				limitedOffItem.GetComponent<tk2dSprite>().spriteId = 47;
			}
			else
			{
				limitedOffItem.GetComponent<tk2dSprite>().spriteId = 28;
			}
			// onClick is shared with the mob panel, so whichever panel was built last decides
			// whether it is active.
			if (GlobalData.DUNGEON_MODE == 1)
			{
				onClick.SetActive(false);
				randomOffItem.SetActive(false);
			}
			else
			{
				onClick.SetActive(true);
				randomOffItem.SetActive(true);
			}
			UnityEngine.Object.DestroyImmediate(GameObject.Find("ItemSelected"));
			// The preview prefab is indexed directly by objSelected with no range split, unlike
			// the mob branch, so every objSelected needs an entry in ShowItemPrefabs.
			GameObject gameObject48 = UnityEngine.Object.Instantiate(EditorData.ShowItemPrefabs[objSelected], itemShowLoc.transform.position, itemShowLoc.transform.rotation) as GameObject;
			gameObject48.name = "ItemSelected";
			gameObject48.transform.parent = itemShowLoc.transform;
			// Hidden after the dungeon-mode activation above so that this override takes effect.
			if (objSelected > 10)
			{
				randomOffItem.SetActive(false);
			}
			// Called last, once the preview and toggles reflect the current objSelected.
			RestoreSubButtonObjs();
		}
	}
}
