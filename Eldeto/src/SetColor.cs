/*
 * Looks up named colours in the Text/color table and converts them to Unity colours. Each result
 * is cached by name, so the table is read and parsed only on a name's first request. Text that is
 * not 6 or 8 hex digits gives white.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 界面颜色配置: Text/color 中 "名字=RRGGBB[AA]"
/// </summary>
public static class SetColor
{
    const string COLOR_PATH = "Text/color";
    static Dictionary<string, Color> mColors = new Dictionary<string, Color>();

    public static Color GetColor(string name)
    {
        Color c;
        if (!mColors.TryGetValue(name, out c))
        {
            c = Parse(TextManager.GetLanguageText(COLOR_PATH, name));
            mColors[name] = c;
        }
        return c;
    }

    static Color Parse(string hex)
    {
        uint v;
        // Null becomes empty, which fails the length check and gives white. Spaces and a leading
        // '#' are removed first, so " #FF8000" parses.
        hex = hex == null ? string.Empty : hex.Trim().TrimStart('#');
        if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, null, out v))
        {
            return Color.white;
        }
        if (hex.Length == 6)
        {
            // Six digits have no alpha byte, so the value is shifted up one byte and gets full
            // alpha: FF8000 becomes 0xFF8000FF.
            v = (v << 8) | 0xff;
        }
        // Each byte is scaled to the range 0..1, so 0xFF8000FF gives (1, 0.502, 0, 1).
        return new Color((v >> 24) / 255f, ((v >> 16) & 0xff) / 255f, ((v >> 8) & 0xff) / 255f, (v & 0xff) / 255f);
    }
}
