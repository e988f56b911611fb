/*
 * Exposes the Google Play license key as a single mutable static string.
 */
using UnityEngine;

public class InAppPurchase
{    
    public static string GOOGLEPLAY_KEY             = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
}
