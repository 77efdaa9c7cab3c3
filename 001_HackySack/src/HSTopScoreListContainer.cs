using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using MyFirstLibrary;
namespace Hacky_Sack
{
    /// <summary>
    /// One gamertag's score on one board. Gamertag and Score are fixed when it is made;
    /// RankAtLastPageFill is set each time a page fill hands the entry out.
    /// </summary>
    public class TopScoreEntry
    {
        string gamertag;
        int score;
        int rankAtLastPageFill = 0;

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
        /// The 1-based place on the list that was paged last: the full list or the friends list,
        /// so the same entry can be 40th one time and 2nd the next. 0 until a page holds it.
        /// </summary>
        public int RankAtLastPageFill
        {
            get { return rankAtLastPageFill; }
            internal set { rankAtLastPageFill = value; }
        }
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

        /// <summary>
        /// One record waiting to be sent: the board it belongs to and a copy of its entry.
        /// </summary>
        struct TransferRecord
        {
            public int board;
            public string gamertag;
            public int score;
        }
        /// <summary>
        /// Filled by prepareForSending, emptied by writeTransferRecord one record at a time. Null
        /// when nothing has been prepared.
        /// </summary>
        List<TransferRecord> sendQueue;
        int sendIndex = 0;

        public HSTopScoreListContainer(int numberBoards, int MaxEntries)
        {
            if (numberBoards < 0)
                throw new ArgumentOutOfRangeException("numberBoards");
            if (MaxEntries < 0)
                throw new ArgumentOutOfRangeException("MaxEntries");
            maxEntries = MaxEntries;
            scoreBoards = new List<TopScoreEntry>[numberBoards];
            for (int i = 0; i < numberBoards; i++)
            {
                scoreBoards[i] = new List<TopScoreEntry>();
            }
        }
        /// <summary>
        /// Reads the boards in the layout that save writes. Entries go back in through addEntry, so
        /// a file edited by hand still loads sorted, one entry per gamertag and within the cap.
        /// Anything that does not fit the layout throws, and Storage.DoLoadGame then starts from
        /// empty boards.
        /// </summary>
        public HSTopScoreListContainer(BinaryReader reader)
            : this(readCount(reader, boardsLeftIn(reader)), readCount(reader, int.MaxValue))
        {
            for (int i = 0; i < scoreBoards.Length; i++)
            {
                int count = readCount(reader, maxEntries);
                for (int j = 0; j < count; j++)
                {
                    string gamertag = reader.ReadString();
                    int score = reader.ReadInt32();
                    addEntry(i, new TopScoreEntry(gamertag, score), null);
                }
            }
        }
        /// <summary>
        /// Each board takes at least its 4-byte count, so a damaged board count is caught here
        /// before it can size a huge array.
        /// </summary>
        static int boardsLeftIn(BinaryReader reader)
        {
            if (!reader.BaseStream.CanSeek)
                return int.MaxValue;
            return (int)Math.Min(int.MaxValue, (reader.BaseStream.Length - reader.BaseStream.Position - 8) / 4);
        }
        static int readCount(BinaryReader reader, int max)
        {
            int count = reader.ReadInt32();
            if (count < 0 || count > max)
                throw new InvalidDataException("count " + count + " is outside 0 to " + max);
            return count;
        }
        /// <summary>
        /// savegame.sav, all little-endian as BinaryWriter writes it:
        /// int32 number of boards, int32 entries allowed per board, then for each board an int32
        /// entry count followed by that many entries, each a gamertag (BinaryWriter string: a
        /// 7-bit encoded byte length, then UTF-8) and an int32 score, highest score first.
        /// </summary>
        public void save(BinaryWriter writer)
        {
            writer.Write(scoreBoards.Length);
            writer.Write(maxEntries);
            for (int i = 0; i < scoreBoards.Length; i++)
            {
                writer.Write(scoreBoards[i].Count);
                foreach (TopScoreEntry entry in scoreBoards[i])
                {
                    writer.Write(entry.Gamertag);
                    writer.Write(entry.Score);
                }
            }
            writer.Flush();
        }

        /// <summary>
        /// Puts entry on board scoreBoardIndex. A gamertag already on the board is replaced only by
        /// a higher score; an equal score goes below the scores already there, so the first to
        /// reach it keeps the higher place. When the board is full the lowest entry drops off, and
        /// an entry that would land below the last place is not added. Returns true if the board
        /// changed.
        /// </summary>
        public bool addEntry(int scoreBoardIndex, TopScoreEntry entry, OnlineDataSyncManager onlineDataSyncManager)
        {
            // onlineDataSyncManager goes unused: each exchange sends the whole list afresh, so
            // there is nothing to tell it about a new entry.
            if (!isBoard(scoreBoardIndex) || entry == null || string.IsNullOrEmpty(entry.Gamertag))
                return false;
            List<TopScoreEntry> board = scoreBoards[scoreBoardIndex];
            int existing = indexOfGamertag(board, entry.Gamertag);
            if (existing >= 0)
            {
                if (board[existing].Score >= entry.Score)
                    return false;
                board.RemoveAt(existing);
            }
            // The list is sorted, so the new place is just past the last score that is not lower.
            int place = 0;
            while (place < board.Count && board[place].Score >= entry.Score)
                place++;
            if (place >= maxEntries)
                return false;
            board.Insert(place, entry);
            if (board.Count > maxEntries)
                board.RemoveAt(board.Count - 1);
            return true;
        }

        public int getFullListSize(int scoreBoardIndex)
        {
            if (!isBoard(scoreBoardIndex))
                return 0;
            return scoreBoards[scoreBoardIndex].Count;
        }
        /// <summary>
        /// Fills page with the entries from pageIndex * page.Length on; rows past the end of the
        /// list are null. With 25 entries and 10 rows, page 2 holds ranks 21 to 25 and five nulls.
        /// </summary>
        public void fillPageFromFullList(int scoreBoardIndex, int pageIndex, TopScoreEntry[] page)
        {
            if (!isBoard(scoreBoardIndex))
            {
                fillPage(new List<TopScoreEntry>(), pageIndex, page);
                return;
            }
            fillPage(scoreBoards[scoreBoardIndex], pageIndex, page);
        }
        /// <summary>
        /// The friends list: the gamer's own entry and those of the gamer's friends, in board order.
        /// </summary>
        public int getFilteredListSize(int scoreBoardIndex, SignedInGamer gamer)
        {
            return filteredList(scoreBoardIndex, gamer).Count;
        }
        /// <summary>
        /// As fillPageFromFullList, over the friends list; ranks are places on the friends list.
        /// </summary>
        public void fillPageFromFilteredList(int scoreBoardIndex, int pageIndex, TopScoreEntry[] page, SignedInGamer gamer)
        {
            fillPage(filteredList(scoreBoardIndex, gamer), pageIndex, page);
        }
        /// <summary>
        /// Fills the page of the full list that holds gamertag's entry, or the first page when the
        /// gamertag has none. Returns the page index that was filled.
        /// </summary>
        public int fillPageThatContainsGamertagFromFullList(int scoreBoardIndex, TopScoreEntry[] page, string gamertag)
        {
            int pageIndex = 0;
            if (isBoard(scoreBoardIndex) && page != null && page.Length > 0)
            {
                int index = indexOfGamertag(scoreBoards[scoreBoardIndex], gamertag);
                if (index >= 0)
                    pageIndex = index / page.Length;
            }
            fillPageFromFullList(scoreBoardIndex, pageIndex, page);
            return pageIndex;
        }

        bool isBoard(int scoreBoardIndex)
        {
            return scoreBoardIndex >= 0 && scoreBoardIndex < scoreBoards.Length;
        }
        static int indexOfGamertag(List<TopScoreEntry> list, string gamertag)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Gamertag == gamertag)
                    return i;
            }
            return -1;
        }
        static void fillPage(List<TopScoreEntry> list, int pageIndex, TopScoreEntry[] page)
        {
            if (page == null)
                return;
            for (int i = 0; i < page.Length; i++)
            {
                // long, so a huge pageIndex cannot wrap round to a real row.
                long index = (long)pageIndex * page.Length + i;
                if (index >= 0 && index < list.Count)
                {
                    page[i] = list[(int)index];
                    page[i].RankAtLastPageFill = (int)index + 1;
                }
                else
                {
                    page[i] = null;
                }
            }
        }
        List<TopScoreEntry> filteredList(int scoreBoardIndex, SignedInGamer gamer)
        {
            List<TopScoreEntry> list = new List<TopScoreEntry>();
            if (!isBoard(scoreBoardIndex) || gamer == null)
                return list;
            HashSet<string> gamertags = new HashSet<string>();
            gamertags.Add(gamer.Gamertag);
            try
            {
                foreach (FriendGamer friend in gamer.GetFriends())
                {
                    gamertags.Add(friend.Gamertag);
                }
            }
            catch (Exception)
            {
                //without a friends list the gamer's own entry is still shown
            }
            foreach (TopScoreEntry entry in scoreBoards[scoreBoardIndex])
            {
                if (gamertags.Contains(entry.Gamertag))
                    list.Add(entry);
            }
            return list;
        }

        #region IOnlineSyncTarget
        /// <summary>
        /// A new exchange begins; nothing is queued until prepareForSending.
        /// </summary>
        public void startSynchronization()
        {
            sendQueue = null;
            sendIndex = 0;
        }
        public void endSynchronization()
        {
            sendQueue = null;
            sendIndex = 0;
        }
        /// <summary>
        /// Copies every entry of every board into the send queue, so entries received or added
        /// while sending neither change nor join what is sent. Each call starts the queue again
        /// from the first record.
        /// </summary>
        public void prepareForSending()
        {
            sendQueue = new List<TransferRecord>();
            sendIndex = 0;
            for (int i = 0; i < scoreBoards.Length; i++)
            {
                foreach (TopScoreEntry entry in scoreBoards[i])
                {
                    TransferRecord record;
                    record.board = i;
                    record.gamertag = entry.Gamertag;
                    record.score = entry.Score;
                    sendQueue.Add(record);
                }
            }
        }
        /// <summary>
        /// Writes the next queued record: int32 board index, gamertag (BinaryWriter string), int32
        /// score. Returns false, writing nothing, when none is left or nothing was prepared.
        /// </summary>
        public bool writeTransferRecord(PacketWriter writer)
        {
            if (sendQueue == null || sendIndex >= sendQueue.Count)
                return false;
            TransferRecord record = sendQueue[sendIndex];
            sendIndex++;
            writer.Write(record.board);
            writer.Write(record.gamertag);
            writer.Write(record.score);
            return true;
        }
        /// <summary>
        /// Reads one record in the layout writeTransferRecord writes and merges it by addEntry's
        /// rules. Returns true when a record was read, whether or not it changed a board (one for
        /// a board this container does not have is skipped), and false when the reader holds no
        /// whole record, so a packet of several records can be read in a loop.
        /// </summary>
        public bool readTransferRecord(PacketReader reader)
        {
            if (reader.BaseStream.CanSeek && reader.BaseStream.Position >= reader.BaseStream.Length)
                return false;
            int board;
            string gamertag;
            int score;
            try
            {
                board = reader.ReadInt32();
                gamertag = reader.ReadString();
                score = reader.ReadInt32();
            }
            catch (EndOfStreamException)
            {
                return false;
            }
            addEntry(board, new TopScoreEntry(gamertag, score), null);
            return true;
        }
        #endregion
    }
}
