/*
 * Singleton that resolves text keys through languageConfig for the selected language. The language
 * starts as the device's system language. ChangeLanguage replaces it and raises
 * EventLanguageChange so subscribed texts refresh.
 */
using UnityEngine;

public class LocalizationManager : MonoSingleton<LocalizationManager>
{
    /// <summary>
    /// 语言配置
    /// </summary>
    public LanguageConfig languageConfig;
    /// <summary>
    /// 语言种类
    /// </summary>
    public SystemLanguage language;
    public bool isEnglish;
    
    public override void Awake()
    {
        language = Application.systemLanguage;
        base.Awake();
    }
    /// <summary>
    /// 获取语言结果
    /// </summary>
    /// <param name="key">Key.</param>
    public string GetString(string key)
    {
        Debug.Log(key);
        Debug.Log(language);
        return languageConfig.GetString(key, language);
    }

    public void ChangeLanguage(SystemLanguage _language)
    {
        language = _language;
        MonoSingleton<EventManager>.Instance.TriggerEvent(EventKey.EventLanguageChange);
    }
}
