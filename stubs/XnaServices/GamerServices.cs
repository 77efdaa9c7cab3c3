// Stand-in for XNA 4.0's Microsoft.Xna.Framework.GamerServices: Xbox LIVE sign-in, the Guide
// and the marketplace. None of these exist here, so one local profile is signed in on
// PlayerIndex.One, the Guide never shows a screen (message boxes and messages are written to
// standard output), and there is no store. Only the members the game calls are here.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>Registers gamer services with the game; here it is a plain GameComponent.</summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public enum MessageBoxIcon { Error, Alert }

    public enum GamerPrivilegeSetting { Blocked, Everyone, FriendsOnly }

    /// <summary>The Xbox Guide. No Guide screen is ever shown here.</summary>
    public static class Guide
    {
        /// <summary>
        /// True: the game is unpaid. XNA's was read-only; the setter is here only so that tests can
        /// play the full game. Nothing in the game or the stand-ins sets it.
        /// </summary>
        public static bool IsTrialMode { get; set; } = true;

        public static bool IsVisible => false;

        /// <summary>Writes the title and text, and completes at once with no button chosen.</summary>
        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine("[Guide] " + title + ": " + text);
            return CompletedAsyncResult.Complete(null, callback, state);
        }

        /// <summary>The index of the chosen button: always null, the box was dismissed.</summary>
        public static int? EndShowMessageBox(IAsyncResult result) => null;

        /// <summary>There is no store: writes a line, nothing is bought.</summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("[Guide] Marketplace for " + player + ": there is no store here, nothing was bought.");
        }

        /// <summary>Writes the message and the gamertags of its recipients (none when null).</summary>
        public static void ShowComposeMessage(PlayerIndex player, string text, IEnumerable<Gamer> recipients)
        {
            var tags = new List<string>();
            if (recipients != null)
                foreach (Gamer gamer in recipients)
                    tags.Add(gamer.Gamertag);
            Console.WriteLine("[Guide] Message from " + player + " to [" + string.Join(", ", tags) + "]: " + text);
        }
    }

    /// <summary>A gamer: the base of SignedInGamer, FriendGamer and the network session's gamers.</summary>
    public abstract class Gamer
    {
        protected Gamer() { }

        protected Gamer(string gamertag) { Gamertag = gamertag; }

        /// <summary>XNA's was read-only; settable here so that other stand-ins can name their gamers.</summary>
        public virtual string Gamertag { get; set; }

        /// <summary>The profiles signed in on each pad: one local profile on PlayerIndex.One.</summary>
        public static SignedInGamerCollection SignedInGamers { get; } =
            new SignedInGamerCollection(new SignedInGamer(Environment.UserName));
    }

    public sealed class SignedInGamerCollection : ReadOnlyCollection<SignedInGamer>
    {
        internal SignedInGamerCollection(SignedInGamer playerOne) : base(new[] { playerOne }) { }

        /// <summary>The gamer signed in on the pad; null on every pad but PlayerIndex.One.</summary>
        public SignedInGamer this[PlayerIndex index] => index == PlayerIndex.One ? Items[0] : null;
    }

    /// <summary>A profile signed in to LIVE with every privilege allowed.</summary>
    public class SignedInGamer : Gamer
    {
        private readonly string[] friendGamertags;

        /// <summary>Tests make gamers with friends; the local profile has none.</summary>
        public SignedInGamer(string gamertag, params string[] friendGamertags) : base(gamertag)
        {
            this.friendGamertags = friendGamertags ?? new string[0];
        }

        public bool IsSignedInToLive => true;

        public GamerPrivileges Privileges { get; } = new GamerPrivileges();

        public FriendCollection GetFriends()
        {
            var friends = new List<FriendGamer>();
            foreach (string tag in friendGamertags)
                friends.Add(new FriendGamer(tag));
            return new FriendCollection(friends);
        }
    }

    /// <summary>What a profile may do: here everything is allowed.</summary>
    public sealed class GamerPrivileges
    {
        internal GamerPrivileges() { }

        public GamerPrivilegeSetting AllowCommunication => GamerPrivilegeSetting.Everyone;

        public bool AllowOnlineSessions => true;

        public bool AllowPurchaseContent => true;
    }

    public sealed class FriendGamer : Gamer
    {
        internal FriendGamer(string gamertag) : base(gamertag) { }
    }

    public sealed class FriendCollection : ReadOnlyCollection<FriendGamer>
    {
        internal FriendCollection(IList<FriendGamer> friends) : base(friends) { }
    }

    /// <summary>
    /// The result of a Guide or storage request, which here always completes at once. Shared by
    /// the GamerServices and Storage stand-ins.
    /// </summary>
    internal sealed class CompletedAsyncResult : IAsyncResult
    {
        private ManualResetEvent waitHandle;

        private CompletedAsyncResult(object value, object state)
        {
            Value = value;
            AsyncState = state;
        }

        /// <summary>What the matching End call returns.</summary>
        public object Value { get; }

        public object AsyncState { get; }

        public bool IsCompleted => true;

        public bool CompletedSynchronously => true;

        public WaitHandle AsyncWaitHandle => waitHandle ??= new ManualResetEvent(true);

        /// <summary>Makes a completed result and calls the callback with it.</summary>
        public static CompletedAsyncResult Complete(object value, AsyncCallback callback, object state)
        {
            var result = new CompletedAsyncResult(value, state);
            callback?.Invoke(result);
            return result;
        }
    }
}
