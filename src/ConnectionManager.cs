using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using ServerMessages;
using TALRAREL;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using UnityEngine;

/// <summary>
/// The local link between the lobby and its table processes, a TCP connection on 127.0.0.1. The
/// lobby is the server: it listens on localPort (given by the system the first time the port is
/// asked for) and hands that port to each table process in Data_ProcessInfo._localport; a table
/// process connects to it with Connect. Each message goes as its eServerMsgType id (2 bytes), the
/// length of its body (4 bytes) and the body, the message as UTF-8 JSON.
///
/// HandleMessage is for the lobby: a table sends the message over the link, and the lobby, or a
/// process without a link, handles it itself. OnServerMessage is for the tables: the lobby sends
/// the message to every connected table, anywhere else it does nothing. A setting changed at a
/// table thus reaches the lobby, whose setter passes it on to every table; a table whose value is
/// already the same stops there.
///
/// Sockets are read on background threads. What arrives is queued and handled on the main thread
/// by a pump object, in the engine's Update.
/// </summary>
public static class ConnectionManager
{
    public static eConnectStatus Status { get; private set; }

    private static int port;
    private static TcpListener listener;
    private static TcpClient lobby;
    private static readonly List<TcpClient> tables = new List<TcpClient>();
    private static readonly object linkLock = new object();
    private static readonly Queue<KeyValuePair<eServerMsgType, string>> received = new Queue<KeyValuePair<eServerMsgType, string>>();
    private static ConnectionPump pump;

    /// <summary>
    /// The lobby's listening port; the first read starts the listener.
    /// </summary>
    public static int localPort
    {
        get
        {
            if (Status == eConnectStatus.None)
            {
                Listen();
            }
            return port;
        }
    }

    /// <summary>
    /// Table side: connects to the lobby's port. False when the lobby does not answer; the table
    /// then handles its messages itself.
    /// </summary>
    public static bool Connect(int lobbyPort)
    {
        Close();
        TcpClient client = new TcpClient();
        try
        {
            client.Connect(IPAddress.Loopback, lobbyPort);
        }
        catch (SocketException e)
        {
            Debug.LogError(e.Message);
            client.Close();
            return false;
        }
        client.NoDelay = true;
        lock (linkLock)
        {
            lobby = client;
            port = lobbyPort;
            Status = eConnectStatus.Client;
        }
        EnsurePump();
        StartReader(client);
        return true;
    }

    /// <summary>
    /// Ends the link: the listener and every connection are closed.
    /// </summary>
    public static void Close()
    {
        lock (linkLock)
        {
            if (listener != null)
            {
                listener.Stop();
                listener = null;
            }
            if (lobby != null)
            {
                lobby.Close();
                lobby = null;
            }
            foreach (TcpClient table in tables)
            {
                table.Close();
            }
            tables.Clear();
            received.Clear();
            port = 0;
            Status = eConnectStatus.None;
        }
    }

    public static void HandleMessage(object message)
    {
        TcpClient target;
        lock (linkLock)
        {
            target = Status == eConnectStatus.Client ? lobby : null;
        }
        if (target != null)
        {
            Send(target, message);
            return;
        }
        Apply(TypeOf(message), message);
    }

    public static void OnServerMessage(object message)
    {
        TcpClient[] targets;
        lock (linkLock)
        {
            if (Status != eConnectStatus.Server)
            {
                return;
            }
            targets = tables.ToArray();
        }
        foreach (TcpClient table in targets)
        {
            Send(table, message);
        }
    }

    /// <summary>
    /// Lobby side: listens on a free loopback port and accepts table processes on a background
    /// thread.
    /// </summary>
    private static void Listen()
    {
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        lock (linkLock)
        {
            listener = server;
            port = ((IPEndPoint)server.LocalEndpoint).Port;
            Status = eConnectStatus.Server;
        }
        EnsurePump();

        Thread acceptThread = new Thread(() =>
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = server.AcceptTcpClient();
                }
                catch (Exception)
                {
                    // The listener was stopped.
                    return;
                }
                client.NoDelay = true;
                lock (linkLock)
                {
                    tables.Add(client);
                }
                StartReader(client);
            }
        });
        acceptThread.IsBackground = true;
        acceptThread.Start();
    }

    private static void StartReader(TcpClient client)
    {
        Thread readThread = new Thread(() => ReadLoop(client));
        readThread.IsBackground = true;
        readThread.Start();
    }

    private static void ReadLoop(TcpClient client)
    {
        try
        {
            BinaryReader reader = new BinaryReader(client.GetStream());
            while (true)
            {
                eServerMsgType type = (eServerMsgType)reader.ReadInt16();
                int length = reader.ReadInt32();
                string body = Encoding.UTF8.GetString(reader.ReadBytes(length));
                lock (linkLock)
                {
                    received.Enqueue(new KeyValuePair<eServerMsgType, string>(type, body));
                }
            }
        }
        catch (Exception)
        {
            // The other side closed the connection, or Close did.
        }
        Drop(client);
    }

    private static void Send(TcpClient client, object message)
    {
        byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message));
        try
        {
            NetworkStream stream = client.GetStream();
            lock (client)
            {
                BinaryWriter writer = new BinaryWriter(stream);
                writer.Write((short)TypeOf(message));
                writer.Write(body.Length);
                writer.Write(body);
                writer.Flush();
            }
        }
        catch (Exception)
        {
            Drop(client);
        }
    }

    /// <summary>
    /// A lost table is forgotten; a lost lobby leaves the table on its own (status None).
    /// </summary>
    private static void Drop(TcpClient client)
    {
        lock (linkLock)
        {
            if (tables.Remove(client))
            {
                client.Close();
            }
            else if (client == lobby)
            {
                lobby.Close();
                lobby = null;
                port = 0;
                Status = eConnectStatus.None;
            }
        }
    }

    /// <summary>
    /// Main thread: handles every message received since the last frame, in arrival order.
    /// </summary>
    internal static void ProcessReceived()
    {
        while (true)
        {
            KeyValuePair<eServerMsgType, string> item;
            lock (linkLock)
            {
                if (received.Count == 0)
                {
                    return;
                }
                item = received.Dequeue();
            }
            Type messageType = ClassOf(item.Key);
            if (messageType == null)
            {
                Debug.LogError(item.Key.ToString());
                continue;
            }
            Apply(item.Key, JsonConvert.DeserializeObject(item.Value, messageType));
        }
    }

    private static void Apply(eServerMsgType type, object message)
    {
        switch (type)
        {
            case eServerMsgType.UpdateMoney:
                NetworkClient.Run(RequestFactory.GetUserInfoData());
                break;
            case eServerMsgType.UpdateSetting:
                {
                    UpdateSettingMessage setting = (UpdateSettingMessage)message;
                    switch (setting.SettingIndex)
                    {
                        case 0: Global_Data.SoundEffectsOn = setting.SettingEnabled; break;
                        case 1: Global_Data.BackgroundMusicOn = setting.SettingEnabled; break;
                        case 2: Global_Data.VoiceOn = setting.SettingEnabled; break;
                        case 3: Global_Data.VibrationOn = setting.SettingEnabled; break;
                        case 4: Global_Data.ShowHandRank = setting.SettingEnabled; break;
                    }
                }
                break;
            case eServerMsgType.UpdateCard:
                Global_Data.CardBackColor = (CardBackColorType)((UpdateCardMessage)message).CardIndex;
                break;
            case eServerMsgType.UpdateCardType:
                Global_Data.CardType = (CardType)((UpdateCardTypeMessage)message).CardType;
                break;
            case eServerMsgType.UpdateTableColor:
                Global_Data.TableColor = (TableColor)((UpdateTableColorMessage)message).TableColor;
                break;
            case eServerMsgType.InviteFriend:
                GlobalEventSystem.Instance.Dispatch<RoomResponse>(eEventType.SendFriendInviteT1, ((InviteFriendMessage)message).Request);
                break;
        }
    }

    private static eServerMsgType TypeOf(object message)
    {
        if (message is UpdateMoneyMessage) return eServerMsgType.UpdateMoney;
        if (message is UpdateSettingMessage) return eServerMsgType.UpdateSetting;
        if (message is UpdateCardMessage) return eServerMsgType.UpdateCard;
        if (message is UpdateCardTypeMessage) return eServerMsgType.UpdateCardType;
        if (message is UpdateTableColorMessage) return eServerMsgType.UpdateTableColor;
        if (message is InviteFriendMessage) return eServerMsgType.InviteFriend;
        return eServerMsgType.None;
    }

    private static Type ClassOf(eServerMsgType type)
    {
        switch (type)
        {
            case eServerMsgType.UpdateMoney: return typeof(UpdateMoneyMessage);
            case eServerMsgType.UpdateSetting: return typeof(UpdateSettingMessage);
            case eServerMsgType.UpdateCard: return typeof(UpdateCardMessage);
            case eServerMsgType.UpdateCardType: return typeof(UpdateCardTypeMessage);
            case eServerMsgType.UpdateTableColor: return typeof(UpdateTableColorMessage);
            case eServerMsgType.InviteFriend: return typeof(InviteFriendMessage);
        }
        return null;
    }

    /// <summary>
    /// The pump lives on a DontDestroyOnLoad object, so scene changes do not stop the link.
    /// </summary>
    private static void EnsurePump()
    {
        if (pump != null)
        {
            return;
        }
        GameObject holder = new GameObject(nameof(ConnectionManager));
        UnityEngine.Object.DontDestroyOnLoad(holder);
        pump = holder.AddComponent<ConnectionPump>();
    }
}

/// <summary>
/// Runs ConnectionManager's received messages on the main thread, once a frame.
/// </summary>
public class ConnectionPump : MonoBehaviour
{
    void Update()
    {
        ConnectionManager.ProcessReceived();
    }
}
