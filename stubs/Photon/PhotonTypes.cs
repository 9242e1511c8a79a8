// Stand-in for the Photon networking library (PUN): the small types its callers name (PunRPC,
// PhotonTargets, RoomOptions, PhotonStream, PhotonMessageInfo).
using System;

/// <summary>
/// Marks a method that a PhotonView RPC may call by name.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

/// <summary>
/// Who receives an RPC.
/// </summary>
public enum PhotonTargets
{
    All,
    Others,
    MasterClient
}

/// <summary>
/// Settings of a room to create. MaxPlayers 0 means no limit.
/// </summary>
public class RoomOptions
{
    public byte MaxPlayers;
}

/// <summary>
/// Named by IPunObservable; nothing here streams view state.
/// </summary>
public class PhotonStream
{
}

/// <summary>
/// Named by IPunObservable; nothing here streams view state.
/// </summary>
public struct PhotonMessageInfo
{
}
