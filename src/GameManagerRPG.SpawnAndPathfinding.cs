/*
 * Spawns mobs and NPCs on the dungeon tile grid, starts fire tiles, saves the inventory per class,
 * steps the camera zoom and finds tile paths. CreateMonster decodes a name code into a type and
 * writes a data-layer string. It then instantiates a prefab at npcx, npcy, attaches a hidden life
 * bar and a status icon, records a Monster in listMonsters and blocks that tile in world. World
 * keeps a padded grid of blocked cells that PathFinder reads. PathFinder runs a best-first search
 * over that grid, queuing SearchNode objects in MinHeap, a cost-sorted linked list, and returns a
 * chain of nodes linked through next.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.SceneManagement;
using DG.Tweening;

public partial class GameManagerRPG : MonoBehaviour
{
    /// <summary>
    /// Values 0 to 6 map to mob families. CreateMonster also uses 7 (hidden variant 2), 8 (code
    /// letter D), 9 (DEM prefix) and 10 (PLA and NPC prefixes) as plain ints outside this enum.
    /// </summary>
    private enum MobType { basic = 0, elemental = 1, vampiric = 2, magical = 3, poisonous = 4, undead = 5, hidden = 6 };

    /// <summary>
    /// Reads the name code by fixed character positions, so NameNPC needs at least three characters
    /// for DEM, four for NPC codes and six for PLA and mob codes; a shorter string makes Substring
    /// throw. The tile written is the current npcx, npcy fields, not a parameter.
    /// </summary>
    void CreateMonster(int level, string NameNPC)
    {

        int mType = 0;
        int mNum = 3;
        int rarity = 1;
        int NPCtype = 1;
        bool mobCombat = true;

        // PLA codes take a digit type from character 4, and an F at character 5 adds 5, so PLA-2F
        // gives NPCtype 7. NPC codes take the digit at character 3 plus 10, so NPC3 gives 13. Both
        // clear mobCombat and use type 10.
        if (NameNPC.Substring(0, 3) == "PLA") { mType = 10; mobCombat = false; NPCtype = int.Parse(NameNPC.Substring(4, 1)); if (NameNPC.Substring(5, 1) == "F") { NPCtype = NPCtype + 5; }; }
        else if (NameNPC.Substring(0, 3) == "NPC") { mType = 10; mobCombat = false; NPCtype = int.Parse(NameNPC.Substring(3, 1)); NPCtype = NPCtype + 10; }
        else if (NameNPC.Substring(0, 3) == "DEM") { mType = 9; }

        else
        {
            // Mob codes take the family letter from character 4, its number from character 5 and
            // rarity from character 3; characters 3 to 5 reading 2E1 give elemental (1), mNum 1
            // and rarity 2. H followed by 2 becomes type 7.
            if (NameNPC.Substring(4, 1) == "B") { mType = (int)MobType.basic; mNum = int.Parse(NameNPC.Substring(5, 1)); }
            else if (NameNPC.Substring(4, 1) == "E") { mType = (int)MobType.elemental; mNum = int.Parse(NameNPC.Substring(5, 1)); }
            else if (NameNPC.Substring(4, 1) == "V") { mType = (int)MobType.vampiric; mNum = int.Parse(NameNPC.Substring(5, 1)); }
            else if (NameNPC.Substring(4, 1) == "M") { mType = (int)MobType.magical; mNum = int.Parse(NameNPC.Substring(5, 1)); }
            else if (NameNPC.Substring(4, 1) == "P") { mType = (int)MobType.poisonous; mNum = int.Parse(NameNPC.Substring(5, 1)); }
            else if (NameNPC.Substring(4, 1) == "U") { mType = (int)MobType.undead; mNum = int.Parse(NameNPC.Substring(5, 1)); }
            else if (NameNPC.Substring(4, 1) == "H") { mType = (int)MobType.hidden; mNum = 3; if (NameNPC.Substring(5, 1) == "2") { mType = (int)MobType.hidden + 1; mNum = 3; }; }
            else if (NameNPC.Substring(4, 1) == "D") { mType = 8; mNum = 3; };
            rarity = int.Parse(NameNPC.Substring(3, 1));
        }

        // SOUND
        AudioController.Play("RireDemon");

        // MOB TYPE DETERMINATION

        int myMinLevel = ((GlobalData.DUNGEON_ZONE - 1) * 20) + 1;
        // Clamps level into the current zone's 20-level band: with DUNGEON_ZONE 2 the band is 21
        // to 40, so 45 becomes 40 and 15 becomes 21.
        if (level > (myMinLevel + 19))
        {
            level = (myMinLevel + 19);
        }
        if (level < myMinLevel)
        {
            level = myMinLevel;
        }

        // Level relative to the mini-zone; with DUNGEON_MINIZONE 2 and level 25 this gives 5. It
        // is used only in the data-layer strings below.
        int finalLevel = level - ((GlobalData.DUNGEON_MINIZONE - 1) * 20);

        if (mobCombat == true)
        {

            // Combat mobs are recorded as MOB-type-level-minizone, e.g. MOB-1-5-2. NPCs below keep
            // type 10 and put NPCtype in the last field.
            LevelData.dataObjectsLayer[npcx, npcy] = "MOB-" + mType + "-" + finalLevel + "-" + GlobalData.DUNGEON_MINIZONE;
            
        }
        else
        {
            // NPC
            LevelData.dataObjectsLayer[npcx, npcy] = "MOB-10-" + finalLevel + "-" + NPCtype;
        }

        // Three prefab slots per family follow slot 0 (the life bar prefab used below), offset by
        // the rapportLevel entry for the level's position in the zone. After the clamp that lookup
        // index runs 1 to 20. With mType 2 and an entry of 2 the index is 7 + 1 = 8.
        int idxMonster = ((mType * 3) + 1) + (LevelData.rapportLevel[level - ((GlobalData.DUNGEON_ZONE - 1) * 20)] - 1);

        // MONSTER(CLONE) INSTANCIATE
        if (level < GlobalData.BOSSLEVEL)
        {
            if (mType < 7)
            {
                objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsPrefabs[idxMonster], transform.position, transform.rotation) as GameObject;
            }
            else if (mType == 7)
            {
                // Types 7, 8 and 9 each have one fixed prefab, at 20, 21 and 22; NPCs follow from
                // 23 on by NPCtype.
                objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsPrefabs[20], transform.position, transform.rotation) as GameObject;
            }
            else if (mType == 8)
            {
                objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsPrefabs[21], transform.position, transform.rotation) as GameObject;
            }
            else if (mType == 9)
            {
                objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsPrefabs[22], transform.position, transform.rotation) as GameObject;
            }
            else if (mType == 10)
            {
                // NPCtype 13, from an NPC3 code, selects slot 35.
                objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsPrefabs[22 + NPCtype], transform.position, transform.rotation) as GameObject;
            }
        }
        else
        {
            // At or above BOSSLEVEL the same index scheme reads from the boss prefab array
            // instead.
            if (mType < 7)
            {
                objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsBossPrefabs[idxMonster], transform.position, transform.rotation) as GameObject;
            }
            else if (mType == 7)
            {
                objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsBossPrefabs[20], transform.position, transform.rotation) as GameObject;
            }
            else if (mType == 8)
            {
                objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsBossPrefabs[21], transform.position, transform.rotation) as GameObject;
            }
            else if (mType == 9)
            {
                objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsBossPrefabs[22], transform.position, transform.rotation) as GameObject;
            }
            else if (mType == 10)
            {
                objectsLayer[npcx, npcy] = Instantiate(LevelData.mobsBossPrefabs[22 + NPCtype], transform.position, transform.rotation) as GameObject;
            }
        }

        // ENEMY POSITION INTIALIZE
        objectsLayer[npcx, npcy].transform.position = new Vector3(npcx * 64, npcy * 64, GlobalData.calcZ(npcx, npcy));
        // Position is the tile times 64 with depth from calcZ, and the name encodes the tile, e.g.
        // mob_5_7.
        objectsLayer[npcx, npcy].name = "mob_" + npcx + "_" + npcy;
        // Runs before the Monster record below is built; that record takes the mobRarity field.
        TestRarity(objectsLayer[npcx, npcy], level);

        // PLAYER(CLONE) INSTANCIATE INSIDE MONSTER TO REMEMBER PLAYER POSITION WHEN ATTACKED
        GameObject tempPlayer = Instantiate(LevelData.playerPrefabs[14], objectsLayer[npcx, npcy].transform.position, transform.rotation) as GameObject;

        // LIFEBAR CLONE INSTANTIANTING, POSITIONING AND HIDING IT
        mobLifeBar = Instantiate(LevelData.mobsPrefabs[0], objectsLayer[npcx, npcy].transform.position, transform.rotation) as GameObject;
        // The life bar sits 31 left of and 29 below the mob at z -4. Setting parent afterwards
        // keeps that world position, so it moves with the mob and is destroyed along with it.
        mobLifeBar.transform.position = new Vector3(objectsLayer[npcx, npcy].transform.position.x - 31, objectsLayer[npcx, npcy].transform.position.y - 29, -4);
        mobLifeBar.name = "mobLifeBar";
        mobLifeBar.transform.parent = objectsLayer[npcx, npcy].transform;
        // Hidden at spawn; the Monster record keeps a reference to it.
        mobLifeBar.SetActive(false);

        // ADD THIS MONSTER TO MONSTER'S LIST
        listMonsters.Add(new Monster(objectsLayer[npcx, npcy], npcx, npcy,
                mType, LevelData.rapportLevel[level - ((GlobalData.DUNGEON_ZONE - 1) * 20)], level - ((GlobalData.DUNGEON_ZONE - 1) * 20), GlobalData.DUNGEON_MINIZONE, 3, tempPlayer, 0, false, mobRarity, false, -1, mobLifeBar));

        // STATUS ICON CLONE INSTANTIANTING, POSITIONING AND PARENTING TO MONSTER
        anim = listMonsters[listMonsters.Count - 1].mobStatus.GetComponent<tk2dSpriteAnimator>();
        // The status icon belongs to the Monster just added, the last entry in listMonsters. It
        // starts on the Hunt animation and is then parented at local offset 12, 21, -2.
        anim.Play("Hunt");
        listMonsters[listMonsters.Count - 1].mobStatus.transform.parent = objectsLayer[npcx, npcy].transform;
        listMonsters[listMonsters.Count - 1].mobStatus.transform.localPosition = new Vector3(12, 21, -2);

        // MARK POSITION
        world.MarkPosition(new Point3D(npcx, npcy, 0), true);

        // RED NUMBERS OF THIS MONSTER
        UpdateRedNumbers(objectsLayer[npcx, npcy], level - ((GlobalData.DUNGEON_ZONE - 1) * 20), mType);
    }

    /// <summary>
    /// Sets tile x, y to special value 2 and draws fire on it and its eight neighbours, a 3x3
    /// block, before running putOnFirePlayer and ShowDamages.
    /// </summary>
    void CreateFire(int x, int y)
    {

        LevelData.dataSpecialTilesLayer[x, y] = 2;
        DrawFireWalls(x, y, 2);
        DrawFireWalls(x + 1, y, 2);
        DrawFireWalls(x - 1, y, 2);
        DrawFireWalls(x, y + 1, 2);
        DrawFireWalls(x, y - 1, 2);
        DrawFireWalls(x + 1, y + 1, 2);
        DrawFireWalls(x - 1, y - 1, 2);
        DrawFireWalls(x + 1, y - 1, 2);
        DrawFireWalls(x - 1, y + 1, 2);

        putOnFirePlayer();
        ShowDamages();
    }

    /// <summary>
    /// Acts only in NORMAL game mode. It stores the inventory text and fullness in the slot for
    /// PLAYER_CLASSNUM, in either the VOID arrays or the regular ones, then writes player prefs.
    /// </summary>
    void SavePermanentInventory()
    {
        if (GlobalData.GameMode == "NORMAL")
        {
            // Runs before the copies below, which read GlobalData.lootsInInventoryTXT and
            // InventoryFull.
            Inventory.Instance.ConvertInventoryToText();
            if (!GlobalData.VOID)
            {
                GlobalData.lootsInInventoryTXTRPG[GlobalData.PLAYER_CLASSNUM] = GlobalData.lootsInInventoryTXT;
                GlobalData.InventoryFullRPG[GlobalData.PLAYER_CLASSNUM] = GlobalData.InventoryFull;

            }
            else
            {
                GlobalData.lootsInInventoryTXTRPGVOID[GlobalData.PLAYER_CLASSNUM] = GlobalData.lootsInInventoryTXT;
                GlobalData.InventoryFullRPGVOID[GlobalData.PLAYER_CLASSNUM] = GlobalData.InventoryFull;
            }
            SaveLevel.SavePlayerPrefs();
        }
    }




    // ZOOM IN
    void ZoomIn()
    {
        // There are three zoom states: 0 uses 64-unit tiles at factor 1, 1 uses 48 at 0.75 and 2
        // uses 32 at 0.5. pixelSize is 64 divided by that tile size (1, 1.333, 2). ZoomIn does
        // nothing at state 0.
        if (GlobalData.zoomState == 2)
        {
            pixelSize = 1.333f;
            GlobalData.zoomState = 1;
            TCAM.ZoomFactor = 0.75f;
            ChangeRatio(48);
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
            // Each step recentres on the player after the ratio change, then starts WaitForCamera.
            StartCoroutine(WaitForCamera());
        }
        else if (GlobalData.zoomState == 1)
        {
            pixelSize = 1f;
            GlobalData.zoomState = 0;
            TCAM.ZoomFactor = 1f;
            ChangeRatio(64);
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
            StartCoroutine(WaitForCamera());
        }

    }

    // ZOOM OUT
    void ZoomOut()
    {
        // Mirror of ZoomIn: steps from 0 to 1 or from 1 to 2, and does nothing at state 2.
        if (GlobalData.zoomState == 1)
        {
            TCAM.ZoomFactor = 0.5f;
            ChangeRatio(32);
            GlobalData.zoomState = 2;
            pixelSize = 2f;
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
            StartCoroutine(WaitForCamera());
        }
        else if (GlobalData.zoomState == 0)
        {
            ChangeRatio(48);
            pixelSize = 1.333f;
            TCAM.ZoomFactor = 0.75f;
            GlobalData.zoomState = 1;
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
            StartCoroutine(WaitForCamera());
        }
    }

    public class Point3D
    {
        public Point3D(int X, int Y, int Z)
        {
            this.X = X;
            this.Y = Y;
            this.Z = Z;
        }

        /// <summary>
        /// Sum constructor; PathFinder uses it to apply a neighbour offset.
        /// </summary>
        public Point3D(Point3D p1, Point3D p2)
        {
            X = p1.X + p2.X;
            Y = p1.Y + p2.Y;
            Z = p1.Z + p2.Z;
        }

        /// <summary>
        /// Squared distance with no square root: (3,4,0) to the origin gives 25.
        /// </summary>
        public int GetDistanceSquared(Point3D point)
        {
            int dx = X - point.X;
            int dy = Y - point.Y;
            int dz = Z - point.Z;

            return dx * dx + dy * dy + dz * dz;
        }

        public bool EqualsSS(Point3D p)
        {
            // Compares all three coordinates. == and != both call this, so they compare values
            // rather than references, and the left operand must not be null.
            return p.X == X && p.Z == Z && p.Y == Y; //ZYX
        }

        public override int GetHashCode()
        {
            // The hash is built from the text of X, Y and Z, so points that are equal by EqualsSS
            // hash alike.
            return (X + " " + Y + " " + Z).GetHashCode();
        }

        public override string ToString()
        {
            return X + ", " + Y + ", " + Z;
        }


        public int X;
        public int Y;
        public int Z;
        public static Point3D Zero = new Point3D(0, 0, 0);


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
    /// Grid of blocked cells with a one-cell blocked border on every side. Callers use coordinates
    /// starting at 0, and the border makes a neighbour one step out of range read as blocked.
    /// </summary>
    public class World
    {
        // XYZ
        private int sx, sy, sz;
        private int offsetIdx;
        private bool[] worldBlocked;

        public World(int width, int height)
            : this(width, height, 1)
        {
        }

        public World(int width, int height, int depth)
        {
            // Pads each axis by 2: width 10, height 8 and depth 1 give sx 12, sy 10 and sz 3.
            sx = width + 2;
            sy = height + 2;
            sz = depth + 2;
            // Flat index of padded cell (1,1,1), which is public (0,0,0); with sx 12 and sy 10 it
            // is 1 + 11 * 12 = 133.
            offsetIdx = 1 + (1 + 1 * sy) * sx;

            worldBlocked = new bool[sx * sy * sz];


            // The three loop pairs mark both faces on each axis as blocked using raw padded
            // indices, leaving only the interior free. With depth 1 the single free layer is
            // public z 0.
            for (int x = 0; x < sx; x++)
                for (int y = 0; y < sy; y++)
                {
                    MarkPositionEx(new Point3D(x, y, 0), true);
                    MarkPositionEx(new Point3D(x, y, sz - 1), true);
                }

            for (int y = 0; y < sy; y++)
                for (int z = 0; z < sz; z++)
                {
                    MarkPositionEx(new Point3D(0, y, z), true);
                    MarkPositionEx(new Point3D(sx - 1, y, z), true);
                }

            for (int z = 0; z < sz; z++)
                for (int x = 0; x < sx; x++)
                {
                    MarkPositionEx(new Point3D(x, 0, z), true);
                    MarkPositionEx(new Point3D(x, sy - 1, z), true);
                }
        }

        public int Left { get { return 0; } }
        /// <summary>
        /// Right, Top and Back return the width, height and depth passed in.
        /// </summary>
        public int Right { get { return sx - 2; } }
        public int Bottom { get { return 0; } }
        public int Top { get { return sy - 2; } }
        public int Front { get { return 0; } }
        public int Back { get { return sz - 2; } }

        public void MarkPosition(Point3D position, bool value)
        {
            // Shifts public coordinates by offsetIdx into the padded array, so x -1 lands on the
            // blocked border.
            worldBlocked[offsetIdx + position.X + (position.Y + position.Z * sy) * sx] = value;
        }

        private void MarkPositionEx(Point3D position, bool value)
        {
            // Uses raw padded coordinates; only the constructor calls it, to build the border.
            worldBlocked[position.X + (position.Y + position.Z * sy) * sx] = value;
        }

        /// <summary>
        /// Uses the same shifted index as MarkPosition. A cell one step outside the area needs no
        /// range check because its border cell is blocked.
        /// </summary>
        public bool PositionIsFree(Point3D position)
        {
            // slowish because of offsetIdx

            return !worldBlocked[offsetIdx + position.X + (position.Y + position.Z * sy) * sx];
        }
    }

    /// <summary>
    /// A priority queue kept as a singly linked list sorted by ascending cost and chained through
    /// SearchNode.nextListElem. Adding walks the list, and extracting takes the head.
    /// </summary>
    public class MinHeap  // used as priority queue
    {
        public bool HasNext()
        {
            return listHead != null;
        }

        public void Add(SearchNode item)
        {
            if (listHead == null)
            {
                listHead = item;
                return;
            }

            // A tie with the head goes in front, and the loop below stops at the first node whose
            // cost is not lower. A new node therefore precedes existing nodes of equal cost.
            if (item.cost <= listHead.cost)
            {
                item.nextListElem = listHead;
                listHead = item;
            }
            else
            {
                SearchNode prev = listHead;

                while (prev.nextListElem != null && prev.nextListElem.cost < item.cost)
                {
                    prev = prev.nextListElem;
                }

                item.nextListElem = prev.nextListElem;
                prev.nextListElem = item;
            }
            return;
        }

        /// <summary>
        /// Callers check HasNext first: on an empty list listHead is null and this throws.
        /// </summary>
        public SearchNode ExtractFirst()
        {
            SearchNode result = listHead;

            listHead = listHead.nextListElem;

            return result;
        }

        private SearchNode listHead;
    }

    public static class PathFinder
    {
        private class Surr
        {
            public Point3D Point;
            public int Cost;

            public Surr(int x, int y, int z)
            {
                Point = new Point3D(x, y, z);
                // A neighbour's cost is its squared length, 1 for each of the four orthogonal
                // steps used here.
                Cost = x * x + y * y + z * z;
            }
        };

        /// <summary>
        /// Four orthogonal moves in the x-y plane, with no diagonals and no z moves.
        /// </summary>
        private static Surr[] surrounding = new Surr[]
        {
            new Surr(0, -1, 0),
            new Surr(1, 0, 0),
            new Surr(0, 1, 0),
            new Surr(-1, 0, 0),
        };

        /// <summary>
        /// Searches from end back to start, so the returned node sits at start and following next
        /// leads step by step to end. Returns null when no route exists.
        /// </summary>
        public static SearchNode FindPath(World world, Point3D start, Point3D end)
        {
            return FindPathReversed(world, end, start);

            // reversal lets the last found SearchNode be used directly as a path from start to end
        }

        private static SearchNode FindPathReversed(World world, Point3D start, Point3D end)
        {
            var root = new SearchNode(start, 0, 0, null);
            var closedSet = new MinHeap();
            closedSet.Add(root);

            int sx = world.Right; // width
            int sy = world.Top; // height
            int sz = world.Back; // depth

            // Visited flags indexed with public coordinates, sized width by height by depth.
            var seen = new bool[sx * sy * sz];

            seen[start.X + (start.Y + start.Z * sy) * sx] = true;

            while (closedSet.HasNext())
            {
                SearchNode current = closedSet.ExtractFirst();
                // Stops once the current cell is within squared distance 3 of the target, which in
                // the z 0 plane means the target itself or a cell next to it, diagonals included.
                // The target is appended without a PositionIsFree check, so an occupied target can
                // still be reached.
                if (current.position.GetDistanceSquared(end) <= 3)
                {
                    return new SearchNode(end, current.pathCost + 1, current.cost + 1, current);
                }
                for (int i = 0; i < surrounding.Length; i++)
                {
                    Surr next = surrounding[i];
                    Point3D newPos = new Point3D(current.position, next.Point);
                    int newPosIdx = newPos.X + (newPos.Y + newPos.Z * sy) * sx;
                    // A cell is queued at most once because seen is set on enqueue, not on
                    // extraction. A cell first reached by a longer route keeps that route.
                    if (world.PositionIsFree(newPos))
                        if (seen[newPosIdx] == false)
                        {
                            seen[newPosIdx] = true;
                            int pathCost = current.pathCost + next.Cost;
                            // Priority is steps so far plus squared distance to the target. At
                            // pathCost 2, stepping to (4,3) with target (6,3) gives pathCost 3 and
                            // cost 3 + 4 = 7.
                            int cost = pathCost + newPos.GetDistanceSquared(end);
                            var newSearchNode = new SearchNode(newPos, cost, pathCost, current);
                            closedSet.Add(newSearchNode);
                        }
                }
            }

            // target not found

            return null;
        }
    }

    /// <summary>
    /// Serves as both a path node and a queue entry: next points back toward the search root, and
    /// nextListElem is used only as the MinHeap link.
    /// </summary>
    public class SearchNode
    {
        public Point3D position;

        /// <summary>
        /// cost is the queue priority, and pathCost counts steps from the root.
        /// </summary>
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
