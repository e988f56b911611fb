/*
 * Gathers global static settings: logging switches, the build tag, client version strings, the
 * default language code, store links and the server time address.
 */
using UnityEngine;

public class GameDebug
{
    public static bool LOG                          = true;
    public static bool SERVER_CRYPT_LOG             = false;
    public static bool BILLING_LOG                  = true;
    public static bool GOOGLE_LOG                   = true;

    /// <summary>
    /// Holds the Build.RELEASE tag; the Build class lists the other tags this field can take.
    /// </summary>
    public static string BUILD                      = Build.RELEASE;
    public static string CLIENT_VERSION             = "1.0.5";
    public static string CLIENT_TEST_VERSION_NUM    = "0";
    /// <summary>
    /// Language.ENGLISH is the code "en", which Language.convertLanguageFormalName maps to the
    /// display name English.
    /// </summary>
    public static string LOCAL_LANGUAGE             = Language.ENGLISH;

    public static string GOOGLE_PLAY_HTTP_URL       = "https://play.google.com/store/apps/details?id=com.fenvenix.pickdog";
    public static string GOOGLEPLAY_URL              = "market://details?id=com.fenvenix.pickdog";
    public static string DERBYVEGAS_GOOGLEPLAY_URL   = "market://details?id=com.welvabex.derbyvegas";
    public static string DERBYVEGAS_PACKAGE          = "com.welvabex.derbyvegas";
    /// <summary>
    /// The game server's time address; the host points it at its server.
    /// </summary>
    public static string SERVER_TIME_URL             = "http://localhost:8080/time";
}
