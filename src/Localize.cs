/*
 * Holds the current display language as a static field, plus a table of display strings keyed
 * first by text key and then by language code. Get_LangageKey turns a language into "en" or "ja",
 * the inner keys of _localizeData. The stage entries read the same in both languages.
 */
using System.Collections.Generic;

/// <summary>
/// 表示する文字列を言語ごとに引くための表
/// </summary>
public static class Localize
{
    public enum Langage
    {
        Japanese,
        English
    }

    //現在の言語
    public static Langage langage = Langage.Japanese;

    //言語のキー
    public static string Get_LangageKey(Langage langage)
    {
        // Any value other than English maps to "ja".
        return langage == Langage.English ? "en" : "ja";
    }

    public static string Get_LangageKey()
    {
        // This overload uses the static current language, so changing langage changes which
        // strings are picked from then on.
        return Get_LangageKey(langage);
    }

    //_localizeData[キー][言語のキー]
    public static readonly Dictionary<string, Dictionary<string, string>> _localizeData = new Dictionary<string, Dictionary<string, string>>
    {
        { "SCORE", new Dictionary<string, string> { { "ja", "スコア" }, { "en", "Score" } } },
        { "STAGE", new Dictionary<string, string> { { "ja", "ステージ" }, { "en", "Stage" } } },
        { "COUNTS", new Dictionary<string, string> { { "ja", "撃墜数" }, { "en", "Counts" } } },
        { "RANDOM", new Dictionary<string, string> { { "ja", "ランダム" }, { "en", "Random" } } },
        { "INORDER", new Dictionary<string, string> { { "ja", "順番" }, { "en", "In order" } } },
        { "STAGE_1", new Dictionary<string, string> { { "ja", "1" }, { "en", "1" } } },
        { "STAGE_2", new Dictionary<string, string> { { "ja", "2" }, { "en", "2" } } },
        { "STAGE_3", new Dictionary<string, string> { { "ja", "3" }, { "en", "3" } } },
        { "STAGE_4", new Dictionary<string, string> { { "ja", "4" }, { "en", "4" } } },
        { "STAGE_5", new Dictionary<string, string> { { "ja", "5" }, { "en", "5" } } },
    };
}
