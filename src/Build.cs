/*
 * Names the build-type tags as static strings, one of which GameDebug.BUILD holds.
 */
using UnityEngine;

public class Build
{
    public static string RELEASE = "r";
    public static string BETA = "b";
    public static string ALPHA = "a";
    public static string TEST = "t.";
}
