/// <summary>
/// 场景名
/// </summary>
public enum SceneType
{
    /// <summary>
    /// Each member names a scene; keep spellings identical to the scene names.
    /// </summary>
    Start,
    Connecting,
    Register,
    UserCenter,
}
