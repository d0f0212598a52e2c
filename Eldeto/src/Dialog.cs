/*
 * Builds message boxes from the Dialog prefab and tracks every open one in a static list. Create
 * sets the message and shows or hides each button depending on whether its text is null. Each
 * shown button is wired to Close, which destroys the box and then invokes the callback with true
 * for ok and false for cancel. OnDestroy removes the box from the list, which is what CloseAll
 * walks when it destroys boxes without any callback. The static Show variants are presets over
 * Create.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对话框 (Prefabs/Dialog): 文字 Label_message, 按钮 Button_ok / Button_cancel; 点按钮关闭对话框并回调
/// </summary>
public class Dialog : MonoBehaviour
{
    public delegate void ClickDelegate(bool isOK);

    /// <summary>
    /// Entries are removed in OnDestroy rather than in Close, so the list stays correct however a
    /// box is destroyed.
    /// </summary>
    private static readonly List<Dialog> opened = new List<Dialog>();
    private ClickDelegate callback;

    /// <summary>
    /// 打开一个对话框; okText/cancelText 为 null 时没有那个按钮
    /// </summary>
    internal static Dialog Create(string msg, ClickDelegate cb, string okText, string cancelText)
    {
        GameObject go = Instantiate(Util.loadPrefab("Prefabs/Dialog")) as GameObject;
        go.name = "Dialog";
        Dialog dialog = go.AddComponent<Dialog>();
        dialog.callback = cb;
        go.transform.Find("Label_message").GetComponent<UILabel>().text = msg;
        dialog.setButton("Button_ok", okText, true);
        dialog.setButton("Button_cancel", cancelText, false);
        opened.Add(dialog);
        return dialog;
    }

    private void setButton(string path, string text, bool isOK)
    {
        GameObject button = transform.Find(path).gameObject;
        // A null text hides the button. An empty string keeps it visible with a blank label, which
        // the sprite-button variant below uses.
        button.SetActive(text != null);
        if (text == null)
            return;
        button.GetComponentInChildren<UILabel>().text = text;
        UIEventListener.Get(button).onClick = (go) => Close(isOK);
    }

    public void Close(bool isOK)
    {
        // Unity defers Destroy until the end of the frame, so the callback runs while the box
        // still exists and is still listed.
        Destroy(gameObject);
        if (callback != null)
            callback(isOK);
    }

    void OnDestroy()
    {
        opened.Remove(this);
    }

    /// <summary>
    /// 关闭所有打开的对话框 (不回调)
    /// </summary>
    internal static void CloseAll()
    {
        // Iterates a snapshot so removals from the list cannot disturb the loop. No callback fires
        // for boxes closed here.
        foreach (Dialog dialog in opened.ToArray())
            Destroy(dialog.gameObject);
    }

    /// <summary>
    /// single 为 true 时只有确定按钮, 否则有确定和取消
    /// </summary>
    public static void Show(string msg, ClickDelegate cb, bool single = true)
    {
        Create(msg, cb, "确 定", single ? null : "取 消");
    }

    /// <summary>
    /// closeOthers 为 true 时先关掉已打开的对话框
    /// </summary>
    public static void Show(string msg, ClickDelegate cb, bool single, bool closeOthers)
    {
        if (closeOthers)
            CloseAll();
        Show(msg, cb, single);
    }

    public static void Show(string msg, ClickDelegate cb, string okText, string cancelText)
    {
        Create(msg, cb, okText, cancelText);
    }

    /// <summary>
    /// 没有按钮的等待框, 由调用者关闭
    /// </summary>
    public static GameObject Show(string msg)
    {
        // With both texts null neither button is shown. The box only goes away through CloseAll or
        // by destroying the returned object.
        return Create(msg, null, null, null).gameObject;
    }

    /// <summary>
    /// 关掉等待框, 显示结果
    /// </summary>
    public static void showResult(string msg, ClickDelegate cb, bool success)
    {
        // Closes every open box, wait boxes included, before showing the single-button result.
        CloseAll();
        Show(msg, cb, true);
    }

    /// <summary>
    /// 带标题, 按钮用指定图片的对话框
    /// </summary>
    public static void show(string msg, ClickDelegate cb, string title, string okSprite, string cancelSprite, bool hasCancel)
    {
        // Empty strings keep the buttons active with blank labels so their sprites can carry the
        // wording. Passing null for cancel hides it when hasCancel is false.
        Dialog dialog = Create(msg, cb, "", hasCancel ? "" : null);
        if (title != null)
            dialog.transform.Find("Label_title").GetComponent<UILabel>().text = title;
        dialog.transform.Find("Button_ok").GetComponent<UISprite>().spriteName = okSprite;
        if (hasCancel)
            dialog.transform.Find("Button_cancel").GetComponent<UISprite>().spriteName = cancelSprite;
    }

    public static void ShowOnlyMessage(string msg)
    {
        Show(msg, null, true);
    }
}
