/// <summary>
/// Converts between short language codes and their native display names. convertLanguageFormalName
/// maps a code such as "ko" or "zh_simplified" to the name shown to users, and
/// convertLanguageISOName maps that name back, so for the ten codes both handle the two methods
/// invert each other. Comparisons are exact and case-sensitive, and unknown input returns an empty
/// string in both directions.
/// </summary>
public class Language
{
    public static string convertLanguageFormalName(string str)
    {
        if(str == KOREAN)
        {
            return "한국어";
        } else if(str == ENGLISH)
        {
            return "English";
        } else if(str == CHINESE_SIMPLIFIED)
        {
            return "中文（简体)";
        } else if(str == CHINESE_TRADITION)
        {
            return "中文（本体)";
        } else if(str == JAPANESE)
        {
            return "日本語";
        } else if(str == GERMAN)
        {
            return "Deutsch";
        } else if (str == FRENCH)
        {
            return "Français";
        } else if (str == SPANISH)
        {
            return "Español";
        }
        else if (str == INDONESIA)
        {
            return "Bahasa Indonesia";
        }
        else if (str == MALAYSIA)
        {
            return "Bahasa Melayu";
        }

        // Reached for any other input, including the plain CHINESE code "zh", which has no display
        // name here.
        return "";
    }

    public static string convertLanguageISOName(string str)
    {
        if (str == "한국어")
        {
            return KOREAN;
        }
        else if (str == "English")
        {
            return ENGLISH;
        }
        else if (str == "中文（简体)")
        {
            return CHINESE_SIMPLIFIED;
        }
        else if (str == "中文（本体)")
        {
            return CHINESE_TRADITION;
        }
        else if (str == "日本語")
        {
            return JAPANESE;
        }
        else if (str == "Deutsch")
        {
            return GERMAN;
        }
        else if (str == "Français")
        {
            return FRENCH;
        }
        else if (str == "Español")
        {
            return SPANISH;
        }
        else if (str == "Bahasa Indonesia")
        {
            return INDONESIA;
        }
        else if (str == "Bahasa Melayu")
        {
            return MALAYSIA;
        }

        return "";
    }


    /// <summary>
    /// Both methods read these static fields at call time, so reassigning a code changes both
    /// directions of the mapping.
    /// </summary>
    public static string KOREAN = "ko";
    public static string ENGLISH = "en";
    public static string JAPANESE = "ja";
    public static string CHINESE = "zh";
    public static string CHINESE_SIMPLIFIED = "zh_simplified";
    public static string CHINESE_TRADITION = "zh_traditional";
    public static string GERMAN = "de";
    public static string FRENCH = "fr";
    public static string SPANISH = "es";
    public static string INDONESIA = "in";
    public static string MALAYSIA = "ms";
}
