// Stand-in for the Photon networking library (PUN): Room, a room on the in-memory server.
using System.Collections.Generic;

/// <summary>
/// A room: its players, its master client, and whether newcomers may still join.
/// </summary>
public class Room
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal PhotonPlayer master;
    internal int lastActorId;

    internal Room(string name, int maxPlayers)
    {
        this.name = name;
        this.maxPlayers = maxPlayers;
        open = true;
    }

    public string name { get; private set; }
    /// <summary>Most players the room takes; 0 means no limit.</summary>
    public int maxPlayers { get; private set; }
    /// <summary>A closed room takes no one who joins, at random or by name.</summary>
    public bool open { get; set; }
    public int playerCount { get { return players.Count; } }

    /// <summary>Open, with a free seat.</summary>
    internal bool CanJoin { get { return open && (maxPlayers == 0 || players.Count < maxPlayers); } }

    public override string ToString()
    {
        return "Room '" + name + "' " + playerCount + "/" + maxPlayers + (open ? "" : " closed");
    }
}
