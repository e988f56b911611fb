/*
 * Sets the orthographic size of the assigned camera at Start from a reference resolution, so that
 * a screen narrower than the reference still shows the full reference width. SetResolution reduces
 * the reference to its smallest aspect ratio with GetResolutionRatio and scales the real screen by
 * that same ratio. It enlarges the camera size only when the screen is relatively narrower than
 * the reference.
 */
using System.Collections.Generic;
using UnityEngine;

public class AppSetting : MonoBehaviour
{
    /// <summary>
    /// init resolution
    /// </summary>
    public Camera mCamera;
    public Vector2 mResoultion;
    /// <summary>
    /// LOG
    /// </summary>
    private static AppSetting mInstance = null;
    public static bool VersionFlag = true;
    public static bool LogFlag = false;
    Rect VERSION_RECT = new Rect(0,0,400,20);
    Rect LOG_RECT = new Rect(0,20,400,1000);

    private static List<string> mLogStack = new List<string>();
    private static string mLogMessage = "";


    void Start()
    {
        SetResolution(mResoultion);
    }

    #region ----------Init resolution----------
    /// <summary>
    /// With a 1080x1920 reference the ratio is 9:16 and both world sizes are 120; a 1080x2340
    /// screen gives 120x146.25, so fixedSize = 120 / (120 * 120 / 146.25) = 1.21875, while an equal
    /// or wider screen keeps 1.
    /// </summary>
    void SetResolution(Vector2 resolution)
    {
        Vector2 originResolutionRatio = GetResolutionRatio(resolution);

        Vector3 worldCanvasSize = new Vector3(resolution.x / originResolutionRatio.x, resolution.y / originResolutionRatio.y);


        Vector2 virtualRatioCanvasSize = new Vector2(Screen.width / originResolutionRatio.x, Screen.height / originResolutionRatio.y);

        float fixedSize = 1;
        if (virtualRatioCanvasSize.x < virtualRatioCanvasSize.y)
        {
            // case of camera full vertical drawing
            float cameraHorizontal = worldCanvasSize.y / virtualRatioCanvasSize.y;
            float fixedHorizontal = virtualRatioCanvasSize.x * cameraHorizontal;
            fixedSize = worldCanvasSize.x / fixedHorizontal;
        }

        mCamera.orthographicSize = fixedSize;
    }

    Vector2 GetResolutionRatio(Vector2 resolution)
    {
        float phi, remainder;

        if (resolution.x < resolution.y)
        {
            phi = resolution.x;
            remainder = resolution.y;
        }
        else
        {
            phi = resolution.y;
            remainder = resolution.x;
        }

        // Euclid's algorithm on floats: for 1080x1920 the remainder goes 1080, 840, 240, 120,
        // giving divisor 120 and ratio (9, 16).
        while (phi % remainder != 0)
        {
            float backupRemainder = remainder;
            remainder = phi % remainder;
            phi = backupRemainder;
        }

        return new Vector2(resolution.x / remainder, resolution.y / remainder);
    }

    #endregion
}
