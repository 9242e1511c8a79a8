// Stand-in for the Photon networking library (PUN): PhotonNetwork, the client calls, backed by an
// in-memory server in this process. Answers are queued and delivered a frame later by the
// "PhotonMono" object, as Unity messages to every active MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// Connection, rooms and players. Requests change what is local at once (leaving, disconnecting);
/// what the server decides (connecting, joining, creating) is done when the queue is delivered,
/// and each answer is a callback sent to the scene then.
/// </summary>
public static class PhotonNetwork
{
    #region Server state
    private static readonly List<Room> rooms = new List<Room>();
    private static readonly Queue<Action> queue = new Queue<Action>();
    private static PhotonHandler handler;
    private static int roomCounter;
    /// <summary>Grows on every connect and disconnect; a queued request of an older session is dropped.</summary>
    private static int session;
    #endregion

    #region Client state
    private static readonly PhotonPlayer localPlayer = new PhotonPlayer(true, string.Empty);

    public static PhotonPlayer player { get { return localPlayer; } }
    public static string playerName { get { return localPlayer.name; } set { localPlayer.name = value; } }
    public static Room room { get { return localPlayer.room; } }
    public static bool inRoom { get { return localPlayer.room != null; } }
    public static ConnectionState connectionState { get; private set; }
    /// <summary>Connected to the server (in a room or not).</summary>
    public static bool connected { get { return connectionState == ConnectionState.Connected; } }

    /// <summary>The other players in the local player's room.</summary>
    public static PhotonPlayer[] otherPlayers
    {
        get { return room == null ? new PhotonPlayer[0] : room.players.Where(p => p != localPlayer).ToArray(); }
    }
    #endregion

    #region Client calls
    /// <summary>
    /// Starts connecting. Next frame: OnConnectedToMaster, or OnFailedToConnectToPhoton when the
    /// device has no internet. Refused (false) unless disconnected.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connectionState != ConnectionState.Disconnected)
        {
            Debug.Log("Photon: ConnectUsingSettings while " + connectionState);
            return false;
        }
        connectionState = ConnectionState.Connecting;
        int mySession = ++session;
        Enqueue(() =>
        {
            if (mySession != session)
                return;
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                connectionState = ConnectionState.Disconnected;
                SendMessageToAll("OnFailedToConnectToPhoton");
            }
            else
            {
                connectionState = ConnectionState.Connected;
                SendMessageToAll("OnConnectedToMaster");
            }
        });
        return true;
    }

    /// <summary>
    /// Asks to join any open room with a free seat. Next frame: OnJoinedRoom, or
    /// OnPhotonRandomJoinFailed when there is none.
    /// </summary>
    public static bool JoinRandomRoom()
    {
        if (!CanAskForRoom("JoinRandomRoom"))
            return false;
        int mySession = session;
        Enqueue(() =>
        {
            if (mySession != session || !connected || inRoom)
                return;
            Room found = rooms.FirstOrDefault(r => r.CanJoin);
            if (found == null)
            {
                SendMessageToAll("OnPhotonRandomJoinFailed");
                return;
            }
            AddPlayer(found, localPlayer);
            SendMessageToAll("OnJoinedRoom");
        });
        return true;
    }

    /// <summary>
    /// Asks to create a room and join it as master client; a null name gets a made-up one. Next
    /// frame: OnCreatedRoom then OnJoinedRoom, or OnPhotonCreateRoomFailed when the name is taken.
    /// </summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions)
    {
        if (!CanAskForRoom("CreateRoom"))
            return false;
        int mySession = session;
        Enqueue(() =>
        {
            if (mySession != session || !connected || inRoom)
                return;
            Room created = NewRoom(roomName, roomOptions == null ? 0 : roomOptions.MaxPlayers);
            if (created == null)
            {
                SendMessageToAll("OnPhotonCreateRoomFailed");
                return;
            }
            AddPlayer(created, localPlayer);
            SendMessageToAll("OnCreatedRoom");
            SendMessageToAll("OnJoinedRoom");
        });
        return true;
    }

    /// <summary>
    /// Leaves the room at once; OnLeftRoom next frame. The others in the room stay.
    /// </summary>
    public static bool LeaveRoom()
    {
        if (!inRoom)
            return false;
        RemovePlayer(localPlayer);
        Enqueue(() => SendMessageToAll("OnLeftRoom"));
        return true;
    }

    /// <summary>
    /// Leaves any room and the server at once; OnLeftRoom (if in a room) and
    /// OnDisconnectedFromPhoton next frame. Requests not yet answered are dropped.
    /// </summary>
    public static void Disconnect()
    {
        if (connectionState == ConnectionState.Disconnected)
            return;
        LeaveRoom();
        session++;
        connectionState = ConnectionState.Disconnected;
        Enqueue(() => SendMessageToAll("OnDisconnectedFromPhoton"));
    }

    private static bool CanAskForRoom(string operation)
    {
        if (!connected || inRoom)
        {
            Debug.LogError("Photon: " + operation + " needs a connection and no room (state " + connectionState + ", in room " + inRoom + ")");
            return false;
        }
        return true;
    }
    #endregion

    #region Server work
    /// <summary>A new open room on the server, or null when the name is taken.</summary>
    internal static Room NewRoom(string roomName, int maxPlayers)
    {
        if (roomName == null)
            roomName = "room" + (++roomCounter);
        if (rooms.Any(r => r.name == roomName))
            return null;
        Room created = new Room(roomName, maxPlayers);
        rooms.Add(created);
        return created;
    }

    /// <summary>Seats the player; the first one in is master client.</summary>
    internal static void AddPlayer(Room target, PhotonPlayer newcomer)
    {
        newcomer.room = target;
        newcomer.actorId = ++target.lastActorId;
        target.players.Add(newcomer);
        if (target.master == null)
            target.master = newcomer;
    }

    /// <summary>Takes the player out of its room; a new master is picked, an empty room is gone.</summary>
    internal static void RemovePlayer(PhotonPlayer leaving)
    {
        Room left = leaving.room;
        if (left == null)
            return;
        left.players.Remove(leaving);
        leaving.room = null;
        leaving.actorId = 0;
        if (left.master == leaving)
            left.master = left.players.FirstOrDefault();
        if (left.players.Count == 0)
            rooms.Remove(left);
    }

    /// <summary>
    /// A device that loses its internet loses the server: out of the room, disconnected,
    /// OnConnectionFail and OnDisconnectedFromPhoton.
    /// </summary>
    private static void CheckReachability()
    {
        if (connectionState == ConnectionState.Disconnected || Application.internetReachability != NetworkReachability.NotReachable)
            return;
        RemovePlayer(localPlayer);
        session++;
        connectionState = ConnectionState.Disconnected;
        Enqueue(() => SendMessageToAll("OnConnectionFail"));
        Enqueue(() => SendMessageToAll("OnDisconnectedFromPhoton"));
    }
    #endregion

    #region Delivery
    /// <summary>
    /// Queues work for the next frame, making the "PhotonMono" object that delivers it if it is
    /// not there (or was destroyed).
    /// </summary>
    internal static void Enqueue(Action work)
    {
        queue.Enqueue(work);
        if (handler == null)
        {
            GameObject go = new GameObject("PhotonMono");
            handler = go.AddComponent<PhotonHandler>();
            UnityEngine.Object.DontDestroyOnLoad(go);
        }
    }

    /// <summary>
    /// Called once a frame by PhotonHandler: delivers what was queued before this frame's turn;
    /// what that queues waits for the next frame.
    /// </summary>
    internal static void Service()
    {
        CheckReachability();
        int count = queue.Count;
        for (int i = 0; i < count && queue.Count > 0; i++)
        {
            queue.Dequeue()();
        }
    }

    /// <summary>
    /// Sends a callback, as a Unity message, to every active MonoBehaviour that has it.
    /// </summary>
    internal static void SendMessageToAll(string methodName, object value = null)
    {
        Engine.Broadcast(methodName, value);
    }

    /// <summary>
    /// Runs an RPC that arrived: the [PunRPC] method of that name on the components that share
    /// an object with a PhotonView.
    /// </summary>
    internal static void ExecuteRpc(string methodName, object[] args)
    {
        bool found = false;
        MonoBehaviour[] behaviours = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>();
        foreach (PhotonView view in UnityEngine.Object.FindObjectsOfType<PhotonView>())
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour == null || behaviour.gameObject != view.gameObject)
                    continue;
                MethodInfo method = FindRpc(behaviour.GetType(), methodName);
                if (method == null)
                    continue;
                found = true;
                Call(behaviour, method, args);
            }
        }
        if (!found)
            Debug.LogError("Photon: no [PunRPC] method " + methodName + " on any PhotonView");
    }

    /// <summary>Text of RPC arguments, vectors as Unity prints them: "(12.0, 300.0) 1".</summary>
    internal static string FormatArgs(object[] args)
    {
        return string.Concat(args.Select(a => " " + (a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture))));
    }

    private static MethodInfo FindRpc(Type type, string methodName)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            MethodInfo method = t.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.IsDefined(typeof(PunRPC), true));
            if (method != null)
                return method;
        }
        return null;
    }

    /// <summary>
    /// Calls the method with the arguments fitted to its parameters: numbers converted, missing
    /// ones as defaults, extra ones dropped. An exception in it is thrown on as it was.
    /// </summary>
    private static void Call(object target, MethodInfo method, object[] args)
    {
        ParameterInfo[] parameters = method.GetParameters();
        object[] fitted = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            Type type = parameters[i].ParameterType;
            object arg = i < args.Length ? args[i] : null;
            if (arg == null || type.IsInstanceOfType(arg))
                fitted[i] = arg ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            else if (type.IsEnum)
                fitted[i] = Enum.ToObject(type, arg);
            else
                fitted[i] = Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }
        try
        {
            method.Invoke(target, fitted);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }
    #endregion
}

/// <summary>
/// The "PhotonMono" object's component: delivers the Photon queue every frame. Kept across scene
/// loads.
/// </summary>
public class PhotonHandler : MonoBehaviour
{
    void Update()
    {
        PhotonNetwork.Service();
    }
}
