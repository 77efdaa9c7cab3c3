using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using MyFirstLibrary;

namespace Hacky_Sack
{
    /// <summary>
    /// One gamertag's score on one board. RankAtLastPageFill is set each time a page fill hands
    /// the entry out.
    /// </summary>
    public class TopScoreEntry
    {
        string gamertag;
        int score;

        public TopScoreEntry(string Gamertag, int Score)
        {
            gamertag = Gamertag;
            score = Score;
        }
        public string Gamertag
        {
            get { return gamertag; }
        }
        public int Score
        {
            get { return score; }
        }
        /// <summary>
        /// The 1-based place on the list that was paged last: the full list or the friends list.
        /// </summary>
        public int RankAtLastPageFill { get; set; }
    }

    /// <summary>
    /// The score boards, one list per event code (0 keepy-uppy endurance, 1 keepy-uppy time trial,
    /// 2 freestyle endurance, 3 freestyle time trial). Each list is kept highest score first, holds
    /// at most one entry per gamertag and at most maxEntries entries. Its entries are also the
    /// records swapped with other copies of the game by OnlineDataSyncManager.
    /// </summary>
    public class HSTopScoreListContainer : IOnlineSyncTarget
    {
        List<TopScoreEntry>[] scoreBoards;
        int maxEntries;

        // Filled by prepareForSending: each record's board and entry, sent one a call.
        List<KeyValuePair<int, TopScoreEntry>> sendQueue = new List<KeyValuePair<int, TopScoreEntry>>();
        int sendIndex = 0;

        public HSTopScoreListContainer(int numberBoards, int MaxEntries)
        {
            maxEntries = MaxEntries;
            scoreBoards = new List<TopScoreEntry>[numberBoards];
            for (int i = 0; i < numberBoards; i++)
            {
                scoreBoards[i] = new List<TopScoreEntry>();
            }
        }
        /// <summary>
        /// Reads the boards in the layout that save writes; the entries go back in through
        /// addEntry.
        /// </summary>
        public HSTopScoreListContainer(BinaryReader reader)
            : this(reader.ReadInt32(), reader.ReadInt32())
        {
            for (int i = 0; i < scoreBoards.Length; i++)
            {
                int count = reader.ReadInt32();
                for (int j = 0; j < count; j++)
                {
                    addEntry(i, new TopScoreEntry(reader.ReadString(), reader.ReadInt32()), null);
                }
            }
        }
        /// <summary>
        /// savegame.sav: int32 number of boards, int32 entries allowed per board, then for each
        /// board an int32 entry count followed by its entries, each a gamertag string and an int32
        /// score, highest score first.
        /// </summary>
        public void save(BinaryWriter writer)
        {
            writer.Write(scoreBoards.Length);
            writer.Write(maxEntries);
            foreach (List<TopScoreEntry> board in scoreBoards)
            {
                writer.Write(board.Count);
                foreach (TopScoreEntry entry in board)
                {
                    writer.Write(entry.Gamertag);
                    writer.Write(entry.Score);
                }
            }
            writer.Flush();
        }

        /// <summary>
        /// Puts entry on its board. A gamertag already on the board is replaced only by a higher
        /// score; an equal score goes below the scores already there. When the board is full the
        /// lowest entry drops off.
        /// </summary>
        public void addEntry(int scoreBoardIndex, TopScoreEntry entry, OnlineDataSyncManager onlineDataSyncManager)
        {
            // onlineDataSyncManager goes unused: each exchange sends the whole list afresh.
            List<TopScoreEntry> board = scoreBoards[scoreBoardIndex];
            int existing = board.FindIndex(e => e.Gamertag == entry.Gamertag);
            if (existing >= 0)
            {
                if (board[existing].Score >= entry.Score)
                    return;
                board.RemoveAt(existing);
            }
            int place = board.FindIndex(e => e.Score < entry.Score);
            board.Insert(place < 0 ? board.Count : place, entry);
            if (board.Count > maxEntries)
                board.RemoveAt(board.Count - 1);
        }

        public int getFullListSize(int scoreBoardIndex)
        {
            return scoreBoards[scoreBoardIndex].Count;
        }
        /// <summary>
        /// Fills page with the entries from pageIndex * page.Length on; rows past the end of the
        /// list are null.
        /// </summary>
        public void fillPageFromFullList(int scoreBoardIndex, int pageIndex, TopScoreEntry[] page)
        {
            fillPage(scoreBoards[scoreBoardIndex], pageIndex, page);
        }
        /// <summary>
        /// The friends list: the gamer's own entry and those of the gamer's friends, in board order.
        /// </summary>
        public int getFilteredListSize(int scoreBoardIndex, SignedInGamer gamer)
        {
            return filteredList(scoreBoardIndex, gamer).Count;
        }
        public void fillPageFromFilteredList(int scoreBoardIndex, int pageIndex, TopScoreEntry[] page, SignedInGamer gamer)
        {
            fillPage(filteredList(scoreBoardIndex, gamer), pageIndex, page);
        }
        /// <summary>
        /// Fills the page of the full list that holds gamertag's entry, or the first page when the
        /// gamertag has none.
        /// </summary>
        public void fillPageThatContainsGamertagFromFullList(int scoreBoardIndex, TopScoreEntry[] page, string gamertag)
        {
            int index = scoreBoards[scoreBoardIndex].FindIndex(e => e.Gamertag == gamertag);
            fillPage(scoreBoards[scoreBoardIndex], index < 0 ? 0 : index / page.Length, page);
        }

        static void fillPage(List<TopScoreEntry> list, int pageIndex, TopScoreEntry[] page)
        {
            for (int i = 0; i < page.Length; i++)
            {
                int index = pageIndex * page.Length + i;
                page[i] = index < list.Count ? list[index] : null;
                if (page[i] != null)
                    page[i].RankAtLastPageFill = index + 1;
            }
        }
        List<TopScoreEntry> filteredList(int scoreBoardIndex, SignedInGamer gamer)
        {
            List<string> gamertags = new List<string> { gamer.Gamertag };
            foreach (FriendGamer friend in gamer.GetFriends())
            {
                gamertags.Add(friend.Gamertag);
            }
            return scoreBoards[scoreBoardIndex].FindAll(e => gamertags.Contains(e.Gamertag));
        }

        #region IOnlineSyncTarget
        public void startSynchronization()
        {
            sendQueue.Clear();
        }
        public void endSynchronization()
        {
            sendQueue.Clear();
        }
        /// <summary>
        /// Takes every entry of every board to send, so entries received or added while sending
        /// don't change what is sent.
        /// </summary>
        public void prepareForSending()
        {
            sendQueue.Clear();
            sendIndex = 0;
            for (int i = 0; i < scoreBoards.Length; i++)
            {
                foreach (TopScoreEntry entry in scoreBoards[i])
                {
                    sendQueue.Add(new KeyValuePair<int, TopScoreEntry>(i, entry));
                }
            }
        }
        /// <summary>
        /// Writes the next record, board index, gamertag and score; false when none is left.
        /// </summary>
        public bool writeTransferRecord(PacketWriter writer)
        {
            if (sendIndex >= sendQueue.Count)
                return false;
            writer.Write(sendQueue[sendIndex].Key);
            writer.Write(sendQueue[sendIndex].Value.Gamertag);
            writer.Write(sendQueue[sendIndex].Value.Score);
            sendIndex++;
            return true;
        }
        /// <summary>
        /// Reads one record as writeTransferRecord writes it and merges it by addEntry's rules;
        /// false when the packet holds no more.
        /// </summary>
        public bool readTransferRecord(PacketReader reader)
        {
            if (reader.BaseStream.Position >= reader.BaseStream.Length)
                return false;
            addEntry(reader.ReadInt32(), new TopScoreEntry(reader.ReadString(), reader.ReadInt32()), null);
            return true;
        }
        #endregion
    }
}
