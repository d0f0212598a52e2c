using UnityEngine;

/// <summary>
/// 按名字切换场景
/// </summary>
public static class SceneManager
{
    public static void LoadAppScenes(string name)
    {
        DebugManager.Log("LoadAppScenes: {0} -> {1}", Application.loadedLevelName, name);
        Application.LoadLevel(name);
    }

    public static void LoadScenes(string name)
    {
        LoadAppScenes(name);
    }

    /// <summary>
    /// 回到 GlobalData.LastScenes
    /// </summary>
    public static void BackScenes()
    {
        LoadAppScenes(GlobalData.LastScenes);
    }
}
