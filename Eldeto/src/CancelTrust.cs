using UnityEngine;

/// <summary>
/// 取消托管
/// </summary>
public class CancelTrust : MonoBehaviour
{
    void OnClick()
    {
        // Zero turns managed play off; ClickRobotBtn sends 1 to turn it on.
        GameModule.Singleton.SendSetTrust(0);
    }
}
