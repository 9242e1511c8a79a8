// Stand-in for the Photon networking library (PUN): not part of Photon. The host's remote
// opponent, another player on the in-memory server that the host drives by commands.
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// One remote player: waits in its own room or joins the local player's room, sends RPCs to the
/// local PhotonView, and leaves. What it causes reaches the local game a frame later, as
/// network news would.
/// </summary>
public static class PhotonOpponent
{
    private static PhotonPlayer player;

    /// <summary>The opponent's player, or null before it was made.</summary>
    public static PhotonPlayer Player { get { return player; } }

    /// <summary>
    /// Leaves any room, then makes an open room for two, with this player as master client, that
    /// a random join will find.
    /// </summary>
    public static void WaitInRoom(string name, int themeIndex, int avatarIndex)
    {
        Leave();
        player = NewPlayer(name, themeIndex, avatarIndex);
        PhotonNetwork.AddPlayer(PhotonNetwork.NewRoom(null, 2), player);
    }

    /// <summary>
    /// Joins the local player's room (OnPhotonPlayerConnected there). False when the local player
    /// is in no room, or it is closed or full.
    /// </summary>
    public static bool JoinLocalRoom(string name, int themeIndex, int avatarIndex)
    {
        Room target = PhotonNetwork.room;
        if (target == null || !target.CanJoin || (player != null && player.room == target))
            return false;
        Leave();
        PhotonPlayer joining = NewPlayer(name, themeIndex, avatarIndex);
        player = joining;
        PhotonNetwork.AddPlayer(target, joining);
        PhotonNetwork.Enqueue(() =>
        {
            if (PhotonNetwork.room == target && joining.room == target)
                PhotonNetwork.SendMessageToAll("OnPhotonPlayerConnected", joining);
        });
        return true;
    }

    /// <summary>
    /// Sends an RPC to the local player: the [PunRPC] method of that name on the local PhotonView.
    /// False when the two are not in the same room.
    /// </summary>
    public static bool RPC(string methodName, params object[] args)
    {
        Room shared = SharedRoom();
        if (shared == null)
            return false;
        PhotonPlayer sender = player;
        PhotonNetwork.Enqueue(() =>
        {
            if (PhotonNetwork.room == shared && sender.room == shared)
                PhotonNetwork.ExecuteRpc(methodName, args);
        });
        return true;
    }

    /// <summary>
    /// Leaves the opponent's room (OnPhotonPlayerDisconnected for the local player if it is in
    /// the same room). False when the opponent is in no room.
    /// </summary>
    public static bool Leave()
    {
        if (player == null || player.room == null)
            return false;
        Room shared = SharedRoom();
        PhotonPlayer leaving = player;
        PhotonNetwork.RemovePlayer(leaving);
        if (shared != null)
        {
            PhotonNetwork.Enqueue(() =>
            {
                if (PhotonNetwork.room == shared)
                    PhotonNetwork.SendMessageToAll("OnPhotonPlayerDisconnected", leaving);
            });
        }
        return true;
    }

    private static Room SharedRoom()
    {
        return player != null && player.room != null && player.room == PhotonNetwork.room ? player.room : null;
    }

    private static PhotonPlayer NewPlayer(string name, int themeIndex, int avatarIndex)
    {
        PhotonPlayer made = new PhotonPlayer(false, name);
        Hashtable properties = new Hashtable();
        properties[Constants.THEME_INDEX] = themeIndex;
        properties[Constants.AVATAR_INDEX] = avatarIndex;
        made.SetCustomProperties(properties);
        return made;
    }
}
