/*
 * Text component whose content may contain keys wrapped in '#'. Each key is replaced by its
 * localized string, and the text is rebuilt whenever the language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : Text
{
    /// <summary>
    /// The raw template, captured from text on the first refresh so later refreshes translate the
    /// keys again instead of the output.
    /// </summary>
    private string keyStr;

    protected override void OnEnable()
    {
        if (MonoSingleton<EventManager>.Instance != null)
        {
            MonoSingleton<EventManager>.Instance.AddEvent(EventKey.EventLanguageChange, RefreshText);
            RefreshText();
        }
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        if (MonoSingleton<EventManager>.Instance != null)
        {
            MonoSingleton<EventManager>.Instance.DelEvent(EventKey.EventLanguageChange, RefreshText);
        }
        base.OnDisable();
    }

    protected void RefreshText()
    {
        if (string.IsNullOrEmpty(keyStr))
        {
            keyStr = text;
        }
        string tempStr = keyStr;
        string value = string.Empty;
        string tempKey = "-1";

        // Example: "Hi #greet#!" becomes "Hi " + GetString("greet") + "!". An empty pair "##" does
        // not close key mode, so the following characters keep being read as a key, and an
        // unclosed key at the end is dropped.
        foreach (char ch in tempStr)
        {
            if (ch == '#' && tempKey == "-1")
            {
                //开始
                tempKey = string.Empty;
                continue;
            }
            else if (ch == '#' && tempKey != "-1")
            {
                //结束
                if (tempKey != string.Empty)
                {
                    value += MonoSingleton<LocalizationManager>.Instance.GetString(tempKey);
                    tempKey = "-1";
                }
            }
            else if (ch != '#' && tempKey != "-1")
            {
                //中间
                tempKey += ch;
            }
            else
            {
                //正常
                value += ch;
            }
        }
        text = value;
    }

    public void SetText(string str)
    {
        keyStr = str;
        RefreshText();
    }

}
