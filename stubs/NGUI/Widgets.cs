// Stand-in for the NGUI plug-in, written from the project's callers (not NGUI's code): widgets keep their values.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    int mWidth = 100, mHeight = 100;
    public Color color { get; set; } = Color.white;
    public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
    public int depth { get; set; }
    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }
    public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; }
    /// <summary>
    /// Does nothing here; NGUI's version rounds the widget's local position to whole pixels.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

/// <summary>Shows the Localization text of its key on the object's label, again at each change of language.</summary>
public class UILocalize : MonoBehaviour
{
    public string key;

    void Start() { OnLocalize(); }

    /// <summary>
    /// Only a label is set, and an empty key is looked up as it is; NGUI then takes the label's
    /// text as the key, and it also sets a sprite's name.
    /// </summary>
    void OnLocalize()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null) label.text = Localization.Get(key);
    }
}

public class UILabel : UIWidget
{
    string mText = "";
    public UILabel() { width = 200; height = 20; }
    public string text { get { return mText; } set { mText = value ?? ""; } }
    public int fontSize { get; set; } = 16;
    public Vector2 printedSize { get { return NGUIText.CalculatePrintedSize(mText, fontSize); } }
}

public class UISprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled }
    protected Type mType = Type.Simple;
    public Type type { get { return mType; } set { mType = value; } }
    public UIAtlas atlas { get; set; }
    public string spriteName { get; set; } = "";
    public override void MakePixelPerfect()
    {
        UISpriteData d = atlas != null ? atlas.GetSprite(spriteName) : null;
        // Any sprite type takes the atlas size here; NGUI leaves tiled sprites and sliced ones
        // with a border as they are, and adds padding.
        if (d != null && d.width > 0 && d.height > 0) SetDimensions(d.width, d.height);
    }
}

public class UISpriteData
{
    public string name = "";
    public int x, y, width, height;
}

public class UIAtlas : MonoBehaviour
{
    List<UISpriteData> mSprites = new List<UISpriteData>();
    public List<UISpriteData> spriteList { get { return mSprites; } set { mSprites = value ?? new List<UISpriteData>(); } }
    public UISpriteData GetSprite(string name) { return mSprites.Find(s => s.name == name); }
}

public class UIPanel : MonoBehaviour
{
    static readonly List<UIPanel> panels = new List<UIPanel>();
    public int depth { get; set; }
    public float alpha { get; set; } = 1f;
    public Vector4 clipRange { get; set; }
    public static int nextUnusedDepth
    {
        get { int d = int.MinValue; foreach (UIPanel p in panels) if (p.depth > d) d = p.depth; return d == int.MinValue ? 0 : d + 1; }
    }
    void OnEnable() { panels.Add(this); }
    void OnDisable() { panels.Remove(this); }
}

public class UIRoot : MonoBehaviour
{
    public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }
    static readonly List<UIRoot> roots = new List<UIRoot>();
    /// <summary>The roots of the scene; a scene always has one, so an empty scene is given a placeholder "UI Root".</summary>
    public static List<UIRoot> list
    {
        get
        {
            if (roots.Count == 0) Host.Placeholder("UI Root").GetComponent<UIRoot>();
            return roots;
        }
    }
    public Scaling scalingStyle = Scaling.PixelPerfect;
    public int manualHeight = 720;
    void OnEnable() { roots.Add(this); }
    void OnDisable() { roots.Remove(this); }
}

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }
    public Camera uiCamera { get; set; }
    public Side side = Side.Center;
    public bool runOnlyOnce = true;
}

public class UIScrollBar : MonoBehaviour
{
    public float value { get; set; }
}

public class UISpriteAnimation : MonoBehaviour { }
