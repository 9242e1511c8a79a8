/*
 * Forces landscape-left orientation when the object starts; ChangeScreenOrientation can be called
 * again later.
 */
using UnityEngine;

public class ScreenOrientationInGamePlay : MonoBehaviour
{
    void Start()
    {
        ChangeScreenOrientation();
    }

    public void ChangeScreenOrientation()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }
}
