using System.Collections.Generic;
using LitJson;
using RC;
using UnityEngine;

/// <summary>
/// The game's texts and dialog sequences, read from Resources/Strings.json: "languages" (the
/// first is the starting language), "texts" (language -> rc_string name -> text) and "dialogs"
/// (sequence id -> lines of speaker and rc_string name).
/// </summary>
public class StringManager : Singleton<StringManager>
{
    private JsonData _data;

    private string _currentLanguage;

    private void Awake()
    {
        _data = JsonMapper.ToObject(Resources.Load<TextAsset>("Strings").text);
        _currentLanguage = (string)_data["languages"][0];
    }

    public string GetCurrentLanguage()
    {
        return _currentLanguage;
    }

    public void SetLanguage(string language)
    {
        _currentLanguage = language;
    }

    public List<string> GetLanguages()
    {
        List<string> languages = new List<string>();
        JsonData list = _data["languages"];
        for (int i = 0; i < list.Count; i++)
        {
            languages.Add((string)list[i]);
        }
        return languages;
    }

    /// <summary>
    /// The text in the current language, or the rc_string's name when the file has none.
    /// </summary>
    public string GetText(rc_string text)
    {
        string name = text.ToString();
        JsonData texts = _data["texts"][_currentLanguage];
        if (!texts.ContainsKey(name))
        {
            return name;
        }
        return (string)texts[name];
    }

    /// <summary>
    /// A new sequence built from the file each call, or null when the id is unknown.
    /// </summary>
    public DialogSequence GetDialogSequence(string id)
    {
        JsonData sequences = _data["dialogs"];
        if (id == null || !sequences.ContainsKey(id))
        {
            return null;
        }
        JsonData lines = sequences[id];
        List<Dialog> dialogs = new List<Dialog>();
        for (int i = 0; i < lines.Count; i++)
        {
            rc_string line = (rc_string)System.Enum.Parse(typeof(rc_string), (string)lines[i]["line"]);
            dialogs.Add(new Dialog((string)lines[i]["speaker"], line));
        }
        return new DialogSequence(id, dialogs);
    }
}
