/*
 * Stores single Korean characters as static string labels: five under Sun, Chu, Ep, Ja and Mu,
 * then three under Good, Normal and Bad.
 */
using UnityEngine;

public class HorseRunTypeDefine
{
    public static string Sun = "선";
    public static string Chu = "추";
    public static string Ep = "입";
    public static string Ja = "자";
    public static string Mu = "무";

    public static string Good = "상";
    public static string Normal = "보";
    public static string Bad = "하";
}
