// Stand-in for the NGUI plug-in, written from the project's callers (not NGUI's code): UICamera passes taps on.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
    }

    static readonly List<UICamera> cameras = new List<UICamera>();
    static GameObject mSelected;

    public static MouseOrTouch currentTouch;
    public static Camera currentCamera;

    /// <summary>The camera of the first UICamera; a scene always has one, so an empty scene is given "UI Root/Camera".</summary>
    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera c in cameras)
                if (c != null && c.enabled) { Camera[] cam = c.GetComponents<Camera>(); if (cam.Length > 0) return cam[0]; }
            GameObject go = Host.Placeholder("UI Root/Camera");
            if (go.GetComponents<UICamera>().Length == 0) go.AddComponent<UICamera>();
            return go.GetComponent<Camera>();
        }
    }

    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = value;
            if (old != null) old.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
            if (value != null) value.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static bool inputHasFocus { get { return mSelected != null && mSelected.activeInHierarchy && mSelected.GetComponents<UIInput>().Length > 0; } }

    /// <summary>A player's tap on the object: selects it and sends OnPress(true), OnPress(false), OnClick.
    /// False (and nothing sent) when the object is missing, inactive, or its collider or button is disabled.</summary>
    public static bool Tap(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        foreach (Collider c in go.GetComponents<Collider>()) if (!c.enabled) return false;
        foreach (UIButton b in go.GetComponents<UIButton>()) if (!b.isEnabled) return false;
        foreach (UIImageButton b in go.GetComponents<UIImageButton>()) if (!b.isEnabled) return false;
        currentCamera = mainCamera;
        currentTouch = new MouseOrTouch { pos = go.transform.position };
        selectedObject = go;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        currentTouch = null;
        return true;
    }

    void Awake() { if (GetComponents<Camera>().Length == 0) gameObject.AddComponent<Camera>(); }
    void OnEnable() { cameras.Add(this); }
    void OnDisable() { cameras.Remove(this); }
}
