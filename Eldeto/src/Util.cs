/*
 * Loads prefabs from Resources and keeps scene numbers in static fields for later return.
 */
using UnityEngine;

/// <summary>
/// 工具
/// </summary>
public static class Util
{
    // 离开前所在的场景号
    public static int LastLevel;
    /// <summary>
    /// The scene number from before entering a room, kept apart from LastLevel.
    /// </summary>
    public static int LastLevelEnterRoom;

    public static GameObject loadPrefab(string path)
    {
        // Gives null when the path is missing or the asset is not a GameObject.
        return Resources.Load(path, typeof(GameObject)) as GameObject;
    }

    public static void saveLastLevel(int level)
    {
        LastLevel = level;
    }

    public static void saveLastLevelEnterRoom(int level)
    {
        LastLevelEnterRoom = level;
    }
}
