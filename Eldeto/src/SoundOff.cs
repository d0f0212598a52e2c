/*
 * At start, applies the saved music setting to AudioManager as volume 1 or 0. A click opens the
 * settings box, which is held statically so that only one exists until it is destroyed.
 */
using UnityEngine;

public class SoundOff : MonoBehaviour
{
	static GameObject setBox;

	void Start()
	{
        AudioManager.Instance().SetVolume(Settings.getBoolToInt(Settings.IsMusicOn()));
	}

	void OnClick ()
	{
		if (setBox == null) {
			
			setBox = Instantiate (Util.loadPrefab ("Prefabs/playing/settingBox")) as GameObject;
			// The prefab's local position is saved first and restored after reparenting to the
			// root.
			Vector3 oldPostion = setBox.transform.localPosition;
			setBox.transform.parent = base.transform.root.transform;
			setBox.transform.localScale = new Vector3 (1, 1, 1);
			setBox.transform.localPosition = oldPostion;
		} 
	}
}
