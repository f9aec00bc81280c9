/*
 * Runs the NPC dialogues and a grid path search. An NPC record is split into dialogue text, two
 * reward options and a portrait material, and shown by a FillUpNpc method. When the player picks
 * an option, the matching RewardsNPC method settles any gold or piety cost. It then clears the
 * NPC's tile in both `LevelData.dataObjectsLayer` and the `world` walkability grid, and may place
 * an item or spawn a monster there through TestReward or CreateMonster. Pathfinding does a
 * best-first search over the padded `World` grid, using a sorted linked list as its open set.
 */
using UnityEngine;
using DG.Tweening;

public partial class GameManager : MonoBehaviour
{
	#region NPC Management

	/// <summary>
	/// Picks record `values[2]-1` (so `values[2]` is 1-based) and splits it on '#': [0] dialogue,
	/// [1]/[4] reward texts, [2]/[5] asked prices, [3]/[6] reward contents, [7] portrait material
	/// name. Every panel is switched on first, so nothing stays hidden from a previous NPC. A price
	/// of "0" hides that ask label. The whole reward option is hidden only when there is also no
	/// reward text and the content is "EMPTY-0". The record needs at least eight fields, or the
	/// indexing throws.
	/// </summary>
	void FillUpNpc3(int x, int y)
	{
		string SplitFRU;
		string[] SplitNpc3;
		string DATA;
		DATA = GlobalData.npc3Content[values[2]-1];
		GlobalData.questionAsk = true;
		Reward1Npc3.SetActive (true);
		Reward2Npc3.SetActive (true);
		ask1NPC3.SetActive (true);
		ask2NPC3.SetActive (true);
		
		SplitFRU = "#";
		SplitNpc3 = DATA.Split(SplitFRU[0]);
		TextNpc3.text = SplitNpc3[0];
		TextReward1Npc3.text = SplitNpc3[1];
		TextReward2Npc3.text = SplitNpc3[4];
		TextAsk1Npc3.text = SplitNpc3[2];
		TextAsk2Npc3.text = SplitNpc3[5];
		ContentReward1Npc3 = SplitNpc3[3];
		ContentReward2Npc3 = SplitNpc3[6];
		
		if (SplitNpc3[2] == "0")
		{
			ask1NPC3.SetActive (false);
		}
		if (SplitNpc3[5] == "0")
		{
			ask2NPC3.SetActive (false);
		}
		
		// Unlike NPC 4 and 5, an empty price here counts the same as "0". Using `&` instead of
		// `&&` means every comparison is evaluated, but the result is the same.
		if ((SplitNpc3[2] == "0" || SplitNpc3[2] == string.Empty) & SplitNpc3[1] == string.Empty & SplitNpc3[3] == "EMPTY-0")
		{
			Reward1Npc3.SetActive (false);
		}
		if ((SplitNpc3[5] == "0" || SplitNpc3[5] == string.Empty) & SplitNpc3[4] == string.Empty & SplitNpc3[6] == "EMPTY-0")
		{
			Reward2Npc3.SetActive (false);
		}
		
		PersoFace[2].GetComponent<MeshRenderer>().material = Resources.Load ("Materials/"+SplitNpc3[7]) as Material;
	}
	
	/// <summary>
	/// Same layout and handling as FillUpNpc3. The asked values are later charged against piety,
	/// and an empty price does not count as zero when hiding a reward option.
	/// </summary>
	void FillUpNpc4(int x, int y)
	{
		string SplitFRU;
		string[] SplitNpc4;
		string DATA;
		DATA = GlobalData.npc4Content[values[2]-1];
		GlobalData.questionAsk = true;
		Reward1Npc4.SetActive (true);
		Reward2Npc4.SetActive (true);
		ask1NPC4.SetActive (true);
		ask2NPC4.SetActive (true);
		
		SplitFRU = "#";
		SplitNpc4 = DATA.Split(SplitFRU[0]);
		
		TextNpc4.text = SplitNpc4[0];
		TextReward1Npc4.text = SplitNpc4[1];
		TextReward2Npc4.text = SplitNpc4[4];
		TextAsk1Npc4.text = SplitNpc4[2];
		TextAsk2Npc4.text = SplitNpc4[5];
		ContentReward1Npc4 = SplitNpc4[3];
		ContentReward2Npc4 = SplitNpc4[6];
		
		if (SplitNpc4[2] == "0")
		{
			ask1NPC4.SetActive (false);
		}
		if (SplitNpc4[5] == "0")
		{
			ask2NPC4.SetActive (false);
		}
		
		if (SplitNpc4[2] == "0" & SplitNpc4[1] == string.Empty & SplitNpc4[3] == "EMPTY-0")
		{
			Reward1Npc4.SetActive (false);
		}
		if (SplitNpc4[5] == "0" & SplitNpc4[4] == string.Empty & SplitNpc4[6] == "EMPTY-0")
		{
			Reward2Npc4.SetActive (false);
		}
		
		PersoFace[3].GetComponent<MeshRenderer>().material = Resources.Load("Materials/"+SplitNpc4[7]) as Material;
	}
	
	/// <summary>
	/// Fields [2] and [5] are stored as monster levels rather than prices, and there is no ask
	/// label to hide. Field [7] is both the portrait material and the monster name later passed to
	/// CreateMonster.
	/// </summary>
	void FillUpNpc5(int x, int y)
	{	
		string SplitFRU;
		string[] SplitNpc5;
		string DATA;
		DATA = GlobalData.npc5Content[values[2]-1];
		GlobalData.questionAsk = true;
		Reward1Npc5.SetActive (true);
		Reward2Npc5.SetActive (true);
		
		SplitFRU = "#";
		SplitNpc5 = DATA.Split(SplitFRU[0]);
		
		TextNpc5.text = SplitNpc5[0];
		TextReward1Npc5.text = SplitNpc5[1];
		TextReward2Npc5.text = SplitNpc5[4];
		
		npc5Level1 = SplitNpc5[2];
		npc5Level2 = SplitNpc5[5];
		npc5Name = SplitNpc5[7];
		
		ContentReward1Npc5 = SplitNpc5[3];
		ContentReward2Npc5 = SplitNpc5[6];
		
		if (SplitNpc5[2] == "0" & SplitNpc5[1] == string.Empty & SplitNpc5[3] == "EMPTY-0")
		{
			Reward1Npc5.SetActive (false);
		}
		if (SplitNpc5[5] == "0" & SplitNpc5[4] == string.Empty & SplitNpc5[6] == "EMPTY-0")
		{
			Reward2Npc5.SetActive (false);
		}
		
		PersoFace[4].GetComponent<MeshRenderer>().material = Resources.Load("Materials/"+SplitNpc5[7]) as Material;
	}
	
	/// <summary>
	/// Closes dialogue `numi` (1 to 5) without giving a reward. Any other value still clears
	/// `questionAsk` and restores the main UI.
	/// </summary>
	void CancelNPC(int numi)
	{
		GlobalData.questionAsk = false;
		switch (numi)
		{
		case 1:
			Npc1.SetActive (false);
			Npc1TXT.SetActive (false);
			break;
		case 2:
			Npc2.SetActive (false);
			Npc2TXT.SetActive (false);
			break;
		case 3:
			Npc3.SetActive (false);
			Npc3TXT.SetActive (false);
			break;
		case 4:
			Npc4.SetActive (false);
			Npc4TXT.SetActive (false);
			break;
		case 5:
			Npc5.SetActive (false);
			Npc5TXT.SetActive (false);
			break;
		}
		UIHOLD.SetActive (true);
		AudioController.Play("SubClick");
	}
	
	/// <summary>
	/// Free reward. The NPC object is pulled to z = -5, given a ZoomIcon and destroyed after one
	/// second. Its tile is unblocked and reset to "0-0-0-1" before TestReward runs, so a granted
	/// item overwrites that reset and re-blocks the tile.
	/// </summary>
	void RewardsNPC1(int numi)
	{
		GlobalData.questionAsk = false;
		Npc1.SetActive (false);
		Npc1TXT.SetActive (false);
		UIHOLD.SetActive (true);
		GameObject objX;
		objX = objectsLayer[npcx, npcy];
		ZoomIcon zoomIcon = objX.AddComponent<ZoomIcon> ();
		objX.transform.position = new Vector3 (objX.transform.position.x, objX.transform.position.y, -5);
		Destroy(objX, 1);
		world.MarkPosition(new Point3D(npcx, npcy, 0), false);
		LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1";
		if (numi == 1)
		{
			if (ContentReward1Npc1 != "EMPTY-0")
			{
				AudioController.Play("Benediction");
				TestReward(ContentReward1Npc1, objX);
			}
			else
			{
				AudioController.Play("Debuff");
			}
		}
		else
		{
			if (ContentReward2Npc1 != "EMPTY-0")
			{
				AudioController.Play("Benediction");
				TestReward(ContentReward2Npc1, objX);
			}
			else
			{
				AudioController.Play("Debuff");
			}
		}
		Destroy(objX, 1);
	}
	
	/// <summary>
	/// Identical to RewardsNPC1, but it uses NPC 2's panels and reward contents.
	/// </summary>
	void RewardsNPC2(int numi)
	{
		GlobalData.questionAsk = false;
		Npc2.SetActive (false);
		Npc2TXT.SetActive (false);
		UIHOLD.SetActive (true);
		GameObject objX;
		objX = objectsLayer[npcx, npcy];
		ZoomIcon zoomIcon = objX.AddComponent<ZoomIcon> ();
		objX.transform.position = new Vector3 (objX.transform.position.x, objX.transform.position.y, -5);
		Destroy(objX, 1);
		world.MarkPosition(new Point3D(npcx, npcy, 0), false);
		LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1";
		if (numi == 1)
		{
			if (ContentReward1Npc2 != "EMPTY-0")
			{
				AudioController.Play("Benediction");
				TestReward(ContentReward1Npc2, objX);
			}
			else
			{
				AudioController.Play("Debuff");
			}
		}
		else
		{
			if (ContentReward2Npc2 != "EMPTY-0")
			{
				AudioController.Play("Benediction");
				TestReward(ContentReward2Npc2, objX);
			}
			else
			{
				AudioController.Play("Debuff");
			}
		}
		Destroy(objX, 1);
	}
	
	/// <summary>
	/// Paid reward. The price is read back from the ask label, so that text must parse as an
	/// integer. `rn3` becomes false when the player cannot pay, which keeps the dialogue open and
	/// leaves the NPC in place. `dnz` becomes false once TestReward has put an item on the tile, so
	/// the tile is not then cleared over it. A price of 0 or less skips payment entirely.
	/// </summary>
	void RewardsNPC3(int numi)
	{
		int valueX;
		bool rn3 = true;
		bool dnz = true;
		GameObject objX;
		objX = objectsLayer[npcx, npcy];
		
		if (numi == 1)
		{
			string sX = TextAsk1Npc3.text;
			valueX = int.Parse(sX);
			if (valueX > 0)
			{
				if (GlobalData.PLAYER_GOLD >= valueX)
				{
					AudioController.Play("Money");
					GlobalData.PLAYER_GOLD = GlobalData.PLAYER_GOLD - valueX;
					if (GlobalData.PLAYER_GOLD < 0)
					{
						GlobalData.PLAYER_GOLD = 0;
					}
					UIManager.Instance.UpdatePlayerStats();
					if (ContentReward1Npc3 != "EMPTY-0")
					{
						AudioController.Play("Benediction");
						TestReward(ContentReward1Npc3, objX);
						dnz = false;
					}
					else
					{
						AudioController.Play("Debuff");
					}
				}
				else
				{
					AudioController.Play("NotGood");
					rn3 = false;
				}
			}
			else
			{
				if (ContentReward1Npc3 != "EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward1Npc3, objX);
					dnz = false;
				}
				else
				{
					AudioController.Play("Debuff");
				}
			}
		}
		else
		{
			string sX = TextAsk2Npc3.text;
			valueX = int.Parse(sX);
			if (valueX > 0)
			{
				if (GlobalData.PLAYER_GOLD >= valueX)
				{
					AudioController.Play("Money");
					GlobalData.PLAYER_GOLD = GlobalData.PLAYER_GOLD - valueX;
					if (GlobalData.PLAYER_GOLD < 0)
					{
						GlobalData.PLAYER_GOLD = 0;
					}
					UIManager.Instance.UpdatePlayerStats();
					if (ContentReward2Npc3 != "EMPTY-0")
					{
						AudioController.Play("Benediction");
						TestReward(ContentReward2Npc3, objX);
						dnz = false;
					}
					else
					{
						AudioController.Play("Debuff");
					}
				}
				else
				{
					AudioController.Play("NotGood");
					rn3 = false;
				}
			}
			else
			{
				if (ContentReward2Npc3 != "EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward2Npc3, objX);
					dnz = false;
				}
				else
				{
					AudioController.Play("Debuff");
				}
			}
		}
		// Only reached when the option was affordable or free. The NPC object is still removed
		// after the one-second zoom, even when the tile now holds an item.
		if (rn3)
		{
			GlobalData.questionAsk = false;
			Npc3.SetActive (false);
			Npc3TXT.SetActive (false);
			UIHOLD.SetActive (true);
			ZoomIcon zoomIcon = objX.AddComponent<ZoomIcon> ();
			objX.transform.position = new Vector3 (objX.transform.position.x, objX.transform.position.y, -5);
			if (dnz)
			{
				world.MarkPosition(new Point3D(npcx, npcy, 0), false);
				LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1";
			}
			Destroy(objX,1);
		}
	}
	
	/// <summary>
	/// Same flow as RewardsNPC3, but the price is paid in piety, and a successful payment plays
	/// "Benediction" in place of "Money".
	/// </summary>
	void RewardsNPC4(int numi)
	{
		int valueX;
		bool rn3 = true;
		bool dnz = true;
		GameObject objX;
		objX = objectsLayer[npcx, npcy];
		
		if (numi == 1)
		{
			string sX = TextAsk1Npc4.text;
			valueX = int.Parse(sX);
			if (valueX > 0)
			{
				if (GlobalData.PLAYER_PIETY >= valueX)
				{
					AudioController.Play("Benediction");
					GlobalData.PLAYER_PIETY = GlobalData.PLAYER_PIETY - valueX;
					if (GlobalData.PLAYER_PIETY < 0)
					{
						GlobalData.PLAYER_PIETY = 0;
					}
					UIManager.Instance.UpdatePlayerStats();
					if (ContentReward1Npc4 != "EMPTY-0")
					{
						AudioController.Play("Benediction");
						TestReward(ContentReward1Npc4, objX);
						dnz = false;
					}
					else
					{
						AudioController.Play("Debuff");
					}
				}
				else
				{
					AudioController.Play("NotGood");
					rn3 = false;
				}
			}
			else
			{
				if (ContentReward1Npc4 != "EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward1Npc4, objX);
					dnz = false;
				}
				else
				{
					AudioController.Play("Debuff");
				}
			}
		}
		else
		{
			string sX = TextAsk2Npc4.text;
			valueX = int.Parse(sX);
			if (valueX > 0)
			{
				if (GlobalData.PLAYER_PIETY >= valueX)
				{
					AudioController.Play("Benediction");
					GlobalData.PLAYER_PIETY = GlobalData.PLAYER_PIETY - valueX;
					if (GlobalData.PLAYER_PIETY < 0)
					{
						GlobalData.PLAYER_PIETY = 0;
					}
					UIManager.Instance.UpdatePlayerStats();
					if (ContentReward2Npc4 != "EMPTY-0")
					{
						AudioController.Play("Benediction");
						TestReward(ContentReward2Npc4, objX);
						dnz = false;
					}
					else
					{
						AudioController.Play("Debuff");
					}
				}
				else
				{
					AudioController.Play("NotGood");
					rn3 = false;
				}
			}
			else
			{
				if (ContentReward2Npc4 != "EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward2Npc4, objX);
					dnz = false;
				}
				else
				{
					AudioController.Play("Debuff");
				}
			}
		}
		if (rn3)
		{
			GlobalData.questionAsk = false;
			Npc4.SetActive (false);
			Npc4TXT.SetActive (false);
			UIHOLD.SetActive (true);
			ZoomIcon zoomIcon = objX.AddComponent<ZoomIcon> ();
			objX.transform.position = new Vector3 (objX.transform.position.x, objX.transform.position.y, -5);
			if (dnz)
			{
				world.MarkPosition(new Point3D(npcx, npcy, 0), false);
				LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1";
			}
			Destroy(objX,1);
		}
	}
	
	/// <summary>
	/// A stored level above 0 turns the NPC into a monster of that level on the same tile, named by
	/// field [7]. Otherwise the chosen reward content is granted as in RewardsNPC1. The tile is
	/// reset before either branch, and both branches rewrite it.
	/// </summary>
	void RewardsNPC5(int numi)
	{
		GlobalData.questionAsk = false;
		Npc5.SetActive (false);
		Npc5TXT.SetActive (false);
		UIHOLD.SetActive (true);
		GameObject objX;
		objX = objectsLayer[npcx, npcy];
		ZoomIcon zoomIcon = objX.AddComponent<ZoomIcon> ();
		objX.transform.position = new Vector3 (objX.transform.position.x, objX.transform.position.y, -5);
		Destroy(objX, 1);
		world.MarkPosition(new Point3D(npcx, npcy, 0), false);
		LevelData.dataObjectsLayer[npcx, npcy] = "0-0-0-1";
		int rXx;
		if (numi == 1)
		{
			rXx = int.Parse(npc5Level1);
			if (rXx > 0)
			{
				AudioController.Play("Debuff");
				CreateMonster(rXx, npc5Name);
			}
			else
			{
				if (ContentReward1Npc5 != "EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward1Npc5, objX);
				}
				else
				{
					AudioController.Play("Debuff");
				}
			}
		}
		else
		{
			rXx = int.Parse(npc5Level2);
			if (rXx > 0)
			{
				AudioController.Play("Debuff");
				CreateMonster(rXx, npc5Name);
			}
			else
			{
				if (ContentReward2Npc5 != "EMPTY-0")
				{
					AudioController.Play("Benediction");
					TestReward(ContentReward2Npc5, objX);
				}
				else
				{
					AudioController.Play("Debuff");
				}
			}
		}
		Destroy(objX, 1);
	}
	
	/// <summary>
	/// Content has the form "KIND-number". "ITEM-n" puts item prefab n at the NPC's position and
	/// records "ITEM-n-0-1" in the data layer. Any other kind places item prefab 1. In both cases
	/// the tile is marked blocked again.
	/// </summary>
	void TestReward(string ToTest, GameObject toDestroy)
	{
		string[] SplitNpc;
		char[] SplitChar = {'-'};
		SplitNpc = ToTest.Split(SplitChar);
		if (SplitNpc[0] == "ITEM")
		{
			int valueX = int.Parse(SplitNpc[1]);
			LevelData.dataObjectsLayer[npcx, npcy] = "ITEM-"+SplitNpc[1]+"-0-1";
			objectsLayer[npcx, npcy] = Instantiate(LevelData.itemsPrefabs[valueX], toDestroy.transform.position, transform.rotation) as GameObject;
			world.MarkPosition(new Point3D(npcx, npcy, 0), true);

			// Item ids 18, 20 and 22 also save this tile into `teleportCoord` rows 1, 3 and 5 and
			// raise the matching flag.
			if (valueX == 18) {
				teleportCoord [1, 0] = npcx;
				teleportCoord [1, 1] = npcy;
				teleport1B = true;
			} else if (valueX == 20) {
				teleportCoord [3, 0] = npcx;
				teleportCoord [3, 1] = npcy;
				teleport2B = true;
			} else if (valueX == 22) {
				teleportCoord [5, 0] = npcx;
				teleportCoord [5, 1] = npcy;
				teleport3B = true;
			}
		}
		else
		{
			LevelData.dataObjectsLayer[npcx, npcy] = "ITEM-1-0-1";
			objectsLayer[npcx, npcy] = Instantiate(LevelData.itemsPrefabs[1], toDestroy.transform.position, transform.rotation) as GameObject;
			world.MarkPosition(new Point3D(npcx, npcy, 0), true);
		}
	}
	
	/// <summary>
	/// Derives a family index `oa` from the name, clamps the level to the current zone, writes a
	/// "MOB-…" record and instantiates the prefab, a hidden life bar and an effect on the NPC tile.
	/// </summary>
	void CreateMonster(int level, string NameNPC)
	{
		int oa= 0;
		int ka = 3;
		int na = 1;
		int NPCval = 1;
		bool caMob = true;
		
		// "PLA" names read a digit at index 4 and add 5 when index 5 is 'F'; for example, a 3
		// followed by 'F' gives `NPCval` 8. "NPC" names read a digit at index 3 and add 10. "DEM"
		// names map to family 9. Other names pick family 0 to 8 from the letter at index 4. Names
		// must be long enough for the Substring calls each branch makes.
		if (NameNPC.Substring(0,3) == "PLA"){
			oa = 10;
			caMob = false;
			NPCval = int.Parse(NameNPC.Substring(4,1));
			if (NameNPC.Substring(5,1) == "F"){
				NPCval = NPCval + 5;
			}
		}else if (NameNPC.Substring(0,3) == "NPC"){
			oa = 10;
			caMob = false;
			NPCval = int.Parse(NameNPC.Substring(3,1));
			NPCval = NPCval + 10;
		}else if (NameNPC.Substring(0,3) == "DEM"){
			oa = 9;
		}else {
			if (NameNPC.Substring(4,1) == "B"){
				oa = 0;
				ka = int.Parse(NameNPC.Substring(5,1));
			}else if (NameNPC.Substring(4,1) == "E"){
				oa = 1;
				ka = int.Parse(NameNPC.Substring(5,1));
			}else if (NameNPC.Substring(4,1) == "V"){
				oa = 2;
				ka = int.Parse(NameNPC.Substring(5,1));
			}else if (NameNPC.Substring(4,1) == "M"){
				oa = 3;
				ka = int.Parse(NameNPC.Substring(5,1));
			}else if (NameNPC.Substring(4,1) == "P"){
				oa = 4;
				ka = int.Parse(NameNPC.Substring(5,1));
			}else if (NameNPC.Substring(4,1) == "U"){
				oa = 5;
				ka = int.Parse(NameNPC.Substring(5,1));
			}else if (NameNPC.Substring(4,1) == "H"){
				oa = 6;
				ka = 3;
				if (NameNPC.Substring(5,1) == "2"){
					oa = 7;
					ka = 3;
				}			
			}else if (NameNPC.Substring(4,1) == "D"){
				oa = 8;
				ka = 3;
			}			
			na = int.Parse(NameNPC.Substring(3,1));
		}
		
		AudioController.Play("RireDemon");
		// A zone spans 20 levels. In zone 2, `j` is 21, so the level is clamped to the range 21 to
		// 40, and a requested 45 becomes 40.
		int j = ((GlobalData.DUNGEON_ZONE-1) * 20) + 1;
		if(level > j+19)
		{
			level = j+19;
		}
		if(level < j)
		{
			level = j;
		}
		// The stored level is made relative to the mini-zone. For example, level 33 with mini-zone
		// 2 is stored as 13.
		int i = level - ((GlobalData.DUNGEON_MINIZONE-1) * 20);
		if (caMob){	
			LevelData.dataObjectsLayer[npcx, npcy] = "MOB-"+oa+"-"+i+"-"+GlobalData.DUNGEON_MINIZONE;	
		}else {
			LevelData.dataObjectsLayer[npcx, npcy] = "MOB-"+10+"-"+i+"-"+NPCval;	
		}

		// Families below 7 have three prefab variants each. The variant comes from `rapportLevel`
		// at the zone-relative level. With `oa` 2 and a `rapportLevel` entry of 2, `z` is 2*3+1+1
		// = 8.
		int z = ((oa * 3) + 1) + ((LevelData.rapportLevel[level - ((GlobalData.DUNGEON_ZONE-1) * 20)] - 1));
		// Levels at or above `BOSSLEVEL` use the boss prefab table with the same indices. Families
		// 7, 8 and 9 map to the fixed slots 20, 21 and 22, and family 10 maps to slot 22 plus
		// `NPCval`.
		if (level < GlobalData.BOSSLEVEL)
		{
			if (oa < 7)
			{
				objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsPrefabs[z], transform.position , transform.rotation) as GameObject;	
			} else if (oa == 7)
			{
				objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsPrefabs[20], transform.position , transform.rotation) as GameObject;	
			} else if (oa == 8)
			{
				objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsPrefabs[21], transform.position , transform.rotation) as GameObject;
			} else if (oa == 9)
			{
				objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsPrefabs[22], transform.position , transform.rotation) as GameObject;	
			} else if (oa == 10)
			{
				objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsPrefabs[(22+NPCval)], transform.position , transform.rotation) as GameObject;	
			}
		}
		else
		{
			if (oa < 7)
			{
				objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsBossPrefabs[z], transform.position , transform.rotation) as GameObject;	
			} else if (oa == 7)
			{
				objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsBossPrefabs[20], transform.position , transform.rotation) as GameObject;	
			} else if (oa == 8)
			{
				objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsBossPrefabs[21], transform.position , transform.rotation) as GameObject;	
			} else if (oa == 9)
			{
				objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsBossPrefabs[22], transform.position , transform.rotation) as GameObject;	
			} else if (oa == 10)
			{
				objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsBossPrefabs[(22+NPCval)], transform.position , transform.rotation) as GameObject;	
			}
		}
		// Grid cells are 64 units wide, and the depth comes from `GlobalData.calcZ` for that cell.
		objectsLayer[npcx, npcy].transform.position = new Vector3(npcx * 64, npcy * 64, GlobalData.calcZ(npcx, npcy));
		objectsLayer[npcx, npcy].name = "mob_" + npcx + "_" + npcy;

		GameObject Player_specialAblities = Instantiate(LevelData.playerPrefabs[14], objectsLayer[npcx, npcy].transform.position , transform.rotation) as GameObject;	
				
		// Slot 0 of the mob prefab table is the life bar. It is parented to the mob, offset to the
		// mob's lower left at z = -4, and starts hidden.
		mobLifeBar = Instantiate(LevelData.mobsPrefabs[0], objectsLayer[npcx, npcy].transform.position , transform.rotation) as GameObject;
		mobLifeBar.transform.position = new Vector3(objectsLayer[npcx, npcy].transform.position.x-31, objectsLayer[npcx, npcy].transform.position.y-29, -4);
		mobLifeBar.name = "mobLifeBar";
		mobLifeBar.transform.parent = objectsLayer[npcx, npcy].transform;
		mobLifeBar.SetActive (false);
		
		world.MarkPosition (new Point3D (npcx, npcy, 0), true);
		
		UpdateRedNumbers(objectsLayer[npcx, npcy], level - ((GlobalData.DUNGEON_ZONE-1)*20), oa);
	}
	
	/// <summary>
	/// Sets special tile type 2 on the centre cell, draws fire walls on the full 3×3 block around
	/// it, and then applies burning and shows damage to the player.
	/// </summary>
	void CreateFire(int x, int y)
	{
		LevelData.dataSpecialTilesLayer[x, y] = 2;
		DrawFireWalls(x, y, 2);
		
		DrawFireWalls(x+1, y, 2);
		DrawFireWalls(x-1, y, 2);
		DrawFireWalls(x, y+1, 2);
		DrawFireWalls(x, y-1, 2);
		DrawFireWalls(x+1, y+1, 2);
		DrawFireWalls(x-1, y-1, 2);
		DrawFireWalls(x+1, y-1, 2);
		DrawFireWalls(x-1, y+1, 2);
		
		putOnFirePlayer();
		ShowDamages();
	}
	#endregion
	
	#region Math Part
	/// <summary>
	/// Integer 3D grid coordinate. The `==` operator compares by value but calls EqualsSS on its
	/// left operand, so that operand must not be null.
	/// </summary>
	public class Point3D
	{
		public int X;
		public int Y;
		public int Z;
		
		public Point3D(int X, int Y, int Z)
		{
			this.X=X;
			this.Y=Y;
			this.Z=Z;
		}
		
		/// <summary>
		/// Component-wise sum of the two points; the pathfinder uses it to step from a node to a
		/// neighbour.
		/// </summary>
		public Point3D(Point3D p1, Point3D p2)
		{
			X=p1.X+p2.X;
			Y=p1.Y+p2.Y;
			Z=p1.Z+p2.Z;
		}
		
		public static Point3D Zero=new Point3D(0, 0, 0);
		
		/// <summary>
		/// Squared Euclidean distance, which avoids a square root. For (0,0,0) to (1,1,0) it
		/// returns 2.
		/// </summary>
		public int GetDistanceSquared(Point3D point)
		{
			int XX=X-point.X;
			int YY=Y-point.Y;
			int ZZ=Z-point.Z;
			return XX*XX+YY*YY+ZZ*ZZ;
		}

		public bool EqualsSS(Point3D p)
		{
			return (p.X==X)&&(p.Z==Z)&&(p.Y==Y);
		}

		public override int GetHashCode()
		{
			// Hashes the formatted coordinates, so equal coordinates always give equal hashes.
			return (X+" "+Y+" "+Z).GetHashCode();
		}

		public override string ToString()
		{
			return X+", "+Y+", "+Z;
		}
		
		public static bool operator ==(Point3D one, Point3D two)
		{
			return one.EqualsSS(two);
		}
		
		public static bool operator!=(Point3D one, Point3D two)
		{
			return !one.EqualsSS(two);
		}
		
		public static Point3D operator +(Point3D one, Point3D two)
		{
			return new Point3D(one.X+two.X, one.Y+two.Y, one.Z+two.Z);
		}

		public static Point3D operator -(Point3D one, Point3D two)
		{
			return new Point3D(one.X-two.X, one.Y-two.Y, one.Z-two.Z);
		}
	}
	
	/// <summary>
	/// Blocked-cell grid with a one-cell border on every side, all of it pre-marked as blocked. A
	/// neighbour lookup just off the map therefore reads as blocked instead of going out of range.
	/// </summary>
	public class World
	{
		private int sx;
		private int sy;
		private int sz;
		
		private int offsetIdx;
		
		private bool[] worldBlocked;
		
		public World(int width, int height):this(width, height, 1)
		{

		}

		public World(int width, int height, int depth)
		{
			// For a 10×8 map of depth 1, the stored size becomes 12×10×3.
			sx=width+2;
			sy=height+2;
			sz=depth+2;
			
			// Shifts a caller coordinate by +1 on every axis into the padded array. With `sx` 12
			// and `sy` 10 this gives 133, which is the index of padded cell (1,1,1) for caller
			// cell (0,0,0).
			offsetIdx=1+((1+1*sy)*sx);
			
			worldBlocked=new bool[sx*sy*sz];
			for (int x=0;x<sx;x++)
			{
				for (int y=0;y<sy;y++)
				{
					MarkPositionEx(new Point3D(x, y, 0), true);
					MarkPositionEx(new Point3D(x, y, sz-1), true);
				}
			}

			for (int y=0;y<sy;y++)
			{
				for (int z=0;z<sz;z++)
				{
					MarkPositionEx(new Point3D(0, y, z), true);
					MarkPositionEx(new Point3D(sx-1, y, z), true);
				}
			}

			for (int z=0;z<sz;z++)
			{
				for (int x=0;x<sx;x++)
				{
					MarkPositionEx(new Point3D(x, 0, z), true);

					MarkPositionEx(new Point3D(x, sy-1, z), true);
				}
			}
		}
		
		public int Left
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Right, Top and Back return the unpadded width, height and depth; the pathfinder sizes
		/// its closed list from them.
		/// </summary>
		public int Right
		{
			get
			{
				return sx-2;
			}
		}

		public int Bottom
		{
			get
			{
				return 0;
			}
		}

		public int Top
		{
			get
			{
				return sy-2;
			}
		}

		public int Front
		{
			get
			{
				return 0;
			}
		}

		public int Back
		{
			get
			{
				return sz-2;
			}
		}

		public void MarkPosition(Point3D position, bool value)
		{
			worldBlocked[offsetIdx+position.X+((position.Y+position.Z*sy)*sx)]=value;
		}
		
		/// <summary>
		/// Takes raw padded coordinates with no offset, and is used only to build the border.
		/// </summary>
		private void MarkPositionEx(Point3D position, bool value)
		{
			worldBlocked[position.X+((position.Y+position.Z*sy)*sx)]=value;
		}
		
		public bool PositionIsFree(Point3D position)
		{
			return !worldBlocked[offsetIdx+position.X+((position.Y+position.Z*sy)*sx)];
		}
	}
	
	/// <summary>
	/// Open set kept as a singly linked list sorted by ascending `cost`, so ExtractFirst returns
	/// the cheapest node. ExtractFirst dereferences the head, so callers check HasNext first.
	/// </summary>
	public class MinHeap
	{
		private SearchNode listHead;
		
		public MinHeap()
		{

		}
		
		public bool HasNext()
		{
			return listHead!=null;
		}
		
		public void Add(SearchNode item)
		{
			if (listHead==null)
			{
				listHead=item;
			}
			else if (item.cost<=listHead.cost)
			{
				item.nextListElem=listHead;
				listHead=item;
			}
			else
			{
				SearchNode last=listHead;
				// The walk stops before the first node whose cost is greater than or equal to the
				// new one. Among equal costs, the newest node is therefore taken first.
				while(last.nextListElem!=null&&last.nextListElem.cost<item.cost)
				{
					last=last.nextListElem;
				}
				item.nextListElem=last.nextListElem;
				last.nextListElem=item;
			}
		}
		
		public SearchNode ExtractFirst()
		{
			SearchNode node=listHead;
			listHead=listHead.nextListElem;
			return node;
		}
	}
	
	/// <summary>
	/// `cost` is the priority (path so far plus heuristic) and `pathCost` is the steps already
	/// taken. `next` links back toward where the search started. `nextListElem` is used only by
	/// MinHeap.
	/// </summary>
	public class SearchNode
	{
		public Point3D position;
		
		public int cost;
		public int pathCost;
		
		public SearchNode next;
		public SearchNode nextListElem;
		
		public SearchNode(Point3D position, int cost, int pathCost, SearchNode next)
		{
			this.position=position;
			
			this.cost=cost;
			this.pathCost=pathCost;
			
			this.next=next;
		}
	}
	
	public static class PathFinder
	{
		private class Surr
		{
			public Point3D Point;
			public int Cost;
			
			public Surr(int x, int y, int z)
			{
				Point=new Point3D(x, y, z);
				// Each offset is one orthogonal step, so every move costs 1.
				Cost=(x*x)+(y*y)+(z*z);
			}
		}
		
		private static Surr[] surrounding=new Surr[]{new Surr(0, -1, 0),
				new Surr(1, 0, 0),
				new Surr(0, 1, 0),
				new Surr(-1, 0, 0)};

		/// <summary>
		/// Searches from `end` back toward `start`. Following `next` from the returned node then
		/// walks from `start` to `end` without reversing the chain. Returns null when no free cell
		/// connects the two.
		/// </summary>
		public static SearchNode FindPath(World world, Point3D start, Point3D end)
		{			
			return FindPathReversed(world, end, start);
		}
		
		private static SearchNode FindPathReversed(World world, Point3D start, Point3D end)
		{
			SearchNode startNode=new SearchNode(start, 0, 0, null);
			MinHeap openList=new MinHeap();
			
			openList.Add(startNode);
			
			int sx=world.Right;
			int sy=world.Top;
			int sz=world.Back;
			
			// Indexed with unpadded coordinates. Only free cells are looked up, and the blocked
			// border keeps every free cell inside these bounds.
			bool[] closedList=new bool[sx*sy*sz];
			closedList[start.X+((start.Y+start.Z*sy)*sx)]=true;

			while (openList.HasNext())
			{
				SearchNode activeNode=openList.ExtractFirst();

				// Stops once the node is within squared distance 3 of the goal, which with z = 0
				// means orthogonally or diagonally adjacent. The goal cell itself is never
				// entered, so a blocked target such as a monster can still be reached.
				if (activeNode.position.GetDistanceSquared(end)<=3)
				{
					// Appends the goal as the final node, linked back to the adjacent node that
					// was reached.
					return new SearchNode(end, activeNode.pathCost+1, activeNode.cost+1, activeNode);
				}
				
				for (int s=0;s<surrounding.Length;s++)
				{
					Surr surr=surrounding[s];
					Point3D newPosition=new Point3D(activeNode.position, surr.Point);
					int idx=newPosition.X+((newPosition.Y+newPosition.Z*sy)*sx);
					
					if (world.PositionIsFree(newPosition))
					{
						if (!closedList[idx])
						{
							// A cell is closed when it is first discovered, not when it is
							// expanded. Each cell is therefore queued at most once, keeping its
							// first-found cost.
							closedList[idx]=true;

							int newPathCost=activeNode.pathCost+surr.Cost;

							// The priority adds the squared straight-line distance to the goal,
							// which pulls the search strongly toward it.
							int cost=newPathCost+newPosition.GetDistanceSquared(end);

							SearchNode newNode=new SearchNode(newPosition, cost, newPathCost, activeNode);

							openList.Add(newNode);
						}
					}
				}
			}

			return null;
		}
	}
	#endregion
	
	#region Zoom
	/// <summary>
	/// Zoom has three states: 0 (factor 1, 64 px per tile), 1 (0.75, 48 px) and 2 (0.5, 32 px).
	/// Zooming in steps 2→1→0 and does nothing at 0. The camera is recentred on the player after
	/// each change.
	/// </summary>
	void ZoomIn()
	{
		if(GlobalData.zoomState == 2)
		{
			pixelSize = 1.333f;
			GlobalData.zoomState = 1;
			TCAM.ZoomFactor = 0.75f;  
			ChangeRatio (48);
			CenterCamera (GlobalData.PlayerPosX, GlobalData.PlayerPosY);
			StartCoroutine (WaitForCamera ());
		} 
		else if(GlobalData.zoomState == 1)
		{
			pixelSize = 1;
			GlobalData.zoomState = 0;
			TCAM.ZoomFactor = 1;
			ChangeRatio (64);
			CenterCamera (GlobalData.PlayerPosX, GlobalData.PlayerPosY);
			StartCoroutine (WaitForCamera ());
		}
	}
	
	/// <summary>
	/// Mirrors ZoomIn, stepping 0→1→2 and doing nothing at state 2. The tile ratio always equals 64
	/// times the zoom factor, for example 64 × 0.5 = 32.
	/// </summary>
	void ZoomOut ()
	{
		if (GlobalData.zoomState == 1)
		{
			TCAM.ZoomFactor = 0.5f;
			ChangeRatio (32.0f);
			GlobalData.zoomState = 2;
			pixelSize = 2;
			CenterCamera (GlobalData.PlayerPosX, GlobalData.PlayerPosY);
			StartCoroutine (WaitForCamera ());
		} 
		else if (GlobalData.zoomState == 0)
		{
			ChangeRatio (48.0f);
			pixelSize = 1.333F;
			TCAM.ZoomFactor = 0.75f;
			GlobalData.zoomState = 1;
			CenterCamera (GlobalData.PlayerPosX, GlobalData.PlayerPosY);
			StartCoroutine (WaitForCamera ());
		}
	}
	#endregion
}
