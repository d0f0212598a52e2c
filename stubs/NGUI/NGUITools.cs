// Stand-in for the NGUI plug-in, written from the project's callers (not NGUI's code): NGUITools, NGUIText, Localization.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUITools
{
    public static float soundVolume { get; set; } = 1f;

    /// <summary>Plays the clip on the listener's object; null when there is no clip or the sound is off.</summary>
    public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f); }
    public static AudioSource PlaySound(AudioClip clip, float volume)
    {
        if (clip == null || volume * soundVolume < 0.01f) return null;
        GameObject host = null;
        foreach (GameObject g in Host.AllObjects(false)) if (g.GetComponents<AudioListener>().Length > 0) { host = g; break; }
        if (host == null) { Camera main = Camera.main; host = main != null ? main.gameObject : UICamera.mainCamera.gameObject; }
        AudioSource[] have = host.GetComponents<AudioSource>();
        AudioSource source = have.Length > 0 ? have[0] : host.AddComponent<AudioSource>();
        source.PlayOneShot(clip, volume * soundVolume);
        return source;
    }

    public static GameObject AddChild(GameObject parent)
    {
        var go = new GameObject();
        if (parent != null)
            go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        UISprite s = AddChild<UISprite>(go);
        s.atlas = atlas;
        s.spriteName = spriteName;
        return s;
    }

    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null) return null;
        BoxCollider[] have = go.GetComponents<BoxCollider>();
        BoxCollider box = have.Length > 0 ? have[0] : go.AddComponent<BoxCollider>();
        UIWidget[] w = go.GetComponents<UIWidget>();
        if (w.Length > 0) box.size = new Vector3(w[0].width, w[0].height, 0f);
        return box;
    }

    /// <summary>Sends the message to every active object of the scene.</summary>
    public static void Broadcast(string funcName) { Broadcast(funcName, null); }
    public static void Broadcast(string funcName, object param)
    {
        foreach (GameObject g in Host.AllObjects(false))
            if (g != null) g.SendMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
    }

    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

    static readonly Regex symbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[biusc]|/?sub|/?sup|url=[^\]]*|/url)\]");
    /// <summary>The text without NGUI's markup ([rrggbb], [-], [b] ...).</summary>
    public static string StripSymbols(string text) { return text == null ? null : symbols.Replace(text, ""); }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            T[] have = t.gameObject.GetComponents<T>();
            if (have.Length > 0) return have[0];
        }
        return null;
    }

}

public static class NGUIText
{
    public static int fontSize = 16;

    /// <summary>Width: half the font size for a narrow character, the full size for a wide one (CJK); height: lines x font size.</summary>
    public static Vector2 CalculatePrintedSize(string text) { return CalculatePrintedSize(text, fontSize); }
    internal static Vector2 CalculatePrintedSize(string text, int size)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        string[] lines = NGUITools.StripSymbols(text).Split('\n');
        float w = 0f;
        foreach (string line in lines)
        {
            float lw = 0f;
            foreach (char c in line) lw += c < 0x1100 || (c >= 0xFF61 && c <= 0xFFDC) ? size * 0.5f : size;
            if (lw > w) w = lw;
        }
        return new Vector2(w, lines.Length * size);
    }
}

/// <summary>The texts of each language: the text asset "Localization" of Resources, lines "key,text in the first
/// language,text in the second ...", the first line naming the languages ("KEY,Chinese,English").</summary>
public static class Localization
{
    static string[] mLanguages;
    static readonly Dictionary<string, string[]> mTexts = new Dictionary<string, string[]>();
    static int mIndex;

    public static string[] knownLanguages { get { Load(); return mLanguages; } }

    /// <summary>Choosing a known language tells every object (OnLocalize) to show its texts again.</summary>
    public static string language
    {
        get { Load(); return mLanguages == null ? null : mLanguages[mIndex]; }
        set
        {
            Load();
            int i = mLanguages == null ? -1 : System.Array.IndexOf(mLanguages, value);
            if (i < 0 || i == mIndex) return;
            mIndex = i;
            NGUITools.Broadcast("OnLocalize");
        }
    }

    /// <summary>The key's text in the language; the key itself when it has none.</summary>
    public static string Get(string key)
    {
        Load();
        string[] texts;
        return key != null && mTexts.TryGetValue(key, out texts) && mIndex < texts.Length ? texts[mIndex] : key;
    }

    static void Load()
    {
        if (mLanguages != null) return;
        TextAsset asset = Resources.Load("Localization") as TextAsset;
        if (asset == null) return;
        string[] lines = asset.text.Replace("\r", "").Split('\n');
        mLanguages = lines[0].Split(',').Skip(1).ToArray();
        foreach (string line in lines.Skip(1))
        {
            string[] cells = line.Split(',');
            if (cells.Length > 1) mTexts[cells[0]] = cells.Skip(1).ToArray();
        }
    }
}
