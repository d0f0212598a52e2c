/*
 * Loads scenes by name and records whether the last switch went through LoadScenes. LoadScenes
 * calls LoadAppScenes, which clears the flag, and only then sets it, so the order matters;
 * BackScenes leaves it cleared.
 */
using UnityEngine;

/// <summary>
/// 按名字切换场景
/// </summary>
public static class SceneManager
{
    /// <summary>
    /// 最近一次切换是否经由 LoadScenes (第三方登录这样进 Connecting)
    /// </summary>
    public static bool ByLoadScenes { get; private set; }

    public static void LoadAppScenes(string name)
    {
        ByLoadScenes = false;
        DebugManager.Log("LoadAppScenes: {0} -> {1}", Application.loadedLevelName, name);
        Application.LoadLevel(name);
    }

    public static void LoadScenes(string name)
    {
        LoadAppScenes(name);
        ByLoadScenes = true;
    }

    /// <summary>
    /// 回到 GlobalData.LastScenes
    /// </summary>
    public static void BackScenes()
    {
        LoadAppScenes(GlobalData.LastScenes);
    }
}
