/// <summary>
/// Indices into LevelData.playerPrefabs.
/// </summary>
public enum PLAYER
{
    ENTITY = 0,
    AWAKE = 14,
    HOLDER = 16
}

/// <summary>
/// Indices into LevelData.levelPrefabs for the fifteen 2x2 neighbour patterns of a wall tile.
/// </summary>
public enum tiles
{
    tVwall = 0,
    tLblwall = 1,
    bVwall = 2,
    lVwall = 3,
    quad2 = 4,
    quad3 = 5,
    quad4 = 6,
    quad5 = 7,
    quad1 = 8,
    bLRwall = 9,
    tRLwall = 10,
    lVtRwall = 11,
    bLlwall = 12,
    bVrwall = 13,
    full = 14
}

/// <summary>
/// Indices into GameData.inBoardPrefabs of the floating damage (red) and heal (green) numbers.
/// </summary>
public enum inboardamage
{
    dam1 = 4,
    heal1 = 5
}

/// <summary>
/// Monster.mobState values; int constants because mobState is an int.
/// </summary>
public static class eMobDirection
{
    public const int DOWN = 3;
}
