using UnityEngine;

/// <summary>
/// Attaching this script to any object that has a collider and an UIButton will make that button clickable with the specified key.
/// </summary>

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
	public KeyCode keyCode;
	void Update()
	{
		// If the input is not focused, check the hotkeys
		if (!UICamera.inputHasFocus)
   		{
			// KeyCode.None disables the binding.
			if (keyCode == KeyCode.None) return;

			if (Input.GetKeyDown(keyCode))
			{
				SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			}

			if (Input.GetKeyUp(keyCode))
			{
				SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				// OnClick follows the release, as with a mouse click.
				SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
