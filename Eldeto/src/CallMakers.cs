using UnityEngine;

/// <summary>
/// 叫主按钮
/// </summary>
public class CallMakers : MonoBehaviour
{
    private string cardColor;

    void Start()
    {

    }

    void OnClick()
    {
        string buttonTag = gameObject.tag;
        DebugManager.Log("call button tag " + buttonTag);
        // Buttons with an empty tag send nothing; otherwise the button itself goes out with
        // CallMain.
        if (!string.IsNullOrEmpty(buttonTag))
        {
            NGUITools.Broadcast("CallMain", gameObject);
        }
    }
}
