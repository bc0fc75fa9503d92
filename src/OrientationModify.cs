/*
 * Static shortcuts that each set Screen.orientation to one fixed value: landscape-left, portrait
 * or automatic rotation.
 */
using UnityEngine;

public static class OrientationModify
{
    public static void LandscapeLeft()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }

    public static void Portrait()
    {
        Screen.orientation = ScreenOrientation.Portrait;
    }

    public static void AutoRotation()
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
    }
}
