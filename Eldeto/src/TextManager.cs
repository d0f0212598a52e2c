/*
 * Serves interface text from key=value files under Resources. Each file path is read once into a
 * table and cached, and later lookups use only that table. A missing key returns the key itself,
 * so callers always get a string.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面文字: Resources/Text/*.txt 中 "key=value" 的行 (值里 \n 为换行)
/// </summary>
public static class TextManager
{
    private const string DEFAULT_PATH = "Text/string";
    private static readonly Dictionary<string, Dictionary<string, string>> texts = new Dictionary<string, Dictionary<string, string>>();

    private static Dictionary<string, string> load(string path)
    {
        Dictionary<string, string> table;
        // A missing asset is also cached as an empty table, so it is not loaded again.
        if (texts.TryGetValue(path, out table))
            return table;
        table = new Dictionary<string, string>();
        TextAsset asset = Resources.Load(path) as TextAsset;
        if (asset != null)
        {
            // Splitting on '\n' and trimming '\r' below handles both LF and CRLF files.
            foreach (string line in asset.text.Split('\n'))
            {
                int eq = line.IndexOf('=');
                // A line is used only if its key is non-empty and it does not start with '#'. A
                // later duplicate key overwrites an earlier one. The key is trimmed but the value
                // keeps its leading spaces: "title = A\nB" gives key "title" and value " A" plus a
                // newline plus "B".
                if (eq > 0 && !line.StartsWith("#"))
                    table[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).TrimEnd('\r').Replace("\\n", "\n");
            }
        }
        texts[path] = table;
        return table;
    }

    /// <summary>
    /// path 文件里 key 的文字; 没有时为 key 本身
    /// </summary>
    public static string GetLanguageText(string path, string key)
    {
        string text;
        return load(path).TryGetValue(key, out text) ? text : key;
    }

    public static string Get(string key)
    {
        return GetLanguageText(DEFAULT_PATH, key);
    }

    /// <summary>
    /// This and the next overload pass straight through to Get and GetLanguageText.
    /// </summary>
    public static string LoadText(string key)
    {
        return Get(key);
    }

    public static string LoadText(string path, string key)
    {
        return GetLanguageText(path, key);
    }
}
