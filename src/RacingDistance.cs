/*
 * Names nine race distance values as static ints, 1000 through 2000; 1500 and 1600 have no entry.
 */
using UnityEngine;

public class RacingDistance
{
    public static int DISTANCE1000 = 1000;
    public static int DISTANCE1100 = 1100;
    public static int DISTANCE1200 = 1200;
    public static int DISTANCE1300 = 1300;
    public static int DISTANCE1400 = 1400;
    public static int DISTANCE1700 = 1700;
    public static int DISTANCE1800 = 1800;
    public static int DISTANCE1900 = 1900;
    public static int DISTANCE2000 = 2000;
}
