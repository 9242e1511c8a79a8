using UnityEngine;

/// <summary>
/// Lock of one arena. PreferenceManager.MachineLockStatus holds a character per arena: '1' means
/// unlocked, anything else locked.
/// </summary>
public class LockManager : MonoBehaviour
{
    public GameObject lockImage;

    /// <summary>
    /// Shows the lock while the arena at index is locked and hides it once open. Returns true while
    /// locked.
    /// </summary>
    public bool CheckForLockStatus(int index)
    {
        bool isLocked = PreferenceManager.MachineLockStatus[index] != '1';
        lockImage.SetActive(isLocked);
        return isLocked;
    }

    /// <summary>
    /// Records the arena at index as bought and hides its lock.
    /// </summary>
    public void SetActiveLocks(int index)
    {
        char[] lockStatus = PreferenceManager.MachineLockStatus.ToCharArray();
        lockStatus[index] = '1';
        PreferenceManager.MachineLockStatus = new string(lockStatus);
        lockImage.SetActive(false);
    }
}
