/*
 * Resolves an encounter with the fifth NPC at the grid cell (npcx, npcy), and holds camera zoom
 * steps, a fire effect and a small grid pathfinder. RewardsNPC5 clears the NPC, then either spawns
 * a hostile monster through CreateMonster or drops a reward through TestReward. These three
 * methods share the npcx and npcy fields, so those must point at the NPC's cell before RewardsNPC5
 * runs. For each change at that cell they keep three things in step: the string record in
 * LevelData.dataObjectsLayer, the scene object in objectsLayer, and the blocked flag in world.
 * PathFinder searches the World grid and returns a chain of SearchNode links.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManagerROGUE : MonoBehaviour {
	
	void RewardsNPC5 (int numi) {
	
		GlobalData.questionAsk = false;
		Npc5.SetActive(false);
		Npc5TXT.SetActive(false);
		UIHOLD.SetActive(true);
		EQUIPEHOLD.SetActive(true);	
		// Read before the cell is overwritten, because the reward or monster branches below
		// replace objectsLayer[npcx, npcy].
		GameObject npcToDestroy = objectsLayer[npcx, npcy];
		ZoomIcon zoomer = npcToDestroy.AddComponent<ZoomIcon>();
		  
		// Moving the NPC to z -5 keeps it drawn in front while it fades over the one second before
		// Destroy runs.
		npcToDestroy.transform.position = new Vector3(npcToDestroy.transform.position.x,npcToDestroy.transform.position.y,-5);
		Destroy(npcToDestroy,1.0f);
		// The cell is reset to empty and walkable first; TestReward and CreateMonster overwrite
		// both the record and the blocked flag when they place something.
		world.MarkPosition(new Point3D(npcx, npcy, 0), false);
		LevelData.dataObjectsLayer[npcx,npcy] = "0-0-0-1-0-0-0-0";	
		int tempx;



	// numi 1 picks the first pair of level and reward strings, and any other value picks the
	// second pair. A level string that parses above zero means a monster; zero or less means the
	// reward string is used, and "EMPTY-0" means nothing is given.
	if (numi == 1) {
		tempx = int.Parse(npc5Level1);
		if (tempx > 0) {
			AudioController.Play ("Debuff");
			
			CreateMonster(tempx,npc5Name);
		}
		else {

			if (ContentReward1Npc5 != "EMPTY-0") {
				AudioController.Play ("Benediction");


				
				TestReward(ContentReward1Npc5,npcToDestroy);

			}
			else {
				AudioController.Play ("Debuff");
			}
			
		}
	}
	else {
		
		tempx = int.Parse(npc5Level2);
		if (tempx > 0) {
			AudioController.Play ("Debuff");
			
			CreateMonster(tempx,npc5Name);
		}
		else {
			
			if (ContentReward2Npc5 != "EMPTY-0") {
				AudioController.Play ("Benediction");
				
				
				TestReward(ContentReward2Npc5,npcToDestroy);
				
			}
			else {
				AudioController.Play ("Debuff");
			}
		}
	}
		Destroy(npcToDestroy,1.0f);
	}
	
	
	void TestReward(string ToTest, GameObject toDestroy) {
		
		// The reward string has the form KIND-number, such as "ITEM-12", and Names[1] is the
		// number. A kind that matches none of the branches leaves the cell empty.
		string[] Names = ToTest.Split ('-');
		if (Names[0] == "ITEM") {
			
			int num01;
			num01 = int.Parse(Names[1]);
			LevelData.dataObjectsLayer[npcx,npcy] = "ITEM-"+ Names[1]  + "-0-1-0-0-0-0";
			// num01 indexes LevelData.itemsPrefabs directly, and the new object takes the NPC's
			// position.
			objectsLayer[npcx,npcy] = Instantiate(LevelData.itemsPrefabs[num01],toDestroy.transform.position,transform.rotation) as GameObject;
			world.MarkPosition(new Point3D(npcx, npcy, 0), true);
			
			// Items 8, 9 and 10 are visible only when seeTRAPS is set or the player class is 2, 3
			// or 1 respectively. Otherwise they are deactivated and tracked in listHidden instead
			// of listItems.
			if (num01 == 8) {
				if ((GlobalData.seeTRAPS == true) || (GlobalData.PLAYER_CLASSNUM == 2)) {	
					listItems.Add(new Item(objectsLayer[npcx,npcy],npcx,npcy));
				}
				else {
					objectsLayer[npcx,npcy].SetActive(false);
					listHidden.Add(new Hidden(objectsLayer[npcx,npcy],npcx,npcy));
				}
			}
			else if (num01 == 9) {
				if ((GlobalData.seeTRAPS == true) || (GlobalData.PLAYER_CLASSNUM == 3)) {	
					listItems.Add(new Item(objectsLayer[npcx,npcy],npcx,npcy));
				}
				else {
					objectsLayer[npcx,npcy].SetActive(false);
					listHidden.Add(new Hidden(objectsLayer[npcx,npcy],npcx,npcy));
				}
			}
			else if (num01 == 10) {
				if ((GlobalData.seeTRAPS == true) || (GlobalData.PLAYER_CLASSNUM == 1)) {	
					listItems.Add(new Item(objectsLayer[npcx,npcy],npcx,npcy));
				}
				else {
					objectsLayer[npcx,npcy].SetActive(false);
					listHidden.Add(new Hidden(objectsLayer[npcx,npcy],npcx,npcy));
				}
			}
			else if (num01 == 18) {
				// Items 18, 20 and 22 store their cell in rows 1, 3 and 5 of teleportCoord and
				// raise the matching teleport flag.
				teleportCoord[1,0] = npcx;
				teleportCoord[1,1] = npcy;
				teleport1B= true;
				listItems.Add(new Item(objectsLayer[npcx,npcy],npcx,npcy));
			}
			
			else if (num01 == 20) {
				teleportCoord[3,0] = npcx;
				teleportCoord[3,1] = npcy;
				teleport2B= true;
				listItems.Add(new Item(objectsLayer[npcx,npcy],npcx,npcy));
			}	
			else if (num01 == 22) {
				teleportCoord[5,0] = npcx;
				teleportCoord[5,1] = npcy;
				teleport3B= true;
				listItems.Add(new Item(objectsLayer[npcx,npcy],npcx,npcy));
			}
			else if (num01 == 33) {
				if (GlobalData.seeTRAPS == true) {	
					listItems.Add(new Item(objectsLayer[npcx,npcy],npcx,npcy));
				}
				else {
					objectsLayer[npcx,npcy].SetActive(false);
					listHidden.Add(new Hidden(objectsLayer[npcx,npcy],npcx,npcy));
				}
			}	
		  				
			else {
				listItems.Add(new Item(objectsLayer[npcx,npcy],npcx,npcy));
			}
			
			
		}
		else if (Names[0] == "SCROLL") {
			
			// A scroll is recorded as item 26 with its number in the third field. For example,
			// "SCROLL-3" gives "ITEM-26-3-1-0-0-0-0", sets KnownScrollsRogue[2] and loads
			// DropScroll3, so the number is 1-based.
			LevelData.dataObjectsLayer[npcx,npcy] = "ITEM-26-" + Names[1] + "-1-0-0-0-0";
			
			GlobalData.KnownScrollsRogue[int.Parse(Names[1])-1] = true;
			
			objectsLayer[npcx,npcy] = Instantiate(Resources.Load("Prefabs/Drop/DropScroll"+Names[1]) as GameObject,toDestroy.transform.position,transform.rotation) as GameObject;
			listItems.Add(new Item(objectsLayer[npcx,npcy],npcx,npcy));
			world.MarkPosition(new Point3D(npcx, npcy, 0), true);
		}
		else if (Names[0] == "POTION") {
			
			// Potions mirror scrolls, using item 25 and KnownPotionsRogue.
			LevelData.dataObjectsLayer[npcx,npcy] = "ITEM-25-" + Names[1] + "-1-0-0-0-0";
			
			GlobalData.KnownPotionsRogue[int.Parse(Names[1])-1] = true;
			
			objectsLayer[npcx,npcy] = Instantiate(Resources.Load("Prefabs/Drop/DropPotion"+Names[1]) as GameObject,toDestroy.transform.position,transform.rotation) as GameObject;
			listItems.Add(new Item(objectsLayer[npcx,npcy],npcx,npcy));
			world.MarkPosition(new Point3D(npcx, npcy, 0), true);
		}
		else if (Names[0] == "NEG") {		
			// A negative reward is a scroll effect on the player, offset by 20, with no object
			// left on the cell.
			ReadScroll(int.Parse(Names[1])+20);
			AudioController.Play ("RireDemon");
					
		}
	}
	
	
	/// <summary>
	/// Decodes NameNPC by character position into Spec, Sizer, MonstersType and a sprite number. It
	/// then builds the record string and the prefab path, and registers a MonsterR with a status
	/// icon and a hidden life bar.
	/// </summary>
	void CreateMonster(int level, string NameNPC) {
		
		int Spec = 0;
		int Sizer = 3;
		int MonstersType = 1;
		int mobSprNum = 1;
		
		bool monsterNormal = true;
		
		
		// The first three characters choose the family, and at least six characters are read in
		// the PLA branch and the final branch.
		if (NameNPC.Substring(0, 3) == "PLA") {
			
			Spec = 10;
			monsterNormal = false;
			
			// For the PLA family, the digit at index 4 is the sprite and an "F" at index 5 adds 5.
			// For the NPC family, the digit at index 3 plus 10 is the sprite. Both families use
			// Spec 10 and the CreaturesNPC prefabs.
			mobSprNum = int.Parse(NameNPC.Substring(4, 1));
			if (NameNPC.Substring(5, 1) == "F") {
				mobSprNum +=5;
			}
		}
		else if (NameNPC.Substring(0, 3) == "NPC") {
			
			Spec = 10;
			monsterNormal = false;
			
			mobSprNum = int.Parse(NameNPC.Substring(3, 1));
			
			mobSprNum +=10;
		}
		
		else if (NameNPC.Substring(0, 3) == "DEM") {
			// The DEM family keeps Sizer 3 and MonstersType 1, and loads Zone1Type10 prefabs.
			Spec = 9;
			
		}
		else {
			
			// In the final branch, index 4 is a letter that selects Spec 0 to 8, index 5 is the
			// size digit for the six letters B to U, and index 3 is the zone digit. An unmatched
			// letter leaves Spec 0 and Sizer 3. For example, a name with "2", "E", "4" at indexes
			// 3 to 5 gives Spec 1, Sizer 4, MonstersType 2 and the prefab
			// CreaturesZone2/Zone2Type2Mob4.
			if (NameNPC.Substring(4, 1) == "B") {
				Spec = 0;
				Sizer = int.Parse(NameNPC.Substring(5, 1));
				
			}
			else if (NameNPC.Substring(4, 1) == "E") {
				Spec = 1;
				Sizer = int.Parse(NameNPC.Substring(5, 1));
				
			}
			else if (NameNPC.Substring(4, 1) == "V") {
				Spec = 2;
				Sizer = int.Parse(NameNPC.Substring(5, 1));
				
			}
			else if (NameNPC.Substring(4, 1) == "M") {
				Spec = 3;
				Sizer = int.Parse(NameNPC.Substring(5, 1));
				
			}
			else if (NameNPC.Substring(4, 1) == "P") {
				Spec = 4;
				Sizer = int.Parse(NameNPC.Substring(5, 1));
				
			}
			else if (NameNPC.Substring(4, 1) == "U") {
				Spec = 5;
				Sizer = int.Parse(NameNPC.Substring(5, 1));
				
			}		
			else if (NameNPC.Substring(4, 1) == "H") {
				Spec = 6;
				Sizer = 3;
				// The letter H gives Spec 6, or Spec 7 when the next character is "2".
				if (NameNPC.Substring(5, 1) == "2") {
					
					Spec = 7;
					Sizer = 3;
					
				}
				
			}
			
			else if (NameNPC.Substring(4, 1) == "D") {
				Spec = 8;
				Sizer = 3;
			}	
			
			MonstersType = int.Parse(NameNPC.Substring(3, 1));
			
		}
		
		
		
		
		
		
		
		AudioController.Play ("RireDemon");
		
		if (level > 100) {
			level = 100;
		}
		
		// level2 is the level relative to the current minizone. For example, level 45 in minizone
		// 2 gives 45 - 20 = 25, and the same formula is repeated for MonsterR and
		// UpdateRedNumbers.
		int level2 = level - ((GlobalData.DUNGEON_MINIZONE-1) * 20);
		if (monsterNormal == true) {
			LevelData.dataObjectsLayer[npcx,npcy] = "MOB-" + Spec +"-" + level2 + "-" + GlobalData.DUNGEON_MINIZONE + "-" + MonstersType + "-" + Sizer +"-12-0";
		}
		else {
			// NPC-style monsters store their sprite number where normal monsters store the
			// minizone.
			LevelData.dataObjectsLayer[npcx,npcy] = "MOB-10-" + level2 + "-" + mobSprNum + "-" + MonstersType + "-3-12-0";	
		}
		string hold01 = String.Empty;
		
		
		string buffa = "Prefabs/CreaturesZone" + MonstersType;
		
		// The "Alt" prefab variant applies only to normal monsters while VOID is set.
		if ((GlobalData.VOID == true) && (monsterNormal == true)) {
			hold01 = "Alt";
		}
		
		// At or above BOSSLEVEL the prefab gets a "Boss" suffix, and the record's last field
		// changes from 0 to 1.
		if (level < GlobalData.BOSSLEVEL) {
			if (Spec < 10) {
				
				objectsLayer[npcx,npcy] = Instantiate(Resources.Load(buffa + "/Zone" + MonstersType + "Type" + (Spec + 1) + "Mob" + Sizer + hold01) as GameObject,transform.position,transform.rotation) as GameObject;
			}
			else if (Spec == 10) {
				objectsLayer[npcx,npcy] = Instantiate(Resources.Load("Prefabs/CreaturesNPC/Type11Mob"+ mobSprNum) as GameObject,transform.position,transform.rotation) as GameObject;
			}
		}
		else {
			if (Spec < 10) {
				objectsLayer[npcx,npcy] = Instantiate(Resources.Load(buffa + "/Zone" + MonstersType + "Type" + (Spec + 1) + "Mob" + Sizer + "Boss"+ hold01) as GameObject,transform.position,transform.rotation) as GameObject;
				LevelData.dataObjectsLayer[npcx,npcy] = "MOB-" + Spec +"-" + level2  + "-" + GlobalData.DUNGEON_MINIZONE + "-" + MonstersType + "-" + Sizer +"-12-1";
			}
			else if (Spec == 10) {
				objectsLayer[npcx,npcy] = Instantiate(Resources.Load("Prefabs/CreaturesNPC/Type11Mob"+ mobSprNum + "Boss") as GameObject,transform.position,transform.rotation) as GameObject;
				LevelData.dataObjectsLayer[npcx,npcy] = "MOB-10-" + level2 + "-" + mobSprNum + "-" + MonstersType + "-3-12-1";
			}
			
			
		}
		
		// The spawn uses the manager's own transform and is then snapped to the 64-pixel grid,
		// with depth taken from calcZ.
		objectsLayer[npcx,npcy].transform.position = new Vector3(npcx*64,npcy*64,GlobalData.calcZ(npcx,npcy)); 
		objectsLayer[npcx,npcy].name = ("mob_" + npcx + "_" + npcy);
		
		
		TestRarity(objectsLayer[npcx,npcy],level);
		
		
		// Prefab 14 becomes the monster's status icon, parented below at local offset (12, 21, -2)
		// and playing "Hunt".
		GameObject mobTempGo = Instantiate(LevelData.playerPrefabs[14],objectsLayer[npcx,npcy].transform.position,transform.rotation) as GameObject;
		
		mobLifeBar = Instantiate(LevelData.mobsPrefabs[0],objectsLayer[npcx,npcy].transform.position,transform.rotation) as GameObject;
		// The life bar sits 31 and 29 units below and to the left of the monster at z -4, starts
		// hidden, and moves with the monster as its child.
		mobLifeBar.transform.position = new Vector3(objectsLayer[npcx,npcy].transform.position.x-31,objectsLayer[npcx,npcy].transform.position.y-29,-4);
		mobLifeBar.name = ("mobLifeBar");
		mobLifeBar.transform.parent = objectsLayer[npcx,npcy].transform;
		mobLifeBar.SetActive(false);
		
		// The two entries differ only in the boss flag, and the two conditions never both hold.
		if (level < GlobalData.BOSSLEVEL) {
			listMonsters.Add(new MonsterR(objectsLayer[npcx,npcy],npcx,npcy,Spec,3,3,level,level-((GlobalData.DUNGEON_MINIZONE-1) * 20),MonstersType,3,mobTempGo,0,false,mobRarity,false,-1,mobLifeBar));	
		}
		
		
		if (level >= GlobalData.BOSSLEVEL) {
			listMonsters.Add(new MonsterR(objectsLayer[npcx,npcy],npcx,npcy,Spec,3,3,level,level-((GlobalData.DUNGEON_MINIZONE-1) * 20),MonstersType,3,mobTempGo,0,false,mobRarity,true,-1,mobLifeBar));	
		}


		
		// Uses the entry just added, which is the boss entry when the level reached BOSSLEVEL.
		anim = listMonsters[listMonsters.Count - 1].mobStatus.GetComponent<tk2dSpriteAnimator>();
		
		anim.Play("Hunt");
		listMonsters[listMonsters.Count - 1].mobStatus.transform.parent = objectsLayer[npcx,npcy].transform;
		listMonsters[listMonsters.Count - 1].mobStatus.transform.localPosition = new Vector3(12,21,-2);
		
		// The monster's cell is marked blocked so pathfinding routes around it.
		world.MarkPosition(new Point3D(npcx, npcy, 0), true);
		
		UpdateRedNumbers(objectsLayer[npcx,npcy],level-((GlobalData.DUNGEON_MINIZONE-1) * 20), Spec,false);
		
	}
	
	/// <summary>
	/// Sets special tile code 2 at the centre and draws fire walls over the full 3x3 block around
	/// it. It then applies fire to the player and refreshes the damage display.
	/// </summary>
	void CreateFire(int x, int y) {
		
		LevelData.dataSpecialTilesLayer[x,y] = 2;
		DrawFireWalls(x,y,2);
		
		DrawFireWalls(x+1,y,2);
		DrawFireWalls(x-1,y,2);
		DrawFireWalls(x,y+1,2);
		DrawFireWalls(x,y-1,2);
		DrawFireWalls(x+1,y+1,2);
		DrawFireWalls(x-1,y-1,2);
		DrawFireWalls(x+1,y-1,2);
		DrawFireWalls(x-1,y+1,2);
		putOnFirePlayer();
		
		
		ShowDamages();
		
	}
	
	
	
	
	
	
	
	/// <summary>
	/// zoomState 0, 1 and 2 pair with ratios 64, 48 and 32, zoom factors 1, 0.75 and 0.5, and
	/// pixelSize 1, 1.333 and 2, where pixelSize is 64 divided by the ratio. ZoomIn moves one step
	/// toward state 0 and does nothing at 0.
	/// </summary>
	void ZoomIn() {
		
		if (GlobalData.zoomState == 2) {
			
			pixelSize = 1.333f;
			GlobalData.zoomState = 1;
			TCAM.ZoomFactor = .75f;	
			
			ChangeRatio(48);
			
			CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
			
			StartCoroutine(WaitForCamera());
		}
		
		else if (GlobalData.zoomState == 1) {
			
			pixelSize = 1.0f;
			GlobalData.zoomState = 0;
			TCAM.ZoomFactor = 1;
			ChangeRatio(64);
			
			CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
			
			StartCoroutine(WaitForCamera());
		}	
		
	}
	
	
	/// <summary>
	/// ZoomOut moves one step toward state 2 and does nothing when already at 2.
	/// </summary>
	void ZoomOut() {
		
		
		if (GlobalData.zoomState == 1) {
			
			TCAM.ZoomFactor = .5f;
			
			ChangeRatio(32);
			GlobalData.zoomState = 2;
			pixelSize = 2.0f;			
			CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
			
			
			StartCoroutine(WaitForCamera());
		}
		else if (GlobalData.zoomState == 0) {
			ChangeRatio(48);
			
			
			pixelSize = 1.333f;
			TCAM.ZoomFactor = .75f;
			
			GlobalData.zoomState = 1;
			
			CenterCamera(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
			StartCoroutine(WaitForCamera());
			
			
		}
		
	}
	
	
	


	
	
	private enum MobType
	{
	
		basic,
		elemental,
		vampiric,
		magical,
		poisonous,
		undead,
		hidden
		
	}
	
	public class Point3D
	{
		public int X;
		public int Y;
		public int Z;
		
		public Point3D(int X, int Y, int Z)
		{
			this.X = X;
			this.Y = Y;
			this.Z = Z;
		}


		
		/// <summary>
		/// Builds the sum of two points, which PathFinder uses to apply a neighbour offset.
		/// </summary>
		public Point3D(Point3D p1, Point3D p2)
		{
			this.X = p1.X + p2.X;
			this.Y = p1.Y + p2.Y;
			this.Z = p1.Z + p2.Z;
		}
		
		public static Point3D Zero = new Point3D(0, 0, 0);
		
		/// <summary>
		/// Squared Euclidean distance, so (0,0,0) to (2,1,0) gives 5. This value serves as both the
		/// goal test and the heuristic.
		/// </summary>
		public int GetDistanceSquared(Point3D point)
		{
			int dx = X - point.X;
			int dy = Y - point.Y;
			int dz = Z - point.Z;
			
			return dx * dx + dy * dy + dz * dz;
		}
		
		public bool EqualsSS( Point3D p )
		{
			return p.X==X && p.Z==Z && p.Y==Y;
		}
		
		/// <summary>
		/// Hashes the text form, so equal coordinates give equal hashes, in line with ==.
		/// </summary>
		public override int GetHashCode ()
		{
			return (X.ToString() + " " + Y + " " + Z).GetHashCode();
		}
		
		public override string ToString()
		{
			return X + ", " + Y + ", " + Z;
		}
		
		public static bool operator ==(Point3D one, Point3D two)
		{
			return one.EqualsSS(two);
		}
		
		public static bool operator !=(Point3D one, Point3D two)
		{
			return !one.EqualsSS(two);
		}
		
		public static Point3D operator +(Point3D one, Point3D two)
		{
			return new Point3D(one.X + two.X, one.Y + two.Y, one.Z + two.Z);
		}
		
		public static Point3D operator -(Point3D one, Point3D two)
		{
			return new Point3D(one.X - two.X, one.Y - two.Y, one.Z - two.Z);
		}
	}
	

	
	
		/// <summary>
		/// Stores blocked flags for a grid padded by one cell on every side. This padding lets
		/// neighbour lookups one step outside the real area land on blocked border cells instead of
		/// out of range.
		/// </summary>
		public class World
	{
		private int sx;
		private int sy;
		private int sz;
		private int offsetIdx;
		private bool[] worldBlocked;
		
		public World(int width, int height) : this(width, height, 1)
		{
		}
		
		/// <summary>
		/// For example, width 10, height 8 and depth 1 give sx 12, sy 10 and sz 3.
		/// </summary>
		public World(int width, int height, int depth)
		{
			sx = width + 2;
			sy = height + 2;
			sz = depth + 2;
			
			// offsetIdx is the flat index of padded cell (1,1,1), so adding it shifts caller
			// coordinates by one on every axis. For the example above it is (1 + 10) * 12 + 1 =
			// 133.
			offsetIdx = (1 + (1 * sy)) * sx + 1;
			worldBlocked = new bool[sx * sy * sz];
			
			// These three loops block all six border faces, using raw padded coordinates through
			// MarkPositionEx.
			for (int x = 0; x < sx; ++x)
			{
				for (int y = 0; y < sy; ++y)
				{
					MarkPositionEx(new Point3D(x, y, 0), true);
					MarkPositionEx(new Point3D(x, y, sz - 1), true);
				}
			}
			
			for (int y = 0; y < sy; ++y)
			{
				for (int z = 0; z < sz; ++z)
				{
					MarkPositionEx(new Point3D(0, y, z), true);
					MarkPositionEx(new Point3D(sx - 1, y, z), true);
				}
			}
			
			for (int z = 0; z < sz; ++z)
			{
				for (int x = 0; x < sx; ++x)
				{
					MarkPositionEx(new Point3D(x, 0, z), true);
					MarkPositionEx(new Point3D(x, sy - 1, z), true);
				}
			}
		}
		
		public int Left { get { return 0; } }
		/// <summary>
		/// Right, Top and Back return the unpadded width, height and depth.
		/// </summary>
		public int Right { get { return sx - 2; } }
		public int Bottom { get { return 0; } }
		public int Top { get { return sy - 2; } }
		public int Front { get { return 0; } }
		public int Back { get { return sz - 2; } }
		
		public void MarkPosition(Point3D position, bool value)
		{
			worldBlocked[offsetIdx + position.X + (position.Y + position.Z * sy) * sx] = value;
		}
		
		private void MarkPositionEx(Point3D position, bool value)
		{
			worldBlocked[position.X + (position.Y + position.Z * sy) * sx] = value;
		}
		
		public bool PositionIsFree(Point3D position)
		{
			return !worldBlocked[offsetIdx + position.X + (position.Y + position.Z * sy) * sx];
		}
	}

	
	/// <summary>
	/// A linked list kept sorted by ascending cost, not a binary heap. Add walks the list, so
	/// insertion costs time in proportion to its length.
	/// </summary>
	public class MinHeap
	{
		private SearchNode listHead;
		
		public MinHeap()
		{
		}
		

		public bool HasNext()
		{
			return listHead != null;
		}
		
		public void Add(SearchNode item)
		{
			if (listHead == null)
			{
				listHead = item;
			}
			else
			{
				// A new item whose cost equals the head's goes in front of it, but elsewhere it
				// goes after existing entries of equal cost.
				if (item.cost <= listHead.cost)
				{
					item.nextListElem = listHead;
					listHead = item;
				}
				else
				{
					var curElem = listHead;
					while ((curElem.nextListElem != null) && (curElem.nextListElem.cost < item.cost))
					{
						curElem = curElem.nextListElem;
					}

					item.nextListElem = curElem.nextListElem;
					curElem.nextListElem = item;
				}
			}
		}
		
		/// <summary>
		/// Callers must check HasNext first, because an empty list has no head to read.
		/// </summary>
		public SearchNode ExtractFirst()
		{
			var result = listHead;
			listHead = listHead.nextListElem;
			return result;
		}
	}
	
	
	public static class PathFinder
	{	
		/// <summary>
		/// The search runs from end back to start, so the returned node sits at start and its next
		/// links lead toward end. The result is null when no route exists.
		/// </summary>
		public static SearchNode FindPath(World world, Point3D start, Point3D end)
		{
			return FindPathReversed(world, end, start);
		}

		private static SearchNode FindPathReversed(World world, Point3D start, Point3D end)
		{
			var firstNode = new SearchNode(start, 0, 0, null);
			var heap = new MinHeap();
			heap.Add(firstNode);
			
			var sx = world.Right;
			var sy = world.Top;
			var sz = world.Back;

			// visited uses unpadded dimensions. The PositionIsFree check comes first, so border
			// cells outside the range are rejected before visited is indexed.
			var visited = new bool[sx * sy * sz];
			visited[start.X + (start.Y + start.Z * sy) * sx] = true;

			while (heap.HasNext())
			{


				var node = heap.ExtractFirst();
				
				// The search stops once the node is within squared distance 3 of the goal, which
				// covers adjacent and diagonal cells. It then adds a final node at the goal
				// itself.
				if (node.position.GetDistanceSquared(end) <= 3)
				{
					//End was found
					return new SearchNode(end, node.pathCost + 1, node.cost + 1, node);
				}
				
				for (var sIdx = 0; sIdx < surrounding.Length; ++sIdx)
				{
					var surr = surrounding[sIdx];
					var point = new Point3D(node.position, surr.Point);
					var idx = point.X + (point.Y + point.Z * sy) * sx;
					
					if (world.PositionIsFree(point) && !visited[idx])
					{
						visited[idx] = true;
						
						var pathCost = node.pathCost + surr.Cost;
						// The priority is path length so far plus squared distance to the goal. A
						// cell is marked visited when it is first queued, so it is never queued
						// twice.
						var cost = pathCost + point.GetDistanceSquared(end);
						
						var searchNode = new SearchNode(point, cost, pathCost, node);
						
						heap.Add(searchNode);
					}
				}
			}
			
			//Did not found path
	 
			return null;
		}
		
		/// <summary>
		/// Only the four orthogonal moves in the plane are tried, and each costs 1.
		/// </summary>
		private static Surr[] surrounding = new[]{
			new Surr(0, -1, 0),
			new Surr(1, 0, 0),
			new Surr(0, 1, 0),
			new Surr(-1, 0, 0),
		};
		
		private class Surr
		{
			public Point3D Point;
			public int Cost;
			
			public Surr(int x, int y, int z)
			{
				Point = new Point3D(x, y, z);
				Cost = x * x + y * y + z * z;
			}
		}
	}
	
	/// <summary>
	/// next points back along the search toward its origin, while nextListElem is used only for
	/// MinHeap ordering.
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
			this.position = position;
			this.cost = cost;
			this.pathCost = pathCost;
			this.next = next;
		}
	}
	

	
	
}
