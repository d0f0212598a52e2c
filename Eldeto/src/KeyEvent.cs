/*
 * Sends key releases to registered objects: the first Regist creates one persistent host object,
 * and its Update runs every frame. Each frame drops entries whose object was destroyed, then walks
 * from the newest registration back, calling the handler for each released key on an active object
 * until one returns true.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按键事件: 按键抬起时交给最后登记、还在的对象处理
/// </summary>
public class KeyEvent : MonoBehaviour
{
    public delegate bool KeyHandle();

    public class ObjectKeyEvent
    {
        public GameObject obj;
        public KeyCode code;
        public KeyHandle handle;

        public ObjectKeyEvent() { }

        public ObjectKeyEvent(GameObject obj, KeyCode code, KeyHandle handle)
        {
            this.obj = obj;
            this.code = code;
            this.handle = handle;
        }
    }

    private static readonly List<ObjectKeyEvent> events = new List<ObjectKeyEvent>();
    private static KeyEvent instance;

    public static void Regist(ObjectKeyEvent e)
    {
        if (instance == null)
        {
            GameObject go = new GameObject("KeyEvent");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<KeyEvent>();
        }
        events.Add(e);
    }

    void Update()
    {
        events.RemoveAll(e => e.obj == null);
        for (int i = events.Count - 1; i >= 0; i--)
        {
            ObjectKeyEvent e = events[i];
            // e.obj is not null here because of the RemoveAll above; a handler that returns false
            // lets older registrations for the same key run too.
            if (Input.GetKeyUp(e.code) && e.obj.activeInHierarchy && e.handle())
                break;
        }
    }
}
