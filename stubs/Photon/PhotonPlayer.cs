// Stand-in for the Photon networking library (PUN): PhotonPlayer, one player on the in-memory
// server (the local one or the host's opponent).
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// A player: its name, its custom properties and the room it is in.
/// </summary>
public class PhotonPlayer
{
    /// <summary>The player's number in its room (0 while in no room).</summary>
    internal int actorId;
    /// <summary>The room the player is in, or null.</summary>
    internal Room room;

    internal PhotonPlayer(bool isLocal, string name)
    {
        this.isLocal = isLocal;
        this.name = name;
        customProperties = new Hashtable();
    }

    public string name { get; set; }
    public bool isLocal { get; private set; }
    public Hashtable customProperties { get; private set; }

    /// <summary>True while this player is the master client of its room.</summary>
    public bool isMasterClient { get { return room != null && room.master == this; } }

    /// <summary>
    /// Merges the given properties into the player's own; a null value removes the key.
    /// </summary>
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        foreach (var pair in propertiesToSet)
        {
            if (pair.Value == null)
                customProperties.Remove(pair.Key);
            else
                customProperties[pair.Key] = pair.Value;
        }
    }

    public override string ToString()
    {
        return "#" + actorId + " '" + name + "'";
    }
}
