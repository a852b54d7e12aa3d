// Stand-in for the Unity engine: the legacy Network and MasterServer between the peers of one
// process. A server is reached by its loopback address and port; messages to another peer wait
// in its inbox until its next frame. No address outside the process is ever contacted.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }
    public enum RPCMode { Server = 0, Others = 1, All = 2, OthersBuffered = 5, AllBuffered = 6 }
    public enum NetworkConnectionError { NoError = 0, ConnectionFailed = 15 }

    public struct NetworkViewID
    {
        internal int id;
        public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id; }
        public static bool operator !=(NetworkViewID a, NetworkViewID b) { return a.id != b.id; }
        public override bool Equals(object o) { return o is NetworkViewID v && v.id == id; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return "ViewID " + id; }
    }

    public struct NetworkPlayer
    {
        internal Peer peer;
        public string ipAddress { get { return peer.Address; } }
        public string externalIP { get { return peer.Address; } }
        public int port { get { return peer.network.port; } }
        public override string ToString() { return ipAddress; }
    }

    public class NetworkView : Behaviour
    {
        public NetworkViewID viewID;
        [NonSerialized] internal Peer owner;
        public bool isMine { get { return owner == null || owner == gameObject.peer; } }

        public void RPC(string name, RPCMode mode, params object[] args) { Peer.Current.network.Send(viewID, name, mode, args); }
    }

    public class HostData
    {
        public string gameType, gameName, comment, guid;
        public string[] ip;
        public int port, connectedPlayers, playerLimit;
        public bool useNat;
        internal NetworkState server;
    }

    class Buffered
    {
        public Peer sender;
        public NetworkViewID view;
        public Action<Peer> deliver;
    }

    internal class NetworkState
    {
        static readonly List<NetworkState> all = new List<NetworkState>();
        static int allocatedViews = 1000;
        readonly Peer peer;
        internal NetworkPeerType type;
        internal int port, maxConnections, sceneViews;
        internal bool dedicated;
        internal NetworkState server;
        internal readonly List<NetworkState> clients = new List<NetworkState>();
        readonly List<Buffered> buffer = new List<Buffered>();
        readonly List<Action> inbox = new List<Action>();
        internal HostData[] polled = new HostData[0];

        internal NetworkState(Peer peer) { this.peer = peer; all.Add(this); }
        internal static void Reset() { all.Clear(); MasterServer.hosts.Clear(); }

        internal NetworkPlayer player { get { return new NetworkPlayer { peer = peer }; } }

        void Post(NetworkState to, Action<Peer> message) { to.inbox.Add(() => message(to.peer)); }

        // Messages that arrived since the last frame run at the start of this one.
        internal void Receive()
        {
            var now = inbox.ToList();
            inbox.Clear();
            foreach (var message in now) Peer.Catch(message);
            foreach (var view in Views(peer.objects).Where(v => v.viewID.id == 0).ToList())
                view.viewID = new NetworkViewID { id = ++sceneViews };
        }

        IEnumerable<NetworkState> Others()
        {
            if (type == NetworkPeerType.Server) return clients.ToList();
            if (type == NetworkPeerType.Client) return new[] { server }.Concat(server.clients.Where(c => c != this)).ToList();
            return new NetworkState[0];
        }

        void Spread(Action<Peer> message, bool buffered, NetworkViewID view, IEnumerable<NetworkState> to)
        {
            foreach (var other in to) Post(other, message);
            var host = type == NetworkPeerType.Server ? this : server;
            if (buffered && host != null) host.buffer.Add(new Buffered { sender = peer, view = view, deliver = message });
        }

        internal void Send(NetworkViewID view, string name, RPCMode mode, object[] args)
        {
            Action<Peer> call = to => Invoke(to, view, name, args);
            if (mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && type != NetworkPeerType.Client)) call(peer);
            bool buffered = mode == RPCMode.AllBuffered || mode == RPCMode.OthersBuffered;
            Spread(call, buffered, view, mode == RPCMode.Server ? (type == NetworkPeerType.Client ? new[] { server } : new NetworkState[0]) : Others());
        }

        static void Invoke(Peer to, NetworkViewID id, string name, object[] args)
        {
            var view = Find(to, id);
            if (view == null) { Debug.LogError("RPC " + name + ": view ID " + id.id + " not found"); return; }
            if (!view.gameObject.Message(name, args)) Debug.LogError("RPC call failed: " + name + " has no receiver");
        }

        static IEnumerable<NetworkView> Views(IEnumerable<GameObject> objects)
        {
            return objects.SelectMany(go => go.components.OfType<NetworkView>());
        }

        static NetworkView Find(Peer peer, NetworkViewID id)
        {
            return Views(peer.objects).FirstOrDefault(v => v.viewID == id && !v.destroyed);
        }

        internal Object Instantiate(Object prefab, Vector3 position, Quaternion rotation)
        {
            var root = prefab is Component c ? c.gameObject : (GameObject)prefab;
            var ids = Views(root.Hierarchy()).Select(v => ++allocatedViews).ToList();
            var owner = peer;
            Func<Object> make = () => Object.Instantiate(prefab, position, rotation, copy =>
            {
                var views = Views(copy.Hierarchy()).ToList();
                for (int i = 0; i < views.Count; i++) { views[i].viewID = new NetworkViewID { id = ids[i] }; views[i].owner = owner; }
            });
            Action<Peer> spawn = to => make();
            Object local = make();
            Spread(spawn, true, new NetworkViewID { id = ids.FirstOrDefault() }, Others());
            return local;
        }

        // At the end of a frame the pose of each object that this peer created with
        // Network.Instantiate goes to the other peers, as a NetworkView observing its Transform
        // sends it; each copy takes it at the start of that peer's next frame.
        internal void Sync()
        {
            var to = Others();
            if (!to.Any()) return;
            foreach (var view in Views(peer.objects).Where(v => v.owner == peer && !v.destroyed).GroupBy(v => v.transform.root).Select(g => g.First()).ToList())
            {
                var id = view.viewID;
                Vector3 position = view.transform.root.position;
                Quaternion rotation = view.transform.root.rotation;
                Spread(other => { var copy = Find(other, id)?.transform.root; if (copy != null) { copy.position = position; copy.rotation = rotation; } }, false, id, to);
            }
        }

        internal void Destroy(NetworkViewID id)
        {
            RemoveRPCs(b => b.view == id);
            Action<Peer> destroy = to => { var view = Find(to, id); if (view != null) to.DestroyNow(view.transform.root.gameObject); };
            destroy(peer);
            Spread(destroy, false, id, Others());
        }

        internal void DestroyPlayerObjects(NetworkPlayer player)
        {
            foreach (var view in Views(peer.objects).Where(v => v.owner == player.peer).ToList())
                if (!view.destroyed) Destroy(view.viewID);
        }

        internal void RemoveRPCs(Predicate<Buffered> match)
        {
            (type == NetworkPeerType.Server ? this : server)?.buffer.RemoveAll(match);
        }

        internal NetworkConnectionError Connect(NetworkState host)
        {
            if (host == null) { Debug.LogError("Connection failed"); return NetworkConnectionError.ConnectionFailed; }
            type = NetworkPeerType.Client;
            server = host;
            host.clients.Add(this);
            var joiner = player;
            Post(host, to => to.Broadcast("OnPlayerConnected", joiner));
            Post(this, to => to.Broadcast("OnConnectedToServer"));
            foreach (var b in host.buffer.ToList()) Post(this, b.deliver);
            return NetworkConnectionError.NoError;
        }

        internal void Disconnect()
        {
            if (type == NetworkPeerType.Client)
            {
                server.clients.Remove(this);
                var leaver = player;
                Post(server, to => to.Broadcast("OnPlayerDisconnected", leaver));
            }
            foreach (var client in clients.ToList()) { client.type = NetworkPeerType.Disconnected; client.server = null; }
            clients.Clear();
            buffer.Clear();
            MasterServer.Unregister(this);
            type = NetworkPeerType.Disconnected;
            server = null;
        }

        internal static NetworkState Server(string ip, int port, string guid)
        {
            return all.FirstOrDefault(s => s.type == NetworkPeerType.Server && (s.Guid == guid || (s.peer.Address == ip && s.port == port)));
        }

        internal string Guid { get { return peer.Address + ":" + port; } }
        internal int Players { get { return clients.Count + (dedicated ? 0 : 1); } }
    }

    public static class Network
    {
        static NetworkState State { get { return Peer.Current.network; } }
        public static NetworkPeerType peerType { get { return State.type; } }
        public static NetworkPlayer player { get { return State.player; } }
        public static bool useProxy { get; set; }
        public static string natFacilitatorIP { get; set; }
        public static int natFacilitatorPort { get; set; }
        public static string proxyIP { get; set; }
        public static int proxyPort { get; set; }

        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            State.type = NetworkPeerType.Server;
            State.port = listenPort;
            State.maxConnections = connections;
            return NetworkConnectionError.NoError;
        }

        public static NetworkConnectionError Connect(string IP, int remotePort) { return State.Connect(NetworkState.Server(IP, remotePort, null)); }
        public static NetworkConnectionError Connect(string GUID) { return State.Connect(NetworkState.Server(null, 0, GUID)); }
        public static void Disconnect(int timeout) { State.Disconnect(); }

        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) { return State.Instantiate(prefab, position, rotation); }
        public static void Destroy(GameObject gameObject) { Destroy(gameObject.networkView.viewID); }
        public static void Destroy(NetworkViewID viewID) { State.Destroy(viewID); }
        public static void DestroyPlayerObjects(NetworkPlayer playerID) { State.DestroyPlayerObjects(playerID); }
        public static void RemoveRPCs(NetworkViewID viewID) { State.RemoveRPCs(b => b.view == viewID); }
        public static void RemoveRPCs(NetworkPlayer playerID, int group) { State.RemoveRPCs(b => b.sender == playerID.peer); }
    }

    public static class MasterServer
    {
        internal static readonly List<HostData> hosts = new List<HostData>();
        public static string ipAddress { get; set; }
        public static int port { get; set; }
        public static bool dedicatedServer { get { return Peer.Current.network.dedicated; } set { Peer.Current.network.dedicated = value; } }

        public static void RegisterHost(string gameTypeName, string gameName, string comment)
        {
            var server = Peer.Current.network;
            Unregister(server);
            hosts.Add(new HostData { gameType = gameTypeName, gameName = gameName, comment = comment, server = server });
        }

        public static void UnregisterHost() { Unregister(Peer.Current.network); }
        internal static void Unregister(NetworkState server) { hosts.RemoveAll(h => h.server == server); }

        // The list as it stands now, with each server's players and limit.
        public static void RequestHostList(string gameTypeName)
        {
            Peer.Current.network.polled = hosts.Where(h => h.gameType == gameTypeName).Select(h => new HostData
            {
                gameType = h.gameType, gameName = h.gameName, comment = h.comment, guid = h.server.Guid, port = h.server.port,
                ip = new[] { h.server.player.ipAddress }, connectedPlayers = h.server.Players,
                playerLimit = h.server.maxConnections + (h.server.dedicated ? 0 : 1),
            }).ToArray();
        }

        public static HostData[] PollHostList() { return Peer.Current.network.polled; }
        public static void ClearHostList() { Peer.Current.network.polled = new HostData[0]; }
    }
}
