using System;
using UnityEngine;

/// <summary>
/// One arena machine of the carousel. The machine's child 0 holds the basket as its own child 0;
/// its child 1 carries the LockManager.
/// </summary>
[Serializable]
public class MachineController
{
    public GameObject Machine;
}
