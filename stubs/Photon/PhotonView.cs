// Stand-in for the Photon networking library (PUN): PhotonView, the component that sends RPCs.
using UnityEngine;

/// <summary>
/// Sends RPCs by method name. The local player's share runs at once; the other players' share is
/// printed on standard output ("photon: sent NAME ARGS"), since they are not in this process.
/// </summary>
public class PhotonView : MonoBehaviour
{
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        Room room = PhotonNetwork.room;
        if (room == null)
        {
            Debug.LogError("Photon: RPC " + methodName + " not sent, not in a room");
            return;
        }
        bool toLocal = target == PhotonTargets.All || (target == PhotonTargets.MasterClient && PhotonNetwork.player.isMasterClient);
        bool toOthers = PhotonNetwork.otherPlayers.Length > 0 &&
            (target == PhotonTargets.All || target == PhotonTargets.Others || (target == PhotonTargets.MasterClient && !PhotonNetwork.player.isMasterClient));
        if (toOthers)
            System.Console.WriteLine("photon: sent " + methodName + PhotonNetwork.FormatArgs(parameters));
        if (toLocal)
            PhotonNetwork.ExecuteRpc(methodName, parameters);
    }
}
