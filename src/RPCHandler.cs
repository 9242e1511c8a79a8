using UnityEngine;

/// <summary>
/// Carries a two-player match between the devices: the shots, the end of a turn and the points
/// go to the other player over the PhotonView on this object, and arrive there through the
/// [PunRPC] methods below. With no other player in the room (a match against the computer)
/// nothing is sent.
/// </summary>
public class RPCHandler : MonoBehaviour
{
    #region RPC names...
    private const string SHOOT_BALL_RPC = "ReceiveShot";
    private const string CHANGE_TURN_RPC = "ReceiveTurn";
    private const string UPDATE_SCORE_RPC = "ReceiveScore";
    #endregion

    public static RPCHandler instance;
    private PhotonView photonView;

    void Awake()
    {
        instance = this;
    }

    #region Send to the other player...
    /// <summary>
    /// Sends this player's shot (the drag and the picked ball) to be replayed on the other side.
    /// </summary>
    public void ShootBall(Vector2 direction, int ballIndex)
    {
        SendToOtherPlayer(SHOOT_BALL_RPC, direction, ballIndex);
    }

    /// <summary>
    /// Tells the other player that this player's turn is over.
    /// </summary>
    public void ChangeTurn()
    {
        SendToOtherPlayer(CHANGE_TURN_RPC);
    }

    /// <summary>
    /// Sends the points this player just scored.
    /// </summary>
    public void UpdateOtherPlayerScoreRPC(int score)
    {
        SendToOtherPlayer(UPDATE_SCORE_RPC, score);
    }

    private void SendToOtherPlayer(string methodName, params object[] args)
    {
        if (PhotonNetwork.room == null || PhotonNetwork.otherPlayers.Length == 0)
        {
            return;
        }
        // Looked up on use, so the PhotonView may be added after this component.
        if (photonView == null)
        {
            photonView = GetComponent<PhotonView>();
        }
        photonView.RPC(methodName, PhotonTargets.Others, args);
    }
    #endregion

    #region Received from the other player...
    //The other player's shot, replayed on the opponent's machine.
    [PunRPC]
    private void ReceiveShot(Vector2 direction, int ballIndex)
    {
        GameManager.GetInstance().ShotBallToShowOnAnotherSide(direction, ballIndex);
    }

    //The other player's turn is over: this player's turn.
    [PunRPC]
    private void ReceiveTurn()
    {
        GameManager.GetInstance().CurrentTurn = ShootTurn.FirstPlayerTurn;
    }

    //The other player's points.
    [PunRPC]
    private void ReceiveScore(int score)
    {
        GameManager.GetInstance().UpdateAiScore(score);
    }
    #endregion
}
