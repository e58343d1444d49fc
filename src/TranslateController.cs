/*
 * Keeps the chosen language and, on ChangeLanguage, rewrites the Text of every registered label:
 * GetString maps each entry's key to a localized string, which is then read in that language.
 * Other scripts reach it through the static Instance that Awake sets.
 */
using System.Collections.Generic;
using Assets.Internal;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rewrites the labels of the translate list in the chosen language.
/// </summary>
public class TranslateController : MonoBehaviour {
    public static TranslateController Instance;

    /// <summary> Each entry pairs a key with an object whose Text shows that string. </summary>
    public List<ObjectEntry> Entries = new List<ObjectEntry>();

    public Language CurrentLanguage { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void ChangeLanguage(Language language)
    {
        CurrentLanguage = language;
        foreach (var entry in Entries)
        {
            // Every entry's object needs a Text component, since the GetComponent result is used
            // unchecked; entries are rewritten in list order, and a duplicated key just sets the
            // same string again.
            entry.Value.GetComponent<Text>().text = GetString(entry.Key).Get(language);
        }
    }

    /// <summary>
    /// Static and stateless: it only picks the string object, and ChangeLanguage picks the language
    /// from it.
    /// </summary>
    private static LocString GetString(StringKey key)
    {
        switch (key)
        {
            case StringKey.UIMenu: return Strings.UIMenu;
            case StringKey.UISettings: return Strings.UISettings;
            case StringKey.UIInfo: return Strings.UIInfo;
            case StringKey.UILanguage: return Strings.UISettingsLanguage;
            case StringKey.UILangEn: return Strings.UISettingsEnglish;
            case StringKey.UILangRu: return Strings.UISettingsRussian;
            case StringKey.UIBack: return Strings.UIBack;
            case StringKey.UIBackQuestion: return Strings.UIBackQuestion;
            case StringKey.UIYes: return Strings.UIYes;
            case StringKey.UINo: return Strings.UINo;
            case StringKey.UIGameState: return Strings.UIGameState;
            // The turn label key maps to the sente form only; this switch has no gote form for it.
            case StringKey.UITurnName: return Strings.UISenteTurnName;
            case StringKey.UIMoveCount: return Strings.UIMoveCount;
            case StringKey.UIHalfMoveCount: return Strings.UIHalfMoveCount;
            case StringKey.UISenteRoyal: return Strings.UISenteRoyalCount;
            case StringKey.UIGoteRoyal: return Strings.UIGoteRoyalCount;
            case StringKey.UISenteLoss: return Strings.UISenteLossCount;
            case StringKey.UIGoteLoss: return Strings.UIGoteLossCount;
            case StringKey.UIFlip: return Strings.UIFlip;
            case StringKey.UIHide: return Strings.UIHide;
            case StringKey.UISente: return Strings.UISente;
            case StringKey.UIGote: return Strings.UIGote;
            case StringKey.UIDefeated: return Strings.UIDefeated;
            // Any key not listed above, UIVictory among them, falls through to the victory string.
            default: return Strings.UIVictory;
        }
    }
}
