using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace MyFirstLibrary
{
    /// <summary>
    /// Keeps an IOnlineSyncTarget in step with the same target in other copies of the game. While
    /// started (Enabled) it joins a network session of another copy of the game, or else hosts
    /// one, exchanges the target's records with each gamer in it, leaves, and after a pause looks
    /// again. Update may be called more than once a frame; the game calls it itself as well as
    /// through its components.
    /// </summary>
    public class OnlineDataSyncManager : GameComponent
    {
        // Two gamers a session: the host and one joiner exchange their records.
        const int maxGamers = 2;
        // A session is left after this long, exchange finished or not, so a lone host looks
        // again and an exchange whose partner is lost does not wait for ever.
        static readonly TimeSpan sessionTime = TimeSpan.FromSeconds(30);
        // The wait between leaving a session and looking again.
        static readonly TimeSpan pauseTime = TimeSpan.FromSeconds(10);

        NetworkSessionProperties properties = new NetworkSessionProperties();
        SignedInGamer gamer;
        IOnlineSyncTarget target;

        NetworkSession session;
        TimeSpan sessionStart;
        TimeSpan nextSearch;

        // The exchange under way: between the target's startSynchronization and endSynchronization.
        bool synchronizing;
        List<NetworkGamer> sentTo = new List<NetworkGamer>();
        List<NetworkGamer> heardFrom = new List<NetworkGamer>();

        PacketWriter writer = new PacketWriter();
        PacketReader reader = new PacketReader();

        bool stopping;
        AfterStopDelegate afterStop;

        /// <summary>
        /// GameId tells games apart: only sessions of the same number are joined.
        /// Stopped (Enabled false) until start.
        /// </summary>
        public OnlineDataSyncManager(int GameId, Game game)
            : base(game)
        {
            properties[0] = GameId;
            Enabled = false;
        }

        /// <summary>Starts syncing the target for the gamer. Nothing changes if already started.</summary>
        public void start(SignedInGamer Gamer, IOnlineSyncTarget Target)
        {
            if (Enabled)
                return;
            gamer = Gamer;
            target = Target;
            nextSearch = TimeSpan.Zero;
            Enabled = true;
        }

        /// <summary>
        /// Stops syncing: at once when Immediately is true, else once the exchange under way (if
        /// any) has finished. Then the session is left, Enabled and isStopping() turn false and
        /// AfterStop is called. Safe to call again and again: the first callback given is the one
        /// called, once; a later call may only make the stop immediate. When not started it does
        /// nothing.
        /// </summary>
        public void stop(AfterStopDelegate AfterStop, bool Immediately)
        {
            if (!Enabled)
                return;
            if (afterStop == null)
                afterStop = AfterStop;
            stopping = true;
            if (Immediately || !synchronizing)
                finishStop();
        }

        /// <summary>True while a stop waits for the exchange under way to finish.</summary>
        public bool isStopping()
        {
            return stopping;
        }

        public override void Update(GameTime gameTime)
        {
            if (!Enabled)
                return;

            TimeSpan now = gameTime.TotalGameTime;
            if (session == null && now >= nextSearch)
            {
                findOrHostSession();
                sessionStart = now;
            }
            if (session != null)
            {
                exchangeRecords();
                if ((synchronizing && !waitingForRecords()) || now - sessionStart > sessionTime)
                {
                    leaveSession();
                    nextSearch = now + pauseTime;
                    if (stopping)
                        finishStop();
                }
            }
            base.Update(gameTime);
        }

        void findOrHostSession()
        {
            SignedInGamer[] localGamers = new SignedInGamer[] { gamer };
            AvailableNetworkSessionCollection found = NetworkSession.Find(NetworkSessionType.PlayerMatch, localGamers, properties);
            if (found.Count > 0)
            {
                session = NetworkSession.Join(found[0]);
            }
            else
            {
                session = NetworkSession.Create(NetworkSessionType.PlayerMatch, localGamers, maxGamers, 0, properties);
            }
        }

        /// <summary>Sends the target's records to each gamer not yet sent to, and reads what has come.</summary>
        void exchangeRecords()
        {
            session.Update();
            LocalNetworkGamer localGamer = session.LocalGamers[0];

            foreach (NetworkGamer other in session.RemoteGamers)
            {
                if (!sentTo.Contains(other))
                {
                    startExchange();
                    target.prepareForSending();
                    while (target.writeTransferRecord(writer))
                    {
                    }
                    localGamer.SendData(writer, SendDataOptions.ReliableInOrder, other);
                    sentTo.Add(other);
                }
            }

            while (localGamer.IsDataAvailable)
            {
                NetworkGamer sender;
                localGamer.ReceiveData(reader, out sender);
                startExchange();
                while (target.readTransferRecord(reader))
                {
                }
                heardFrom.Add(sender);
            }
        }

        void startExchange()
        {
            if (!synchronizing)
            {
                target.startSynchronization();
                synchronizing = true;
            }
        }

        /// <summary>True while a gamer still in the session has not sent its records.</summary>
        bool waitingForRecords()
        {
            foreach (NetworkGamer other in session.RemoteGamers)
            {
                if (!heardFrom.Contains(other))
                    return true;
            }
            return false;
        }

        /// <summary>Ends the exchange, if one is under way, with what has been read, and leaves.</summary>
        void leaveSession()
        {
            if (synchronizing)
            {
                target.endSynchronization();
                synchronizing = false;
            }
            sentTo.Clear();
            heardFrom.Clear();
            if (session != null)
            {
                session.Dispose();
                session = null;
            }
        }

        void finishStop()
        {
            leaveSession();
            Enabled = false;
            stopping = false;
            AfterStopDelegate callback = afterStop;
            afterStop = null;
            if (callback != null)
                callback();
        }
    }
}
