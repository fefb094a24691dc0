using System;
using System.IO;
using System.Linq;
using System.Text;

namespace MyDuneMusic
{
    /// <summary>
    /// Builds a .pls playlist (version 2) of the songs added, written in sort key order.
    /// </summary>
    class Playlist
    {
        public struct Item
        {
            public string url;
            public string title;
            public int seconds;
            public string sortKey;

            public Item(string url, string title, int seconds, string sortKey)
            {
                this.url = url;
                this.title = title;
                this.seconds = seconds;
                this.sortKey = sortKey;
            }
        }

        /// <summary>
        /// Index of the last item, not the count: -1 means no items.
        /// </summary>
        public int _NbItem = -1;

        private Item[] LesItems = new Item[0];

        public void AddItem(Item NouvelItem)
        {
            _NbItem += 1;
            Array.Resize(ref LesItems, _NbItem + 1);
            LesItems[_NbItem] = NouvelItem;
        }

        /// <summary>
        /// Writes the playlist to Path (full file name). Returns false, without writing, when the
        /// file already holds the same text, so it is not sent to the Dune again.
        /// </summary>
        public bool Save(string Path)
        {
            StringBuilder Content = new StringBuilder("[playlist]\r\n");
            int N = 0;
            // OrderBy is stable: songs with equal keys keep the order they were added in.
            foreach (Item LeItem in LesItems.OrderBy(i => i.sortKey))
            {
                N++;
                Content.Append("File" + N + "=" + LeItem.url + "\r\n");
                Content.Append("Title" + N + "=" + LeItem.title + "\r\n");
                Content.Append("Length" + N + "=" + LeItem.seconds + "\r\n");
            }
            Content.Append("NumberOfEntries=" + N + "\r\n");
            Content.Append("Version=2\r\n");

            if (File.Exists(Path) && Fichiers.readFile(Path) == Content.ToString())
            {
                return false;
            }
            Fichiers.WriteFile(Content.ToString(), Path);
            return true;
        }
    }
}
