/*
 * Stretches the object's local scale by the screen aspect ratio divided by 0.6666667. It scales
 * along z for objects tagged Collider and along x otherwise.
 */
using UnityEngine;

public class ScreenResolution : MonoBehaviour
{
    Vector3 temp;
    void Start()
    {
        // After the tutorial, scaling waits for game start, and each start multiplies the current
        // scale again.
        if (!PreferenceManager.IsTutorialComplete)
            SetScreenResolution();
        else
            GameManager.OnGameStart += SetScreenResolution;
    }

    void OnDisable()
    {
        GameManager.OnGameStart -= SetScreenResolution;
    }
    void SetScreenResolution()
    {
        temp = transform.localScale;
        if (gameObject.tag == "Collider")
            temp.z *= (float)Screen.width / Screen.height / 0.6666667f;
        else
            temp.x *= (float)Screen.width / Screen.height / 0.6666667f;
        transform.localScale = temp;
    }
}
