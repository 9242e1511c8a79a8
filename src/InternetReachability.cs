using UnityEngine;

public class InternetReachability
{
    /// <summary>
    /// True while the device has a connection of any kind.
    /// </summary>
    public static bool isConnected()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
