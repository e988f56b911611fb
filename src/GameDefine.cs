/*
 * Holds tuning values as mutable static fields: an ads percentage, dog and horse counts, section
 * and AI distances, horse placement and collision sizes, normal and replay speeds, and the minimum
 * bet.
 */
using UnityEngine;

public class GameDefine
{
    public static int ADS_PERSENT = 100;

    public static int MAX_DOG_NUM = 7;
    public static float SECTION_DISTANCE = 200.0f;
    public static float AI_CHANGE_DISTANCE = 500.0f;

    public static float HORSE_COLLISION_SIZE = 0.4f;
    public static float HORSE_INIT_SIDE_POS = 3.2f;
    public static float HORSE_INIT_SIDE_INTERVAL = 0.9f;
    public static int MAX_HORSE_MASIN = 7;
    

    public static float NORMAL_TRACK_SPEED = 1.2f;
    public static float NORMAL_HORSE_SPEED = 1.1f;
    public static float REPLAY_TRACK_SPEED = 0.1f;
    public static float REPLAY_HORSE_SPEED = 0.2f;

    public static int MIN_BET_MONEY = 100;
}
