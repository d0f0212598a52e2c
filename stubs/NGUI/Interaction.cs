// Stand-in for the NGUI plug-in, written from the project's callers (not NGUI's code): buttons, toggles, inputs, events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;
    public MonoBehaviour target;
    public string methodName;
    public bool oneShot;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    /// <summary>Calls the delegate, or the target's method of that name (an IEnumerator one runs as a coroutine).</summary>
    public bool Execute()
    {
        if (mCallback != null) { mCallback(); return true; }
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        for (System.Type t = target.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            if (m == null) continue;
            object r;
            try { r = m.Invoke(target, null); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            if (r is IEnumerator e2) target.StartCoroutine(e2);
            return true;
        }
        Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName + "()");
        return false;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
        {
            if (d == null) continue;
            try { d.Execute(); }
            catch (Exception e) { Debug.LogException(e); }
            if (d.oneShot) list.Remove(d);
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        EventDelegate d = list.Find(x => x.mCallback == callback);
        if (d != null) return d;
        d = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(d);
        return d;
    }
    public static void Add(List<EventDelegate> list, EventDelegate ev) { if (list != null && ev != null && !list.Contains(ev)) list.Add(ev); }
    public static void Set(List<EventDelegate> list, Callback callback) { if (list == null) return; list.Clear(); list.Add(new EventDelegate(callback)); }
    public static void Set(List<EventDelegate> list, EventDelegate ev) { if (list == null) return; list.Clear(); list.Add(ev); }
    public static bool Remove(List<EventDelegate> list, Callback callback) { return list != null && list.RemoveAll(x => x.mCallback == callback) > 0; }
}

/// <summary>
/// Unlike NGUI's UIButton, which switches to hoverSprite and pressedSprite and tints its colours on
/// hover and press, this stub only stores those two sprites and changes sprites only through
/// normalSprite and isEnabled.
/// </summary>
public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    string mNormal = "";

    /// <summary>A disabled button does not take taps (its collider is off).</summary>
    public bool isEnabled
    {
        get { Collider c = collider; return enabled && (c == null || c.enabled); }
        set
        {
            Collider c = collider;
            if (c != null) c.enabled = value; else enabled = value;
            SetSprite(value ? mNormal : (string.IsNullOrEmpty(disabledSprite) ? mNormal : disabledSprite));
        }
    }
    public string normalSprite { get { return mNormal; } set { mNormal = value; SetSprite(value); } }
    public string hoverSprite { get; set; }
    public string pressedSprite { get; set; }
    public string disabledSprite { get; set; }

    void SetSprite(string sprite)
    {
        if (string.IsNullOrEmpty(sprite)) return;
        foreach (UISprite s in GetComponents<UISprite>()) s.spriteName = sprite;
    }

    void OnClick()
    {
        if (!isEnabled) return;
        UIButton prev = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = prev;
    }
}

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite, hoverSprite, pressedSprite, disabledSprite;

    public bool isEnabled
    {
        get { Collider c = collider; return enabled && (c == null || c.enabled); }
        set { Collider c = collider; if (c != null) c.enabled = value; else enabled = value; Show(value ? normalSprite : disabledSprite); }
    }
    void Show(string sprite) { if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite; }
    void OnEnable() { Show(normalSprite); }
    void OnPress(bool pressed) { if (isEnabled) Show(pressed ? pressedSprite : normalSprite); }
}

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mValue, mStarted;

    /// <summary>Setting a new value fires onChange (with current = this); a toggle in a group turns the others of it off.</summary>
    public bool value
    {
        get { return mStarted ? mValue : startsActive; }
        set
        {
            if (!mStarted) { mStarted = true; mValue = startsActive; }
            if (mValue == value) return;
            mValue = value;
            if (value && group != 0)
                foreach (GameObject g in Host.AllObjects(true))
                    foreach (UIToggle t in g.GetComponents<UIToggle>())
                        if (t != this && t.group == group && t.value) t.value = false;
            UIToggle prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }
    void Start() { if (!mStarted) { mStarted = true; mValue = startsActive; } }
    void OnClick() { if (enabled && !(group != 0 && value)) value = !value; }
}

public class UIInput : MonoBehaviour
{
    public enum InputType { Standard, AutoCorrect, Password }
    public static UIInput current;
    public UILabel label;
    public InputType inputType = InputType.Standard;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mValue = "";
    string mDefault;

    /// <summary>Setting a new value updates the label and fires onChange (with current = this).</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (mValue == value) return;
            mValue = value;
            UpdateLabel();
            UIInput prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }
    [Obsolete("Use UIInput.value instead")] public string text { get { return value; } set { this.value = value; } }

    void Awake() { if (mDefault == null && label != null) mDefault = label.text; }

    void UpdateLabel()
    {
        if (label == null) return;
        if (mValue.Length == 0) label.text = mDefault ?? "";
        else label.text = inputType == InputType.Password ? new string('*', mValue.Length) : mValue;
    }
}

/// <summary>
/// In NGUI, tapping a popup list opens its menu of items; this stub has no tap handling, so its
/// value changes only when code sets it.
/// </summary>
public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mValue;

    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            UIPopupList prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }
}

/// <summary>
/// NGUI's UIEventListener also offers onPress, onHover, onSelect, onDrag and more; this stub has
/// onClick only.
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener[] have = go.GetComponents<UIEventListener>();
        return have.Length > 0 ? have[0] : go.AddComponent<UIEventListener>();
    }

    void OnClick() { if (onClick != null) onClick(gameObject); }
}

/// <summary>Sends functionName to target (or its own object), passing the button's GameObject, when tapped.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target { get; set; }
    public string functionName;

    /// <summary>
    /// NGUI's UIButtonMessage can fire on press, release, hover or double click, as its trigger
    /// chooses; this stub sends only on click.
    /// </summary>
    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        GameObject t = target != null ? target : gameObject;
        t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
