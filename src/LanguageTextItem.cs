/*
 * Rewrites a Text in the current language. Its original inspector text is the key passed to
 * LanguageManager.Get, and formats fills the {0}-style slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageTextItem : LanguageItem
{
    Text text;
    string source;      // 保存原始数据（数据ID）
    public string[] formats;  // 格式化数据（替换：{0}、{1}等）

    protected new void Awake()
    {
        base.Awake();

        text = GetComponent<Text>();
        // The text is captured before any Refresh overwrites it, so later refreshes still look up
        // the original key.
        source = text.text;

        // Escaped "\n" sequences entered as data become real line breaks, once, at Awake.
        for (int i = 0; i < formats.Length; i++)
            formats[i] = formats[i].Replace("\\n", "\n");
    }

    public override void Refresh()
    {
        base.Refresh();

        if (formats != null && formats.Length > 0)
            text.text = string.Format(LanguageManager.Get(source), formats);
        else
            text.text = LanguageManager.Get(source);
    }
}
