/*
 * Clears Register.isFromConnecting and returns to the room-choose scene when clicked.
 */
using UnityEngine;
public class RegisterBack : MonoBehaviour
{
	/// <summary>
	/// 退出账号编辑信息页面
	/// </summary>
    void OnClick()
    {
        Register.isFromConnecting = false;
        SceneManager.LoadAppScenes("RoomChoose");
    }
}
