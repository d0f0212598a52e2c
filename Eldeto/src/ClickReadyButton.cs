/*
 * On click, broadcasts DisappearReadyButton to all NGUI listeners.
 */
using UnityEngine;
/// <summary>
/// 隐藏ready的广播事件
/// </summary>
public class ClickReadyButton : MonoBehaviour
{
    void OnClick()
    {
        NGUITools.Broadcast("DisappearReadyButton");
    }
}
