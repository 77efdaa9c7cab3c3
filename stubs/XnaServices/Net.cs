// Stand-in for XNA 4.0's Microsoft.Xna.Framework.Net: Xbox LIVE network sessions, which are not
// available here. PacketWriter and PacketReader do the real work of XNA's (binary writing and
// reading of packets). The sessions connect only the sessions made in this one process, in
// memory: Find sees only sessions created in this process, and data sent to a gamer is put
// straight into that gamer's queue. Nothing goes over a network, so a game running alone finds
// no other game. Only the members the game calls are here.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>Writes a packet into a growing buffer; SendData sends it and empties it.</summary>
    public class PacketWriter : BinaryWriter
    {
        public PacketWriter() : base(new MemoryStream()) { }

        /// <summary>The bytes written so far; the writer is left empty, as after XNA's SendData.</summary>
        internal byte[] takeData()
        {
            Flush();
            byte[] data = ((MemoryStream)BaseStream).ToArray();
            BaseStream.SetLength(0);
            return data;
        }
    }

    /// <summary>Reads a received packet; ReceiveData fills it with the packet's bytes.</summary>
    public class PacketReader : BinaryReader
    {
        public PacketReader() : base(new MemoryStream()) { }

        internal void fill(byte[] data)
        {
            BaseStream.SetLength(0);
            BaseStream.Write(data, 0, data.Length);
            BaseStream.Position = 0;
        }
    }

    public enum NetworkSessionType { PlayerMatch }

    public enum SendDataOptions { ReliableInOrder = 3 }

    /// <summary>Eight optional numbers that describe a session; a search matches the ones it sets.</summary>
    public class NetworkSessionProperties
    {
        private readonly int?[] values = new int?[8];

        public int? this[int index]
        {
            get => values[index];
            set => values[index] = value;
        }

        internal bool matches(NetworkSessionProperties search)
        {
            if (search != null)
                for (int i = 0; i < values.Length; i++)
                    if (search.values[i].HasValue && search.values[i] != values[i])
                        return false;
            return true;
        }
    }

    /// <summary>A gamer in a session.</summary>
    public class NetworkGamer : Gamer
    {
        internal NetworkGamer(string gamertag) : base(gamertag) { }
    }

    /// <summary>
    /// A gamer of this process in a session. Data sent to it waits in its queue. In memory the
    /// other members of a session see this same object among their RemoteGamers.
    /// </summary>
    public sealed class LocalNetworkGamer : NetworkGamer
    {
        private readonly Queue<KeyValuePair<NetworkGamer, byte[]>> received = new Queue<KeyValuePair<NetworkGamer, byte[]>>();

        internal LocalNetworkGamer(SignedInGamer gamer, NetworkSession session) : base(gamer.Gamertag)
        {
            Session = session;
        }

        internal NetworkSession Session { get; }

        public bool IsDataAvailable
        {
            get { lock (received) return received.Count > 0; }
        }

        /// <summary>
        /// Sends what the writer holds to one gamer of the session and empties the writer. Data
        /// for a gamer no longer in the session is dropped. In memory nothing is lost or reordered.
        /// </summary>
        public void SendData(PacketWriter data, SendDataOptions options, NetworkGamer recipient)
        {
            byte[] bytes = data.takeData();
            var to = recipient as LocalNetworkGamer;
            if (to != null && Session.hasGamer(this) && Session.hasGamer(to))
                lock (to.received)
                    to.received.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(this, bytes));
        }

        /// <summary>Fills the reader with the oldest packet received; returns its length.</summary>
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            KeyValuePair<NetworkGamer, byte[]> packet;
            lock (received)
            {
                if (received.Count == 0)
                    throw new InvalidOperationException("No data is available.");
                packet = received.Dequeue();
            }
            sender = packet.Key;
            data.fill(packet.Value);
            return packet.Value.Length;
        }
    }

    public sealed class AvailableNetworkSession
    {
        internal AvailableNetworkSession(NetworkSession host, IEnumerable<SignedInGamer> localGamers)
        {
            Host = host;
            LocalGamers = localGamers;
        }

        internal NetworkSession Host { get; }

        internal IEnumerable<SignedInGamer> LocalGamers { get; }
    }

    public sealed class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>
    {
        internal AvailableNetworkSessionCollection(IList<AvailableNetworkSession> sessions) : base(sessions) { }
    }

    /// <summary>
    /// One member's view of a session. Each member (this process's host or a joiner) has its own
    /// NetworkSession; all the views of one session share one list of gamers.
    /// </summary>
    public sealed class NetworkSession : IDisposable
    {
        /// <summary>Sessions hosted in this process whose host has not left: all that Find can see.</summary>
        private static readonly List<NetworkSession> hosted = new List<NetworkSession>();

        private readonly List<LocalNetworkGamer> allGamers;
        private readonly List<LocalNetworkGamer> localGamers = new List<LocalNetworkGamer>();
        private readonly NetworkSessionType type;
        private readonly int maxGamers;
        private readonly NetworkSessionProperties properties;

        private NetworkSession(NetworkSessionType type, int maxGamers, NetworkSessionProperties properties,
            List<LocalNetworkGamer> allGamers, IEnumerable<SignedInGamer> gamers)
        {
            this.type = type;
            this.maxGamers = maxGamers;
            this.properties = properties ?? new NetworkSessionProperties();
            this.allGamers = allGamers;
            foreach (SignedInGamer gamer in gamers)
                localGamers.Add(new LocalNetworkGamer(gamer, this));
            allGamers.AddRange(localGamers);
        }

        /// <summary>Hosts a new session with the given gamers in it; other members may join it.</summary>
        public static NetworkSession Create(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers,
            int maxGamers, int privateGamerSlots, NetworkSessionProperties sessionProperties)
        {
            lock (hosted)
            {
                var session = new NetworkSession(sessionType, maxGamers, sessionProperties, new List<LocalNetworkGamer>(), localGamers);
                hosted.Add(session);
                return session;
            }
        }

        /// <summary>The sessions of this process, of that type and properties, with room for the gamers.</summary>
        public static AvailableNetworkSessionCollection Find(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers,
            NetworkSessionProperties searchProperties)
        {
            lock (hosted)
            {
                var found = new List<AvailableNetworkSession>();
                int joining = new List<SignedInGamer>(localGamers).Count;
                foreach (NetworkSession host in hosted)
                    if (host.type == sessionType && host.properties.matches(searchProperties)
                        && host.allGamers.Count + joining <= host.maxGamers)
                        found.Add(new AvailableNetworkSession(host, localGamers));
                return new AvailableNetworkSessionCollection(found);
            }
        }

        /// <summary>Joins a found session with the gamers that looked for it.</summary>
        public static NetworkSession Join(AvailableNetworkSession availableSession)
        {
            lock (hosted)
            {
                NetworkSession host = availableSession.Host;
                if (!hosted.Contains(host))
                    throw new InvalidOperationException("The session has ended.");
                return new NetworkSession(host.type, host.maxGamers, host.properties, host.allGamers, availableSession.LocalGamers);
            }
        }

        public ReadOnlyCollection<LocalNetworkGamer> LocalGamers => localGamers.AsReadOnly();

        /// <summary>The other members' gamers, as they are now.</summary>
        public ReadOnlyCollection<NetworkGamer> RemoteGamers
        {
            get
            {
                lock (hosted)
                {
                    var remote = new List<NetworkGamer>();
                    foreach (LocalNetworkGamer gamer in allGamers)
                        if (!localGamers.Contains(gamer))
                            remote.Add(gamer);
                    return remote.AsReadOnly();
                }
            }
        }

        /// <summary>XNA pumps the network here; in memory data is delivered as it is sent.</summary>
        public void Update() { }

        internal bool hasGamer(LocalNetworkGamer gamer)
        {
            lock (hosted)
                return allGamers.Contains(gamer);
        }

        /// <summary>Leaves the session. When the host leaves, nobody can find or join it any more.</summary>
        public void Dispose()
        {
            lock (hosted)
            {
                foreach (LocalNetworkGamer gamer in localGamers)
                    allGamers.Remove(gamer);
                hosted.Remove(this);
            }
        }
    }
}
