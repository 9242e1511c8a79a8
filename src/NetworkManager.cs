using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Photon matchmaking for the two-player match: connects, joins a random open room or else makes
/// a room for two, and hands the opponent to the game. The game calls the static members; the
/// instance in the scene receives the Photon callbacks.
/// </summary>
public class NetworkManager : MonoBehaviour
{
    #region Constants...
    private const string GAME_VERSION = "1.0";
    private const byte MAX_PLAYERS_IN_ROOM = 2;
    private const string WAIT_FOR_ANOTHER_PLAYER = "WaitForAnotherPlayer";
    private const float WAIT_FOR_ANOTHER_PLAYER_TIME = 10f;
    #endregion

    #region Delegates...
    public delegate void PlayerConnected(PhotonPlayer player);
    /// <summary>
    /// Raised when a person takes the second seat, with GameManager.currentSecondPlayerType
    /// already set to MULTIPLAYER.
    /// </summary>
    public static event PlayerConnected onPlayerConnected;
    #endregion

    #region Private Variables...
    /// <summary>
    /// A join asked for before the connection was up; made on OnConnectedToMaster. Static, so it
    /// survives the scene reload of PressRestart.
    /// </summary>
    private static bool joinWhenConnected;
    #endregion

    #region Calls from the game...
    /// <summary>
    /// Connects with the stored player name, unless connected or connecting already.
    /// </summary>
    public static void ConnectPhoton()
    {
        PhotonNetwork.playerName = PreferenceManager.PlayerName;
        if (PhotonNetwork.connectionState == ConnectionState.Disconnected)
        {
            PhotonNetwork.ConnectUsingSettings(GAME_VERSION);
        }
    }

    /// <summary>
    /// Publishes the selected arena and the avatar as the local player's properties, then joins a
    /// random open room (or creates one when none is found). Not connected yet: the join waits for
    /// the connection, which is started if nothing is under way.
    /// </summary>
    public static void JoinOrCreateRandomRoom()
    {
        Hashtable properties = new Hashtable();
        properties[Constants.THEME_INDEX] = (int)GameManager.CurSelectedTheme;
        properties[Constants.AVATAR_INDEX] = PreferenceManager.PlayerImageIndex;
        PhotonNetwork.player.SetCustomProperties(properties);

        if (PhotonNetwork.inRoom)
        {
            PhotonNetwork.LeaveRoom();
        }
        if (PhotonNetwork.connected)
        {
            joinWhenConnected = false;
            PhotonNetwork.JoinRandomRoom();
        }
        else
        {
            joinWhenConnected = true;
            ConnectPhoton();
        }
    }

    /// <summary>
    /// Closes the current room to newcomers (the computer takes the second seat).
    /// </summary>
    public static void CLoseRoom()
    {
        if (PhotonNetwork.room != null)
        {
            PhotonNetwork.room.open = false;
        }
    }

    /// <summary>
    /// Leaves the room and the server, and forgets a join still waiting for the connection.
    /// </summary>
    public static void PlayerDisconnect()
    {
        joinWhenConnected = false;
        if (PhotonNetwork.inRoom)
        {
            PhotonNetwork.LeaveRoom();
        }
        PhotonNetwork.Disconnect();
    }
    #endregion

    #region Photon callbacks...
    private void OnConnectedToMaster()
    {
        Debug.Log("NetworkManager: connected to master");
        if (joinWhenConnected)
        {
            joinWhenConnected = false;
            PhotonNetwork.JoinRandomRoom();
        }
    }

    //The join asked for cannot be made: the searching screen gets the Retry popup.
    private void OnFailedToConnectToPhoton()
    {
        Debug.Log("NetworkManager: failed to connect");
        if (joinWhenConnected)
        {
            joinWhenConnected = false;
            GameManager.GetInstance().ShowNoInternetConnection();
        }
    }

    //No open room with a free seat: make one for two.
    private void OnPhotonRandomJoinFailed()
    {
        Debug.Log("NetworkManager: no room to join, creating one");
        RoomOptions roomOptions = new RoomOptions();
        roomOptions.MaxPlayers = MAX_PLAYERS_IN_ROOM;
        PhotonNetwork.CreateRoom(null, roomOptions);
    }

    //Alone in a new room: the computer takes the seat if no one comes in time.
    private void OnCreatedRoom()
    {
        Debug.Log("NetworkManager: created room " + PhotonNetwork.room.name);
        GameManager.GetInstance().CancelInvoke(WAIT_FOR_ANOTHER_PLAYER);
        GameManager.GetInstance().Invoke(WAIT_FOR_ANOTHER_PLAYER, WAIT_FOR_ANOTHER_PLAYER_TIME);
    }

    //Joined a room where the opponent waits: the match starts.
    private void OnJoinedRoom()
    {
        Debug.Log("NetworkManager: joined room " + PhotonNetwork.room.name);
        PhotonPlayer[] others = PhotonNetwork.otherPlayers;
        if (others.Length > 0)
        {
            StartMatchWith(others[0]);
        }
    }

    //An opponent came into the room this player waits in, before the computer took the seat.
    private void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        Debug.Log("NetworkManager: player connected " + newPlayer.name);
        if (GameManager.GetInstance().IsInvoking(WAIT_FOR_ANOTHER_PLAYER))
        {
            GameManager.GetInstance().CancelInvoke(WAIT_FOR_ANOTHER_PLAYER);
            StartMatchWith(newPlayer);
        }
    }

    //The opponent left during the match: this player wins.
    private void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        Debug.Log("NetworkManager: player disconnected " + otherPlayer.name);
        if (GameManager.currentSecondPlayerType == SecondPlayerType.MULTIPLAYER && GameManager.GetInstance().CurState == GameState.GamePlay)
        {
            GameManager.GetInstance().StartFromWherePlayerDisconnected(true);
        }
    }
    #endregion

    #region Match start...
    //A person takes the second seat: tell the game, then start the match.
    private static void StartMatchWith(PhotonPlayer opponent)
    {
        GameManager.currentSecondPlayerType = SecondPlayerType.MULTIPLAYER;
        if (onPlayerConnected != null)
        {
            onPlayerConnected(opponent);
        }
        GameManager.GetInstance().PlayMultiPlayerOrAI(SecondPlayerType.MULTIPLAYER);
    }
    #endregion
}
