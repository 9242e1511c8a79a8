/*
 * Scales the object's x once at Start by width/height over 0.6666667; at 1920x1080 that is
 * 1.778/0.667, about 2.67.
 */
using UnityEngine;

public class SizeController : MonoBehaviour
{
    Vector3 temp;
    void Start()
    {
        SetScreenResolution();
    }

    void SetScreenResolution()
    {
        temp = transform.localScale;
        temp.x *= (float)Screen.width / Screen.height / 0.6666667f;
        transform.localScale = temp;
    }

}
