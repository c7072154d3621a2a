// Stand-in for Photon PUN (classic): connection, one two-player room, player properties, RPCs and
// the callbacks the game listens to. No server can be had here: the room is held in this process.
// The second player exists only when the host plays that side through PhotonRemote; what the local
// client sends to others is recorded for that side to read. Callbacks arrive on the next frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object> { }
}

public enum PhotonTargets { Others }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class RoomOptions
{
    public byte MaxPlayers;
}

public class TypedLobby { }
public class PhotonStream { }
public class PhotonMessageInfo { }

public class PhotonPlayer
{
    public int ID = -1;
    public string NickName = "";
    public readonly Hashtable CustomProperties = new Hashtable();

    public bool IsLocal { get { return this == PhotonNetwork.player; } }

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        foreach (var p in propertiesToSet)
        {
            CustomProperties[p.Key] = p.Value;
            if (IsLocal)
                PhotonNetwork.Record("prop " + p.Key + " " + p.Value);
        }
        PhotonPlayer changed = this;
        Engine.Post(() => Engine.Broadcast("OnPhotonPlayerPropertiesChanged", new object[] { changed, propertiesToSet }));
    }

    /// <summary>The player with the next higher ID in the room, else the lowest one; null with
    /// fewer than two players.</summary>
    public PhotonPlayer GetNext()
    {
        if (PhotonNetwork.room == null || PhotonNetwork.room.PlayerCount < 2)
            return null;
        PhotonPlayer next = null, lowest = null;
        foreach (PhotonPlayer p in PhotonNetwork.room.players)
        {
            if (p.ID > ID && (next == null || p.ID < next.ID))
                next = p;
            if (lowest == null || p.ID < lowest.ID)
                lowest = p;
        }
        return next ?? lowest;
    }
}

public class Room
{
    public int MaxPlayers;
    /// <summary>A closed room takes no one who joins.</summary>
    public bool IsOpen = true;
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();

    public int PlayerCount { get { return players.Count; } }

    /// <summary>Open and not full: someone who joins gets in.</summary>
    internal bool TakesMore { get { return IsOpen && PlayerCount < MaxPlayers; } }

    private int lastId;

    /// <summary>Each player entering gets the next ID; the ID of one who left is not given again.</summary>
    internal void Enter(PhotonPlayer p)
    {
        p.ID = ++lastId;
        players.Add(p);
    }
}

/// <summary>PUN's player score: the "score" property of each player.</summary>
public static class PunPlayerScores
{
    public const string PlayerScoreProp = "score";

    public static int GetScore(this PhotonPlayer player)
    {
        return player.CustomProperties.TryGetValue(PlayerScoreProp, out object score) ? (int)score : 0;
    }

    public static void SetScore(this PhotonPlayer player, int newScore)
    {
        player.SetCustomProperties(new Hashtable { { PlayerScoreProp, newScore } });
    }

    public static void AddScore(this PhotonPlayer player, int scoreToAddToCurrent)
    {
        player.SetScore(player.GetScore() + scoreToAddToCurrent);
    }
}

public class PhotonView : MonoBehaviour
{
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        PhotonNetwork.Record("rpc " + methodName + (parameters.Length > 0 ? " " + string.Join(" ", parameters) : ""));
    }

    /// <summary>Calls the [PunRPC] method of that name on this object's scripts.</summary>
    internal void Receive(string methodName, object[] parameters)
    {
        foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>())
            foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] types = m.GetParameters();
                if (m.Name != methodName || !m.IsDefined(typeof(PunRPC), false) || types.Length != parameters.Length)
                    continue;
                object[] args = new object[types.Length];
                for (int i = 0; i < args.Length; i++)
                    args[i] = Convert.ChangeType(parameters[i], types[i].ParameterType);
                m.Invoke(b, args);
            }
    }
}

public static class PhotonNetwork
{
    public static readonly PhotonPlayer player = new PhotonPlayer();
    public static Room room { get; internal set; }
    public static bool connected { get; private set; }

    public static bool inRoom { get { return room != null && room.players.Contains(player); } }

    internal static readonly List<string> sent = new List<string>();

    internal static void Record(string message)
    {
        sent.Add(message);
    }

    private static void Callback(string name, object value = null)
    {
        Engine.Post(() => Engine.Broadcast(name, value));
    }

    /// <summary>Host: back to a new, unconnected client.</summary>
    public static void Reset()
    {
        room = null;
        connected = false;
        sent.Clear();
        player.ID = -1;
        player.NickName = "";
        player.CustomProperties.Clear();
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        connected = true;
        Callback("OnConnectedToMaster");
        return true;
    }

    public static void Disconnect()
    {
        Leave();
        connected = false;
        Callback("OnDisconnectedFromPhoton");
    }

    /// <summary>Joins the room the other side made and waits in, else fails.</summary>
    public static bool JoinRandomRoom()
    {
        if (room != null && !inRoom && room.TakesMore)
        {
            room.Enter(player);
            Callback("OnJoinedRoom");
        }
        else
            Callback("OnPhotonRandomJoinFailed", new object[] { (short)32760, "No match found" });
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        room = new Room { MaxPlayers = roomOptions.MaxPlayers };
        room.Enter(player);
        Callback("OnCreatedRoom");
        Callback("OnJoinedRoom");
        return true;
    }

    /// <summary>Leaves the room, which ends with it; back on the master server afterwards.</summary>
    public static bool LeaveRoom()
    {
        Leave();
        Callback("OnLeftRoom");
        Callback("OnConnectedToMaster");
        return true;
    }

    private static void Leave()
    {
        if (inRoom)
            sent.Add("left");
        if (inRoom || (room != null && room.PlayerCount == 0))
            room = null;
    }
}

/// <summary>Host and tests: the other player's side of the room.</summary>
public static class PhotonRemote
{
    public static PhotonPlayer Player { get; private set; }

    /// <summary>Enters the local player's room, or makes one and waits in it; false (and no one
    /// enters) when that room is full or closed.</summary>
    public static bool Join(string nickName)
    {
        if (PhotonNetwork.room == null)
            PhotonNetwork.room = new Room { MaxPlayers = 2 };
        if (!PhotonNetwork.room.TakesMore)
            return false;
        Player = new PhotonPlayer { NickName = nickName };
        PhotonNetwork.room.Enter(Player);
        if (PhotonNetwork.inRoom)
        {
            PhotonPlayer joined = Player;
            Engine.Post(() => Engine.Broadcast("OnPhotonPlayerConnected", joined));
        }
        return true;
    }

    public static void Leave()
    {
        if (Player == null || PhotonNetwork.room == null)
            return;
        PhotonPlayer left = Player;
        Player = null;
        // As on the server, the player is gone from the room before the callback names them.
        PhotonNetwork.room.players.Remove(left);
        if (PhotonNetwork.inRoom)
            Engine.Post(() => Engine.Broadcast("OnPhotonPlayerDisconnected", left));
        else
            PhotonNetwork.room = null;
    }

    /// <summary>Both players are in one room: only then does the server pass on what either sends.</summary>
    private static bool InRoom { get { return Player != null && PhotonNetwork.inRoom && PhotonNetwork.room.players.Contains(Player); } }

    /// <summary>An RPC from the other side, received on the next frame; false (and nothing sent)
    /// while the two are not in one room.</summary>
    public static bool Rpc(string methodName, params object[] parameters)
    {
        if (!InRoom)
            return false;
        Engine.Post(() =>
        {
            foreach (PhotonView view in Engine.FindAll<PhotonView>())
                view.Receive(methodName, parameters);
        });
        return true;
    }

    public static bool SetProperty(string key, object value)
    {
        if (!InRoom)
            return false;
        Player.SetCustomProperties(new Hashtable { { key, value } });
        return true;
    }

    /// <summary>What the local client has sent to the other side since the last call.</summary>
    public static List<string> TakeSent()
    {
        List<string> list = new List<string>(PhotonNetwork.sent);
        PhotonNetwork.sent.Clear();
        return list;
    }
}
